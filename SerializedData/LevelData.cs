using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace SerializedData
{
	/// <summary>
	/// A level's collision shapes as the level XML holds them; the content build reads this
	/// assembly, so it stands apart from the game.
	/// </summary>
	public class LevelData
	{
		public List<OBBData> OBBs;
		public List<RadialBBData> RBBs;
	}

	/// <summary>
	/// Sound is a content name, empty for none; Special names the object the shape stands for.
	/// </summary>
	public class OBBData
	{
		public float Width;
		public float Height;
		public float Rotation;
		public Vector2 Center;
		public string Sound;
		public bool Solid;
		public string Special;
	}

	public class RadialBBData
	{
		public float Radius;
		public Vector2 Center;
		public string Sound;
		public bool Solid;
		public string Special;
	}
}
