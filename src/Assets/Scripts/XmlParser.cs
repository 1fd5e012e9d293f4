/*
 * Loads two XML text assets from Resources and turns their items into value objects. Questions are
 * grouped into per-set lists stored in an instance dictionary keyed by set name, while answers go
 * into one static list shared by every instance. Nothing runs on its own: Setup must be called
 * before either collection is read, and it parses questions first, then answers. Each item's
 * fields are read by child element name, and a question's interest string is split into two
 * entries.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class XmlParser : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared across all XmlParser instances; Setup appends to it without
    /// clearing, so a second call or a second parser adds every answer again.
    /// </summary>
    public static List<AnswerVO> AnswerVOs = new List<AnswerVO>();
    /// <summary>
    /// Keyed by set name. After Setup, each of the forty-one set names used in ParseQuestions is
    /// present even when its list is empty, so lookups by those names find a list.
    /// </summary>
    public Dictionary<string, List<QuestionVO>> QuestionVOs = new Dictionary<string, List<QuestionVO>>(); 

	/// <summary>
	/// A public method, not a Unity message, so the owner must call it. A second call on the same
	/// instance reparses the questions, then throws ArgumentException at the first repeated
	/// QuestionVOs key, and ParseAnswers is skipped.
	/// </summary>
	public void Setup()
	{
        ParseQuestions();
        ParseAnswers();
	}

    /// <summary>
    /// Builds every question from the Questions asset and buckets it by its set element. Only after
    /// the whole file is read does it publish the buckets into QuestionVOs.
    /// </summary>
    private void ParseQuestions()
    {
        // One local bucket per known set name. Each must match a switch case below and a
        // dictionary key at the end, so adding a set means editing all three places.
        List<QuestionVO> interestsQuestionVO = new List<QuestionVO>();
        List<QuestionVO> tellMeMoreQuestionVO = new List<QuestionVO>();
        List<QuestionVO> greetingQuestionVO = new List<QuestionVO>();
        List<QuestionVO> yesNoMaybeQuestionVO = new List<QuestionVO>();
        List<QuestionVO> goodbyeQuestionVO = new List<QuestionVO>();
        List<QuestionVO> jokeQuestionVO = new List<QuestionVO>();
        List<QuestionVO> jokeNoQuestionVO = new List<QuestionVO>();
        List<QuestionVO> jokeTellQuestionVO = new List<QuestionVO>();
        List<QuestionVO> youHearJokeQuestionVO = new List<QuestionVO>();
        List<QuestionVO> jokeMidQuestionVO = new List<QuestionVO>();
        List<QuestionVO> toldJokeQuestionVO = new List<QuestionVO>();
        List<QuestionVO> activityLeadQuestionVO = new List<QuestionVO>();
        List<QuestionVO> embarrassedQuestionVO = new List<QuestionVO>();
        List<QuestionVO> believeDoubtQuestionVO = new List<QuestionVO>();
        List<QuestionVO> agreeYesQuestionVO = new List<QuestionVO>();
        List<QuestionVO> skillsReplyQuestionVO = new List<QuestionVO>();
        List<QuestionVO> bShameQuestionVO = new List<QuestionVO>();
        List<QuestionVO> bListShameQuestionVO = new List<QuestionVO>();
        List<QuestionVO> bWhatListQuestionVO = new List<QuestionVO>();
        List<QuestionVO> areYouSureQuestionVO = new List<QuestionVO>();
        List<QuestionVO> melancholyPlaceQuestionVO = new List<QuestionVO>();
        List<QuestionVO> annalsQuestionVO = new List<QuestionVO>();
        List<QuestionVO> areYouOkayQuestionVO = new List<QuestionVO>();
        List<QuestionVO> spaceSuitQuestionVO = new List<QuestionVO>();
        List<QuestionVO> pokemonReplyQuestionVO = new List<QuestionVO>();
        List<QuestionVO> tooShortQuestionVO = new List<QuestionVO>();
        List<QuestionVO> godzillaQuestionVO = new List<QuestionVO>();
        List<QuestionVO> rightWrongQuestionVO = new List<QuestionVO>();
        List<QuestionVO> troubledQuestionVO = new List<QuestionVO>();
        List<QuestionVO> excessiveQuestionVO = new List<QuestionVO>();
        List<QuestionVO> passionDanceQuestionVO = new List<QuestionVO>();
        List<QuestionVO> leotardQuestionVO = new List<QuestionVO>();
        List<QuestionVO> cartoonsReplyQuestionVO = new List<QuestionVO>();
        List<QuestionVO> jazzPlayQuestionVO = new List<QuestionVO>();
        List<QuestionVO> jazzBandQuestionVO = new List<QuestionVO>();
        List<QuestionVO> jazzConfusedQuestionVO = new List<QuestionVO>();
        List<QuestionVO> joggingLookQuestionVO = new List<QuestionVO>();
        List<QuestionVO> joggingFatQuestionVO = new List<QuestionVO>();
        List<QuestionVO> styleWorkingQuestionVO = new List<QuestionVO>();
        List<QuestionVO> adviceCategoryQuestionVO = new List<QuestionVO>();
        List<QuestionVO> adviceGivenQuestionVO = new List<QuestionVO>();


		XmlDocument doc = new XmlDocument();
        // Resources.Load returns null if no asset named Questions exists in a Resources folder. In
        // that case asset.text below throws NullReferenceException.
        TextAsset asset = (TextAsset)Resources.Load("Questions"); 

		// LoadXml throws XmlException if the asset text is not well-formed XML.
		doc.LoadXml(asset.text);
		
		// Only item elements directly under the QuestionsXML root are visited; items elsewhere are
		// ignored.
		foreach (XmlNode node in doc.SelectNodes("QuestionsXML/item"))
		{
            // A fresh QuestionVO per item, so no two buckets share an instance.
            QuestionVO questionVO = new QuestionVO();

            // SelectSingleNode returns null for a missing child, so every item needs ref, text,
            // link, response, topic, interest and set elements, or InnerText throws.
            questionVO.reference = node.SelectSingleNode("ref").InnerText;
			questionVO.text = node.SelectSingleNode("text").InnerText;
            questionVO.link = node.SelectSingleNode("link").InnerText;
            questionVO.response = node.SelectSingleNode("response").InnerText;
            questionVO.topic = node.SelectSingleNode("topic").InnerText;
            
            string interests = node.SelectSingleNode("interest").InnerText;

            // A dash marks an item with no interests, and the interests array is then left as
            // QuestionVO created it.
            if(interests != "-") { 
                // The first interest is the text before the first comma, so "music, art" gives
                // "music". A value with no comma makes IndexOf return -1, and Substring throws
                // ArgumentOutOfRangeException.
                questionVO.interests[0] = interests.Substring(0, interests.IndexOf(","));
                // The second interest starts two characters after the last comma, skipping the
                // comma and one space. "music, art" gives "art" and "a, b, c" gives "c", dropping
                // middle entries, while "music,art" gives "rt".
                questionVO.interests[1] = interests.Substring(interests.LastIndexOf(",") + 2);
            }
            // Set names are matched exactly, including case.
            switch(node.SelectSingleNode("set").InnerText)
            {
                case "interests": 
                    interestsQuestionVO.Add(questionVO); 
                    break;
                case "tellMeMore": 
                    tellMeMoreQuestionVO.Add(questionVO); 
                    break;
                case "greeting": 
                    greetingQuestionVO.Add(questionVO); 
                    break;
                case "yesNoMaybe": 
                    yesNoMaybeQuestionVO.Add(questionVO); 
                    break;
                case "goodbye": 
                    goodbyeQuestionVO.Add(questionVO); 
                    break;
                case "joke": 
                    jokeQuestionVO.Add(questionVO); 
                    break;
                case "jokeNo": 
                    jokeNoQuestionVO.Add(questionVO); 
                    break;
                case "jokeTell": 
                    jokeTellQuestionVO.Add(questionVO); 
                    break;
                case "youHearJoke": 
                    youHearJokeQuestionVO.Add(questionVO); 
                    break;
                case "jokeMid": 
                    jokeMidQuestionVO.Add(questionVO); 
                    break;
                case "toldJoke": 
                    toldJokeQuestionVO.Add(questionVO); 
                    break;
                case "activityLead": 
                    activityLeadQuestionVO.Add(questionVO); 
                    break;
                case "embarrassed": 
                    embarrassedQuestionVO.Add(questionVO); 
                    break;
                case "believeDoubt": 
                    believeDoubtQuestionVO.Add(questionVO); 
                    break;
                case "agreeYes": 
                    agreeYesQuestionVO.Add(questionVO); 
                    break;
                case "skillsReply": 
                    skillsReplyQuestionVO.Add(questionVO); 
                    break;
                case "bShame": 
                    bShameQuestionVO.Add(questionVO); 
                    break;
                case "bListShame": 
                    bListShameQuestionVO.Add(questionVO); 
                    break;
                case "bWhatList": 
                    bWhatListQuestionVO.Add(questionVO); 
                    break;
                case "areYouSure": 
                    areYouSureQuestionVO.Add(questionVO); 
                    break;
                case "melancholyPlace": 
                    melancholyPlaceQuestionVO.Add(questionVO); 
                    break;
                case "annals": 
                    annalsQuestionVO.Add(questionVO); 
                    break;
                case "areYouOkay": 
                    areYouOkayQuestionVO.Add(questionVO); 
                    break;
                case "spaceSuit": 
                    spaceSuitQuestionVO.Add(questionVO); 
                    break;
                case "pokemonReply": 
                    pokemonReplyQuestionVO.Add(questionVO); 
                    break;
                case "tooShort": 
                    tooShortQuestionVO.Add(questionVO); 
                    break;
                case "godzilla": 
                    godzillaQuestionVO.Add(questionVO); 
                    break;
                case "rightWrong": 
                    rightWrongQuestionVO.Add(questionVO); 
                    break;
                case "troubled": 
                    troubledQuestionVO.Add(questionVO); 
                    break;
                case "excessive": 
                    excessiveQuestionVO.Add(questionVO); 
                    break;
                case "passionDance": 
                    passionDanceQuestionVO.Add(questionVO); 
                    break;
                case "leotard": 
                    leotardQuestionVO.Add(questionVO); 
                    break;
                case "cartoonsReply": 
                    cartoonsReplyQuestionVO.Add(questionVO); 
                    break;
                case "jazzPlay": 
                    jazzPlayQuestionVO.Add(questionVO); 
                    break;
                case "jazzBand": 
                    jazzBandQuestionVO.Add(questionVO); 
                    break;
                case "jazzConfused": 
                    jazzConfusedQuestionVO.Add(questionVO); 
                    break;
                case "joggingLook": 
                    joggingLookQuestionVO.Add(questionVO); 
                    break;
                case "joggingFat": 
                    joggingFatQuestionVO.Add(questionVO); 
                    break;
                case "styleWorking": 
                    styleWorkingQuestionVO.Add(questionVO); 
                    break;
                case "adviceCategory": 
                    adviceCategoryQuestionVO.Add(questionVO); 
                    break;
                case "adviceGiven": 
                    adviceGivenQuestionVO.Add(questionVO); 
                    break;
                default: 
                    // An unrecognized set name is only logged. The question is built but added to
                    // no list, so it cannot be reached through QuestionVOs.
                    Debug.Log(node.SelectSingleNode("set").InnerText + " is not a valid set group, make one!"); 
                    break;
            }
        }
        // Dictionary.Add throws on an existing key, which is where a second Setup on the same
        // instance fails.
        QuestionVOs.Add("interests", interestsQuestionVO);
        QuestionVOs.Add("tellMeMore", tellMeMoreQuestionVO);
        QuestionVOs.Add("greeting", greetingQuestionVO);
        QuestionVOs.Add("yesNoMaybe", yesNoMaybeQuestionVO);
        QuestionVOs.Add("goodbye", goodbyeQuestionVO);
        QuestionVOs.Add("joke", jokeQuestionVO);
        QuestionVOs.Add("jokeNo", jokeNoQuestionVO);
        QuestionVOs.Add("jokeTell", jokeTellQuestionVO);
        QuestionVOs.Add("youHearJoke", youHearJokeQuestionVO);
        QuestionVOs.Add("jokeMid", jokeMidQuestionVO);
        QuestionVOs.Add("toldJoke", toldJokeQuestionVO);
        QuestionVOs.Add("activityLead", activityLeadQuestionVO);
        QuestionVOs.Add("embarrassed", embarrassedQuestionVO);
        QuestionVOs.Add("believeDoubt", believeDoubtQuestionVO);
        QuestionVOs.Add("agreeYes", agreeYesQuestionVO);
        QuestionVOs.Add("skillsReply", skillsReplyQuestionVO);
        QuestionVOs.Add("bShame", bShameQuestionVO);
        QuestionVOs.Add("bListShame", bListShameQuestionVO);
        QuestionVOs.Add("bWhatList", bWhatListQuestionVO);
        QuestionVOs.Add("areYouSure", areYouSureQuestionVO);
        QuestionVOs.Add("melancholyPlace", melancholyPlaceQuestionVO);
        QuestionVOs.Add("annals", annalsQuestionVO);
        QuestionVOs.Add("areYouOkay", areYouOkayQuestionVO);
        QuestionVOs.Add("spaceSuit", spaceSuitQuestionVO);
        QuestionVOs.Add("pokemonReply", pokemonReplyQuestionVO);
        QuestionVOs.Add("tooShort", tooShortQuestionVO);
        QuestionVOs.Add("godzilla", godzillaQuestionVO);
        QuestionVOs.Add("rightWrong", rightWrongQuestionVO);
        QuestionVOs.Add("troubled", troubledQuestionVO);
        QuestionVOs.Add("excessive", excessiveQuestionVO);
        QuestionVOs.Add("passionDance", passionDanceQuestionVO);
        QuestionVOs.Add("leotard", leotardQuestionVO);
        QuestionVOs.Add("cartoonsReply", cartoonsReplyQuestionVO);
        QuestionVOs.Add("jazzPlay", jazzPlayQuestionVO);
        QuestionVOs.Add("jazzBand", jazzBandQuestionVO);
        QuestionVOs.Add("jazzConfused", jazzConfusedQuestionVO);
        QuestionVOs.Add("joggingLook", joggingLookQuestionVO);
        QuestionVOs.Add("joggingFat", joggingFatQuestionVO);
        QuestionVOs.Add("styleWorking", styleWorkingQuestionVO);
        QuestionVOs.Add("adviceCategory", adviceCategoryQuestionVO);
        QuestionVOs.Add("adviceGiven", adviceGivenQuestionVO);
    }

    /// <summary>
    /// Reads the Responses asset the same way and appends each item as an AnswerVO in file order,
    /// with no grouping. Every item needs ref, text, emotion, topic and reply children.
    /// </summary>
    private void ParseAnswers()
    {
        XmlDocument doc = new XmlDocument();
        // The same null case applies here if no Responses asset exists in a Resources folder.
        TextAsset asset = (TextAsset)Resources.Load("Responses");

        doc.LoadXml(asset.text);

        // Only item elements directly under the ResponsesXML root are read.
        foreach (XmlNode node in doc.SelectNodes("ResponsesXML/item"))
        {
            AnswerVO answerVO = new AnswerVO();

            answerVO.reference = node.SelectSingleNode("ref").InnerText;
            answerVO.text = node.SelectSingleNode("text").InnerText;
            answerVO.emotion = node.SelectSingleNode("emotion").InnerText;
            answerVO.topic = node.SelectSingleNode("topic").InnerText;
            answerVO.reply = node.SelectSingleNode("reply").InnerText;

            // Appends to the static list, so entries from earlier Setup calls stay ahead of these.
            AnswerVOs.Add(answerVO);
        }
    }

    
}
