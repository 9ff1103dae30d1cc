// Stand-in for the ex2D sprite library: only the calls this game makes. Nothing is drawn; the
// components just hold what the game sets.
using System;
using UnityEngine;

public class exAtlas : ScriptableObject
{
	public string[] spriteNames = new string[0];

	public int GetIndexByName(string name)
	{
		return Array.IndexOf(spriteNames, name);
	}
}

public class exSprite : MonoBehaviour
{
	public exAtlas atlas;
	public int index;
	public Color color = Color.white;

	public void SetSprite(exAtlas atlas, int index, bool useTextureOffset)
	{
		this.atlas = atlas;
		this.index = index;
	}

	public void Commit() { }
}

public class exSpriteFont : MonoBehaviour
{
	public string text = "";
	public Color topColor = Color.white;
	public Color botColor = Color.white;
	public Color outlineColor = Color.black;
	public bool useOutline;

	public void Commit() { }
}
