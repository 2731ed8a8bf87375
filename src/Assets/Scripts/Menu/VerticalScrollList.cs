/*
 * Stacks children downward, each below the previous one by its given height.
 */
using UnityEngine;

public class VerticalScrollList : MonoBehaviour
{
    float length;

    public void Init()
    {
        length = 0;
    }

    public void AddElement(Transform element, float height)
    {
        element.parent = transform;
        // Heights 0.8 then 0.6 place the elements at y = 0 and y = -0.8, leaving length 1.4.
        element.localPosition = new Vector3(0, -length, 0);
        length += height;
    }

    public void RefreshEnd()
    {
        transform.SetLocalPositionY(0);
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
