using UnityEngine;
using System.Collections;

[RequireComponent(typeof(BrightableSkeleton))]
public class Flicker : MonoBehaviour
{
	BrightableSkeleton BrightableSkeleton;
	public int NumFlicks = 3;
	public float Delay = 0.05F;

	void Awake()
	{
		this.BrightableSkeleton = GetComponent<BrightableSkeleton>();
	}

	void OnDestroy()
	{
		this.BrightableSkeleton = null;
	}

	bool flickering = false;
	float cachedBrighness = 1.0F;

	public void Flick()
	{
		if (!flickering)
		{
			StartCoroutine(doFlickering());
		}
	}

	/// <summary>
	/// Each flick spikes Brightness to the 4 maximum and back; the last pause is skipped, so 3
	/// flicks take 5 Delays.
	/// </summary>
	IEnumerator doFlickering()
	{
		flickering = true;

		// Brightness is restored to this value afterwards, so changes made to it during the
		// flicker are overwritten.
		cachedBrighness = this.BrightableSkeleton.Brightness;

		for (int i = 0; i < NumFlicks; i++)
		{
			BrightableSkeleton.Brightness = 4.0F;
			yield return new WaitForSeconds(Delay);
			BrightableSkeleton.Brightness = cachedBrighness;
			if (i < NumFlicks - 1)
			{
				yield return new WaitForSeconds(Delay);
			}
		}
		BrightableSkeleton.Brightness = cachedBrighness;
		flickering = false;
	}

	/// <summary>
	/// Disabling stops the coroutine, so brightness and the flag are reset here or the next Flick
	/// would be ignored. With no flicker running, brightness is left as it is.
	/// </summary>
	void OnDisable()
	{
		if (flickering)
		{
			flickering = false;
			BrightableSkeleton.Brightness = cachedBrighness;
		}
	}
}
