using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This script is attached to each ground item.
/// </summary>
public class AppearanceProbability : MonoBehaviour
{
    [SerializeField]
    public List<float> Probabilities;

    public float GetProbability(LevelDifficulty difficulty)
    {
        return ((int)difficulty < Probabilities.Count) ? Probabilities[(int)difficulty] : 0; // Disable on this unit
    }
}
