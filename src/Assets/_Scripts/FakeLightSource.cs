using UnityEngine;

[ExecuteInEditMode]
public class FakeLightSource : MonoBehaviour {


	/**
	 * Pass in the light position to any shaders that want to listen that have a public Vector3 _lightPosition declaration. 
	 **/

	public Material _litMaterial;


	void Update () {
	
		Shader.SetGlobalVector("_LightPosition",transform.position);
	
	}


}
