/*
 * Drives the fader on its own object back and forth while the application plays: fade in, wait
 * Duration, fade out, wait Duration.
 */
using UnityEngine;
using System.Collections;

public class LoopFader : MonoBehaviour
{
	public FaderBase Fader;

	void Awake()
	{
		this.Fader = GetComponent<FaderBase>();
	}

	IEnumerator Start()
	{
		while (Application.isPlaying)
		{
			this.Fader.FadeIn();
			yield return new WaitForSeconds(this.Fader.Duration);
			this.Fader.FadeOut();
			yield return new WaitForSeconds(this.Fader.Duration);
		}
	}
}
