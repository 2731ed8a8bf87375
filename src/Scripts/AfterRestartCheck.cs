/*
 * Runs a blinking period on a car after a restart. The car's renderers and the scene's first
 * Projector switch off and on every half second, while a trigger box counts how many layer-30
 * objects it overlaps. Four seconds after PulseStart the layer change is tried. While anything
 * still overlaps, it is tried again each second. Once the box is clear, the trigger is destroyed,
 * the child mesh collider's object goes back to layer 30, blinking stops and the component removes
 * itself. PulseStop restores everything at once without waiting for the overlap to clear.
 */
using UnityEngine;

public class AfterRestartCheck : MonoBehaviour

{
    public bool stop;
    private MeshRenderer[] meshes;
    private Projector projector;
    private bool isCol = false;
    private GameObject carToChange;
    private BoxCollider col;
    /// <summary>
    /// Number of layer-30 colliders inside the trigger right now. The debug overlay also reads it.
    /// </summary>
    public int trigCnt = 0;

    private void Awake()
    {
        // Trigger box 3 wide, 1 high and 6 long, raised 0.2. It only detects overlaps and is
        // destroyed when the period ends.
        col = gameObject.AddComponent<BoxCollider>();
        col.isTrigger = true;
        col.size = new Vector3(3, 1, 6);
        col.center = new Vector3(0, 0.2f, 0);
        meshes = gameObject.GetComponentsInChildren<MeshRenderer>();
        // FindObjectOfType returns the first active Projector anywhere in the scene, not
        // necessarily one on this car.
        projector = FindObjectOfType<Projector>();
        // This is the object whose layer is set back to 30 at the end.
        carToChange = gameObject.GetComponentInChildren<MeshCollider>().gameObject;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Entry and exit use the same filter, so each counted entry has a matching decrement.
        if (other.gameObject.layer == 30 && other.gameObject != gameObject)
        {
            isCol = true;
            trigCnt++;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == 30 && other.gameObject != gameObject)
        {
            trigCnt--;
            // Clamping at zero keeps an unmatched exit from leaving the count negative.
            if(trigCnt <= 0)
            {
                trigCnt = 0;
                isCol = false;
            }
        }
    }

    private void Update()
    {
        // Keeps isCol in step with the count each frame.
        if(trigCnt <= 0)
        {
            trigCnt = 0;
            isCol = false;
        }
    }

    private void ChangeCarLayerBack()
    {
        PerformLayerChange();
    }

    public void ChangeCarLayerBack(GameObject carToChange)
    {
        carToChange = gameObject.GetComponentInChildren<MeshCollider>().gameObject;
        if(carToChange != null)
        {
            this.carToChange = carToChange;
        }
        PerformLayerChange();
    }

    public void PulseStart()
    {
        stop = false;
        meshes = gameObject.GetComponentsInChildren<MeshRenderer>();
        projector = FindObjectOfType<Projector>();
        // Blinking starts in the hidden state, and only when the car has renderers.
        if (meshes != null && meshes.Length > 0) PulseOff();
        Invoke("ChangeCarLayerBack", 4f);
    }

    public void PulseStop()
    {
        CancelInvoke("PulseOff");
        CancelInvoke("PulseOn");
        CancelInvoke("ChangeCarLayerBack");
        // Renderers and projector are shown again so the car doesn't stay invisible if it was
        // stopped mid-blink.
        for (int i = 0; i < meshes.Length; i++)
        {
            meshes[i].enabled = true;
        }
        if (projector != null) projector.enabled = true;
        Destroy(col);
        carToChange.gameObject.GetComponentInChildren<MeshCollider>().gameObject.layer = 30;
        stop = true;
    }

    private void PerformLayerChange()
    {
        // While still overlapping, this method reschedules itself one second later, so the layer
        // is never restored inside another car.
        if (isCol)
        {
            Invoke("ChangeCarLayerBack", 1f);
        }
        else
        {
            Destroy(col);
            carToChange.gameObject.GetComponentInChildren<MeshCollider>().gameObject.layer = 30;
            stop = true;
            PulseStop();
            Destroy(this);
        }
    }
    private void PulseOn()
    {
        if (meshes == null || meshes.Length == 0)
        {
            meshes = gameObject.GetComponentsInChildren<MeshRenderer>();
            projector = FindObjectOfType<Projector>();
        }
        for (int i = 0; i < meshes.Length; i++)
        {
            meshes[i].enabled = true;
        }
        if (projector != null) projector.enabled = true;
        if (!stop)
        {
            // The two methods hand off to each other: PulseOff at t, PulseOn at t+0.5, PulseOff at
            // t+1, and so on, until the invokes are cancelled.
            Invoke("PulseOff", 0.5f);
        }
        else
        {
            Invoke("PulseOn", 0.5f);
        }
    }
    private void PulseOff()
    {
        if (meshes == null || meshes.Length == 0)
        {
            meshes = gameObject.GetComponentsInChildren<MeshRenderer>();
            projector = FindObjectOfType<Projector>();
        }
        for (int i = 0; i < meshes.Length; i++)
        {
            meshes[i].enabled = false;
        }
        if (projector != null) projector.enabled = false;
        Invoke("PulseOn", 0.5f);
    }
}
