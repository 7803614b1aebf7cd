/*
 * Base for components that set themselves up once when they wake: Awake calls OnInit, which
 * subclasses override.
 */
using UnityEngine;

public class DisposableObject : MonoBehaviour
{
    protected virtual void Awake()
    {
        OnInit();
    }

    protected virtual void OnInit()
    {
    }
}
