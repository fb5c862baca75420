// Stand-in for 2D Toolkit's sprites and camera (tk2dBaseSprite, tk2dSprite, tk2dCamera): plain
// colour, scale and zoom values. No sprite collection, mesh or drawing.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor = 1f;
}
