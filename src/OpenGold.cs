/*
 * Sets up the reward scene. Start spawns the current player's model at this object's position,
 * plays its run clip if the model has an Animation, parents it to roleRoot and deactivates every
 * non-null entry in hidden. NextLevel reactivates InGame and shows UI_Lucky, and OpenLottery swaps
 * UI_OpenBox for UI_Lucky.
 */
using UnityEngine;

public class OpenGold : MonoBehaviour {
    public Transform roleRoot;
    public PlayerExtend playerPet;
    public GameObject[] hidden = new GameObject[0];
    public void NextLevel()
    {
        MissionManager.instance.inGame.gameObject.SetActive(true);
        MonoSingleton<UIManager>.Instance.SetVisible("UI_Lucky", true);
    }

    //打开lottery界面
    private void OpenLottery()
    {
        MonoSingleton<UIManager>.Instance.SetVisible("UI_OpenBox", false);
        MonoSingleton<UIManager>.Instance.SetVisible("UI_Lucky", true);
    }

	// Use this for initialization
	void Start () 
    {
        HiddenShow();
    }

    public void HiddenShow()
    {
        ActorInfo actor = Account.instance.getCurrentPlayer();

        GameObject rolePrefab = null;
        if (LoadAssetsBundle.instance.GetLoadAssetsFlag())
        {
            rolePrefab = LoadAssetsBundle.instance.GetAssets("2" + actor.Id()) as GameObject;
        }
        else
        {
            rolePrefab = Resources.Load<GameObject>("UIPlayerModel/2" + actor.Id());
        }

        GameObject role = Instantiate(rolePrefab, transform.position, Quaternion.identity);
		Animation roleAnimation = role.GetComponent<Animation>();
		if(roleAnimation != null){
			roleAnimation.Play("run");
		}

        // SetParent keeps the world position, so the model stays where it was spawned rather than
        // moving to roleRoot.
        role.transform.SetParent(roleRoot);
        for (int i = 0; i < hidden.Length; i++)
        {
            if (hidden[i] != null)
            {
                hidden[i].SetActive(false);
            }
        }
    }
}
