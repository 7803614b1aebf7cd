/*
 * A trigger box along a line. The line runs from start's local position to that point plus
 * targetOffset, in this object's space. In Start the BoxCollider on this object (one is added if
 * there is none) is fitted around the line, widened by width sideways (x) and by thickness upward
 * (y), and made a trigger.
 */
using UnityEngine;

public class LineCollider : MonoBehaviour
{
    public Transform start;
    public Vector3 targetOffset;
    public float width = 1f;
    public float thickness = 1f;

    void Start()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box == null)
        {
            box = gameObject.AddComponent<BoxCollider>();
        }
        box.center = start.localPosition + targetOffset * 0.5f;
        box.size = new Vector3(Mathf.Abs(targetOffset.x) + width, Mathf.Abs(targetOffset.y) + thickness, Mathf.Abs(targetOffset.z));
        box.isTrigger = true;
    }
}
