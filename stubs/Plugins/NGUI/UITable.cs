// Stand-in for NGUI's UITable: marks an object whose children are laid out as a table.
using UnityEngine;

public class UITable : MonoBehaviour
{
}
