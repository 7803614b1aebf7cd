/*
 * Chooses which intro plays when a mission starts. On a first play, Start begins the in-game music
 * and activates startAnim1 or startAnim2 according to the mission's startAndEndAnimType. StartAnim
 * does the same in mission mode, except that a boss mission skips the intro and starts the game
 * directly. Type values other than 1 and 2 activate nothing.
 */
using UnityEngine;

public class StartAnimControl : MonoBehaviour {
    [SerializeField]
    GameObject startAnim1;
    [SerializeField]
    GameObject startAnim2;
	
    public void StartAnim ()
    {
        if (MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_MISSION)
        {   
			if (MissionManager.instance.getCurrentMissionInfo().getMasterTraditionType() == MissionControlType.MISSION_CONTROL_BOSS)
            {
                MissionManager.instance.inGame.StartGame();
        }
        else
        {
                switch (MissionManager.instance.getCurrentMissionInfo().startAndEndAnimType)
                {
                    case 1:
                        startAnim1.SetActive(true);
                        break;
                    case 2:
                        startAnim2.SetActive(true);
                        break;
                    default:
                        break;
                }
            }
        }
    }

	// Use this for initialization
	void Start () {

        // Unless Account reports a first play, Start leaves both intros inactive.
        if (Account.instance.getIsFristPlay())
        {
            AudioManager.instance.PlayBGMIngame();
            switch (MissionManager.instance.getCurrentMissionInfo().startAndEndAnimType)
            {
                case 1:
                    startAnim1.SetActive(true);
                    break;
                case 2:
                    startAnim2.SetActive(true);
                    break;
                default:
                    break;
            }
        }
	}
	
}
