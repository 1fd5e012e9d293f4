/*
 * Keeps the intro flag and the date count in one object that outlives scene loads; any later
 * instance destroys its own GameObject in Awake.
 */
using UnityEngine;


public class PreservedInformation : MonoBehaviour
{
    public bool IntroSeen;
    public int NumberOfDates;

    void Awake()
    {

        PreservedInformation[] instances = FindObjectsOfType<PreservedInformation>();
        if (instances.Length > 1)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(this);

    }

    public void Reset()
    {
        IntroSeen = false;
        NumberOfDates = 0;
    }


}
