/*
 * On Awake, applies per-layer culling distances to this object's camera. Any entry below 1 is
 * replaced by the camera's far clip plane.
 */
using UnityEngine;

public class CameraCullingDistanceAdjuster : MonoBehaviour 
{
    public float[] cullingDistances;

	void Awake () 
    {
        Camera cam = GetComponent<Camera>();
        for (int i = 0; i < cullingDistances.Length; i++)
        {
            if (cullingDistances[i] < 1.0f)
            {
                // This writes into the inspector array itself. For example, with a far plane of
                // 500, entries of 0 and 80 become 500 and 80.
                cullingDistances[i] = cam.farClipPlane;
            }
        }
        cam.layerCullDistances = cullingDistances;
	}
}
