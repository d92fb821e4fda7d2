/*
 * Plays a sprite sheet one cell at a time, left to right and then down the rows, and draws the
 * current cell. Update counts m_timeBeforeFlip down by dt in milliseconds and steps one cell when
 * it drops below zero. Both Update and Draw place cell (x, y) at offset x*(cellWidth+Padding),
 * y*(cellHeight+Padding). After the last row it wraps to the first cell, and StopAtEnd then turns
 * Animating off.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BouncyCatIsBouncy {
    class Animation : IDrawable, IUpdateable {
        SpriteBatch m_batch;
        Texture2D m_sheet;
        int m_cellWidth, m_cellHeight;
        int m_xCell, m_yCell;
        float m_timeBeforeFlip;

        public float Speed { get; set; } //Miliseconds

        public float Rotation { get; set; }
        public Vector2 Center { get; set; }

        public int Width { get; set; }
        public int Height { get; set; }

        public bool Animating { get; set; }

        public int Padding { get; set; }

        public bool StopAtEnd { get; set; }

        public Animation (SpriteBatch batch, Texture2D sheet, int cellWidth, int cellHeight) {
            Speed = m_timeBeforeFlip = 100f;
            m_batch = batch;
            m_sheet = sheet;
            Width = m_cellWidth = cellWidth;
            Height = m_cellHeight = cellHeight;
        }

        public void Update (float dt) {
            if (!Animating) {
                return;
            }

            m_timeBeforeFlip -= dt;

            if (m_timeBeforeFlip < 0) {
                // Adding Speed instead of resetting keeps the overshoot, but at most one cell
                // advances per call however large dt is.
                m_timeBeforeFlip += Speed;

                m_xCell++;

                // With a 1024-wide sheet, 512-pixel cells and no padding, xCell 2 gives 1024, so
                // it wraps to the next row.
                if (m_xCell * (m_cellWidth + Padding) >= m_sheet.Width) {
                    m_xCell = 0;
                    m_yCell++;

                    if (m_yCell * (m_cellHeight + Padding) >= m_sheet.Height) {
                        m_yCell = 0;
                        Animating = !StopAtEnd;
                    }
                }
            }
        }

        public void Draw () {
            m_batch.Draw (m_sheet,
                new Rectangle ((int)Center.X, (int)Center.Y, Width, Height),
                new Rectangle (m_xCell * (m_cellWidth + Padding), m_yCell * (m_cellHeight + Padding), m_cellWidth + Padding, m_cellHeight + Padding),
                Color.White,
                Rotation,
                new Vector2 (m_cellWidth / 2, m_cellHeight / 2),
                SpriteEffects.None,
                1f);
        }
    }
}
