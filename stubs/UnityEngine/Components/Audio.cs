// Stand-in for the Unity engine's AudioSource and AudioClip: nothing is heard; a source keeps what it plays and for how long.
namespace UnityEngine
{
    // length (seconds) is set by the host; a blank clip lasts 1 s.
    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;

        [System.NonSerialized]
        bool _playing;
        [System.NonSerialized]
        float _startedAt;

        // From Play until Stop, or until a clip that does not loop has run its length (at this pitch, in real time).
        public bool isPlaying
        {
            get
            {
                if (_playing && !loop && clip != null && pitch != 0f
                    && Time.realtimeSinceStartup - _startedAt >= clip.length / System.Math.Abs(pitch))
                    _playing = false;
                return _playing;
            }
        }

        public void Play()
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            _playing = clip != null;
            _startedAt = Time.realtimeSinceStartup;
        }

        public void Stop()
        {
            _playing = false;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Debug.Log("PlayClipAtPoint " + (clip != null ? clip.name : "null") + " at " + position);
        }
    }
}
