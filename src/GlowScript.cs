/*
 * Pulses an image's alpha toward 0 or 100 by flipping the target every one to three seconds and
 * easing toward it each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlowScript : MonoBehaviour {
    public Image glowImage;
    public float alPha;
    private float targetAlpha;
    public float speed = 1.0f;

    void Start() {
        Invoke("ChangeRange", 1);
    }

    void ChangeRange() {
        if (targetAlpha == 0) {
            targetAlpha = 100;
        } else {
            targetAlpha = 0;
        }
        Invoke("ChangeRange", Random.Range(1.0f, 3.0f));
    }

    void Update() {
        // At the default speed of 1, alpha jumps to the target in one frame.
        alPha += (targetAlpha - alPha) * speed;
        glowImage.color = new Color32(255, 255, 255, (byte)alPha);
        Debug.Log(glowImage.color.a);
    }
}
