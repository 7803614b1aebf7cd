using UnityEngine;

/// <summary>
/// InfiniteLevel is a theoretically never-ending level. Before the top platform reaches the point when the Player move just one platform length
/// further and reach the top platform, the next platfrom should be spawned. On the flip side, as some platforms, which are behind the Player
/// for several platform length, do not have any change to be seen by the Player, being removed. These ideas make the InfiniteLevel never-ending.
/// 
/// Another type of LevelComponent is introduced here. There is another type of LevelComponent called FunctionalUnit. FunctionalUnit is a 
/// GO with a fixed list, which can be attached to Platform directly. Speed boost weight / mystery box / shadow shield / star are "units".
/// Wherea as pickable item - Coin / Gem / Ruby / shield`- are not "unit"s, these units are instantiated when they are actually picked by
/// the Player instead of being generated. But both of them are not meant to move. They only change their own position randomly, but the 
/// movement is rather considered as an animation instead of transition. So ItemUnit (another type of FunctionalUnit) is completely different.
/// </summary>
public class InfiniteDemo : InfiniteLevel
{
    
}
