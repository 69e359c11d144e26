// Stand-in for NGUI's UIGrid: lays its active children out in rows of cells.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool sorted = false;

    void Start()
    {
        Reposition();
    }

    /// <summary>
    /// Children go right by cellWidth and, after maxPerLine of them (0 = no limit), a new row
    /// starts cellHeight lower.
    /// </summary>
    public void Reposition()
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (t.gameObject.activeInHierarchy) children.Add(t);
        }
        if (sorted) children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));

        int x = 0;
        int y = 0;
        for (int i = 0; i < children.Count; ++i)
        {
            Transform t = children[i];
            float z = t.localPosition.z;
            t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);

            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}
