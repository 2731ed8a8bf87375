/*
 * Draws this object's child transforms as a path in the Scene view, with lines between consecutive
 * children and a wire sphere on each.
 */
using UnityEngine;

public class PointsGizmos : MonoBehaviour 
{
    Transform[] path;
    public Color color = Color.white;

    void OnDrawGizmos () 
    {
        // The returned array includes this object's own transform, which comes first.
        Transform[] pathTransforms = transform.GetComponentsInChildren<Transform>();
        path = new Transform[pathTransforms.Length];
        for (int i = 0; i < pathTransforms.Length; i++){
            // The object's own slot is left null, so the path holds only the children.
            if (pathTransforms[i] != transform){
                path[i] = pathTransforms[i];
            }
        }
 
        // The loop starts at 2 so the first segment runs from the first child (index 1) to the
        // second. The first child gets no sphere.
        for (int i = 2; i < path.Length; i++){
            Vector3 transformPosition = path[i].position;
            Vector3 previousPathPosition = path[i - 1].position;
            Gizmos.DrawLine(previousPathPosition, transformPosition);
            Gizmos.DrawWireSphere(transformPosition, 0.3f);
        }
    }
}
