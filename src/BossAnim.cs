/*
 * Holds the boss animation clip names as public string fields with lowercase defaults, so callers
 * name clips through an instance instead of literals.
 */
using UnityEngine;

public class BossAnim
{

    public string Show = "show";
    public string Attack = "attack";
    public string Run = "run";
    public string Death = "death";
    public string Idle = "idle";
    public string Hurt = "hurt";
    public string Spring = "spring";
    public string Side = "side";

    public string SpringBack = "springback";

    public string LeftAttack = "leftattack";

    public string FrontAttack = "frontattack";

    public string RightAttack = "rightattack";
};
