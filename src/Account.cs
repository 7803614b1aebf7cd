/*
 * Holds one player's progress as a scene-persistent singleton: currency, owned heroes, pets and
 * mounts, items, story flags, mission stars, VIP and gift claims, daily sign-in and mission
 * tickets. Start seeds a new-player default state, initialises the definition managers, then calls
 * load, which overwrites those defaults from a comma-separated string under the "account"
 * PlayerPrefs key. Mutators set the dirty flag m_save_f, and Update calls save every frame, so a
 * flagged change is written at most one frame later. Each owned actor's own data is stored under a
 * separate PlayerPrefs key named by its id. save and load must read and write the tokens in
 * exactly the same order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class Account : MonoBehaviour {

	//------------------------------------------------------------
	public int chaseComputerID;

	/// <summary>
	/// ObscuredInt converts implicitly to and from int, so the arithmetic and comparisons below
	/// behave as with plain ints.
	/// </summary>
	protected ObscuredInt m_coin_num;
	protected ObscuredInt m_gems_num;
	/// <summary>
	/// One claim slot per VIP gift index 0 to 2; 1 means claimed. SetVIPGift and GetVIPGift index
	/// it directly, so callers must pass 0, 1 or 2.
	/// </summary>
	protected int[] m_vip_gift = new int[] {0,0,0};
	protected int m_vip_level;
	protected int m_level;
	protected int m_current_player_id;
	protected int m_current_pet_id;
	protected int m_current_horse_id;
	protected List<int> m_owner_players = new List<int>();
	protected List<int> m_owner_pets = new List<int>();
	protected List<int> m_owner_horses = new List<int>();
	protected Dictionary<int,int> m_owner_pets_chips = new Dictionary<int,int>();
	protected Dictionary<int,int> m_owner_horses_chips = new Dictionary<int,int>();
	private List<int> m_owner_giftbag = new List<int>();
	protected Vector2 m_noviceGift;
	protected Dictionary<int,int> m_signGiftData = new Dictionary<int,int>();
	protected Dictionary<int,int> m_noviceGiftData = new Dictionary<int,int>();
	protected Dictionary<ObscuredInt,ObscuredInt> m_owner_items = new Dictionary<ObscuredInt,ObscuredInt>();
		// key[item_id] == value[count]  id z item数据库中的唯一ID
																   
	protected List<int> m_map_items = new List<int>();
	protected Dictionary<ObscuredInt, ObscuredInt> m_story = new Dictionary<ObscuredInt, ObscuredInt>();
	/// <summary>
	/// Twenty read flags. save and load loop over the full length with no count prefix, so resizing
	/// this array changes the saved format.
	/// </summary>
	protected bool[] m_story_read = new bool[20];
	protected int m_max_mission = 1;
	/// <summary>
	/// Sized by GameParam.MAX_MISSION_COUNT; only the first m_max_mission entries are saved and
	/// summed.
	/// </summary>
	protected int[] m_mission_stars = new int[GameParam.MAX_MISSION_COUNT];
	protected ObscuredInt m_mapCounts;
	/// <summary>
	/// Stored as an int so it fits the integer save format; 1 means first play and any other value
	/// means not.
	/// </summary>
	private int isFristPlay = 1;

	/// <summary>
	/// Dirty flag: save writes only while it is true and clears it afterwards.
	/// </summary>
	protected bool m_save_f;

	public bool signBagDisplay = true;
	/// <summary>
	/// Kept as 1 or 0 rather than bool because it is saved through the integer token path.
	/// </summary>
	private int giftbagDisplay = 1;
	protected ObscuredInt m_cardtime;             //月卡领取时间
	protected int m_current_section_open;
	protected List<int> missionTickets = new List<int>();
	private DateTime lastDateTime;
	private DateTime lastSignDateTime;
	public bool fristSign;
	private int signCount;
	private bool isSign;
	public Umeng.GA.PaySource UmengPaySource = Umeng.GA.PaySource.AppStore;

    public void setM_save_f(bool key)
    {
        m_save_f = key;
    }
	public void setGiftbagDisplay(bool value)
	{
		// Converts the bool to the 1/0 form stored in the save string, then marks the account
		// dirty.
		if(value)
		{
			giftbagDisplay = 1;
		}
		else
		{
			giftbagDisplay = 0;
		}
		m_save_f = true;
	}
	public bool getGiftbagDisplay()
	{
		// Only 0 reads as hidden; any non-zero loaded value counts as shown.
		if(giftbagDisplay == 0)
		{
			return false;
		}
		else
		{
			return true;
		}
	}
	public int getVip_level()
	{
		return m_vip_level;
	}
	public void setIsSign(bool value)
	{
		isSign = value;
		m_save_f = true;
	}
	public bool getIsSign()
	{
		return isSign;
	}
	public void setSignCount(int value)
	{
		// Wraps a seven-day cycle: 8 becomes 1, while 1 to 7 are kept as given. This setter does
		// not mark the account dirty.
		if(value > 7)
		{
			signCount = 1;
		}
		else
		{
			signCount = value;
		}
	}
	public int getSignCount()
	{
		return signCount;
	}
	public DateTime getLastDateTime()
	{
		return lastDateTime;
	}
	public void setLastDateTime(DateTime currentDateTime)
	{
		lastDateTime = currentDateTime;
		m_save_f = true;
	}
	public DateTime getLastSignDateTime()
	{
		return lastSignDateTime;
	}
	public void setLastSignDateTime(DateTime currentDateTime)
	{
		lastSignDateTime = currentDateTime;
		m_save_f = true;
	}
	public void setIsFristPlay(int value)
	{
		isFristPlay = value;
	}
	public bool getIsFristPlay ()
	{
		// Only an exact 1 means first play, so a loaded 0 or any other value returns false.
		if(isFristPlay == 1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	public void setMapCount(int _count) {
		m_mapCounts = _count;
	}

	public void addMapCount(int _count) {
		m_mapCounts += _count;
	}
	
	public int getMapCount() {
		return m_mapCounts;
	}

	//-------------------------------------------------------------

	public bool addVip_level(int _vip_level)
	{
		// The level only ever rises. Each rise also adds one to m_cardtime; for example, going
		// from 0 to 2 adds 1, not 2. Lower or equal levels are ignored, and the result is true
		// either way.
		if(_vip_level > m_vip_level)
		{
			m_vip_level = _vip_level;
			m_cardtime += 1;
		}
		return true;
	}
	public void SetVIPGift(int _vip_level, bool reset = false)
	{
		// A reset clears all three slots whatever level was passed, and returns before marking the
		// account dirty.
		if(reset)
		{
			for(int i = 0 ;i < 3;++i)
				m_vip_gift [i] = 0;
            return;
        }

        // Sets the slot to 1 when it holds 0 or 1; a slot already above 1 is left as it is.
        if (m_vip_gift[_vip_level] <= 1)
            m_vip_gift[_vip_level] = 1;
    }
    public bool GetVIPGift(int viplevel)
    {
        return m_vip_gift[viplevel] == 1;
    }

	//-------------------------------------------------------------

	public void AddStory(int id) {
		// Keys are added once with value 1, so a repeated id changes nothing.
		if ( !m_story.ContainsKey(id) ) {
			m_story.Add(id, 1);
		}
	}
	public bool GetStory(int id) {
		if ( m_story.ContainsKey(id) ) {
			return m_story[ id ]>=1;
		}
		return false;
	}

	public void setStoryRead(int index, bool value) {
		m_story_read[index] = value;
		m_save_f = true;
	}
	public bool getStoryRead(int index) {
		return m_story_read[index];
	}
	

	public Dictionary<ObscuredInt, ObscuredInt> GetStory() {
		return m_story;
	}
	//-------------------------------------------------------------
	public float getAttr(int _atype) {
		// Sums one attribute over the current hero, pet and mount; any of them missing adds 0. For
		// example, hero 10 plus pet 5 with no mount gives 15.
		float result=0;
		{
			ActorInfo player = ActorInfoManager.instance.getActorInfo(m_current_player_id);
			if(player!=null) {
				result += player.getAttr(_atype);
			}
		}
		{
			ActorInfo pet = ActorInfoManager.instance.getActorInfo(m_current_pet_id);
			if(pet!=null) {
				result += pet.getAttr(_atype);
			}
		}
		{
			ActorInfo horse = ActorInfoManager.instance.getActorInfo(m_current_horse_id);
			if(horse!=null) {
				result += horse.getAttr(_atype);
			}
		}
		return result;
	}

	//-------------------------------------------------------------
	public int getGems() { return m_gems_num; }
	public bool isGems(int num) { 
		return m_gems_num >= num;
	}
	public bool addGems(int _gems) {
		// Rejects a change that would go negative: with 200 gems, adding -250 returns false and
		// leaves 200, while adding -150 leaves 50.
		if ( (m_gems_num + _gems) < 0 ) {
			return false;
		}
		m_gems_num += _gems;
		return true; 
	}
	//-------------------------------------------------------------
	public int getGoldCoin() { return m_coin_num; }
	public bool isGoldCoin(int num) { 
		return m_coin_num >= num; 
	}
	public bool addGoldCoin(int _coin) {
		// Same non-negative rule as addGems, applied to coins.
		if ( (m_coin_num + _coin) < 0 ) {
			return false;
		}
		m_coin_num += _coin;
		return true; 
	}

	//-------------------------------------------------------------
	public ObscuredInt getStarCount() {
		ObscuredInt result = 0;
		// Adds stars for missions 0 to m_max_mission - 1; getMissionStar returns 0 for indexes
		// outside the array.
		for(int i=0; i<m_max_mission; ++i) {
			result += getMissionStar(i);
		}
		return result;
	}


	//-------------------------------------------------------------
	static Account _instance;

	public static Account instance {
		get{ return _instance; }
	}
	//-------------------------------------------------------------
	void Update () {
		// Runs every frame; save does nothing unless m_save_f has been set since the last write.
		save();
	}

	public void setCurrentSectionOpenCount(int _count) {
		m_current_section_open = _count;
	}

	public int getCurrentSectionOpenCount() { return m_current_section_open; }
	//-------------------------------------------------------------
	void Awake () {
		// The first instance becomes the singleton and survives scene loads; any later copy
		// destroys its own GameObject.
		if ( _instance == null ) {
									 		
			_instance = this;
			GameObject.DontDestroyOnLoad(this);
		} else {
			Destroy(gameObject);
		}
	}

	void Start() {
		
		// Defaults for a new player. load below overwrites them only when a saved account string
		// exists.
		m_coin_num = 4000;
		m_gems_num = 200;
		m_vip_level = 0;
		SetVIPGift(1,true);
		m_level = 0;
		signCount = 1;
		giftbagDisplay = 1;
		
		// The definition managers are initialised before load, because load resolves saved actor
		// ids through ActorInfoManager.
		ActorExpDefManager.instance.initial();
		ActorDefManager.instance.initial();
		ItemDefManager.instance.initial();
		SkillDefManager.instance.initial();
		NovelDefManager.instance.initial();
		GiftBagDefManager.instance.initial();
		
		// Seeded heroes and items. load adds saved ones on top: addOwnerActor skips ids already
		// present, and a saved item count replaces a seeded one.
		m_owner_players.Add(101);
		m_owner_players.Add(111);
		m_owner_items.Add(1,3);
		m_owner_items.Add(2,3);
		m_owner_items.Add(3,3);
		m_owner_items.Add(5,3);
		m_owner_items.Add(6,3);
		
		for(int i=0; i<20; ++i) {
			m_story_read[i] = false;
		}
		
		for(int i=0; i<1; ++i) {
			AddStory(i+1);
		}

		load();

		// Raises a missing or zero saved value to 1, so at least one section is open.
		if(m_current_section_open <1)
			m_current_section_open =1;

		DateTime currentDateTime = DateTime.Now;

		
		// Year 1 is the DateTime default, meaning no sign-in date was ever stored, so the current
		// time is used instead.
		if(lastSignDateTime.Year == 1)
		{
			instance.setLastSignDateTime(currentDateTime);
		}
		
		
		if(getIsFristPlay())
		{
			// Equal only when the line above has just assigned currentDateTime, so this branch
			// runs on the very first launch. It then schedules the online gift at now plus the
			// configured minutes (10 gives now + 10 minutes), using 5 minutes when that value is
			// 0.
			if(lastSignDateTime == currentDateTime)
			{
				fristSign = true;
				int onLineGiftTime = UmengAnalytics.Instance.GetOnlineTimeGiftTime();
				if(onLineGiftTime != 0)
				{
					setLastDateTime(currentDateTime.AddMinutes(onLineGiftTime));
				}
				else
				{
					setLastDateTime(currentDateTime.AddMinutes(5));
				}
				setGiftbagDisplay(true);
			}
		}

	}

	public int getOwnerItemCount(int _id) {
		// Unknown ids report 0 rather than throwing.
		if ( m_owner_items.ContainsKey(_id) ) {
			return m_owner_items[_id];
		}
		return 0;
	}
	public bool addOwnerItem(int _id, int _count=1) {
		// Adjusts an existing entry and removes it only when it goes below zero: 3 plus -3 keeps
		// the key at 0, while 3 plus -4 removes it.
		if ( m_owner_items.ContainsKey(_id) ) {
			m_owner_items[_id] += _count;
			if ( m_owner_items[_id] < 0 ) {
				m_owner_items.Remove(_id);
			}
			return true;
		}
		else {
			// A new id is stored only with a positive count; zero or a negative count returns
			// false and stores nothing.
			if ( _count > 0 ) {
				m_owner_items.Add(_id, _count);
				return true;
			}
			return false;
		}


	}
		
	public void addOwnerActor(int _id) {
		// Sorts the id into the hero, pet or mount list by the type ActorInfoManager reports.
		// Other types are ignored, but the account is still marked dirty.
		ACTOR_TYPE type = ActorInfoManager.typeOf(_id);
		switch(type) {
		case ACTOR_TYPE.ACTOR_PLAYER:
			{
				if ( !m_owner_players.Contains(_id) ) {
					m_owner_players.Add( _id );
				}
			}
			break;

		case ACTOR_TYPE.ACTOR_PET:
			{
				if ( !m_owner_pets.Contains(_id) ) {
					m_owner_pets.Add( _id );
				}
			}
			break;

		case ACTOR_TYPE.ACTOR_HORSE:
			{
				if ( !m_owner_horses.Contains(_id) ) {
					m_owner_horses.Add( _id );
				}
			}
			break;
		}
		m_save_f = true;
	}

	public bool isOwnerActor(int _id) {
		return m_owner_players.Contains(_id) ||
			   m_owner_pets.Contains(_id) ||
			   m_owner_horses.Contains(_id);
	}
//	礼包购买状态
	public void addOwnerGiftbag(int _id) {
		// Each gift bag id is recorded once; later purchases of the same id leave the list
		// unchanged.
		if ( !m_owner_giftbag.Contains(_id) ) {
			m_owner_giftbag.Add( _id );
		}
		m_save_f = true;
	}
	public bool getOwnerGiftbag(int _id) {
		for(int i = 0 ; i < m_owner_giftbag.Count ; ++i)
		{
			if(m_owner_giftbag[i] == _id)
			{
				return true;
			}
		}
		return false;
	}
	public int getOwnerGiftbagCount()
	{
		return m_owner_giftbag.Count;
	}

	public List<int> getOwnerPlayers() {
		return m_owner_players;
	}


	public bool gavenItem(int _item_id,int _item_count) {
		bool timeToSave = false;
    // Routes a reward by id: listed actor ids become owned actors, PATCH adds to the map count,
    // COIN and DIAMOND go to currency, and the consumables go to the item table. The result is
    // true for any matched id and false for unknown ids, whether or not the currency change
    // succeeded.
    switch(_item_id) {
			
		case 101:	
		case 102:
		case 201:
		case 202:
		case 203:
		case 204:	
		case 111:	
		case 113:
		case 301:
		case 302:
		case 303:
		case 121:
		case 131:

			{
			addOwnerActor(_item_id);
			timeToSave = true;
			}
		break;


		case (int)ITEM_ID.PATCH:
			{
			addMapCount(_item_count);
			timeToSave = true;
			}
		break;

		case (int)ITEM_ID.COIN:
		{
			addGoldCoin(_item_count);
			timeToSave = true;
		}
		break;

		case (int)ITEM_ID.DIAMOND:
			{
				addGems(_item_count);
				timeToSave = true;
			
			}
			break;
    case (int)ITEM_ID.MAGNET:
			case (int)ITEM_ID.SHIELD:
			case (int)ITEM_ID.DOUBLECOIN:
			case (int)ITEM_ID.HOOF:
			case (int)ITEM_ID.MOJIN:
			case (int)ITEM_ID.BOOM:
			case (int)ITEM_ID.FLY:
	     {
		 	addOwnerItem(_item_id, _item_count);
			timeToSave = true;
		 }
			break;
		}
		return timeToSave;
	}
	
	public int GetOwnerPlayersCount()
	{
		return m_owner_players.Count;
	}
	public bool getOwnerPlayers(int id) {
		for(int i=0; i<m_owner_players.Count; ++i) {
			if(m_owner_players[i] == id) {
				return true;
			}
		}
		return false;
	}
	//	獲取宠物个数
	public int GetOwnerPetsCount()
	{
		return m_owner_pets.Count;
	}
	public List<int> getOwnerPets() {
		return m_owner_pets;
	}
	public bool getOwnerPets(int id)
	{
		for(int i = 0 ; i < m_owner_pets.Count ; ++i)
		{
			if(m_owner_pets[i] == id)
			{
				return true;
			}		
		}

			return false;	
	}
	//	获取坐骑个数
	public int GetOwnerHouseCount()
	{
		return m_owner_horses.Count;
	}
	public List<int> getOwnerHorses() {
		return m_owner_horses;	
	}
	public bool getOwnerHorses(int id)
	{
		for(int i = 0 ; i < m_owner_horses.Count ; ++i)
		{
			if(m_owner_horses[i] == id)
			{
				return true;
			}		
		}
		return false;	
	}
	//-----------------------------------------
	public List<int> getMapList() {
		return m_map_items;
	}

	public void AddIntoMapList(int id) {
		m_map_items.Add(id);
	}

	/// <summary>
	/// Reads the tokens in the same order save writes them; every list is preceded by its count. It
	/// returns false when no account string is stored, leaving the Start defaults in place.
	/// </summary>
	public bool load() {
		String empty_str = String.Empty;
		String load_datas = PlayerPrefs.GetString("account",empty_str);
		if ( load_datas.Length > 0 ) {
			string[] ss = load_datas.Split(',');
			int indexer = 0;
			m_coin_num = Misc.toInt(ss[indexer++]);
			m_gems_num = Misc.toInt(ss[indexer++]);
			m_vip_level = Misc.toInt(ss[indexer++]);
			m_level = Misc.toInt(ss[indexer++]);
			//load_actorinfo.
			int player_cnt = Misc.toInt(ss[indexer++]);
			// Each listed id is also the PlayerPrefs key of that actor's own data. An id that
			// ActorInfoManager does not know is skipped, but its token is still consumed so the
			// reading position stays aligned.
			for(int i=0; i<player_cnt; ++i) {
				String key = ss[indexer++];
				int	id = Misc.toInt(key);
				string actor_data = PlayerPrefs.GetString(key,empty_str);
				ActorInfo actor_info = ActorInfoManager.instance.getActorInfo(id);
				if ( actor_info != null ) {
					actor_info.load(actor_data);
					addOwnerActor(id);
				}
			}
			int pet_cnt = Misc.toInt(ss[indexer++]);
			for(int i=0; i<pet_cnt; ++i) {
				String key = ss[indexer++];
				int id = Misc.toInt(key);
				string actor_data = PlayerPrefs.GetString(key,empty_str);
				ActorInfo actor_info = ActorInfoManager.instance.getActorInfo(id);
				if ( actor_info != null ) {
					actor_info.load(actor_data);
					addOwnerActor(id);
				}
			}
			int horse_cnt = Misc.toInt(ss[indexer++]);
			for(int i=0; i<horse_cnt; ++i) {
				String key = ss[indexer++];
				int id = Misc.toInt(key);
				string actor_data = PlayerPrefs.GetString(key,empty_str);
				ActorInfo actor_info = ActorInfoManager.instance.getActorInfo(id);
				if ( actor_info != null ) {
					actor_info.load(actor_data);
					addOwnerActor(id);
				}
			}

			int _current_player_id = Misc.toInt(ss[indexer++]);
			setCurrentPlayer(_current_player_id);
			int _current_pet_id = Misc.toInt(ss[indexer++]);
			setCurrentPet(_current_pet_id);
			int _current_horse_id = Misc.toInt(ss[indexer++]);
			setCurrentHorse(_current_horse_id);

			m_max_mission = Misc.toInt(ss[indexer++]);

			// Reads one star token per mission up to the saved maximum, matching the loop in save.
			for( int i=0; i<m_max_mission; ++i) {
				m_mission_stars[i] = Misc.toInt(ss[indexer++]);
			}

			int pic_cut = Misc.toInt(ss[indexer++]);
			for(int i=0; i<pic_cut; ++i) {
				int _id = Misc.toInt(ss[indexer++]);
				int _cnt = Misc.toInt(ss[indexer++]);
				m_owner_items[_id] = _cnt;
			}
		
			int item_cut = Misc.toInt(ss[indexer++]);
			for(int i=0; i<item_cut; ++i) {
				m_map_items.Add(Misc.toInt(ss[indexer++]));
			}
			m_mapCounts = Misc.toInt(ss[indexer++]);

			int story_cut = Misc.toInt(ss[indexer++]);
			for(int i=0; i<story_cut; ++i) {
				AddStory(Misc.toInt(ss[indexer++]));
			}

			int vip_giftcut = Misc.toInt(ss[indexer++]);
			for(int i=0; i<vip_giftcut; ++i) {
				// The saved count indexes the three-slot m_vip_gift array directly.
				m_vip_gift[i] = Misc.toInt(ss[indexer++]); 
			}

			m_current_section_open = Misc.toInt(ss[indexer++]);
			isFristPlay = Misc.toInt(ss[indexer++]);
			m_cardtime = Misc.toInt(ss[indexer++]);
			m_noviceGift.x = Misc.toInt(ss[indexer++]);
			m_noviceGift.y = Misc.toInt(ss[indexer++]);

			// Both dates round-trip through DateTime.ToString and Convert.ToDateTime, which use
			// the current culture's default format.
			lastDateTime = Convert.ToDateTime(ss[indexer++]);
			lastSignDateTime = Convert.ToDateTime(ss[indexer++]);
			int giftBagOwnerCut = Misc.toInt(ss[indexer++]);
			for(int i = 0 ; i < giftBagOwnerCut ; ++i)
			{
				m_owner_giftbag.Add(Misc.toInt(ss[indexer++]));
			}
			giftbagDisplay = Misc.toInt(ss[indexer++]);
			signCount = Misc.toInt(ss[indexer++]);
			int missionCuts = Misc.toInt(ss[indexer++]);
			missionTickets.Clear();
			for(int i = 0 ; i < missionCuts; ++i)
			{
				missionTickets.Add(Misc.toInt(ss[indexer++]));
			}

			// The story flags have no count token; exactly m_story_read.Length values are read,
			// written as 0 or 1.
			for(int i = 0 ; i < m_story_read.Length; ++i)
			{
				m_story_read[i] = Misc.toBool(Misc.toInt(ss[indexer++]));
			}

			isSign = Misc.toBool(Misc.toInt(ss[indexer++]));

			// 宠物、坐骑碎片（之前存的记录到此为止）
			foreach(Dictionary<int,int> chips in new[] { m_owner_pets_chips, m_owner_horses_chips }) {
				// Strings that end before the chip sections give a count of 0, so such accounts
				// load with no pet or mount chips.
				int chips_cut = indexer < ss.Length ? Misc.toInt(ss[indexer++]) : 0;
				for(int i = 0 ; i < chips_cut; ++i) {
					int _id = Misc.toInt(ss[indexer++]);
					chips[_id] = Misc.toInt(ss[indexer++]);
				}
			}

			return true;
		}	
		return false;
	}

	public void save() {
		if ( m_save_f ) {
			String new_datas = String.Empty;
			// Builds the full account string. Every token after the first is separated by a comma,
			// so load can split it back in the same order.
			new_datas += Misc.toString(m_coin_num);
			new_datas += ",";
			new_datas += Misc.toString(m_gems_num);
			new_datas += ",";
			new_datas += Misc.toString(m_vip_level);
			new_datas += ",";
			new_datas += Misc.toString(m_level);
			new_datas += ",";
			new_datas += Misc.toString(m_owner_players.Count);
			for(int i=0; i<m_owner_players.Count; ++i) {
				ActorInfo info = ActorInfoManager.instance.getActorInfo(m_owner_players[i]);
				if ( info != null ) {
					new_datas += ",";
					string _key_ = Misc.toString(m_owner_players[i]);
					new_datas += _key_;
					// Each actor's own data goes to a PlayerPrefs key equal to its id, and only
					// that id is written into the account string.
					string info_data = info.save();
					PlayerPrefs.SetString(_key_, info_data);
				}
			}
			
			new_datas += ",";
			new_datas += Misc.toString(m_owner_pets.Count);
			for(int i=0; i<m_owner_pets.Count; ++i) {
				ActorInfo info = ActorInfoManager.instance.getActorInfo(m_owner_pets[i]);
				if ( info != null ) {
					new_datas += ",";
					string _key_ = Misc.toString(m_owner_pets[i]);
					new_datas += _key_;
					string info_data = info.save();
					PlayerPrefs.SetString(_key_, info_data);
				}
			}
			
			new_datas += ",";
			new_datas += Misc.toString(m_owner_horses.Count);
			for(int i=0; i<m_owner_horses.Count; ++i) {
				ActorInfo info = ActorInfoManager.instance.getActorInfo(m_owner_horses[i]);
				if ( info != null ) {
					new_datas += ",";
					string _key_ = Misc.toString(m_owner_horses[i]);
					new_datas += _key_;
					string info_data = info.save();
					PlayerPrefs.SetString(_key_, info_data);
				}
			}
			
			new_datas += ",";
			new_datas += Misc.toString(m_current_player_id);
			new_datas += ",";
			new_datas += Misc.toString(m_current_pet_id);
			new_datas += ",";
			new_datas += Misc.toString(m_current_horse_id);
			
			new_datas += ",";
			new_datas += Misc.toString(m_max_mission);
			new_datas += ",";
			// Each star is followed by its own comma, so the next count token needs no leading
			// separator.
			for(int i=0; i<m_max_mission; ++i) {
				new_datas += Misc.toString(m_mission_stars[i]);
				new_datas += ",";
			}
			
			new_datas += Misc.toString(m_owner_items.Count);
			new_datas += ",";
			foreach(KeyValuePair<ObscuredInt, ObscuredInt> kvp in m_owner_items) {
				new_datas += Misc.toString(kvp.Key);
				new_datas += ",";
				new_datas += Misc.toString(kvp.Value);
				new_datas += ",";
			}


			new_datas += Misc.toString(m_map_items.Count);
			new_datas += ",";
			foreach(int kvp in m_map_items) {
				new_datas += Misc.toString(kvp);
				new_datas += ",";
			}
			
			new_datas += Misc.toString(m_mapCounts);
			new_datas += ",";

			new_datas += Misc.toString(m_story.Count);
			new_datas += ",";
			// Only story ids are written; load restores each one through AddStory with value 1.
			foreach(int kvp in m_story.Keys) {
				new_datas += Misc.toString(kvp);
				new_datas += ",";
			}

			new_datas += Misc.toString(m_vip_gift.Length);
			new_datas += ",";
			for(int i=0; i<m_vip_gift.Length; ++i) {
				new_datas += Misc.toString(m_vip_gift[i]);
				new_datas += ",";
			}
			new_datas += Misc.toString(m_current_section_open);
			new_datas += ",";
			new_datas += Misc.toString(isFristPlay);
			new_datas += ",";
			new_datas += m_cardtime.ToString();
			new_datas += ",";
			new_datas += m_noviceGift.x.ToString();
			new_datas += ",";
			new_datas += m_noviceGift.y.ToString();
			new_datas += ",";

			new_datas += lastDateTime.ToString();
			new_datas += ",";
			new_datas += lastSignDateTime.ToString();
			new_datas += ",";

			new_datas += Misc.toString(m_owner_giftbag.Count);
			for(int i = 0 ; i < m_owner_giftbag.Count ; ++i)
			{
				new_datas += ",";
				string _giftBag_Key_ = Misc.toString(m_owner_giftbag[i]);
				new_datas += _giftBag_Key_;
			}
			new_datas += ",";
			new_datas += Misc.toString(giftbagDisplay);
			new_datas += ",";
			new_datas += Misc.toString(signCount);
			new_datas += ",";
			new_datas += Misc.toString(missionTickets.Count);
			for(int i = 0 ; i < missionTickets.Count ; ++i)
			{
				new_datas += ",";
				new_datas += Misc.toString(missionTickets[i]);
			}
			for(int i = 0 ; i < m_story_read.Length ; ++i)
			{
				new_datas += ",";
				new_datas += Misc.toString(Misc.toInt(m_story_read[i]));
			}
			new_datas += ",";
			new_datas += Misc.toString(Misc.toInt(isSign));
			// Pet chips are written first and then mount chips, each as a count followed by
			// id,value pairs, matching the read loop in load.
			foreach(Dictionary<int,int> chips in new[] { m_owner_pets_chips, m_owner_horses_chips }) {
				new_datas += ",";
				new_datas += Misc.toString(chips.Count);
				foreach(KeyValuePair<int,int> kvp in chips) {
					new_datas += ",";
					new_datas += Misc.toString(kvp.Key);
					new_datas += ",";
					new_datas += Misc.toString(kvp.Value);
				}
			}
			// The whole string is written in one call, and the flag is cleared only after it is
			// stored.
			PlayerPrefs.SetString("account",new_datas);
			m_save_f = false;
		}
	}

	public void setCurrentPlayer(int _id) {
		m_current_player_id = _id;
	}
    // 获取当前英雄
	public ActorInfo getCurrentPlayer() {
		return ActorInfoManager.instance.getActorInfo(m_current_player_id);
	}
	public int getCurrentPlayerId()
	{
		return m_current_player_id;
	}
	public void setCurrentPet(int _id) {
		m_current_pet_id = _id;
	}
    // 获取当前宠物
	public ActorInfo getCurrentPet() {
		return ActorInfoManager.instance.getActorInfo(m_current_pet_id);
	}
	public int getCurrentPetId()
	{
		return m_current_pet_id;
	}
	public void setCurrentHorse(int _id) {
		m_current_horse_id = _id;
	}
    // 获取当前坐骑
	public ActorInfo getCurentHorse() {
		return ActorInfoManager.instance.getActorInfo(m_current_horse_id);
	}

	public int getCurrentHorseId()
	{
		return m_current_horse_id;	
	}


	public void setMissionStar(int _index,int _star) {
		// Indexes outside 0 to MAX_MISSION_COUNT - 1 are ignored, and a lower or equal score never
		// replaces a better one: 3 stars stays 3 when 2 is reported.
		if ( _index>=0 && _index< GameParam.MAX_MISSION_COUNT ) {
			if ( m_mission_stars[_index] < _star ){ 
				m_mission_stars[_index] = _star;
				m_save_f = true;
			}
		}
	}

	// 获取最高级的星星
	public int getMissionStar(int _index) {
		if ( _index>=0 && _index< GameParam.MAX_MISSION_COUNT ) {
			return m_mission_stars[_index];
		}
		return 0;
	}

	// 最高级的关卡
	public void setMaxMission(int _mission_level) {
		// Only increases, so replaying an earlier mission never lowers progress.
		if ( m_max_mission < _mission_level ) {
			m_max_mission = _mission_level;
			m_save_f = true;
		}
	}
	public int getMaxMissin() { return m_max_mission; }

	public void SavePetsChips(int id,int count) {
		// Adds the count, which may be negative, then clamps the total at 0: 3 chips plus -5
		// leaves 0. A new id with a negative count is also stored as 0. The account is not marked
		// dirty here.
		if (m_owner_pets_chips.ContainsKey (id)) {
			m_owner_pets_chips [id] += count;
		} else {
			m_owner_pets_chips.Add (id, count);
		}
		if (m_owner_pets_chips [id] < 0) {
			m_owner_pets_chips [id] = 0;
		}
	}

	public int GetPetsChips(int id) {
		if (m_owner_pets_chips.ContainsKey (id)) {
			return m_owner_pets_chips [id];
		}
		return 0;
	}
	public void SaveHorsesChips(int id,int count) {
		// Same add-and-clamp rule as SavePetsChips, applied to mount chips.
		if (m_owner_horses_chips.ContainsKey (id)) {
			m_owner_horses_chips [id] += count;
		} else {
			m_owner_horses_chips.Add (id, count);
		}
		if (m_owner_horses_chips [id] < 0) {
			m_owner_horses_chips [id] = 0;
		}
	}
	// 月卡
	public int GetCardTime()
	{
		return m_cardtime;
	}
	public void AddCardTime(int i)
	{
		m_cardtime += i;
		setM_save_f (true);
	}
   public int GetNoviceGift(bool normal = true)
   {
		// The flags are held as floats in a Vector2 and cast back to int: x for the normal gift, y
		// for the other one.
		return normal ? (int)m_noviceGift.x: (int)m_noviceGift.y;
   }
	public void SetNoviceGift(bool normal = true, bool reset = false)
	{
		// A reset clears both flags and returns before marking the account dirty; setting a flag
		// marks it.
		if (reset)
		{
			m_noviceGift.x = m_noviceGift.y = 0;
			return;
		}
		else
		{
			if (normal)
				m_noviceGift.x = 1;
			else
				m_noviceGift.y = 1;
		}
		setM_save_f (true);
	}

	public void DayReset()
	{
		// Daily refresh: card time grows by the VIP level (level 2 adds 2), tickets are refilled
		// with a fixed set of mission numbers, and the VIP gift claims are cleared.
		m_cardtime += getVip_level ();
		missionTickets.Clear();
		missionTickets.Add(2);
		missionTickets.Add(5);
		missionTickets.Add(9);
		missionTickets.Add(13);
		missionTickets.Add(15);
		missionTickets.Add(19);
		SetVIPGift (1, true);
		m_save_f = true;
	}

	public bool GetTicket(int missionName)
	{
		int count = missionTickets.Count;
		for(int i = 0 ; i < count; ++i)
		{
			if(missionTickets[i] == missionName)
			{
				return true;	
			}
		}
		return false;
	}
	public void RemoveTicket(int missionName)
	{
		// Removes only the first matching ticket and does not mark the account dirty.
		missionTickets.Remove (missionName);
	}
}

class GameParam {
	public static int PLAYER_MAX_HP = 5;
	/// <summary>
	/// Sizes m_mission_stars and bounds the mission-star index checks in Account.
	/// </summary>
	public static int MAX_MISSION_COUNT = 20;
}
