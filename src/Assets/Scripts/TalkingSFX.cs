/*
 * Plays one randomly chosen AudioSource from this GameObject each time the scene's AnimateDialogue
 * raises EventPlayAudio, listening only while this component is enabled.
 */
using UnityEngine;

public class TalkingSFX : MonoBehaviour 
{
	private AudioSource[] _audioSources;
	private AnimateDialogue _animateDialogue;

	void Awake()
	{
		_audioSources = GetComponents<AudioSource>();
		_animateDialogue = FindObjectOfType<AnimateDialogue>();
    }

	void OnEnable()
	{
		_animateDialogue.EventPlayAudio += PlayAudio;
	}

	void OnDisable()
	{
		_animateDialogue.EventPlayAudio -= PlayAudio;
	}

	public void PlayAudio()
	{
		int rand = Random.Range(0, _audioSources.Length);

        _audioSources[rand].Play();
	}
}
