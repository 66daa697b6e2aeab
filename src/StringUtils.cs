/*
 * Word-wraps text into a TextMesh by measured width, keeping the object active while measuring and
 * restoring its state after.
 */
using UnityEngine;

public class StringUtils : MonoBehaviour {
	public static void SetTextWordWrapped(TextMesh mesh, TextSize ts, string text, float maxWidth) {
		bool active = mesh.gameObject.active;
		mesh.gameObject.active = true;
		
		string[] words = text.Split(' ');
		
		float width = 0;
		
		string line = string.Empty;
		string returnStr = string.Empty;
		for (int i = 0; i < words.Length; i++) {
			// Each line keeps a trailing space; the test measures the line with the next word,
			// without its space.
			width = ts.GetTextWidth(line + words[i]);
			if (width > maxWidth && line.Length > 0) {
				returnStr = returnStr + line + '\n';
				line = words[i] + ' ';
				continue;
			}
			line = line + words[i] + ' ';
		}
		returnStr += line;
		
		mesh.text = returnStr;
		
		if(!active)
			mesh.gameObject.active = false;
	}
}
