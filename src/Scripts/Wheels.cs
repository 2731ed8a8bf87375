/*
 * Shows skid marks only when three things hold: skids are enabled, the drivetrain is drifting, and
 * a ray from one unit above finds Track-layer ground within 1.5 units below.
 */
using UnityEngine;

public class Wheels : MonoBehaviour
{
    public GameObject skidMarks;
    bool skids;
    Drivetrain dt;

    void Start ()
    {
        dt = GetComponent<Drivetrain>();
    }

    public void ToggleSkids (bool enable)
    {
        skids = enable;
    }

    public bool AnyOnGround ()
    {
        RaycastHit hit;
        return Physics.Raycast(transform.position + Vector3.up, -Vector3.up, out hit, 1.5f, 1 << LayerMask.NameToLayer("Track"));
    }

    void Update ()
    {
        skidMarks.SetActive(skids && dt.isDrifting && AnyOnGround());
    }
}
