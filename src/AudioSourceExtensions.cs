/*
 * Extension helpers for AudioSource that do nothing when the source is disabled. They set and play
 * a clip, or play a random clip from an array. As coroutines, they play and then call back when
 * the clip ends, or play while fading the volume to zero over a duration.
 */
using UnityEngine;
using System.Collections;

public static class AudioSourceExtensions
{
    public static void PlayClip( this AudioSource audioSource, AudioClip audioClip, bool isloop = false )
    {
        if( audioSource.enabled )
        {
            audioSource.clip = audioClip;
            audioSource.loop = isloop;
            audioSource.Play();
        }
    }
    
    public static IEnumerator PlayClip( this AudioSource audioSource, AudioClip audioClip, System.Action onComplete )
    {
        if( audioSource.enabled )
        {
            audioSource.PlayClip( audioClip );
            // Runs only when driven by StartCoroutine; onComplete is called without a null check
            // here, unlike in FadeOut.
            while( audioSource.isPlaying ) { yield return null; }
            onComplete();
        }
    }
    
    public static void PlayRandomClip( this AudioSource audioSource, AudioClip[] clips )
    {
        if( audioSource.enabled )
        {
            // The int Random.Range excludes the max, so any index from 0 to Length−1 can come up;
            // an empty array cannot be indexed.
            int randomId = Random.Range( 0, clips.Length );
            audioSource.PlayClip( clips[ randomId ] );
        }
    }
    
    public static IEnumerator FadeOut( this AudioSource audioSource, AudioClip audioClip,float duration ,System.Action onComplete )
    {
        if( audioSource.enabled )
        {
            audioSource.PlayClip( audioClip );
            float startingVolume = audioSource.volume;
            while( audioSource.volume > 0f )
            {
                // Linear fade: starting volume 1 with duration 2 drops 0.5 per second and reaches
                // 0 after about 2 seconds, and the volume is left at 0.
                audioSource.volume -= Time.deltaTime * startingVolume / duration;
                yield return null;
            }
            if( onComplete != null )
            {
                onComplete();
            }
        }
    }
}
