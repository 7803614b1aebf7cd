/*
 * At scene start, makes sure a UIManager exists, creating a persistent one when the scene has
 * none. It then initializes the UIs and switches on the start-screen, loading, mission-selection
 * and coin-fly panels by name.
 */
using UnityEngine;

public class GameInfo : MonoBehaviour
{

	// Use this for initialization
    UIManager mUIManager;

	void Start ()
    {
        Object obj = FindObjectOfType(typeof(UIManager));

        if (obj != null)
        {
            mUIManager = obj as UIManager;
        }

        if (mUIManager == null)
        {
            GameObject go = new GameObject("UIManager");
            mUIManager = go.AddComponent<UIManager>();
            DontDestroyOnLoad(go);
        }

        // Initialization runs before the SetVisible calls below. Those calls look panels up
        // through UIManager.Instance rather than through the local reference.
        mUIManager.InitializeUIs();

        UIGameStartInit();
        LoadingInit();
        UIMissonChooseInit();

        UIManager.Instance.SetVisible("UI_CoinFly", true);
	}

    void UIGameStartInit() {
        UIManager.Instance.SetVisible("UI_Option", true);
        UIManager.Instance.SetVisible("UI_Mode", true);
        UIManager.Instance.SetVisible("UI_SignIn", true);
    }
    void UIMissonChooseInit()
    {
        UIManager.Instance.SetVisible("UI_MissonButton", true);
        UIManager.Instance.SetVisible("UI_DragRoot", true);
    }

    void LoadingInit()
    {
        UIManager.Instance.SetVisible("UI_Loading",true);
        UIManager.Instance.SetVisible("UI_LoadingInfo", true);
    }
}
