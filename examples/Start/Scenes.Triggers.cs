// The parts of a blank platform piece that switch the player's way of moving by their own checks: a wall on each
// side, and the shooting platform (its entry and exit points and the enemy shot from it). The walls and
// the shooting platform measure the player's way along the run only (not across it), so they lie far behind their
// piece, where the player never is, until a person brings one to the player (`touch <name>`). Art is blank.
using UnityEngine;

public static partial class Scenes
{
    static void Triggers(Transform piece)
    {
        // A wall on each side, 2 beyond the lane it is taken from and 3 up: the player gets on it near intoPoint
        // (swiping toward it), runs along it from tartgetPosition and comes down into that side's lane at outerPoint.
        foreach (string side in new[] { "LeftWall", "RightWall" })
        {
            GameObject wall = Marker(side, piece, new Vector3(-18f, 0f, -1000f)).gameObject;
            MonoBehaviour script = (MonoBehaviour)wall.AddComponent(typeof(Player).Assembly.GetType(side));
            float x = side == "LeftWall" ? -2f : 2f;
            Set(script, "intoPoint", Marker("intoPoint", wall.transform, new Vector3(0f, 0f, 4f)));
            Set(script, "tartgetPosition", Marker("tartgetPosition", wall.transform, new Vector3(x, 3f, 10f)));
            Set(script, "outerPoint", Marker("outerPoint", wall.transform, new Vector3(0f, 0f, 50f)));
        }

        // The shooting platform: the player starts shooting at its inner point and runs on at its outer point (a
        // trigger does one of the two, once, so there is one for each); on a ledge to the left, in the middle of the
        // shooting camera's view, an enemy to shoot (tagged Shoot, hit by a ray from the camera), which would throw
        // its weapon at a player within 12 of it.
        GameObject platform = Marker("ShotPlatfrom", piece, new Vector3(-18f, 0f, -1000f)).gameObject;
        Set(platform.AddComponent<ShotPlatfromTrigger>(), "innerPos", Marker("InnerPos", platform.transform, new Vector3(0f, 0f, 3f)));
        Set(platform.AddComponent<ShotPlatfromTrigger>(), "outerPos", Marker("OuterPos", platform.transform, new Vector3(0f, 0f, 60f)));
        GameObject enemy = Make("BeShotEnemy", platform.transform);
        enemy.tag = "Shoot";
        enemy.transform.localPosition = new Vector3(-13f, 6.5f, 14f);
        enemy.AddComponent<BoxCollider>().size = new Vector3(3f, 3f, 3f);
        BeShotEnemyControl control = enemy.AddComponent<BeShotEnemyControl>();
        Set(control, "_hp", 1);
        Set(control, "_moveDistance", 12f);
        Set(control, "_speed", 30f);
        Set(control, "_anim", enemy.AddComponent<Animation>());
        GameObject weapon = EngineLoop.CreatePrefab("EnemyWeapon");
        weapon.AddComponent<BoxCollider>().isTrigger = true;
        weapon.AddComponent<BossChildAttack>();
        Set(control, "weapon", weapon);
        Set(control, "weaponTransform", Marker("weapon", enemy.transform, new Vector3(0.5f, 1f, 0f)));
    }

    static Transform Marker(string name, Transform parent, Vector3 at)
    {
        Transform point = Make(name, parent).transform;
        point.localPosition = at;
        return point;
    }
}
