/*
 * A map pickup that removes itself if its map is already owned or the mode is theme or card. When
 * it touches the player, it plays a sound, raises the account's map count and save flag, records
 * the map in the current mission, and raises the pick event before destroying itself.
 */
using UnityEngine;

public class MapItem : MonoBehaviour
{
    public int mapId;


    public static MapItem instance;


    void Start()
    {
        instance = this;

        // The first five characters of the object name must be digits: "10023_map" gives 10023,
        // and shorter or non-numeric names throw.
        mapId = int.Parse( gameObject.name.Substring( 0, 5 ) );
        if( Account.instance.getMapList().Contains( mapId ) ||
			MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_THEME ||
			MonoSingleton<UIManager>.Instance.m_Game_Type == GAME_MODE_TYPE.GAME_MODE_CARDMODE)
        {
            Destroy( gameObject );
        }
    }

    void OnTriggerEnter( Collider Other )
    {
        if( Other.tag == "Player" )
        {
            BeAte();
        }
    }

    void BeAte()
    {
		AudioManager.instance.OnGetMap();
        Account.instance.addMapCount( 1 );
		Account.instance.setM_save_f( true );
        MissionManager.instance.getCurrentMissionInfo().currentItem.Add( mapId );
        MissionManager.instance.getCurrentMissionInfo().setCurrentValue( MissionControlType.MISSION_CONTROL_MAPITEM,
            MissionManager.instance.getCurrentMissionInfo().getCurrentValue( MissionControlType.MISSION_CONTROL_MAPITEM ) + 1 );

        MissionManager.instance.inGame.Player.LevelModel.OnPickMapItem.Invoke();

        Destroy( gameObject );
    }
}
