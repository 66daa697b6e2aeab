/*
 * Estimates text width on a TextMesh by summing cached per-character widths, measuring each new
 * character once by rendering it alone on the mesh and then restoring the mesh text.
 */
using System.Collections;
using UnityEngine;

public class TextSize {
    private Hashtable dict;
    private TextMesh textMesh;
    private Renderer renderer;

    public TextSize(TextMesh tm) {
        textMesh = tm;
        renderer = tm.renderer;
        dict = new Hashtable();
        getSpace();
    }

    private void getSpace() {
        string originalText = textMesh.text;
        textMesh.text = "a";
        float a = renderer.bounds.size.x;
        textMesh.text = "a a";
        // The space width is derived as the width of "a a" minus twice that of "a".
        float s = renderer.bounds.size.x - (2f * a);
        dict.Add(' ', s);
        dict.Add('a', a);
        textMesh.text = originalText;
    }

    public float GetTextWidth(string s) {
        char[] chars = s.ToCharArray();
        float to_return = 0;
        string originalText = textMesh.text;
        char c;
        for (int i = 0; i < chars.Length; i++) {
            c = chars[i];
            if (dict.ContainsKey(c)) {
                to_return += (float) dict[c];   
            }
            else {
                // Any spacing between neighbouring characters is not counted; the mesh text is
                // restored after the loop.
                textMesh.text = "" + c;
                float length = renderer.bounds.size.x;
                dict.Add(c, length);
                to_return += length;
            }
        }
        textMesh.text = originalText;
        return to_return;
    }

    /// <summary>
    /// Recomputes from the current text on each read.
    /// </summary>
    public float width {
        get {
            return GetTextWidth(textMesh.text);
        }
    }

    public float height {
        get {
            return renderer.bounds.size.y;
        }
    }
}
