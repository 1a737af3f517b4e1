/*
 * Tints a skeleton renderer every frame, in edit mode as well, from the inspector values. Each
 * colour channel is its own value times Brightness, clamped to 0..4, and alpha is clamped to 0..1.
 * On destroy, the tint goes back to white at full alpha.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(SkeletonRenderer))]
[ExecuteInEditMode]
public class BrightableSkeleton : MonoBehaviour
{
	[Range(0, 4)]
	public float Brightness = 1;
	[Range(0, 4)]
	public float R = 1;
	[Range(0, 4)]
	public float G = 1;
	[Range(0, 4)]
	public float B = 1;
	[Range(0, 1)]
	public float A = 1;

	public SkeletonRenderer Renderer
	{
		get;
		private set;
	}

	void Awake()
	{
		Renderer = GetComponent<SkeletonRenderer>();
	}

	void OnDestroy()
	{
		if (Renderer != null && Renderer.skeleton != null)
		{
			Renderer.skeleton.R = 1.0F;
			Renderer.skeleton.G = 1.0F;
			Renderer.skeleton.B = 1.0F;
			Renderer.skeleton.A = 1.0F;
		}
		Renderer = null;
	}

	void Update()
	{
		if (Renderer == null)
		{
			return;
		}

		if (Renderer.skeleton == null)
		{
			return;
		}


		// Example: R 0.8 with Brightness 4 gives 3.2, while R 2 with Brightness 4 gives 8, which
		// the clamp cuts to 4.
		Renderer.skeleton.R = Mathf.Clamp(R * Brightness, 0, 4);
		Renderer.skeleton.G = Mathf.Clamp(G * Brightness, 0, 4);
		Renderer.skeleton.B = Mathf.Clamp(B * Brightness, 0, 4);
		Renderer.skeleton.A = Mathf.Clamp(A, 0, 1);
	}
}
