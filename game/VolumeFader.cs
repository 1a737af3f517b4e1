/*
 * A fader that applies the faded value as the volume of the AudioSource on its object, so Min and
 * Max are volumes.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class VolumeFader : FaderBase
{
	public AudioSource AudioSource
	{
		get;
		private set;
	}

	protected override void ApplyValue(float fadedValue)
	{
		AudioSource.volume = fadedValue;
	}

	void Awake()
	{
		AudioSource = GetComponent<AudioSource>();
	}

	void OnDestroy()
	{
		AudioSource = null;
	}

}
