/*
 * Runs a subclass's multi-frame absorb coroutine while IsBeingAbsorbed is true, then clears the
 * flag and calls the subclass's finishing step.
 */
using System.Collections;
using UnityEngine;

public abstract class Absorbable : MonoBehaviour
{
    public bool IsBeingAbsorbed { get; private set; }

    public IEnumerator Absorb(Player player)
    {
        IsBeingAbsorbed = true;
        yield return StartCoroutine(AbsorbCoroutine(player));
        IsBeingAbsorbed = false;
        FinishAbsorb(player);
    }

    public abstract IEnumerator AbsorbCoroutine(Player player);
    
    protected abstract void FinishAbsorb(Player player);

    /// <summary>
    /// Clears the flag if the object is disabled before the absorb coroutine reaches its own reset.
    /// </summary>
    private void OnDisable()
    {
        IsBeingAbsorbed = false;
    }
}
