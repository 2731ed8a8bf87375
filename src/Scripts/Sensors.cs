/*
 * Each frame casts a ray down from one unit above the object to report whether Track-layer ground
 * lies within groundDistance.
 */
using UnityEngine;

public class Sensors : MonoBehaviour
{
    public float groundDistance = 4;
    public bool isNearGround;

    void Update ()
    {
        RaycastHit hit;
        isNearGround = Physics.Raycast(transform.position + Vector3.up, -Vector3.up, out hit, groundDistance, 1 << LayerMask.NameToLayer("Track"));
    }
}
