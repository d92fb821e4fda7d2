/*
 * Shows a heater animation at a physics body's position. It stays hidden until the body first
 * reports a collision and is visible from then on. Level separately treats that same collision as
 * a loss. The animation is built in LoadContent, which must run before Update, Draw or any
 * collision.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BouncyCatIsBouncy
{
    class Heater : IDynamicObject
    {
        Animation m_animation;
        Vector2 m_position;
        SpriteBatch m_batch;
        bool m_isVisible = false;
        
        public Heater(SpriteBatch batch, PhysicsBody body)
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
            m_animation.Animating = true;
            m_isVisible = true;
        }

        public void Update(float dt)
        {
            // Frames keep advancing while the heater is hidden.
            m_animation.Update(dt);
        }

        public void Draw()
        {
            if (m_isVisible)
            {
                m_animation.Draw();
            }
        }

        public void LoadContent(ContentManager manager)
        {
             Texture2D texture = manager.Load<Texture2D>("Spritesheets/heater");
             m_animation = new Animation(m_batch, texture, 256, 256);
             m_animation.Animating = true;
             m_animation.Center = m_position;
             m_animation.Speed = 250;
             m_animation.Rotation = -0.3f;
        }
    }
}
