using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BouncyCatIsBouncy.Debugging
{
	/// <summary>
	/// Draws lines of a fixed thickness by stretching and turning a small line texture; Load must
	/// run before the first Draw.
	/// </summary>
	class LineBrush
	{
		int m_thickness;
		Texture2D m_texture;

		public Color Color { get; set; }

		public LineBrush(int thickness, Color color)
		{
			m_thickness = thickness;
			Color = color;
		}

		/// <summary>
		/// The texture is white, so Color alone tints the line.
		/// </summary>
		public void Load(GraphicsDevice graphics)
		{
			m_texture = DrawingHelper.CreateLineTexture(graphics, m_thickness, Color.White);
		}

		public void Draw(SpriteBatch spriteBatch, Vector2 start, Vector2 end)
		{
			Vector2 line = end - start;
			float angle = (float)Math.Atan2(line.Y, line.X);

			spriteBatch.Draw(m_texture, start, null, Color, angle, new Vector2(0, m_texture.Height / 2f),
				new Vector2(line.Length() / m_texture.Width, 1), SpriteEffects.None, 0);
		}
	}
}
