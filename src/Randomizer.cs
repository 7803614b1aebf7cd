/*
 * Picks one element at random by weight. ResetElements takes the elements and the chances of all
 * but the last one (each between 0 and 1, adding up to at most 1, as InfiniteLevelModel hands
 * them over after normalising and dropping the last); the last element gets whatever chance is
 * left. Get draws once: with chances 0.2 and 0.5 for three elements, the first comes up 20% of
 * the time, the second 50% and the third 30%.
 */
using System.Collections.Generic;
using UnityEngine;

public class Randomizer<T>
{
    private List<T> _elements;
    private List<float> _probabilities;

    public void ResetElements(List<T> elements, List<float> probabilities)
    {
        _elements = elements;
        _probabilities = probabilities;
    }

    public T Get()
    {
        float value = Random.Range(0f, 1f);
        float sum = 0f;

        for (int i = 0; i < _probabilities.Count; i++)
        {
            sum += _probabilities[i];
            if (value < sum)
            {
                return _elements[i];
            }
        }
        return _elements[_elements.Count - 1];
    }
}
