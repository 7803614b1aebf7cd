// The novice run (scene NoviceGuide, loaded by UIMode's Mission button on a first play): the run's world as
// MissionGame builds it, and LoadUI, which loads the run's screens (UIInGame, with the guide's UI_Guide) additively.
// StartAnimControl plays the first-play intro, which starts the run; InGame then hands each frame to the guide.
using UnityEngine;

public static partial class Scenes
{
    static void BuildNoviceGuide()
    {
        BuildMissionGame();
        Make("LoadUI").AddComponent<LoadUI>();
    }
}
