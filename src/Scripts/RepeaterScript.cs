/*
 * Each frame, moves backgrounds and foregrounds left along their right vector, frame-rate
 * independently. Backgrounds move at half the foreground speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class RepeaterScript : MonoBehaviour
{
    public float _scrollSpeed;
    public List<Transform> Backgrounds, Foregrounds;

	// Update is called once per frame
	void Update ()
    {
        for (int i = 0; i < Backgrounds.Count; i++)
            Backgrounds[i].Translate(-Backgrounds[i].right * Time.deltaTime * (_scrollSpeed/2));

        for (int i = 0; i < Foregrounds.Count; i++)
            Foregrounds[i].Translate(-Foregrounds[i].right * Time.deltaTime * _scrollSpeed);
    }
}
