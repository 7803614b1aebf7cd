// The props a level piece carries beside the track (x = +20 and further, spread along the piece), each an object
// named by its id or class with its script, its serialized fields as the asset sets them, and the blank Animation
// (with the clips the script plays), Animator, renderer, material and child objects that the script looks up.
// Most of them read the player's signed distance along its forward axis, so they react as the run passes them.
using UnityEngine;

public static partial class Scenes
{
    static void Props(Transform piece)
    {
        // The animated units: each plays its clips as the runner comes within its (speed-scaled) range.
        AnimatedProp<AnimationControl20005>("20005", piece, 4f, "0");
        Range(AnimatedProp<AnimationControl21006>("21006", piece, 8f, "stake", "move"), 25f, 15f);
        Range(AnimatedProp<AnimationControl21007>("21007", piece, 12f, "updown"), 30f, 20f);
        Range(AnimatedProp<AnimationControl70001>("70001", piece, 16f, "CamelL"), 30f, 20f);
        Range(AnimatedProp<AnimationControl70002>("70002", piece, 20f, "CamelR"), 30f, 20f);
        // 20017 finds its Animation on a child model.
        GameObject unit20017 = Prop("20017", piece, 24f);
        Clips(Child("model", unit20017.transform, 0f).gameObject.AddComponent<Animation>(), "down", "up");
        Range(unit20017.AddComponent<AnimationControl20017>(), 30f, 20f);
        // 70003 and 70004 slide a child model in from the left and the right as the runner comes within their range.
        foreach (string id in new[] { "70003", "70004" })
        {
            GameObject unit = Prop(id, piece, id == "70003" ? 28f : 32f);
            Animation model = Clips(Child("model", unit.transform, 0f).gameObject.AddComponent<Animation>(), "idle", "run");
            MonoBehaviour control = id == "70003" ? unit.AddComponent<AnimationControl70003>() : (MonoBehaviour)unit.AddComponent<AnimationControl70004>();
            Set(control, "_anim", model);
            Range(control, 30f, 20f);
        }
        // The walkers (70005 ahead, 70006 back) and the runners (70007 ahead, 70008 back), set off within 30 of the
        // runner; 70006..70008 take a life on contact, so they carry a trigger box.
        Set(Walker<AnimationControl70005>("70005", piece, 36f, "walk"), "speed", 2f);
        Set(Walker<AnimationControl70006>("70006", piece, 40f, "walk"), "speed", 2f);
        Set(Walker<AnimationControl70007>("70007", piece, 44f, "idle", "run"), "standard_velocity", 3f);
        Set(Walker<AnimationControl70008>("70008", piece, 48f, "idle", "run"), "standard_velocity", 3f);
        // 70009 is pushed back towards the runner once it is in range.
        Range(Prop("70009", piece, 52f).AddComponent<AnimationControl70009>(), 30f, 20f);
        // 2612: a cave shown with "cave" 90 short of it and hidden with "nodown" 50 past it.
        GameObject cave = Prop("2612", piece, 56f);
        Anim2612Control caveControl = cave.AddComponent<Anim2612Control>();
        Set(caveControl, "_anim", Clips(cave.AddComponent<Animation>(), "cave", "nodown"));
        Set(caveControl, "gameobject", Child("cave", cave.transform, 0f).gameObject);
        // Trends sets its child Animator's "flag" as the runner comes in range and clears it once past.
        GameObject trends = Prop("Trends", piece, 60f);
        Child("model", trends.transform, 0f).gameObject.AddComponent<Animator>();
        Range(trends.AddComponent<Trends>(), 30f, 20f);
        // The colour pulses: a scrolling red strip (UV2709) and a unit whose material's colour pulses.
        Prop("UV2709", piece, 64f).AddComponent<MeshRenderer>().gameObject.AddComponent<UV2709>();
        GameObject pulse = Prop("UnitColorChange", piece, 68f);
        Material material = new Material { name = "UnitColor" };
        pulse.AddComponent<MeshRenderer>().material = material;
        Set(pulse.AddComponent<UnitColorChangeControl>(), "_mater", material);
        Set(pulse.GetComponent<UnitColorChangeControl>(), "speed", 1f);
        // The platform controls that only watch the run (the camera on a top platform, the horse's fly button), with
        // their inner and outer points along the piece.
        Points(Prop("2112", piece, 72f).AddComponent<Platfrom2112control>(), 0f, 6f);
        Points(Prop("2709", piece, 84f).AddComponent<PlatfromControl2709>(), 0f, 2f);
        PlatfromControl2712 landing = Prop("2712", piece, 92f).AddComponent<PlatfromControl2712>();
        Set(landing, "innerPoint", Child("innerPoint", landing.transform, 0f));
        // The collapse (2701: the slide down underground), the cave-in (2709anim: its floor drops, no jumps or slides,
        // then a glide) and the novice hint (20008: pauses the run for a swipe) take the player over wherever they
        // stand, so they wait far off (1000 ahead and aside, out of reach before the piece is taken away) until `touch`
        // brings one to the player. The collapse is 20 long: 10 past its inner point the slide would start again.
        Points(Prop("2701", piece, 1000f, 1000f).AddComponent<PlatfromControl2701>(), 0f, 20f);
        GameObject drop = Prop("2709anim", piece, 1000f, 1000f);
        PlatfromControl2709anim dropControl = drop.AddComponent<PlatfromControl2709anim>();
        Set(dropControl, "anim", Clips(drop.AddComponent<Animation>(), "UP", "Down"));
        Set(dropControl, "particle", Child("particle", drop.transform, 0f).gameObject);
        Set(dropControl, "innerPoint", Child("innerPoint", drop.transform, 20f));
        Set(dropControl, "targetTransform", Child("targetTransform", drop.transform, 30f));
        Prop("20008", piece, 1000f, 1000f).AddComponent<Functional20008>();
    }

    static GameObject Prop(string name, Transform piece, float z, float x = 20f)
    {
        return Marker(name, piece, new Vector3(x, 0f, z)).gameObject;
    }

    static Animation Clips(Animation animation, params string[] clips)
    {
        foreach (string clip in clips)
            animation.AddClip(new AnimationClip { name = clip }, clip);
        return animation;
    }

    static T AnimatedProp<T>(string name, Transform piece, float z, params string[] clips) where T : MonoBehaviour
    {
        GameObject prop = Prop(name, piece, z);
        Animation animation = Clips(prop.AddComponent<Animation>(), clips);
        T control = prop.AddComponent<T>();
        Set(control, "_anim", animation);
        return control;
    }

    static T Walker<T>(string name, Transform piece, float z, params string[] clips) where T : MonoBehaviour
    {
        T control = AnimatedProp<T>(name, piece, z, clips);
        Set(control, "_distance", 30f);
        if (control is PlayerTriggerable)
        {
            BoxCollider touch = control.gameObject.AddComponent<BoxCollider>();
            touch.isTrigger = true;
        }
        return control;
    }

    static void Range(MonoBehaviour control, float distance, float standardVelocity)
    {
        Set(control, "_distance", distance);
        Set(control, "standard_velocity", standardVelocity);
    }

    static Transform Child(string name, Transform prop, float z)
    {
        return Marker(name, prop, new Vector3(0f, 0f, z));
    }

    static void Points(MonoBehaviour control, float inner, float outer)
    {
        Set(control, "innerPoint", Child("innerPoint", control.transform, inner));
        Set(control, "outerPoint", Child("outerPoint", control.transform, outer));
    }
}
