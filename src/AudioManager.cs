/*
 * The game's music and sounds. It is made on first use on its own object, kept across scenes, with
 * one AudioSource for the music and one for the sounds; each call plays the clip it names from
 * Resources/Audio. CloseMusic(open) turns the music on (resuming the current tune) or off; callers
 * close it before loading a scene and reopen it with the last music state afterwards. The settings
 * button sets the music and then the sound switch: CloseSound keeps the music state chosen at that
 * moment as the last music state, and both switches are saved in PlayerPrefs.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	private static AudioManager _instance;
	public static AudioManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("AudioManager").AddComponent<AudioManager>();
			}
			return _instance;
		}
	}

	private AudioSource musicSource;
	private AudioSource soundSource;
	private bool musicOn;
	private bool lastMusicState;

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
		musicSource = gameObject.AddComponent<AudioSource>();
		musicSource.loop = true;
		soundSource = gameObject.AddComponent<AudioSource>();
		lastMusicState = PlayerPrefs.GetInt("Music", 1) == 1;
		musicOn = lastMusicState;
		soundSource.enabled = PlayerPrefs.GetInt("Sound", 1) == 1;
	}

	void Start()
	{
		// 启动时播放登录音乐
		if (musicSource.clip == null)
		{
			PlayBGMLogin();
		}
	}

	AudioClip Load(string name)
	{
		return Resources.Load<AudioClip>("Audio/" + name);
	}

	void PlayMusic(string name)
	{
		musicSource.clip = Load(name);
		if (musicOn)
		{
			musicSource.Play();
		}
	}

	void PlaySound(string name)
	{
		soundSource.PlayClip(Load(name));
	}

	#region 开关
	public bool GetMusic()
	{
		return musicOn;
	}

	public bool getLastMusicState()
	{
		return lastMusicState;
	}

	public void CloseMusic(bool open = false)
	{
		musicOn = open;
		if (!open)
		{
			musicSource.Stop();
		}
		else if (musicSource.clip != null && !musicSource.isPlaying)
		{
			musicSource.Play();
		}
	}

	public bool GetSound()
	{
		return soundSource.enabled;
	}

	public void CloseSound(bool open)
	{
		soundSource.enabled = open;
		lastMusicState = musicOn;
		PlayerPrefs.SetInt("Music", lastMusicState ? 1 : 0);
		PlayerPrefs.SetInt("Sound", open ? 1 : 0);
	}
	#endregion

	#region 音乐
	public void PlayBGMLogin()
	{
		PlayMusic("BGM_Login");
	}

	public void PlayBGMIngame()
	{
		PlayMusic("BGM_InGame");
	}
	#endregion

	#region 界面音效
	public void OnButtonClick(BUTTON_CLICK_SOUND type)
	{
		PlaySound("Button_" + type.ToString());
	}

	public void Lucky()
	{
		PlaySound("Lucky");
	}

	public void Victory()
	{
		PlaySound("Victory");
	}

	public void Fail()
	{
		PlaySound("Fail");
	}

	public void InUIChoosePlayerSay(int playerId)
	{
		PlaySound("ChooseSay_" + playerId);
	}
	#endregion

	#region 游戏音效
	public void InGamePlayerSay(int playerId)
	{
		PlaySound("InGameSay_" + playerId);
	}

	public void OnLaneChange(ObjectLocation lane, bool turnRight, bool knockback)
	{
		PlaySound(knockback ? "Knockback" : "ChangeLane");
	}

	public void OnMoveStateChange(PlayerMoveModel.State moveState)
	{
		switch (moveState)
		{
			case PlayerMoveModel.State.Jump:
				PlaySound("Jump");
				break;
			case PlayerMoveModel.State.Dead:
				PlaySound("Dead");
				break;
			case PlayerMoveModel.State.Fly:
				PlaySound("Fly");
				break;
		}
	}

	public void PlayerStrikeSound(Vector3 strikePosition)
	{
		if (GetSound())
		{
			AudioSource.PlayClipAtPoint(Load("Strike"), strikePosition);
		}
	}

	public void PlayHit()
	{
		PlaySound("Hit");
	}

	public void PlayShot()
	{
		PlaySound("Shot");
	}

	public void OnGetCoin()
	{
		PlaySound("GetCoin");
	}

	public void OnGetDiamond()
	{
		PlaySound("GetDiamond");
	}

	public void OnGetBox()
	{
		PlaySound("GetBox");
	}

	public void OnGetCard()
	{
		PlaySound("GetCard");
	}

	public void OnGetMap()
	{
		PlaySound("GetMap");
	}

	public void OnGetProp()
	{
		PlaySound("GetProp");
	}

	public void OnGetAir()
	{
		PlaySound("GetAir");
	}

	public void OnGetBigJump()
	{
		PlaySound("GetBigJump");
	}

	public void OnGetSpeedUp()
	{
		PlaySound("GetSpeedUp");
	}

	public void BearRoar()
	{
		PlaySound("BearRoar");
	}

	public void Boss1Roar()
	{
		PlaySound("Boss1Roar");
	}

	public void Boss2Roar()
	{
		PlaySound("Boss2Roar");
	}

	public void Boss1Death()
	{
		PlaySound("Boss1Death");
	}

	public void Boss2Death()
	{
		PlaySound("Boss2Death");
	}
	#endregion
}
