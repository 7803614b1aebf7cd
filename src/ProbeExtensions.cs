/*
 * Extension helpers for the player's probes: what a CharacterController.Move ran into (a wall in
 * front or a ceiling), moving a transform to a height, and getting a component from an object,
 * adding it first if the object has none.
 */
using UnityEngine;

public static class ProbeExtensions
{
    public static bool IsBumping(this CollisionFlags flags)
    {
        return (flags & CollisionFlags.Sides) != 0;
    }

    public static bool IsHittingHead(this CollisionFlags flags)
    {
        return (flags & CollisionFlags.Above) != 0;
    }

    public static void SetPositionY(this Transform transform, float y)
    {
        Vector3 position = transform.position;
        position.y = y;
        transform.position = position;
    }

    public static T GetComponentAndCreateIfNonExist<T>(this GameObject gameObject) where T : Component
    {
        T component = gameObject.GetComponent<T>();
        if (component == null)
        {
            component = gameObject.AddComponent<T>();
        }
        return component;
    }
}
