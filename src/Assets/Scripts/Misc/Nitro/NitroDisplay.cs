/*
 * Draws a nitro gauge split into one segment per tank of the bound Nitro component. SetTarget
 * sizes the bars and bar materials for the tank count and snaps the fill. After that, Refresh,
 * called each frame by the HUD, eases the shown fill toward the real one and sets a glow level.
 * All values reach the materials through the shader properties _Scale, _Progress and _ColorAmp.
 */
using UnityEngine;

public class NitroDisplay : MonoBehaviour
{
	private Nitro target;
	private int tankCount;
	private float tankWidth;
	
	public Transform[] bars;
	public Material[] barMats;
	public float tankPadding;
	
	public float progress = 0f;
	public float barSize;
	
	private Material mat;
	
	public SpriteRenderer icon;
	private bool isOn;
	
	// Parameters
	private float scale;
	private float currentFill;
	
	private void Awake()
	{
		// Default from the object's width; InitForTarget replaces it with 16 when there is only
		// one tank.
		scale = transform.localScale.x * 2f;
	}
	
	public void SetTarget(Nitro newTarget)
	{
		target = newTarget;
		
		InitForTarget();
		SetProgress(target.FillPercent);
	}
	
	private void InitForTarget()
	{
		tankCount = target.TankCount;
		
		if (tankCount == 1)
		{
			scale = 16f;
			// With no padding, tankWidth and barSize both become 1, so SetProgress passes progress
			// through unchanged.
			tankPadding = 0f;
		}
		
		SetTanks();
	
		PlaceIcon();
	}
	
	/// <summary>
	/// Lerping from currentFill, which SetProgress stores, by 3×deltaTime closes that fraction of
	/// the gap each frame, so the bar eases toward the new fill instead of jumping.
	/// </summary>
	public void Refresh()
	{
		// progress
		
		SetProgress(Mathf.Lerp(currentFill, target.FillPercent, 3f * Time.deltaTime));
		
		if (target.on)
		{
			foreach (Material mat in barMats)
			{
				if (mat.HasProperty("_ColorAmp"))
				{
					mat.SetFloat("_ColorAmp", 1.3f);
					Vector2 scale = mat.mainTextureScale;
					scale.x = tankCount;
					mat.mainTextureScale = scale;	
				}
			}
		}
		else if (target.FillPercent > 0.99f)
		{
			foreach (Material mat in barMats)
			{
				if (mat.HasProperty("_ColorAmp"))
				{
					// Pulses between 1.0 and 1.2: the sine plus one spans 0 to 2, and dividing by
					// ten gives 0 to 0.2.
					float colorAmp = 1.0f + (Mathf.Sin(Time.time * 10f)+1f)/10f;
					mat.SetFloat("_ColorAmp", colorAmp);
					Vector2 scale = mat.mainTextureScale;
					scale.x = tankCount;
					mat.mainTextureScale = scale;
				}
			}
		}
		else
		{
			foreach (Material mat in barMats)
			{
				if (mat.HasProperty("_ColorAmp"))
				{
					mat.SetFloat("_ColorAmp", 1.0f);
					Vector2 scale = mat.mainTextureScale;
					scale.x = tankCount;
					mat.mainTextureScale = scale;
				}
			}
		}
	}
	
	private void PlaceIcon()
	{
	}
	
	private void SetTanks()
	{
		foreach (Transform bar in bars)
		{
			Vector3 scale = bar.localScale;
			bar.localScale = new Vector3(scale.y * tankCount, scale.y, scale.z);
			bar.SetLocalPositionY(scale.y * tankCount/2f);
		}
		
		foreach (Material mat in barMats)
		{
			mat.SetFloat("_Scale", (4f/scale)/tankCount);
			
			Vector2 texScale = mat.mainTextureScale;
			texScale.x = tankCount;
			mat.mainTextureScale = texScale;
		}
		
		tankWidth = 1f - tankPadding * 2f;
		// Example: 3 tanks with padding 0.05 give tankWidth 0.9 and barSize 2.7 + 0.05 + 0.2 =
		// 2.95.
		barSize = tankCount * tankWidth + tankPadding + 2f * tankPadding * Mathf.Max(tankCount - 1, 0);
	}
	
	
	public void SetProgress(float progress)
	{
		currentFill = progress;
	
		int fullTanks = Mathf.FloorToInt(progress * tankCount);
		
		// Adds the gap crossed after each full tank and normalizes by barSize; for 3 tanks,
		// padding 0.05 and progress 0.5, fullTanks is 1 and prog is (0.05 + 1.35 + 0.1) / 2.95 ≈
		// 0.51.
		float prog = (tankPadding + progress * tankCount * tankWidth + 2f * tankPadding * fullTanks)/barSize;
		
		for (int i=0; i<barMats.Length; i++)
			barMats[i].SetFloat("_Progress", prog);
	}
	
	
}
