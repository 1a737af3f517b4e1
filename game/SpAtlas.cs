/*
 * Stores data only: flags, an identifier, a width and height, trim and padding defaults, a
 * texture, and lists of SpSource entries and sprites.
 */
using UnityEngine;
using System.Collections.Generic;


public class SpAtlas : ScriptableObject
{
	public bool AutoUpdate;
	public bool Dirty = true;
	public bool ForceSquare;
	public string Identifier;
	public int Width;
	public int Height;
	public bool DefaultTrim = true;
	public int DefaultPadSize = 1;
	public SpPadStyle DefaultPadStyle;
	public Texture2D Texture;
	public List<SpSource> Sources = new List<SpSource>();
	public List<Sprite> Sprites = new List<Sprite>();
}
