using UnityEngine;
/// <summary>
/// Takes the shader _myTime property and increments it against time
/// </summary>
public class IncrementTime : MonoBehaviour
{
	private float _myTime;
	public float Speed;
	
	void Start ()
	{
		_myTime = 0.0f;
    }
    
	void Update ()
	{
	    _myTime += Time.deltaTime * Speed;

	    if (_myTime > 1.0f)
	        _myTime = 0.0f;

        Shader.SetGlobalFloat("_myTime", _myTime);
    }
}
