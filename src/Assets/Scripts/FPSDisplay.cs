/*
 * Draws a smoothed frame-rate readout in the top-left corner, sized to 2% of screen height.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime = 0.0f;
	private float time =0;
	
    void Update()
    {
        // Moves the average 10% toward each frame's time: from 0.016, a 0.033 frame gives 0.0177,
        // about 56 fps.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }
	
    void OnGUI()
    {
		 time += Time.deltaTime;
        int w = Screen.width, h = Screen.height;
		
        GUIStyle style = new GUIStyle();
		
        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color (1.0f, 1.0f, 1.0f, 1.0f);
        float fps = 1.0f / deltaTime;
        int iFrameRate =(int)fps;
        string text = iFrameRate.ToString() + " fps";
		
        GUI.Label(rect, text, style);
		
    }
}
