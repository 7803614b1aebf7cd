/*
 * Builds and swaps the player's visible models: the character, an optional mount, a pet and a
 * hand-held prop for boss attacks. Start picks the end-point object for the current mission and
 * loads every player model, either from the asset bundle or from Resources. It then instantiates
 * the model matching the current player under roleRoot and hands its Animation to PlayerAnim.
 * HorseAssign and HorseDispear move that character between roleRoot and a mount's anchor point,
 * switching PlayerAnim to whichever model drives movement. PetAssign, PetDispear and PetShow
 * manage one pet instance, and SetAttackBossItem attaches a prop to the right-hand node.
 */
using System.Collections.Generic;
using Fennerel;
using Fennerel.InfiniteRunner;
using UnityEngine;

/// <summary>
/// 玩家：武器、宠物显示
/// </summary>
public class PlayerExtend : ElementViewComponent<Player>
{

    public Transform roleRoot;//角色父物体
    public Transform role;//角色
    public Transform horse;//坐骑
    public bool condition;//限制角色初始化的条件
    public Transform pet;//宠物
    public GameObject icon;//游戏中
    private GameObject finish;//终点物体 存储临时的
    /// <summary>
    /// Static, so it is shared across instances and readable without a reference. Start sets it
    /// from finish, which stays null when there is no mission or the mission type is neither 1 nor
    /// 2.
    /// </summary>
    public static GameObject winFinish;//终点物体 跟随任务及地图的配置显示
    [SerializeField]
    private GameObject endAnim1;//存储地图1的终点点物体
    [SerializeField]
    private GameObject endAnim2;//存储地图2的终点物体 (本关卡没有任务该物体不显示)
    public Transform rightHand;//角色右手节点
    public GameObject[] propList=new GameObject[0];//攻击boss所显示的道具
    public Transform prop;
    public bool propActive;
    private float propPeriod;
    public List<GameObject> roleFBX=new List<GameObject>();//存储角色UI的prefab
    public Transform startExtureRoad;//建路点1
    public Transform endExtureRoad;
    private GameObject petInstance;//游戏内部展示的宠物prefab

    private void Start()
    {
        Mission mission = MissionManager.instance.getCurrentMissionInfo();//根据当前任务显示终点
        if (mission != null)
        {
            switch (mission.startAndEndAnimType)
            {
                case 1:
                    finish = endAnim1;
                    break;
                case 2:
                    finish = endAnim2;
                    break;
            }
        }

        List<int> list = ActorInfoManager.instance.getActorListByType((int)ACTOR_TYPE.ACTOR_PLAYER);//装载UI角色
        foreach (int i in list)
        {
            // Both sources use the key "2" + actor id, e.g. id 5 gives asset "25" or Resources
            // path "UIPlayerModel/25". Mounts and pets below use the same naming.
            if (LoadAssetsBundle.instance.GetLoadAssetsFlag())
            {
                roleFBX.Add(LoadAssetsBundle.instance.GetAssets("2" + i.ToString()) as GameObject);
            }
            else
            {
                roleFBX.Add(Resources.Load("UIPlayerModel/2" + i.ToString()) as GameObject);
            }
        }

        ActorInfo roleInfo = Account.instance.getCurrentPlayer();//根据切换角色显示模型
        winFinish =finish;
        GameObject model = null;
        bool useDefault = true;
        for (int i = 0; i < roleFBX.Count; i++)
        {
            // Matches by the prefab's name, so a loaded model must be named "2" followed by the
            // player id to be chosen.
            if (roleFBX[i].name == "2" + roleInfo.Id().ToString())
            {
                useDefault = false;
                model = roleFBX[i];
                break;
            }
        }
        if (useDefault)
        {
            // No name matched, so the second loaded model (index 1) is used; this needs at least
            // two player models in the list.
            model = roleFBX[1];
        }
        GameObject roleModel = Instantiate(model, transform.position, Quaternion.identity);
        roleModel.transform.parent = roleRoot;

        SkinnedMeshRenderer[] meshRenderers = roleModel.GetComponentsInChildren<SkinnedMeshRenderer>();  //角色特效
        for (int j = 0; j < meshRenderers.Length; j++)
        {
            // Moves every object carrying a skinned mesh onto layer 8.
            meshRenderers[j].gameObject.layer = 8;
        }


        role = roleModel.transform;
        rightHand = roleModel.GetComponent<Role>().point;
        // PlayerAnim plays animations through this Animation until a mount replaces it in
        // HorseAssign.
        roleRoot.GetComponent<PlayerAnim>().AssignAnim(roleModel.animation);
    }


    /// <summary>
    /// 坐骑显示
    /// </summary>
    /// <param name="id"></param>
    public void HorseAssign(int id)
    {
        GameObject fbx = null;
        if (role != null)
        {
            // Re-parents the character first, so that destroying the old mount (which destroys its
            // children) does not take the character with it.
            role.parent = roleRoot;
        }
        if (horse != null)
        {
            Destroy(horse.gameObject);
        }
        if (LoadAssetsBundle.instance.GetLoadAssetsFlag())
        {
            fbx = LoadAssetsBundle.instance.GetAssets("2" + id.ToString()) as GameObject;
        }
        else
        {
            fbx = Resources.Load("UIPlayerModel/2" + id.ToString()) as GameObject;
        }
        GameObject horseModel = Instantiate(fbx, transform.position, Quaternion.identity);
        horseModel.transform.parent = roleRoot;
        horseModel.transform.localRotation = Quaternion.identity;
        horse = horseModel.transform;

        roleRoot.GetComponent<PlayerAnim>().AssignAnim(horseModel.animation);
        // The character sits on the mount's anchor with zeroed local position and rotation, so it
        // follows the mount's motion.
        role.parent = horseModel.GetComponent<Horse>().point;
        role.localRotation = Quaternion.identity;
        role.localPosition = Vector3.zero;


        // Picks the character's riding animation by comparing the current mount's name with three
        // fixed names; any other name leaves the character's animation unchanged.
        if (Account.instance.getCurentHorse().getName() == "吉普车")
        {
            role.animation.Play("by");
        }
        else if (Account.instance.getCurentHorse().getName() == "飞行器")
        {
            role.animation.Play("by4");
        }
        else if (Account.instance.getCurentHorse().getName() == "白骆驼")
        {
            role.animation.Play("by3");
        }
    }

    /// <summary>
    /// 游戏中的宠物初始化及跟随逻辑
    /// </summary>
    /// <param name="id"></param>
    public void PetAssign(int id)
    {
        if (LoadAssetsBundle.instance.GetLoadAssetsFlag())
        {
            // A new pet is instantiated on each call, and petInstance keeps only the latest.
            petInstance = Instantiate(LoadAssetsBundle.instance.GetAssets("2" + id.ToString()) as GameObject, transform.position, Quaternion.identity);

        }
        else
        {
            petInstance = Instantiate(Resources.Load("UIPlayerModel/2" + id.ToString()), transform.position, Quaternion.identity) as GameObject;

        }
        // Pet.target is set to roleRoot, the character's parent, for the pet to follow.
        petInstance.GetComponent<Pet>().target = roleRoot;
    }

    /// <summary>
    /// 宠物隐藏
    /// </summary>
    public void PetDispear()
    {
        if (petInstance != null)
        {
            petInstance.SetActive(false);
        }
    }

    /// <summary>
    /// 宠物显示
    /// </summary>
    public void PetShow()
    {
        if (petInstance != null)
        {
            petInstance.SetActive(true);
        }
    }
    /// <summary>
    /// 坐骑模型消失
    /// </summary>
    public void HorseDispear()
    {
        if (role != null)
        {
            role.parent = roleRoot;
        }
        if (horse != null)
        {
            Destroy(horse.gameObject);
        }
        // Resets the character's world pose to roleRoot's, since it was offset and rotated while
        // sitting on the mount anchor.
        role.position = roleRoot.position;
        role.rotation = roleRoot.rotation;
        roleRoot.GetComponent<PlayerAnim>().AssignAnim(role.animation);
    }

    /// <summary>
    /// 角色攻击boss变身逻辑
    /// </summary>
    /// <param name="itemId"></param>
    public void SetAttackBossItem(int itemId)
    {
        // Only one prop at a time: while prop is set, further calls do nothing. itemId indexes
        // propList and must be within its length.
        if (prop == null)
        {
            Context.MoveModel.MoveState = PlayerMoveModel.State.AttackBoss;
            GameObject item = Instantiate(propList[itemId]);
            item.transform.SetParent(rightHand);
            item.transform.localPosition = Vector3.zero;
            prop = item.transform;
            propActive = true;
        }
    }
}
