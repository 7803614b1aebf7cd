/*
 * Wires the main menu's header buttons. Both currency backgrounds open the store, and the close
 * button forwards to BookEventManager.
 */
using UnityEngine;

public class UIMain : MonoBehaviour {
    public UISceneWidget btn_buyDiamond;
    public UISceneWidget btn_buyGlod;
    UISceneWidget btn_close;
    UIStore ui_store;
    void Awake()
    {
        btn_buyDiamond = Global.FindChild<UISceneWidget>(transform, "Sprite_DiamondBG");
        btn_buyGlod = Global.FindChild<UISceneWidget>(transform, "Sprite_CoinBG");
        btn_close = Global.FindChild<UISceneWidget>(transform, "ButtonClose");
        btn_buyDiamond.OnMouseClick = OpenStore;
        btn_buyGlod.OnMouseClick = OpenStore;
        // The close button is wired only when this hierarchy contains it.
        if (btn_close != null)
        {
            btn_close.OnMouseClick = OnCloseClick;
        }
        ui_store = FindObjectOfType<UIStore>();
    }

    void OpenStore(UISceneWidget en)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        // The store is shown by moving it to the local origin. Book colliders are turned off so
        // clicks stop reaching the book behind it, and UIStore's close turns them back on.
        ui_store.transform.localPosition = Vector3.zero;
        MonoSingleton<BookColliderEvent>.Instance.setEnable(false);

    }

    void OnCloseClick(UISceneWidget en)
    {
        AudioManager.instance.OnButtonClick(BUTTON_CLICK_SOUND.NORMAL);
        MonoSingleton<BookEventManager>.Instance.OnButtonCloseClick();
    }
}
