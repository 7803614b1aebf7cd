// TempLoading: the picture shown, added to the scene that is being left, while the code loads the next scene.
// It carries no script; the next scene's load clears it.
using UnityEngine;

public static partial class Scenes
{
    static void BuildTempLoading()
    {
        Transform ui = Widgets.Root("TempLoading");
        Widgets.Sprite("Sprite_Loading", ui);
    }
}
