// Stand-in for NGUI's UIRoot: marks the top object of a UI hierarchy.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
