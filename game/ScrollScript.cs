/*
 * Scrolls the main texture sideways by setting its x offset to time times speed, taken modulo 1,
 * on every frame.
 */
using UnityEngine;

public class ScrollScript : MonoBehaviour
{
    public float speed;

    private Renderer cachedRenderer;

    private void Awake()
    {
        cachedRenderer = GetComponent<Renderer>();
    }

    // Update is called once per frame
    private void Update()
    {
        cachedRenderer.material.mainTextureOffset = new Vector2(Time.time * speed % 1, 0);
    }
}
