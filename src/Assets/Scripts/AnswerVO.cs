/*
 * Plain data object holding one answer as five strings, each starting empty.
 */
using UnityEngine;


public class AnswerVO {

	public string reference = string.Empty;
	public string text = string.Empty;
	public string emotion = string.Empty;
	public string topic = string.Empty;
	public string reply = string.Empty;

}
