// Stand-in for 2D Toolkit's tk2dTextMesh: holds its text and colour. No font or mesh: the bounds
// estimate is character count times a fixed glyph width, lines times a fixed line height.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	// Plain font metrics in local units (there is no font to measure).
	public float characterWidth = 20f;
	public float lineHeight = 40f;

	public Bounds GetEstimatedMeshBoundsForString(string str)
	{
		string[] lines = (str ?? "").Split('\n');
		int longest = 0;
		foreach (string line in lines) if (line.Length > longest) longest = line.Length;
		Vector3 size = new Vector3(longest * characterWidth * scale.x, lines.Length * lineHeight * scale.y, 0f);
		return new Bounds(new Vector3(size.x / 2f, -size.y / 2f, 0f), size);
	}
}
