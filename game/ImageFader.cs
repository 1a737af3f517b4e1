/*
 * A fader that writes the faded value into the alpha of the Image on its object and leaves the
 * colour channels unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class ImageFader : FaderBase
{
	public Image Image
	{
		get;
		private set;
	}

	protected override void ApplyValue(float fadedValue)
	{
		Color imgColor = Image.color;
		imgColor.a = fadedValue;
		Image.color = imgColor;
	}

	void Awake()
	{
		Image = GetComponent<Image>();
	}

	void OnDestroy()
	{
		Image = null;
	}
}
