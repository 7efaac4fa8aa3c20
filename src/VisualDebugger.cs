using UnityEngine;

public class VisualDebugger : MonoBehaviour {

    private static Rect rect;
    public Texture aTexture;

    /*
     * Call this method to draw a line around the given bounds.
     * */
    public static void DrawRect(Bounds bounds)
    {
        // Stores the rectangle for OnGUI to draw every frame, with its corner at the bounds' min x
        // and y.
        rect = new Rect(bounds.min.x, bounds.min.y, bounds.size.x, bounds.size.y);
    }

    /*
     * Call this method to draw a line given The Rect Object.
     * */
    public static void DrawLine(Rect rect)
    {
    }

    void OnGUI()
    {
        // rect starts empty until DrawRect is called, and it is static, so every instance draws
        // the same last rectangle.
        GUI.DrawTexture(rect, aTexture, ScaleMode.ScaleToFit, true, 10.0F);
    }
}
