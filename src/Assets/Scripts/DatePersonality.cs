/*
 * Gives a date character a random name and a random set of interests, and counts how many of two
 * given interests it holds. The constructor fills the fixed pool of 22 interest options. Setup
 * must run before Interests or ContainsInterest are used, because it creates the interest list.
 * GenerateInterests then draws from that pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class DatePersonality : MonoBehaviour {

	public string YourName;

	private int _numInterests = 8;

	private string _name;
	private List<string> _interests;

	private List<string> _interestOptions;



	public string Name
	{
		get{return _name;}
	}

	public List<string> Interests
	{
		get{return _interests;}
	}


	public DatePersonality(){


		List<string> tempInterestList = new List<string>();
		
		tempInterestList.Add("personal");
		tempInterestList.Add("sport");
		tempInterestList.Add("boring");
		tempInterestList.Add("aggro");
		tempInterestList.Add("outdoors");
		tempInterestList.Add("literature");
		tempInterestList.Add("art");
		tempInterestList.Add("news");
		tempInterestList.Add("maths");
		tempInterestList.Add("childish");
		tempInterestList.Add("alcohol");
		tempInterestList.Add("hiphop");
		tempInterestList.Add("music");
		tempInterestList.Add("world");
		tempInterestList.Add("history");
		tempInterestList.Add("travel");
		tempInterestList.Add("food");
		tempInterestList.Add("comics");
		tempInterestList.Add("humour");
		tempInterestList.Add("animals");
		tempInterestList.Add("language");
		tempInterestList.Add("cute");
		
		_interestOptions = tempInterestList;
		
	}

	public void Setup()
	{
		_interests = new List<string>();

		_name = OptionLibrary.ReturnRandomAnswer("name").text;

		GenerateInterests();
	}

	/// <summary>
	/// Adds one for each held interest equal to either argument. With distinct held interests the
	/// result is 0, 1 or 2; for example, holding "art" and "food" and asking about ("art", "maths")
	/// returns 1.
	/// </summary>
	public int ContainsInterest(string interest1, string interest2){

		int maxInt = 0;

		foreach(string interest in _interests){
		
		
			if(interest== interest1 || interest == interest2){

				maxInt++;

			}
		
		}

		return maxInt;

	}

	/// <summary>
	/// Picks _numInterests (8) interests by drawing indices from a pool of 0 to 21 and mapping each
	/// index to _interestOptions.
	/// </summary>
	void GenerateInterests()
	{

		List<int> tempList = new List<int>();

		for (int q=0; q<_interestOptions.Count; q++)
		{
			tempList.Add(q);
		}

		for (int l=0; l< _numInterests; l++) 
		{
			int randomIndex=OptionLibrary.ReturnRandomChoice(tempList);

			_interests.Add(_interestOptions[randomIndex]);

			// Removes the drawn value from the pool so a later draw cannot return it again, as
			// long as ReturnRandomChoice picks from the list it is given.
			tempList.Remove(randomIndex);

		}


	}
}
