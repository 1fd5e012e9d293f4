/*
 * Scrolls this object back along z from its start position at scrollSpeed, wrapping every
 * tileSizeZ units.
 */
using UnityEngine;

public class RepeaterBackground : MonoBehaviour {

    public float scrollSpeed;
    public float tileSizeZ;

    private Vector3 startPosition;

    void Start ()
    { 
        startPosition = transform.position;
    }
    void Update()
    {
        // With speed 2, tile 10 and 7 s elapsed, -14 % 10 gives -4, so z is start - 4.
        transform.position = new Vector3(transform.position.x, transform.position.y, startPosition.z + -1 * (Time.timeSinceLevelLoad * scrollSpeed) % tileSizeZ);
    }

}
