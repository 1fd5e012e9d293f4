/*
 * Builds random descriptive phrases from fixed word lists. The constructor fills each private list
 * once. Every Generate method then draws from those lists through OptionLibrary.ReturnRandomChoice
 * and joins the picks into one string. Film, music, superhero and nickname phrases take one pick
 * per list. The ideal-job and annoyance phrases instead draw several entries from a working copy
 * of a single list. The field lists themselves are never changed after construction, so the
 * methods can be called repeatedly and in any order.
 */
using UnityEngine;
using System.Collections.Generic;

public class GenreMix : MonoBehaviour {
	
	private List<string> _filmGenre1;
	private List<string> _filmGenre2;
	private List<string> _filmGenre3;
	
	private List<string> _musicGenre1;
	private List<string> _musicGenre2;
	
	private List<string> _superHero1;
	private List<string> _superHero2;
	private List<string> _superHero3;
	private List<string> _superHero4;
	
	
	private List<string> _idealJob1;
	
	private List<string> _annoyances;
	
	private List<string> _nickname1;
	private List<string> _nickname2;
	private List<string> _nickname3;
	
	/// <summary>
	/// The lists are filled when the instance is constructed, so they exist before any Generate
	/// call.
	/// </summary>
	public GenreMix(){
		
		List<string> tempList = new List<string>();
		
		tempList.Add ("dystopian");
		tempList.Add ("steampunk");
		tempList.Add ("contemporary");
		tempList.Add ("satirical");
		tempList.Add ("japanese");
		tempList.Add ("underwater");
		tempList.Add ("independant");
		tempList.Add ("french-slovak");
		
		_filmGenre1 = tempList;
		
		// A fresh list is needed for each fill, because fields hold references. Clearing and
		// reusing the previous list would also change the list already stored in the earlier
		// field.
		tempList = new List<string>();
		
		tempList.Add ("cyberpunk");
		tempList.Add ("occult");
		tempList.Add ("slasher");
		tempList.Add ("action");
		tempList.Add ("survival horror");
		tempList.Add ("wildlife");
		tempList.Add ("superhero");
		tempList.Add ("surrealist");
		tempList.Add ("euro");
		
		_filmGenre2 = tempList;
		
		tempList = new List<string>();
		
		tempList.Add ("fantasy");
		tempList.Add ("hentai");
		tempList.Add ("thrillers");
		tempList.Add ("costume dramas");
		tempList.Add ("sagas");
		tempList.Add ("documentaries");
		tempList.Add ("anime");
		
		_filmGenre3 = tempList;
		
		tempList = new List<string>();
		
		tempList.Add ("avant-garde");
		tempList.Add ("caribbean");
		tempList.Add ("latin");
		tempList.Add ("easy listening");
		tempList.Add ("electronic");
		tempList.Add ("afrobeat");
		tempList.Add ("experimental");
		tempList.Add ("classical");
		tempList.Add ("progressive");
		tempList.Add ("new-age");
		tempList.Add ("ambient");
		tempList.Add ("acid");
		tempList.Add ("nu skool");
		
		_musicGenre1 = tempList;
		
		tempList = new List<string>();
		
		tempList.Add ("k-pop");
		tempList.Add ("blues country");
		tempList.Add ("r&b");
		tempList.Add ("rap");
		tempList.Add ("dub");
		tempList.Add ("jazz");
		tempList.Add ("grindcore");
		tempList.Add ("bebop");
		tempList.Add ("disco");
		tempList.Add ("death metal");
		tempList.Add ("hair metal");
		
		_musicGenre2 = tempList;
		
		
		tempList = new List<string>();
		
		tempList.Add ("radioactive");
		tempList.Add ("cape-wearing");
		tempList.Add ("mundane");
		tempList.Add ("handsome");
		tempList.Add ("secretive");
		tempList.Add ("aquatic");
		tempList.Add ("alternative");
		tempList.Add ("shape-shifting");
		tempList.Add ("geometric");
		
		_superHero1 = tempList;
		
		tempList = new List<string>();
		
		tempList.Add ("snappily-dressed");
		tempList.Add ("mind reading");
		tempList.Add ("all powerful");
		tempList.Add ("mysteriously dark");
		tempList.Add ("laser-beamed");
		tempList.Add ("effeminate");
		
		_superHero2 = tempList;
		
		tempList = new List<string>();
		
		tempList.Add ("philanthropist");
		tempList.Add ("dismantler of tyranny");
		tempList.Add ("crime-crusher");
		tempList.Add ("creature of the night");
		tempList.Add ("iconoclast");
		tempList.Add ("superhero");
		tempList.Add ("mathematician");
		
		_superHero3 = tempList;
		
		tempList = new List<string>();
		
		tempList.Add ("with an animal theme... Frog?");
		tempList.Add ("with a troubled past");
		tempList.Add ("with questionable morals");
		tempList.Add ("with an enormous fist");
		tempList.Add ("with two sidekicks");
		
		_superHero4 = tempList;
		
		
		tempList = new List<string>();
		
		tempList.Add ("express myself creatively");
		tempList.Add ("drive a fork-lift truck");
		tempList.Add ("tell it like it is");
		tempList.Add ("drink lattes");
		tempList.Add ("hum loudly");
		tempList.Add ("spontaneously burst into tears");
		tempList.Add ("vent myself by means of anger poetry");
		tempList.Add ("drink tea");
		tempList.Add ("have my own assistant");
		tempList.Add ("wear a uniform");
		tempList.Add ("work after midday");
		tempList.Add ("take naps");
		tempList.Add ("whisper my secrets");
		tempList.Add ("work at sixty percent capacity");
		tempList.Add ("wear sunglasses");
		tempList.Add ("be against the establishment");
		tempList.Add ("be addressed by a nickname of my choosing");
		
		_idealJob1 = tempList;
		
		tempList = new List<string>();
		
		tempList.Add ("questions");
		tempList.Add ("underly ripe fruits");
		tempList.Add ("irrelevant protection of ethics in things");
		tempList.Add ("the wind");
		tempList.Add ("council tax");
		tempList.Add ("overly verbose anthropomorphic animals");
		tempList.Add ("[NAME]s");
		tempList.Add ("pipsqueaks in the gym");
		tempList.Add ("the unpopularity of flares");
		tempList.Add ("happy endings");
		tempList.Add ("flim-flammery");
		
		_annoyances = tempList;
		
		tempList = new List<string>();
		
		tempList.Add ("the");
		tempList.Add ("lumpy");
		tempList.Add ("tiny");
		tempList.Add ("");
		tempList.Add ("big old");
		tempList.Add ("DJ");
		tempList.Add ("kiss-me");
		tempList.Add ("detective");
		
		_nickname1 = tempList;
		
		tempList = new List<string>();
		
		tempList.Add ("mud");
		tempList.Add ("black");
		tempList.Add ("frumpy");
		tempList.Add ("scowl");
		tempList.Add ("cartwheelsey");
		tempList.Add ("one-eyed");
		tempList.Add ("cactus");
		tempList.Add ("feathery");
		tempList.Add ("bent");
		
		_nickname2 = tempList;
		
		tempList = new List<string>();
		
		tempList.Add ("princess");
		tempList.Add ("dragon");
		tempList.Add ("falcon");
		tempList.Add ("groundhog");
		tempList.Add ("mcgee");
		tempList.Add ("ball");
		tempList.Add ("fist");
		tempList.Add ("creature of the swamp");
		
		_nickname3 = tempList;
		
		
		
	}
	
	public string GenerateFilmGenre(){
		
		// Joins one pick from each film list (8, 9 and 7 entries) with spaces. Picking steampunk,
		// occult and sagas yields "steampunk occult sagas".
		return OptionLibrary.ReturnRandomChoice(_filmGenre1) + " " + OptionLibrary.ReturnRandomChoice(_filmGenre2) + " " + OptionLibrary.ReturnRandomChoice(_filmGenre3);
		
		
		
	}
	
	public string GenerateMusicGenre(){
		
		// Takes two picks from lists of 13 and 11 entries, separated by a space; for example, acid
		// and disco give "acid disco".
		return OptionLibrary.ReturnRandomChoice(_musicGenre1) + " " + OptionLibrary.ReturnRandomChoice(_musicGenre2);
		
	}
	
	public string GenerateSuperhero(){
		// The first pick is followed by a comma and the rest by spaces. So aquatic, mind reading,
		// philanthropist and "with two sidekicks" give "aquatic, mind reading philanthropist with
		// two sidekicks".
		return OptionLibrary.ReturnRandomChoice(_superHero1) + ", " + OptionLibrary.ReturnRandomChoice(_superHero2) + " " + OptionLibrary.ReturnRandomChoice(_superHero3) + " " + OptionLibrary.ReturnRandomChoice(_superHero4);
	}
	
	public string GenerateIdealJob(){
		
		// need to get three random options
		
		List<string> tempList = new List<string>();
		
		// The picks work on a copy because Remove is used below. Removing from _idealJob1 itself
		// would shrink it for every later call.
		foreach (string option in _idealJob1){
			
			tempList.Add(option);
		}
		
		// Each pick is removed from the copy before the next draw, so the three options differ:
		// the 17 entries drop to 16 and then 15 choices.
		string firstOption = OptionLibrary.ReturnRandomChoice(tempList);
		tempList.Remove (firstOption);
		
		string secondOption = OptionLibrary.ReturnRandomChoice(tempList);
		tempList.Remove (secondOption);
		
		string thirdOption = OptionLibrary.ReturnRandomChoice(tempList);		
		
		// Formats the three picks as a list with a final "and", e.g. "drink tea, take naps and
		// wear sunglasses".
		return firstOption + ", " + secondOption + " and " + thirdOption;
		
		
		
	}
	
	public string GenerateAnnoyances(){
		
		List<string> tempList = new List<string>();
		
		// Uses the same copy-and-remove scheme as GenerateIdealJob, here drawing five different
		// entries from the 11 annoyances.
		foreach (string option in _annoyances){
			
			tempList.Add(option);
		}
		
		string firstOption = OptionLibrary.ReturnRandomChoice(tempList);
		tempList.Remove (firstOption);
		
		string secondOption = OptionLibrary.ReturnRandomChoice(tempList);
		tempList.Remove (secondOption);
		
		string thirdOption = OptionLibrary.ReturnRandomChoice(tempList);
		tempList.Remove (thirdOption);
		
		string fourthOption = OptionLibrary.ReturnRandomChoice(tempList);
		tempList.Remove (fourthOption);
		
		string fifthOption = OptionLibrary.ReturnRandomChoice(tempList);
		tempList.Remove (fifthOption);
		
		// Picks are joined with % and no spaces, e.g. "the wind%council tax%questions%happy
		// endings%flim-flammery".
		return firstOption + "%" + secondOption + "%" + thirdOption + "%" + fourthOption + "%" + fifthOption;
		
	}
	
	public string GenerateNickname(){
		
		// Takes one pick from each nickname list (8, 9 and 8 entries), separated by spaces, e.g.
		// "lumpy cactus dragon".
		return OptionLibrary.ReturnRandomChoice(_nickname1) + " " + OptionLibrary.ReturnRandomChoice(_nickname2) + " " + OptionLibrary.ReturnRandomChoice(_nickname3);
		
	}
	
	
}
