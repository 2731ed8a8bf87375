/*
 * Lays children out left to right at fixed spacing and can centre the row.
 */
using UnityEngine;

public class HorizontalScrollList : MonoBehaviour
{
    public float spacing = 2.0f;
    float length;

    public void Init()
    {
        length = 0;
    }

    public void AddElement(Transform element)
    {
        element.parent = transform;
        element.localPosition = new Vector3(length, 0, 0);
        length += spacing;
    }

    public void FitBoundsToLength()
    {
        // Three elements at spacing 2 give length 6 and x = (2 - 6) / 2 = -2, so the children sit
        // at -2, 0 and 2.
        transform.SetLocalPositionX((spacing - length) / 2);
    }

    public void Clear()
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        length = 0;
    }
}
