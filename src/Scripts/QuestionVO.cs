/*
 * Holds one question record. Its strings default to empty, and interests starts as two null slots.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class QuestionVO
{
    public int order;
    public string reference = string.Empty;
    public string text = string.Empty;
    public string link = string.Empty;
    public string response = string.Empty;
    public string[] interests = new string[2];

    public string topic = string.Empty;
}
