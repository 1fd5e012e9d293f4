// Stand-in for the Unity engine (UnityEngine): the built-in components and assets that the scripts use.
// They keep what they were told, for the host's screen and the tests to read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public int PlayCount;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// Here isPlaying stays true until Stop is called, while in Unity it turns false by itself
        /// when the clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            PlayCount++;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animation : Behaviour
    {
        public string LastPlayed;

        public bool Play()
        {
            return Play("default");
        }

        /// <summary>
        /// This always returns true and only records the name; Unity returns false when there is no
        /// such animation to play.
        /// </summary>
        public bool Play(string animation)
        {
            LastPlayed = animation;
            return true;
        }
    }

    public struct AnimatorStateInfo
    {
    }

    public class StateMachineBehaviour
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    // The controller is what the host sets: the behaviour of the state that each trigger leads to,
    // and how long such a state plays before it goes back to idle
    public class Animator : Behaviour
    {
        public Dictionary<string, StateMachineBehaviour> StateBehaviours = new Dictionary<string, StateMachineBehaviour>();
        public float StateLength = 1f;
        public string LastTrigger;
        public string CrossFadedTo;

        private readonly Dictionary<string, int> _integers = new Dictionary<string, int>();
        private StateMachineBehaviour _playing;
        private float _stateTime;

        public void SetTrigger(string name)
        {
            LastTrigger = name;
            ExitState();
            if (StateBehaviours.TryGetValue(name, out _playing))
            {
                _stateTime = 0f;
                _playing.OnStateEnter(this, new AnimatorStateInfo(), 0);
            }
        }

        public void SetInteger(string name, int value)
        {
            _integers[name] = value;
        }

        public int GetInteger(string name)
        {
            return _integers.TryGetValue(name, out int value) ? value : 0;
        }

        /// <summary>
        /// Only records the state name: no state changes and no state behaviour is called, unlike
        /// Unity's CrossFade.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration)
        {
            CrossFadedTo = stateName;
        }

        private void Update()
        {
            _stateTime += Time.deltaTime;
            if (_stateTime >= StateLength)
                ExitState();
        }

        private void ExitState()
        {
            StateMachineBehaviour playing = _playing;
            _playing = null;
            playing?.OnStateExit(this, new AnimatorStateInfo(), 0);
        }
    }

    public class Camera : Behaviour
    {
    }

    public class Material : Object
    {
    }

    public class SkinnedMeshRenderer : Component
    {
        public Material material;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type Type;

        public RequireComponent(Type requiredComponent)
        {
            Type = requiredComponent;
        }
    }

    public sealed class ExecuteInEditMode : Attribute
    {
    }

    public sealed class SerializeField : Attribute
    {
    }
}
