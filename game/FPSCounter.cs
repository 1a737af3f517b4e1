/*
 * Update sums per-frame rates, and a coroutine started in Start averages them every frequency
 * seconds. It then colours the result, writes it to a sibling Text if one exists and resets the
 * sums.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour
{
	public float FPS { get; private set; }
	public string SFPS { get { return FPS.ToString("f" + Mathf.Clamp(nbDecimal, 0, 10)); } }
    public UnityEngine.UI.Text TextUI { get; private set;  }
	
	public float frequency = 0.5f;
	public int nbDecimal = 1;
	public Color color = Color.white;

	private float accum = 0f; 
	private int frames = 0;

    private void Awake()
    {
        TextUI = GetComponent<Text>();
    }

    // Use this for initialization
    void Start ()
    {
		StartCoroutine(doFPS());
	}

	private IEnumerator doFPS()
    {
		while (true)
        {
			FPS = accum / frames;
			
			color = FPS >= 30 ? Color.green : FPS <= 10 ? Color.red : Color.yellow;
			
			accum = 0.0f;
			frames = 0;

            if (TextUI != null)
            {
                TextUI.text = SFPS;
                TextUI.color = color;
            }
			yield return new WaitForSeconds(frequency);
		}
	}

	void Update()
    {
		// Dividing timeScale by the scaled deltaTime cancels the scaling. At 60 real frames per
		// second and time scale 0.5, this still adds 60.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
	}
}
