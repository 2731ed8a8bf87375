/*
 * Controls a car's light glow and body colors. The light material's tint alpha switches between a
 * cruise and a brake value. SetColor swaps tinted copies of template materials into the body
 * renderers.
 */
using UnityEngine;

public class CarMaterials : MonoBehaviour 
{
    public Renderer lightsRenderer;
    Material mat;
    public float cruiseLightsAlpha = 0;
    public float brakeLightsAlpha;
    Color lightsColor;
    bool lightsOn;

    public Material[] colorMaterials;
    public Renderer[] colorRenderers;
    
    bool hasColor;
    
	void Awake () 
	{
        if (lightsRenderer)
        {
            // Reading material gives this renderer its own material instance, so tint changes
            // affect only this car.
            mat = lightsRenderer.material;
            hasColor = mat.HasProperty("_TintColor");
            if (hasColor) lightsColor = mat.GetColor("_TintColor");
            // lightsOn is set to true first so the XOR test in ToggleLights passes and the cruise
            // alpha gets applied.
            lightsOn = true;
            ToggleLights(false);
        }
	}

    public void SetColor (Color color) 
    {
        // Nothing is recolored unless a lights renderer is assigned.
        if (!lightsRenderer) return;

        for (int i = 0; i < colorMaterials.Length; i++)
        {

            Material newMat = new Material(colorMaterials[i]);
            newMat.color = color;
          
            foreach (Renderer r in colorRenderers)
            {
                 Material[] tempMats = r.materials;
                 for (int j = 0;j<tempMats.Length;j++)
                 {
                    // StartsWith also matches instanced copies, whose names extend the template's
                    // name.
                    if(tempMats[j].name.StartsWith(colorMaterials[i].name))
                    {
                        tempMats[j] = newMat;
                    }
                 }
                 // materials returns an array, so the edited array has to be assigned back for the
                 // change to take effect.
                 r.materials = tempMats;
            }

        }
    }
    
    public void ToggleLights (bool enable)
    {
        if (mat && hasColor && (lightsOn ^ enable))
        {
            // Only alpha changes. The tint's RGB read in Awake is kept.
            lightsColor.a = enable ? brakeLightsAlpha : cruiseLightsAlpha;
            mat.SetColor("_TintColor", lightsColor);
            lightsOn = enable;
        }
    }
}
