/*
 * Static helpers that decide which question and answer options get used. The question helpers work
 * on lists passed in: they filter by reference, find the option with a given display order, and
 * draw a random subset without repeats. The answer helpers scan the shared XmlParser.AnswerVOs
 * list, filter by reference plus an optional topic or emotion, and pick one at random. When a
 * strict filter finds nothing, they fall back to a looser one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public static class OptionLibrary 
{
    public enum InformationType
    {
        NOREPLY
    }


    /// <summary>
    /// Integer Random.Range excludes its upper bound, so the index falls in 0..Count-1. The list
    /// must not be empty.
    /// </summary>
    public static T ReturnRandomChoice<T>(List<T> options)
    {
        int selection = UnityEngine.Random.Range(0, options.Count);
        return options[selection];
    }

    /// <summary>
    /// Scans the keys for the first whose order field matches and returns null when none does.
    /// QuestionGenerator numbers each on-screen column 0..n-1, so this maps a cursor position to
    /// its option.
    /// </summary>
    public static QuestionVO ReturnVOWithOrder(int order, Dictionary<QuestionVO, GameObject> options)
    {
        var enumer = options.Keys.GetEnumerator();

        while (enumer.MoveNext())
        { 
            if (enumer.Current.order == order)
            {
                return enumer.Current;
            }
        }

        return null;
    }

    public static List<QuestionVO> ReturnOptionsWithReference(string reference, List<QuestionVO> selection)
    {
        // A reference of "?" gives null rather than an empty list, so callers can tell it apart
        // from having no matches.
        if (reference == "?")
            return null;
        
        var listToReturn = new List<QuestionVO>();

        foreach (QuestionVO VO in selection)
        {
            if (VO.reference == reference)
            {
                listToReturn.Add(VO);
            }
        }

        return listToReturn;
    }

    public static List<QuestionVO> ReturnReducedRangeOfOptions(List<QuestionVO> options, int numOptions)
    {
        // When numOptions exceeds the count, the same list object comes back unchanged. When they
        // are equal, every option comes back in shuffled order.
        if (numOptions > options.Count)
            return options;

        var selection = new List<QuestionVO>();

        var indexes = new List<int>();

        for (int i = 0; i < options.Count; i++)
        {
            indexes.Add(i);
        }

        for (int i = 0; i < numOptions; i++)
        {
            int index = ReturnRandomChoice<int>(indexes);
            selection.Add(options[index]);
            // Removing by value works because each index is in the pool once, so no option is
            // drawn twice. For example, with 8 options and 5 wanted, the pool 0..7 loses one drawn
            // index on each of 5 passes.
            indexes.Remove(index);            
        }

        return selection;
    }


    public static List<AnswerVO> ReturnListOfOptions(string reference)
    {
        return ReturnListOfOptions(reference, string.Empty);
    }

    public static List<AnswerVO> ReturnListOfOptions(string reference, string topic)
    {
        var listToReturn = new List<AnswerVO>();
               
        foreach(AnswerVO option in XmlParser.AnswerVOs)
        {
            if (option.reference == reference)
            {
                // An empty topic turns off the topic filter, which the one-argument overload
                // relies on.
                if (topic != string.Empty)
                {
                    if (option.topic == topic)
                    {
                        listToReturn.Add(option);
                    }                  
                }
                else
                {
                    listToReturn.Add(option);
                }
            }
        }
                      
        return listToReturn;
    }

    public static List<AnswerVO> ReturnListOfOptionsWithCommonInterests(string reference, int inCommon)
    {
        // 0, 1 and 2 map to negative, neutral and positive; any other value keeps the negative
        // default.
        string required = "negative";

        switch (inCommon)
        {
            case 0:
                required = "negative";
                break;
            case 1:
                required = "neutral";
                break;
            case 2:
                required = "positive";
                break;
        }

        var listToReturn = new List<AnswerVO>();

        foreach (AnswerVO option in XmlParser.AnswerVOs)
        {
            if (option.reference == reference)
            {
                if (option.emotion == required)
                {
                    listToReturn.Add(option);
                }
            }
        }

        // With no answer of that emotion, every answer for the reference is used, so the result is
        // empty only when the reference has no answers at all.
        if (listToReturn.Count == 0)
        {
            listToReturn = ReturnListOfOptions(reference);
        }

        return listToReturn;
    }

    public static bool ContainsAnswer(string reference)
    {
        foreach (AnswerVO option in XmlParser.AnswerVOs)
        {
            if (option.reference == reference)
            {
                return true;
            }
        }

        return false;
    }

    public static AnswerVO ReturnRandomAnswer(string reference)
    {
        List<AnswerVO> selection = ReturnListOfOptions(reference);

        if (selection.Count == 0)
        {
            return null;
        }

        int index = UnityEngine.Random.Range(0, selection.Count);
        return selection[index];
    }

    public static AnswerVO ReturnRandomAnswerWithCommonInterests(string reference, int inCommon)
    {
        List<AnswerVO> selection = ReturnListOfOptionsWithCommonInterests(reference, inCommon);

        if (selection.Count == 0)
        {
            return null;
        }

        int index = UnityEngine.Random.Range(0, selection.Count);
        return selection[index];

    }

    public static AnswerVO ReturnRandomAnswerWithTopic(string reference, string topic)
    {
        List<AnswerVO> selection = ReturnListOfOptions(reference, topic);

        // When no answer has that topic, any answer for the reference is used; that can still be
        // null if the reference has none.
        if (selection.Count == 0)
        {
            return ReturnRandomAnswer(reference);
        }

        int index = UnityEngine.Random.Range(0, selection.Count);
        return selection[index];
    }
}
