/*
 * Base for components that fade one value between Min and Max over Duration seconds. Subclasses
 * decide what the value drives through ApplyValue. Enabling the component starts a fade in.
 */
using UnityEngine;
using System.Collections;

public abstract class FaderBase : MonoBehaviour
{
	public float Min = 0;
	public float Max = 1;
	public float Duration = 2;

	public void FadeIn()
	{
		StartCoroutine(doFade(this.Min, this.Max, this.Duration));
	}

	public void FadeOut()
	{
		StartCoroutine(doFade(this.Max, this.Min, this.Duration));
	}

	protected abstract void ApplyValue(float fadedValue);

	IEnumerator doFade(float from, float to, float duration)
	{
		float elapsedTime = 0;
		float normalizedTime = 0;
		float newalpha = 0;

		do
		{
			elapsedTime += Time.deltaTime;
			// Example: with Duration 2 and 0.5 s elapsed, the ratio is 0.25. The loop ends on the
			// frame the ratio reaches 1, after that final value has been applied.
			normalizedTime = Mathf.Clamp01(elapsedTime / duration);
 			newalpha = Mathf.Lerp(from, to, normalizedTime);
			ApplyValue(newalpha);
			yield return null;
		} while (normalizedTime < 1.0F);
	}

	void OnEnable()
	{
		FadeIn();
	}
}
