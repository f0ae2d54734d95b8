// Stand-in for the sprite of the render side: its colour, drawn through the renderer's material.
using UnityEngine;

public class Sprite : MonoBehaviour
{
	public Color color = Color.white;

	public void SetColor(Color colorNew)
	{
		color = colorNew;
		SetLeftPixel();
	}

	/// <summary>Redraws the sprite with its colour.</summary>
	public void SetLeftPixel()
	{
		if (renderer != null) renderer.material.color = color;
	}
}
