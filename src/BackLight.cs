/*
 * Fades a sprite's alpha toward 1 while the vertical input axis is nonzero and the horizontal axis
 * points to this light's side, positive for right and negative for left. Otherwise it fades alpha
 * toward 0.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class BackLight : MonoBehaviour {
    SpriteRenderer sprender;
    public bool isRight;
	void Start () {
        sprender = GetComponent<SpriteRenderer>();
	}	
	/// <summary>
	/// Lerp with factor 5 * deltaTime eases alpha exponentially. At 60 fps each frame closes about
	/// 8% of the remaining gap, so most of a fade happens within about half a second.
	/// </summary>
	void Update () {
        if (CrossPlatformInputManager.GetAxis("Vertical") != 0)
        {
            if (isRight)
            {
                if (CrossPlatformInputManager.GetAxis("Horizontal") > 0)
                {
                    // Only alpha changes; the RGB values are copied from the current color.
                    sprender.color = new Color(sprender.color.r, sprender.color.g, sprender.color.b, Mathf.Lerp(sprender.color.a, 1.0f, 5f * Time.deltaTime));
                }
                 else
                {
                    sprender.color = new Color(sprender.color.r, sprender.color.g, sprender.color.b, Mathf.Lerp(sprender.color.a, 0.0f, 5f * Time.deltaTime));
                }
            }
            else
            {
                if (CrossPlatformInputManager.GetAxis("Horizontal") < 0)
                {
                    sprender.color = new Color(sprender.color.r, sprender.color.g, sprender.color.b, Mathf.Lerp(sprender.color.a, 1.0f, 5f * Time.deltaTime));
                }
                else
                {
                    sprender.color = new Color(sprender.color.r, sprender.color.g, sprender.color.b, Mathf.Lerp(sprender.color.a, 0.0f, 5f * Time.deltaTime));
                }
            }
        }
        else
        {
            sprender.color = new Color(sprender.color.r, sprender.color.g, sprender.color.b, Mathf.Lerp(sprender.color.a, 0.0f, 5f * Time.deltaTime));
        }
	}
}
