/*
 * Spawns a player model under this transform and plays a short intro in which the holder slides
 * left while the model runs, then turns and idles. Show picks the model in this order: the current
 * player if not at max level; otherwise a random player the account does not own; otherwise the
 * first player whose level is not 5; otherwise ArrId as it stands, with isFull set. Models come
 * from the asset bundle when its load flag is set, or else from Resources under UIPlayerModel,
 * both keyed by "2" plus the actor id. The intro coroutine uses the transform and parent camera
 * cached in Start, so Start must run before Show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 应该叫这个名称ArrPlayer.cs,程序是特么友复制获得这个名称的
/// psc场景
/// RandomRole-->UIPlayer
/// </summary>
public class ArrPlayer : MonoBehaviour {

	/// <summary>
	/// Set only when every player is owned and none has a level other than 5; nothing here sets it
	/// back to false.
	/// </summary>
	public bool isFull;
	/// <summary>
	/// Actor id of the model shown; it starts as the current player and is replaced whenever
	/// another player is picked.
	/// </summary>
	public int ArrId;
	/// <summary>
	/// The spawned model; Show destroys the previous one before making a new one.
	/// </summary>
	public  GameObject tempgo;
	private Camera  parentCam;
	private Transform _trans;

	private TweenPosition goTwePos;
	// Use this for initialization
	void Start () {
		ArrId = Account.instance.getCurrentPlayerId();
		_trans = transform;
		parentCam = GetComponentInParent<Camera>();

	}

	public void Show(){
		if(tempgo != null){
			Destroy(tempgo);
		}

		// Below max level the current player's own model is shown; the key is "2" followed by the
		// id, so id 3 gives "23" in both sources.
		if(!ActorInfoManager.instance.getActorInfo(ArrId).isMaxLevel()){
			if(LoadAssetsBundle.instance.GetLoadAssetsFlag())
				tempgo = Instantiate(LoadAssetsBundle.instance.GetAssets(2+""+Account.instance.getCurrentPlayerId()) as GameObject,
				                     transform.position,transform.rotation);
			else
				tempgo = Instantiate(Resources.Load<GameObject>("UIPlayerModel/2"+Account.instance.getCurrentPlayerId()),
				                     transform.position,transform.rotation);	
		}else{
			// Copies all player ids, then removes the owned ones, leaving only unowned players;
			// owned ids missing from the player list are skipped by the Contains check.
			List<int> unownedPlayers = new List<int>();
			List<int> allPlayers = ActorInfoManager.instance.getActorListByType((int)ACTOR_TYPE.ACTOR_PLAYER);
			foreach (var item in allPlayers) {
				unownedPlayers.Add(item);
			}
			List<int> ownedPlayers = Account.instance.getOwnerPlayers();
			foreach (var item in ownedPlayers) {
				if(allPlayers.Contains(item)){
					unownedPlayers.Remove(item);
				}
			}
            if (unownedPlayers.Count > 0)
            {
                // Integer Random.Range excludes the upper bound, so index falls in 0..Count-1.
                int index = Random.Range(0, unownedPlayers.Count);
                ArrId = unownedPlayers[index];
                if (LoadAssetsBundle.instance.GetLoadAssetsFlag())
                    tempgo = Instantiate(LoadAssetsBundle.instance.GetAssets(2 + "" + ArrId) as GameObject,
                                         transform.position, transform.rotation);
                else
                    tempgo = Instantiate(Resources.Load<GameObject>("UIPlayerModel/2" + ArrId),
                                         transform.position, transform.rotation);
            }
            else
            {
				// Every player is owned here: the first player in list order whose level is not 5
				// is taken.
				int pickedCount = 0;
				foreach (var item in ActorInfoManager.instance.getActorListByType((int)ACTOR_TYPE.ACTOR_PLAYER)) {
					if(ActorInfoManager.instance.getActorInfo(item).getLevel() != 5){
						if(LoadAssetsBundle.instance.GetLoadAssetsFlag())
							tempgo = Instantiate(LoadAssetsBundle.instance.GetAssets(2+""+item) as GameObject,
							                     transform.position,transform.rotation);
						else
							tempgo = Instantiate(Resources.Load<GameObject>("UIPlayerModel/2"+item),
							                     transform.position,transform.rotation);
						ArrId = item;
						pickedCount++;
						break;
					}
				}
				// No such player was found, so ArrId is shown unchanged and isFull is flagged.
				if(pickedCount == 0){
					if(LoadAssetsBundle.instance.GetLoadAssetsFlag())
						tempgo = Instantiate(LoadAssetsBundle.instance.GetAssets(2+""+ArrId) as GameObject,
						                     transform.position,transform.rotation);
					else
						tempgo = Instantiate(Resources.Load<GameObject>("UIPlayerModel/2"+ArrId),
						                     transform.position,transform.rotation);	
					isFull = true;
				}
			} 
		}

		// Parenting the model to this transform lets the intro's movement of this transform carry
		// it along.
		tempgo.transform.parent = transform;
		StopAllCoroutines(); // an intro still running would move and turn the model too
		StartCoroutine(PlayerIntroShow());

	}
	IEnumerator PlayerIntroShow()
	{
		// The start pose is restored only while the parent camera is enabled; otherwise the intro
		// runs from the current pose.
		if(parentCam.enabled){
			Reset();
		}

		tempgo.GetComponent<Animation>().Play("run");
		// Moves 3 units per second toward local x 0, so from the reset x of 3 the run takes about
		// one second before the 90 degree turn.
		while(_trans.localPosition.x > 0f)
		{
			_trans.localPosition -= Vector3.right * Time.deltaTime  * 3f;
			yield return null;
		}
		_trans.Rotate(new Vector3(0f,-90f,0f));
		tempgo.GetComponent<Animation>().Play("idle");
		yield break;
	}

	private void Reset()
	{
		// Start pose: 3 units along local x from the stopping point, facing 270 degrees.
		_trans.localPosition = new Vector3(3f , -1f , 3f);
		_trans.eulerAngles = new Vector3(0f , 270 ,0f);
	}

}
