/*
 * Builds textures in code for debug drawing: a two-pixel-wide strip for lines and a ring for
 * circles.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BouncyCatIsBouncy.Debugging {
    static class DrawingHelper {
        //For drawing the path 
        public static Texture2D CreateLineTexture (GraphicsDevice graphics, int lineThickness, Color color) {
            Texture2D lineTexture = new Texture2D (graphics, 2/*Always 2*/, lineThickness + 2, false, SurfaceFormat.Color);
            // Row-major with two pixels per row, so the first and last rows stay transparent:
            // thickness 3 gives 10 pixels with indices 2 to 7 coloured.
            int length = 2 * (lineThickness + 2);

            Color[] pixelData = new Color[length];
            pixelData[0] = Color.Transparent;
            pixelData[1] = Color.Transparent;

            for (int i = 2; i < length - 2; i++)
                pixelData[i] = color;

            pixelData[length - 2] = Color.Transparent;
            pixelData[length - 1] = Color.Transparent;

            lineTexture.SetData<Color> (pixelData);

            return lineTexture;
        }

        public static Texture2D CreateCircleTexture (GraphicsDevice graphics, int radius, int borderWidth, Color borderColor) {
            Color noColor = Color.Transparent;

            int yPos = -1; // Is -1 because it gets increased when the pixel is inside the circle

            int diameter = radius + radius;

            Vector2 circleCenter = new Vector2 (radius);

            Texture2D circle = new Texture2D (graphics, diameter, diameter, false, SurfaceFormat.Color);
            Color[] circleData = new Color[diameter * diameter];

            for (int i = 0; i < circleData.Length; i++) {
                int xPos = i % (diameter);

                if (xPos == 0) {
                    // Each time the column wraps to 0 a new row starts, so yPos tracks i /
                    // diameter.
                    yPos++;
                }

                Vector2 dist = new Vector2 (xPos, yPos) - circleCenter;
                float magni = dist.Length ();

                // Pixels beyond radius are clear, those within borderWidth of the edge take the
                // border colour, and the inside is clear too: radius 10 and border 2 colour
                // distances 8 to 10.
                if (magni > radius) {
                    circleData[i] = Color.Transparent;
                } else if (magni >= radius - borderWidth) {
                    circleData[i] = borderColor;
                } else {
                    circleData[i] = noColor;
                }
            }

            circle.SetData<Color> (circleData);

            return circle;
        }
    }
}
