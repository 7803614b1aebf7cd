/*
 * Loads the listed player and level-piece asset bundles from StreamingAssets and keeps each
 * bundle's main asset under its list name. A bundle that is not cached at version 5 loads in a
 * coroutine, and a cached one in one too, as it still takes frames. Update polls isLoadAssetsOver
 * every frame and, once it holds, runs initLevelComponentGroups a single time. That step files the
 * pieces into the shared groups, then refreshes colliders, renames IDs and sets pool sizes. LoadPro and
 * LoadAssetsOver feed a loading bar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class LoadAssetsBundle : MonoBehaviour
//采用异步的方式加载
{
	private int decompressionAssetsIndex=0;
	private int levelComponentAssetsIndex=0;
	/// <summary>
	/// Main assets keyed by list name. Only PlayerAssets is reachable through GetAssets, and
	/// LevelComponentAssets is read only by initLevelComponentGroups.
	/// </summary>
	private Dictionary<string,UnityEngine.Object> PlayerAssets = new Dictionary<string, UnityEngine.Object>();
	private Dictionary<string,UnityEngine.Object> LevelComponentAssets = new Dictionary<string, UnityEngine.Object>();

	/// <summary>
	/// Start sets this denominator for LoadPro. loadCount rises once for each distinct name stored
	/// in either dictionary.
	/// </summary>
	private int assetsCount = 0;
	private int loadCount = 0;
	
	[SerializeField]
	private List<string> playerAssetsList = new List<string>();
	[SerializeField]
	private List<string> levelComponentList = new List<string>();
	private static LoadAssetsBundle _instance;
	private bool m_init_flag = false;
	
	private void UpdateGroupStaticColliders(LevelComponentGroup group)
	{
	    foreach (LevelComponent component in group.Group)
	    {
	        if (component != null)
	        {
	            component.RefreshStaticColliders();
	        }
	    }
	}

	/// <summary>
	/// Renames every piece's ID to its object name. For the group named FunctionalUnits, it first
	/// repoints each platform style element from a piece's old ID to that piece's name. This must
	/// happen before the IDs change, or no element would match. Each element stops at its first
	/// match.
	/// </summary>
	private void UpdateComponentID(LevelComponentGroup group)
	{
	    if (group.name.Equals("FunctionalUnits"))
	    {
	        PlatformUnitsStyle[] platformUnitsStyles = Resources.FindObjectsOfTypeAll<PlatformUnitsStyle>();
	        foreach (PlatformUnitsStyle platformUnitsStyle in platformUnitsStyles)
	        {
	            foreach (LevelElement element in platformUnitsStyle.Units)
	            {
	                foreach (LevelComponent component in group.Group)
	                {
	                    if (component != null && element.ComponentID.Equals(component.ID))
	                    {
	                        element.ComponentID = component.name;
	                        break;
	                    }
	                }
	            }
	        }
	    }

	    foreach (LevelComponent component in group.Group)
	    {
	        if (component != null)
	        {
	            component.ID = component.name;
	        }
	    }
	}
	/// <summary>
	/// Always returns 21, the multiplier that UpdatePoolSizes applies to every group.
	/// </summary>
	private int CalculateMaxConcurrentPlatformCount()
	{
	    int maxConcurrentPlatformCount = Mathf.CeilToInt(21f);
	    return maxConcurrentPlatformCount;
	}

	/// <summary>
	/// In FunctionalUnits, a piece's pool is its highest count in any single platform style times
	/// the multiplier. A piece used 3 times in one style and once in another gets 3 × 21 = 63, and
	/// an unused piece gets 0. The match compares element IDs with piece IDs, so both must already
	/// be names. Pieces in other groups all get the multiplier itself.
	/// </summary>
	private void UpdatePoolSizes(LevelComponentGroup group, int maxConcurrentPlatforms)
	{
	    if (group.name.Equals("FunctionalUnits"))
	    {
	        PlatformUnitsStyle[] platformUnitsStyles = Resources.FindObjectsOfTypeAll<PlatformUnitsStyle>();
	        foreach (LevelComponent component in group.Group)
	        {
	            if (component != null)
	            {
	                int maxCountInPlatform = 0;
	                foreach (PlatformUnitsStyle platformUnitsStyle in platformUnitsStyles)
	                {
	                    int count = 0;
	                    foreach (LevelElement element in platformUnitsStyle.Units)
	                    {
	                        if (element.ComponentID.Equals(component.ID))
	                        {
	                            count++;
	                        }
	                    }
	                    maxCountInPlatform = Mathf.Max(maxCountInPlatform, count);
	                }
	                component.PoolSize = maxCountInPlatform*maxConcurrentPlatforms;
	            }
	        }
	    }
	    else
	    {
	        foreach (LevelComponent component in group.Group)
	        {
	            if (component != null)
	            {
	                component.PoolSize = maxConcurrentPlatforms;
	            }
	        }
	    }
	}
	[SerializeField]
	private bool isLoadAssets;//是否从Assetbundle加载资源
    /// <summary>
    /// Fraction loaded. With 4 player and 6 level names, assetsCount is 8, so 4 finished loads give
    /// 0.5. Returns 1 when bundle loading is off.
    /// </summary>
    public float LoadPro()
    {
		if(isLoadAssets)
			return (float)loadCount / (float) assetsCount;
		else
			return 1;
    }
	public bool LoadAssetsOver
	{
		get{
			// True once the loads counted reach the total that Start gives assetsCount.
			// LoadingAssets hides itself once this holds.
			return (loadCount>=(playerAssetsList.Count+levelComponentList.Count-2));
			}
	}
	
	//采用AssetBundles加载
	public UnityEngine.Object GetAssets(string name)
	{
		// Searches player assets only. Any other name yields null.
		if(PlayerAssets.ContainsKey(name))
			return PlayerAssets[name];
		return null;
	}

	private void Awake()
	{
		// The first instance survives scene loads. Any later copy destroys its whole GameObject,
		// so instance keeps pointing at the first one.
		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	public static LoadAssetsBundle instance
	{
		get
		{
			return _instance;
		}
	}
    string GetPath(string name) {
		return "file://" + Application.dataPath + "/StreamingAssets/" + name+".assetbundle";
	}
	void Start(){

		assetsCount=playerAssetsList.Count+levelComponentList.Count-2;

		if(isLoadAssets)
		{
			for(int i=0;i<playerAssetsList.Count;++i){
				string path=GetPath(playerAssetsList[i]);
				// The version 5 here must match the one passed to LoadFromCacheOrDownload, or the
				// cache check and the load would disagree about which copy exists.
				if(!Caching.IsVersionCached(path,5)){
					StartCoroutine(loadPlayerAssetsBundleFromNet(path,playerAssetsList[i]));
				}else{
					StartCoroutine(loadPlayerAssetsBundleFromCache(path,playerAssetsList[i]));
				}
			}
			for(int i=0;i<levelComponentList.Count;++i){
				string path=GetPath(levelComponentList[i]);
				if(!Caching.IsVersionCached(path,5)){
					StartCoroutine(loadLevelComponentAssetsBundleFromNet(path,levelComponentList[i]));
				}else{
					StartCoroutine(loadLevelComponentAssetsBundleFromCache(path,levelComponentList[i]));
				}
			}
			
		}
	}
	
	/// <summary>
	/// Waits a frame at a time until the download finishes. It then stores and counts the main
	/// asset once per name, and unloads the bundle with false so the loaded asset stays usable.
	/// </summary>
	IEnumerator loadPlayerAssetsBundleFromNet(string path,string name)
	{
		//从Assetbundle中下载资源文件
		WWW bundle = WWW.LoadFromCacheOrDownload(path,5);
		
		//等待直到下载完成。
		while(!bundle.isDone)
			yield return null;
		//将下载的资源添加到字典中。
		if(!PlayerAssets.ContainsKey(name))
		{
			PlayerAssets.Add(name,bundle.assetBundle.mainAsset);
			loadCount++;
		}
		//卸载资源
		bundle.assetBundle.Unload(false);

	}
	/// <summary>
	/// Does the same as the coroutine above. It is used when Caching reports the bundle is already
	/// stored, which still loads it over frames.
	/// </summary>
	IEnumerator loadPlayerAssetsBundleFromCache(string path,string name)
	{
		//从Assetbundle中下载资源文件
		WWW bundle = WWW.LoadFromCacheOrDownload(path,5);
		
		// A cached bundle still loads asynchronously: wait for it as the download does.
		while(!bundle.isDone)
			yield return null;
		//将下载的资源添加到字典中。
		if(!PlayerAssets.ContainsKey(name))
		{
			PlayerAssets.Add(name,bundle.assetBundle.mainAsset);
			loadCount++;
		}
		//卸载资源
		bundle.assetBundle.Unload(false);
	}
	
	IEnumerator loadLevelComponentAssetsBundleFromNet(string path,string name)
	{
		//从Assetbundle中下载资源文件
		WWW bundle = WWW.LoadFromCacheOrDownload(path,5);
		
		//等待直到下载完成。
		while(!bundle.isDone)
			yield return null;
		//将下载的资源添加到字典中。
		if(!LevelComponentAssets.ContainsKey(name))
		{
			LevelComponentAssets.Add(name,bundle.assetBundle.mainAsset);
			loadCount++;
		}
		//卸载资源
		bundle.assetBundle.Unload(false);
	}

	IEnumerator loadLevelComponentAssetsBundleFromCache(string path,string name)
	{
		//从Assetbundle中下载资源文件
		WWW bundle = WWW.LoadFromCacheOrDownload(path,5);
		
		while(!bundle.isDone)
			yield return null;
		//将下载的资源添加到字典中。
		if(!LevelComponentAssets.ContainsKey(name))
		{
			LevelComponentAssets.Add(name,bundle.assetBundle.mainAsset);
			loadCount++;
		}
		//卸载资源
		bundle.assetBundle.Unload(false);
	}
	/// <summary>
	/// While bundles load, it reports done only when each dictionary holds one entry per listed
	/// name, so names within a list must be distinct. An empty list counts as done for its side.
	/// With bundle loading off, it reports done at once.
	/// </summary>
	public bool isLoadAssetsOver()
	{
        if (isLoadAssets)
        {
	        if (playerAssetsList.Count == 0 && levelComponentList.Count == 0)
	        {
	            return true;
	        }
	        else if (playerAssetsList.Count == 0)
	        {
	            return LevelComponentAssets.Count == levelComponentList.Count;
	        }
	        else if (levelComponentList.Count == 0)
	        {
	            return PlayerAssets.Count == playerAssetsList.Count;
	        }
	        else
	        {
	            if (PlayerAssets.Count != 0 && PlayerAssets.Count == playerAssetsList.Count
	                && LevelComponentAssets.Count != 0 && LevelComponentAssets.Count==levelComponentList.Count)
	            {
	                return true;
	            }
	        }
        return false;
        }
		return true;
	}
	
	/// <summary>
	/// Files each loaded piece into the shared group that matches its Type, skipping pieces already
	/// present and objects without a LevelComponent. Every main asset is cast to GameObject, so any
	/// other asset type throws here.
	/// </summary>
	private void initLevelComponentGroups()
	{
	    bool platformGroupDirty = false;
	    bool sceneGroupDirty = false;
	    bool functionalUnitGroupDirty = false;

	    foreach (UnityEngine.Object asset in LevelComponentAssets.Values)
	    {
	        GameObject go = (GameObject) asset;
	        LevelComponent component = go.GetComponent<LevelComponent>();
	        if (component != null)
	        {
	            switch (component.Type)
	            {
	                case ObjectType.Platform:
	                    if (!LevelComponentGroups.Instance.PlatformGroup.Group.Contains(component))
	                    {
	                        LevelComponentGroups.Instance.PlatformGroup.Group.Add(component);

	                        platformGroupDirty = true;
	                    }
	                    break;
	                case ObjectType.Scene:
	                    if (!LevelComponentGroups.Instance.SceneGroup.Group.Contains(component))
	                    {
	                        LevelComponentGroups.Instance.SceneGroup.Group.Add(component);

	                        sceneGroupDirty = true;
	                    }
	                    break;
                    case ObjectType.FunctionalUnit:
	                    if (!LevelComponentGroups.Instance.FunctionalUnitGroup.Group.Contains(component))
	                    {
	                        LevelComponentGroups.Instance.FunctionalUnitGroup.Group.Add(component);

	                        functionalUnitGroupDirty = true;
	                    }
	                    break;
	            }
	        }
	    }
        
//初始化LevelComponentGroups中Group成员，把components中的平台，场景，功能单元分别打包放入对应的群体中方便创建.
	    if (platformGroupDirty)
	    {
	        LevelComponentGroups.Instance.PlatformGroup.RefreshDictionary();

	        UpdateGroupStaticColliders(LevelComponentGroups.Instance.PlatformGroup);
	        UpdateComponentID(LevelComponentGroups.Instance.PlatformGroup);
	        UpdatePoolSizes(LevelComponentGroups.Instance.PlatformGroup,
	            CalculateMaxConcurrentPlatformCount());
	    }
	    if (sceneGroupDirty)
	    {
	        LevelComponentGroups.Instance.SceneGroup.RefreshDictionary();

	        UpdateGroupStaticColliders(LevelComponentGroups.Instance.SceneGroup);
	        UpdateComponentID(LevelComponentGroups.Instance.SceneGroup);
	        UpdatePoolSizes(LevelComponentGroups.Instance.SceneGroup,
	            CalculateMaxConcurrentPlatformCount());
	    }
	    if (functionalUnitGroupDirty)
	    {
	        LevelComponentGroups.Instance.FunctionalUnitGroup.RefreshDictionary();

	        UpdateGroupStaticColliders(LevelComponentGroups.Instance.FunctionalUnitGroup);
	        UpdateComponentID(LevelComponentGroups.Instance.FunctionalUnitGroup);
	        UpdatePoolSizes(LevelComponentGroups.Instance.FunctionalUnitGroup,
	            CalculateMaxConcurrentPlatformCount());
	    }

	}

	void Update()
	{
	    // Runs group setup once. With bundle loading off, this happens on the first frame, when
	    // LevelComponentAssets is empty and no group changes.
	    if (!m_init_flag && isLoadAssetsOver())
	    {
	        initLevelComponentGroups();
	        m_init_flag = true;
	    }
	}
	public bool GetLoadAssetsFlag()
	{
		return isLoadAssets;
	}
}
