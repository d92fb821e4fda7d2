/*
 * Outlines a RadialBB in DEBUG builds. It scales one circle texture, built on the first call, to
 * the box's radius and adds a small cross at its centre.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BouncyCatIsBouncy.Debugging
{
	static class RadialBBRenderer
	{
        private static Texture2D s_radialTexture;
        private static LineBrush s_brush;
        /// <summary>
        /// ORIGIN is (100, 100), the centre of the circle texture. The constants it uses are
        /// compile-time values, so their later declaration does no harm.
        /// </summary>
        private static readonly Vector2 ORIGIN = new Vector2(DIAMETER / 2, DIAMETER / 2);
        private const float DIAMETER = RADIUS * 2;
        private const float RADIUS = 100;
        private static bool s_initialized = false;

        private static void Init(GraphicsDevice device)
        {
            // Initialize the circle texture
            s_radialTexture = DrawingHelper.CreateCircleTexture(device, (int)RADIUS, 3, Color.Blue);

            s_brush = new LineBrush(2, Color.Blue);
            s_brush.Load(device);

            s_initialized = true;
        }

        [System.Diagnostics.Conditional("DEBUG")]
        public static void Draw(SpriteBatch spriteBatch, RadialBB boundingBox)
        {
            if (!s_initialized)
                Init(spriteBatch.GraphicsDevice);

            // The texture's circle has radius RADIUS, so a box of radius 25 is drawn at scale
            // 0.25.
            float scale = boundingBox.Radius / RADIUS;

            spriteBatch.Draw(s_radialTexture, boundingBox.Center, null, Color.White,
                0.0f, ORIGIN, scale, SpriteEffects.None, 1);

            // Two 20-pixel strokes, horizontal then vertical, mark the centre.
            s_brush.Draw(spriteBatch,boundingBox.Center + new Vector2(10, 0),
                boundingBox.Center- new Vector2(10, 0));
            s_brush.Draw(spriteBatch, boundingBox.Center + new Vector2(0, 10),
                boundingBox.Center - new Vector2(0, 10));
        }
	}
}
