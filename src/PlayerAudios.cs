/*
 * Plays the player's sounds on four AudioSources: one each for footsteps, voice, actions and
 * pickups. Keeping them apart means a pickup or jump sound does not cut off a looping footstep or
 * a voice line. Handlers for coin, combo, landing, lane change, strike and move-state
 * notifications route each clip to its source.
 */
using UnityEngine;

public class PlayerAudios : MonoBehaviour {
    [SerializeField] private AudioClip _jumpSound;
    [SerializeField] private AudioClip[] _jumpVoiceSounds;
    [SerializeField] private AudioClip _hurtAhDead;
    [SerializeField] private AudioClip _flyVoice;
    [SerializeField] private AudioClip _landSound;
    [SerializeField] private AudioClip _knockbackSound;
    [SerializeField] private AudioClip _pickupCoinSound;
    [SerializeField] private AudioClip _pickupComboSound;
    [SerializeField] private AudioClip _strikeSound;
    [SerializeField] private AudioClip _changeLaneSound;
    [SerializeField] private AudioClip _footstepSound;

    [SerializeField] private AudioSource _footstepAudioSource;
    [SerializeField] private AudioSource _voiceAudioSource;
    [SerializeField] private AudioSource _actionAudioSource;
    [SerializeField] private AudioSource _pickupAudioSource;

    void OnEnable () {
	}

	void OnDisable() {
    }

    void OnGetCoin() {
        PlayPickupAudio(_pickupCoinSound);
    }

	void OnLandGround(float landVelocity) {
		// Only hard landings make a sound: a landVelocity of -12 plays at half volume, -8 plays
		// nothing, and nothing plays over an action clip that is still running.
		if (_landSound && !_actionAudioSource.isPlaying && landVelocity < -10f) {
			PlayActionAudio(_landSound, 0.5f);
		}
	}

	void OnLaneChange(ObjectLocation lane, bool turnRight, bool knockback) {
		PlayActionAudio(knockback ? _knockbackSound : _changeLaneSound);
	}

	void OnMoveStateChange(PlayerMoveModel.State moveState) {
		// Jump, Dead and Fly stop the footstep loop first, Run starts it, and other states leave
		// it as it is.
		switch(moveState) {
            case PlayerMoveModel.State.Jump:
                _footstepAudioSource.Stop();
                PlayJump();
                break;

            case PlayerMoveModel.State.Run:
                PlayFootstep(_footstepSound, 0.75f);
                break;

            case PlayerMoveModel.State.Dead:
                _footstepAudioSource.Stop();
                PlayVoiceAudio(_hurtAhDead, 0.6f);
                break;

            case PlayerMoveModel.State.Fly:
                _footstepAudioSource.Stop();
                PlayVoiceAudio(_flyVoice, 0.8f);
                break;
		}
	}

    void OnCombo() {
        PlayPickupAudio(_pickupComboSound);
    }

    bool IsPlayingVoice() {
        return _voiceAudioSource.isPlaying;
    }

    void PlayJump() {   
        // Random.Range(0, 100) % 3 is 0 for 34 of the 100 values. So about one jump in three tries
        // a random voice clip, and only when no voice is playing; otherwise the jump sound plays.
        int randNumber = Random.Range(0, 100) % 3;
        if (randNumber == 0 && !IsPlayingVoice()) {
            _actionAudioSource.Stop();
            PlayVoiceAudio(_jumpVoiceSounds[Random.Range(0, _jumpVoiceSounds.Length)], 0.6f);
        } else {
            PlayActionAudio(_jumpSound);
        }
    }

    void PlayerStrikeSound(Vector3 strikePosition) {
        PlayActionAudio(_strikeSound);
    }

    void PlayFootstep(AudioClip footstepClip, float pitch) {
        // Restarts only when the source is stopped or the pitch has changed, so repeated Run
        // notifications do not restart the loop.
        if (!_footstepAudioSource.isPlaying || pitch != _footstepAudioSource.pitch) {
            _footstepAudioSource.pitch = pitch;
            _footstepAudioSource.PlayClip(footstepClip, true);
        }
    }

    /// <summary>
    /// Each call sets the volume before playing, so a half-volume landing does not carry over to
    /// later clips.
    /// </summary>
    void PlayActionAudio(AudioClip clip, float volume = 1) {
        if (_actionAudioSource.enabled) {
            _actionAudioSource.volume = volume;
            _actionAudioSource.PlayClip(clip);
        }
    }

    void PlayPickupAudio(AudioClip clip, float volume = 1) {
        if (_pickupAudioSource.enabled) {
            _pickupAudioSource.volume = volume;
            _pickupAudioSource.PlayClip(clip);
        }
    }

    void PlayVoiceAudio(AudioClip clip, float pitch = 0.6f) {
        _voiceAudioSource.pitch = pitch;
        _voiceAudioSource.PlayClip(clip);
    }
}
