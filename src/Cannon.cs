/*
 * Draws a cannon that sits on the cat until launch and turns toward the cursor every frame. The
 * cat's OnLaunch handler starts its firing animation, which plays through once because StopAtEnd
 * is set. LoadContent must run before Update, Draw or a launch, since it creates m_animation.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BouncyCatIsBouncy {
    class Cannon : IDynamicObject, IUpdateable, IDrawable, ILoadableContent {
        Vector2 m_position;
        SpriteBatch m_batch;
        Animation m_animation;
        Input<Activity> m_input;
        Cat m_cat;

        public Cannon (SpriteBatch batch, Cat cat, Input<Activity> input) {
            m_batch = batch;
            m_cat = cat;
            m_input = input;

            // Captured once; aiming always measures from this point, not from the animation's
            // Center.
            m_position = m_cat.Position;

            m_cat.OnLaunch += () => {
                m_animation.Animating = true;
            };
        }

        public void PointAt (Vector2 point) {
            // Atan2 measures from +X, so the quarter turn makes a cursor straight above give -π/2
            // + π/2 = 0.
            m_animation.Rotation = (float)Math.Atan2 (point.Y - m_position.Y, point.X - m_position.X) + MathHelper.PiOver2;
        }

        public void Draw () {
            m_animation.Draw ();
        }

        public void LoadContent (ContentManager manager) {
            Texture2D sheet = manager.Load<Texture2D> ("Spritesheets/cannon");
            m_animation = new Animation (m_batch, sheet, 512, 512);
            m_animation.Speed = 300;
            m_animation.StopAtEnd = true;
            m_animation.Width = m_animation.Height = 128;
        }

        public void Update (float dt) {
            if (!m_cat.Launched) {
                m_animation.Center = m_cat.Position;
            }

            m_animation.Update (dt);

            PointAt (m_input.Cursor2DLocation);
        }
    }
}
