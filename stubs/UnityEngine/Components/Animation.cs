// Stand-in for the Unity engine's Animation, AnimationState, AnimationClip, WrapMode and TrackedReference: nothing moves, but clip times run and playing states are kept.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public class TrackedReference
    {
    }

    // length (seconds) and wrapMode are set by the host; a blank clip lasts 1 s and plays once.
    public class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;
    }

    public class AnimationState : TrackedReference
    {
        public string name;
        public float time;
        public float speed = 1f;
        public bool enabled;
        public WrapMode wrapMode;

        readonly AnimationClip _clip;

        internal AnimationState(string name, AnimationClip clip)
        {
            this.name = name;
            _clip = clip;
            wrapMode = clip.wrapMode;
        }

        public AnimationClip clip { get { return _clip; } }
        public float length { get { return _clip.length; } }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 0f; }
            set { time = value * length; }
        }
    }

    // Clips come from AddClip (host) or the default clip; a name that was never added gets a blank 1 s clip
    // when it is played or looked up with this[name]. Clip times advance in Step, called by the frame loop after Update.
    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;

        AnimationClip[] _clips = new AnimationClip[0];
        string[] _clipNames = new string[0];

        class Playback
        {
            public readonly List<AnimationState> states = new List<AnimationState>();
            public readonly List<string> queue = new List<string>();
        }

        // The play state is not copied by Instantiate.
        [NonSerialized]
        Playback _playback;

        Playback Data
        {
            get
            {
                if (_playback == null)
                {
                    _playback = new Playback();
                    for (int i = 0; i < _clips.Length; i++)
                        _playback.states.Add(new AnimationState(_clipNames[i], _clips[i]));
                }
                return _playback;
            }
        }

        AnimationState FindState(string name, bool create)
        {
            Playback p = Data;
            foreach (AnimationState s in p.states)
            {
                if (s.name == name)
                    return s;
            }
            AnimationClip c = clip != null && clip.name == name ? clip : null;
            if (c == null)
            {
                if (!create)
                    return null;
                c = new AnimationClip { name = name };
            }
            AnimationState state = new AnimationState(name, c);
            p.states.Add(state);
            return state;
        }

        // Host API (as Unity's Animation.AddClip).
        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationClip[] clips = new AnimationClip[_clips.Length + 1];
            string[] names = new string[_clipNames.Length + 1];
            _clips.CopyTo(clips, 0);
            _clipNames.CopyTo(names, 0);
            clips[_clips.Length] = clip;
            names[_clipNames.Length] = newName;
            _clips = clips;
            _clipNames = names;
            if (_playback != null && FindState(newName, false) == null)
                _playback.states.Add(new AnimationState(newName, clip));
        }

        public AnimationState this[string name]
        {
            get { return FindState(name, true); }
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = FindState(name, false);
            return s != null ? s.clip : null;
        }

        public int GetClipCount()
        {
            return Data.states.Count;
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in Data.states)
                {
                    if (s.enabled)
                        return true;
                }
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = FindState(name, false);
            return s != null && s.enabled;
        }

        public bool Play()
        {
            return clip != null && Play(clip.name);
        }

        // Stops the other clips; a clip that is already playing goes on from where it is, as in Unity.
        public bool Play(string animation)
        {
            AnimationState target = FindState(animation, true);
            Playback p = Data;
            p.queue.Clear();
            foreach (AnimationState s in p.states)
            {
                if (s != target)
                    Rewind(s);
            }
            target.enabled = true;
            return true;
        }

        // No blending here: the same as Play.
        public void CrossFade(string animation)
        {
            Play(animation);
        }

        // Plays the clip once all the others have stopped.
        public AnimationState PlayQueued(string animation)
        {
            AnimationState s = FindState(animation, true);
            if (isPlaying)
                Data.queue.Add(animation);
            else
                Play(animation);
            return s;
        }

        public void Stop()
        {
            Playback p = Data;
            p.queue.Clear();
            foreach (AnimationState s in p.states)
                Rewind(s);
        }

        static void Rewind(AnimationState s)
        {
            s.enabled = false;
            s.time = 0f;
        }

        public IEnumerator GetEnumerator()
        {
            return Data.states.ToArray().GetEnumerator();
        }

        internal static void Step(float dt)
        {
            foreach (Object o in FindObjectsOfType(typeof(Animation)))
            {
                Animation a = (Animation)o;
                if (a.enabled)
                    a.Advance(dt);
            }
        }

        void Advance(float dt)
        {
            Playback p = _playback;
            if (p == null)
                return;
            bool playing = false;
            foreach (AnimationState s in p.states)
            {
                if (!s.enabled)
                    continue;
                s.time += dt * s.speed;
                if (s.wrapMode == WrapMode.ClampForever)
                    s.time = Mathf.Clamp(s.time, 0f, s.length);
                else if (s.wrapMode != WrapMode.Loop && s.wrapMode != WrapMode.PingPong && (s.time >= s.length || s.time < 0f))
                    Rewind(s);  // a clip that plays once stops at its end and goes back to the start
                playing |= s.enabled;
            }
            if (!playing && p.queue.Count > 0)
            {
                AnimationState next = FindState(p.queue[0], true);
                p.queue.RemoveAt(0);
                next.time = 0f;
                next.enabled = true;
            }
        }
    }
}
