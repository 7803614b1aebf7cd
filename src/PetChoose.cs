/*
 * Sets a pet-panel button for the actor that ActorManager currently shows. The button is only
 * handled when that actor is a horse or a pet. If the account owns the actor, the button takes
 * that type's sprite. It is white with "已召唤" if the actor is the current one, and gray with "未召唤"
 * otherwise. If the account does not own the actor, the label is cleared.
 */
using System;
using System.Linq;
using UnityEngine;


/// <summary>
/// 宠物面板中的按钮
/// </summary>
public class PetChoose : MonoSingleton<PetChoose>
{

	public UISprite m_Sprite;
	private UILabel m_Label;
	// Use this for initialization
	void Start () {
	    m_Sprite = gameObject.GetComponent<UISprite>();
        m_Label = Global.FindChild<UILabel>(transform, "Label");
	}
    public void Show()
    {
        // Show can run before Start, so the label is found here on demand.
        if (m_Label == null)
        {
            m_Label = Global.FindChild<UILabel>(transform, "Label");
        }

        // Any other actor type leaves the sprite and label as they were.
        if (ActorManager.Instance.currentType == ACTOR_TYPE.ACTOR_HORSE)
        {
            if (Account.instance.getOwnerHorses().Contains(ActorManager.Instance.currentId))
            {
                m_Sprite.spriteName = "Ui_Btn_Horse";
                if (ActorManager.Instance.currentId == Account.instance.getCurrentHorseId())
                {
                    m_Sprite.color = Color.white;
                    m_Label.text = "已召唤";
                }
                else
                {
                    m_Sprite.color = Color.gray;
                    m_Label.text = "未召唤";
                }
            }
            else
            {
                // For an actor the account does not own, the label is blanked and the sprite name
                // is set to "null".
                m_Label.text =string.Empty;
                m_Sprite.spriteName = "null";
            }
        }
        else if (ActorManager.Instance.currentType == ACTOR_TYPE.ACTOR_PET)
        {
            if (Account.instance.getOwnerPets().Contains(ActorManager.Instance.currentId))
            {
                m_Sprite.spriteName = "Ui_Btn_Pet";
                if (ActorManager.Instance.currentId == Account.instance.getCurrentPetId())
                {
                    m_Sprite.color = Color.white;
                    m_Label.text = "已召唤";
                }
                else
                {
                    m_Sprite.color = Color.gray;
                    m_Label.text ="未召唤";
                }
            }
            else
            {
                m_Label.text = string.Empty;
                m_Sprite.spriteName = "null";
            }
        }
    }
}
