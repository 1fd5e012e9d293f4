/*
 * Plays a reaction animation on this object's Animator when the static EventEmotionResponse event
 * reports "negative", "neutral" or "positive". It subscribes while enabled and unsubscribes when
 * disabled.
 */
using UnityEngine;

public class AnimationTriggers : MonoBehaviour {

	private Animator _animator;

	public static bool PlayingResponse;

	// Use this for initialization
	void OnEnable () {
	
		_animator = GetComponent<Animator> ();


		ResponseGenerator.EventEmotionResponse += HandleEventEmotionResponse;
	
	}

	void OnDisable(){

		ResponseGenerator.EventEmotionResponse -= HandleEventEmotionResponse;
		
	
		
	}

	
		void HandleEventEmotionResponse (string inCommon)
		{
		// Any other string matches no case and sets no trigger.
		switch(inCommon){
		
		case "negative":
			
			_animator.SetTrigger("badReaction");
			
			break;
			
		case "neutral":
			
			_animator.SetTrigger("neutralReaction");
			
			break;
			
		case "positive":
			
			_animator.SetTrigger("goodReaction");
			
			break;
			
		}
		}

}
