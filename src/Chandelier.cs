/*
 * Draws a chandelier sprite at a physics body's position. On every collision the body reports it
 * plays a glass sound, and after the first one it keeps swinging the sprite back and forth.
 * LoadContent must run before the first collision, because the sound is only loaded there.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

namespace BouncyCatIsBouncy
{
    class Chandelier : IDynamicObject
    {
        SpriteBatch m_batch;
        Texture2D m_chandelier;
        Vector2 m_position;
        Vector2 m_origin;
        bool m_isHit = false;
        float m_rotation;
        float m_totalTime = 0;
        SoundEffect m_glass;
        
        public Chandelier(SpriteBatch batch, PhysicsBody body)
        {
            m_batch = batch;
            body.OnCollision += (PhysicsBody unused) =>
            {
                OnCollision();
            };

            m_position = body.Position;
        }

        private void OnCollision()
        {
            m_isHit = true;
            m_glass.Play();
        }

        public void Update(float dt)
        {
            if (!m_isHit)
                return;

            m_totalTime += dt;
            // Rotation follows sin(time / 1000) / 2, so it swings between -0.5 and 0.5. At
            // m_totalTime 1571 the sine is about 1, which gives 0.5.
            m_rotation = (float)Math.Sin(m_totalTime / 1000) / 2;
        }

        public void Draw()
        {
            m_batch.Draw(m_chandelier, m_position, null, Color.White, m_rotation, m_origin, 0.75f, SpriteEffects.None, 1);
        }

        public void LoadContent(ContentManager manager)
        {
            m_chandelier = manager.Load<Texture2D>("Spritesheets/chandelier");
            m_glass = manager.Load<SoundEffect>("Sounds/Misc/glass");
            // Pivot at the top centre of the texture, so the sprite hangs and swings from its top
            // edge.
            m_origin = new Vector2(m_chandelier.Width / 2f, 0);
            m_position.Y -= m_chandelier.Height / 4f;
        }
    }
}
