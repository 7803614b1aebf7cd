// Screens of the gifts that other scenes carry: the adventure lottery of the character book (UIChoose) with its
// chest and prize screens, and the star chests of the level map (UIMissonChoose). Art is blank.
using UnityEngine;

public static partial class Scenes
{
    public static class Gifts
    {
        // The lottery (UIAdevanture, which hides itself when it wakes and is opened by PageProcessor), the prize
        // screen (UIAward: one prize or eight) and the chest that opens before it (UIChestOpen, under the UI camera).
        // Returns the lottery.
        public static GameObject AdventureScreens(Transform ui)
        {
            Transform lottery = Widgets.Screen<UIAdevanture>("UI_Advanture", ui).transform;
            Widgets.Label("Label_CoinPrice", Widgets.Button("Normal", lottery).transform);
            Widgets.Label("Label_diamondPrice", Widgets.Button("Super", lottery).transform);
            Widgets.Button("Button_Close", lottery);

            UIAward award = Widgets.Screen<UIAward>("UI_Award", ui);
            Widgets.Button("Sprite_BlackMask", award.transform);
            Transform normal = Widgets.Node("Normal", award.transform).transform;
            award.spr_nor_award = Widgets.Sprite("Sprite_Award", normal);
            award.lab_norCount = Widgets.Label("Label_Count", award.spr_nor_award.transform);
            Transform super = Widgets.Node("Super", award.transform).transform;
            award.sprs_sup_awards = new UISprite[8];
            award.labs_supCount = new UILabel[8];
            for (int i = 0; i < 8; i++)
            {
                award.sprs_sup_awards[i] = Widgets.Sprite("Sprite_Award0" + (i + 1), super);
                award.labs_supCount[i] = Widgets.Label("Label_Count", award.sprs_sup_awards[i].transform);
            }
            Widgets.Button("Button_again", award.transform);

            GameObject chest = Widgets.Node("UI_ChestOpen", ui);
            Widgets.Node("Mod_Collect_00", chest.transform).AddComponent<Animation>();
            chest.AddComponent<UIChestOpen>();
            return lottery.gameObject;
        }

        // The star chest of the map (UI_MissionGift, on the map's button screen): the star count, the chest with its
        // "stars/tier" label, the glow, the opened chest's three gifts with single and double claim, and the
        // double-claim dialog.
        public static void MissionGiftScreen(Transform parent)
        {
            GameObject gifts = Widgets.Node("UI_MissionGift", parent);
            Transform t = gifts.transform;
            Widgets.Label("LabelCurrent", t);
            Widgets.Label("Label", Widgets.Button("box03", t).transform);
            Widgets.Sprite("Texture", t);
            Widgets.Label("Label_cost_night", t);
            Transform missionGift = Widgets.Node("MissionGift", t).transform;
            Transform gift = Widgets.Node("Gift", missionGift).transform;
            for (int i = 1; i <= 3; i++)
                Widgets.Label("Label", Widgets.Sprite("item0" + i, gift).transform);
            Widgets.Button("ButtonSure", missionGift, "");
            Widgets.Button("ButtonDoubSure", missionGift, "");
            Widgets.Button("ButtonClose", missionGift);
            Transform doubleBuy = Widgets.Node("DoubleBuy", t).transform;
            Widgets.Label("Label_Prompt", doubleBuy);
            Widgets.Button("Button_Buy", doubleBuy, "");
            Widgets.Button("Button_Cancel", doubleBuy, "");
            gifts.AddComponent<UI_MissionGift>();
        }
    }
}
