// Stand-in for NGUI's UIGrid: lays its active children out in a row of cells.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    void Start()
    {
        Reposition();
    }

    /// <summary>
    /// Each active child goes cellWidth to the right of the one before.
    /// </summary>
    public void Reposition()
    {
        int x = 0;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeInHierarchy) continue;
            t.localPosition = new Vector3(cellWidth * x++, 0f, t.localPosition.z);
        }
    }
}
