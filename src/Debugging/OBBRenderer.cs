/*
 * Draws an oriented box in red lines: a cross at its center and its four sides. The brush is built
 * lazily from the sprite batch's device on the first draw.
 */
using System;
using System.Diagnostics;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BouncyCatIsBouncy.Debugging
{
	static class OBBRenderer
	{
		static LineBrush s_brush;
		static bool s_initialized;

		static void Init(GraphicsDevice graphics)
		{
			 s_brush = new LineBrush(2, Color.Red);
			 s_brush.Load(graphics);

			 s_initialized = true;
		}

		/// <summary>
		/// Because this is conditional on DEBUG, other builds drop every call to Draw, including
		/// the evaluation of its arguments.
		/// </summary>
		[Conditional("DEBUG")]
		public static void Draw(SpriteBatch spriteBatch, OBB boundingBox)
		{
			if(!s_initialized)
				Init(spriteBatch.GraphicsDevice);

			DrawCenter(spriteBatch, ref boundingBox);
			DrawSides(spriteBatch, ref boundingBox);
		}

		static Vector2 PolarToXY(float rotation)
		{
			float y = (float)Math.Sin(rotation);
			float x = (float)Math.Cos(rotation);

			return new Vector2(y, x);
		}

		static void DrawCenter(SpriteBatch spriteBatch, ref OBB boundingBox)
		{
			// Each arm reaches 10 units to either side of the center. PolarToXY puts the sine in
			// X, so rotation 0 gives the offset (0, 10).
			Vector2 horizontal = PolarToXY(boundingBox.Rotation) * 10.0f;
			Vector2 vertical = PolarToXY(boundingBox.Rotation + MathHelper.PiOver2) * 10.0f;

			s_brush.Draw(spriteBatch, boundingBox.Center + horizontal, boundingBox.Center - horizontal); 
			s_brush.Draw(spriteBatch, boundingBox.Center + vertical, boundingBox.Center - vertical);
		}

		static Vector2 RotateVector(Vector2 position, float radians)
		{
			float sin = (float)Math.Sin(-radians);
			float cos = (float)Math.Cos(-radians);

			// This is the rotation matrix formula.
			return new Vector2(position.X * cos + position.Y * -sin,
			                   position.X * sin + position.Y * cos);
		}

		static void DrawSides(SpriteBatch spriteBatch, ref OBB boundingBox)
		{
			float x = boundingBox.Width / 2.0f;
			float y = boundingBox.Height / 2.0f;
			float radians = boundingBox.Rotation;


			// Corners start from the half extents: a 40 by 20 box gives (20, -10) for the top
			// right. RotateVector negates the angle as it rotates each corner, and the corner is
			// then offset by the center.
			Vector2 rightTop = RotateVector(new Vector2(x, -y), radians);
			Vector2 leftTop = RotateVector(new Vector2(-x, -y), radians);
			Vector2 leftBottom = RotateVector(new Vector2(-x, y), radians);
			Vector2 rightBottom = RotateVector(new Vector2(x, y), radians);


			s_brush.Draw(spriteBatch, boundingBox.Center + rightTop, boundingBox.Center + leftTop);
			s_brush.Draw(spriteBatch, boundingBox.Center + leftTop, boundingBox.Center + leftBottom);
			s_brush.Draw(spriteBatch, boundingBox.Center + leftBottom, boundingBox.Center + rightBottom);
			s_brush.Draw(spriteBatch, boundingBox.Center + rightBottom, boundingBox.Center + rightTop);
		}
	}
}
