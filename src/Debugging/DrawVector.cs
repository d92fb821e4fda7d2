/*
 * Draws a debug line between two points with one shared brush, whose device resources load on the
 * first call. Calls vanish from builds without DEBUG defined.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BouncyCatIsBouncy.Debugging
{
    static class DrawVector
    {

        static LineBrush s_brush = new LineBrush(1, Color.White);
        static bool s_loaded = false;

        [System.Diagnostics.Conditional("DEBUG")]
        public static void Draw(SpriteBatch batch, Vector2 start, Vector2 end, Color color)
        {
            if (!s_loaded)
            {
                s_brush.Load(batch.GraphicsDevice);
                s_loaded = true;
            }

            // The brush is shared, so its colour is set again on every call.
            s_brush.Color = color;
            s_brush.Draw(batch, start, end);
        }
    } // DrawVector

} // BouncyCatIsBouncy
