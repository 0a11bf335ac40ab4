/*
 * Fits the camera's viewport to a target aspect ratio once at startup, adding bars above and below
 * on screens taller than the target, or at the sides on wider ones.
 */
using UnityEngine;

public class AspectRatioEnforcer : MonoBehaviour {
    public float targetWidth = 16f, targetHeight = 9f;
    void Start() {
        float targetRatio = targetWidth / targetHeight;
        // The screen ratio divided by the target ratio gives the share of the screen the image may
        // fill. For example, 1920x1200 gives 1.6 / 1.778 ≈ 0.9, so the height becomes 0.9 with y
        // at 0.05.
        float deviceRatio = (float)Screen.width / Screen.height / targetRatio;
        var cam = GetComponent<Camera>();
        if (deviceRatio < 1.0f) {
            var rect = cam.rect;
            rect.width = 1.0f;
            rect.height = deviceRatio;
            rect.x = 0f;
            rect.y = (1.0f - deviceRatio) / 2f;
            cam.rect = rect;
        } else {
            float scale = 1.0f / deviceRatio;
            var rect = cam.rect;
            rect.width = scale;
            rect.height = 1f;
            rect.x = (1.0f - scale) / 2f;
            rect.y = 0;
            cam.rect = rect;
        } 
    }
 
    void Update() {
    }
}
