/*
 * A bobbing animated pigeon that vanishes with a chirp the first time its physics body reports a
 * collision. After that it neither updates nor draws.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace BouncyCatIsBouncy
{
	class Pigeon : IDynamicObject
	{
		Vector2 m_position;
		Vector2 m_offset;

		SpriteBatch m_batch;
		Animation m_animation;
		SoundEffect m_chirp;
		float m_totalTime;

		bool m_active = true;

		public Pigeon(SpriteBatch batch, PhysicsBody body, float seed)
		{
			m_batch = batch;
			m_position = body.Position;

			body.OnCollision += delegate { OnCollision(); };
			// The seed starts the clock, so pigeons with different seeds bob and animate out of
			// phase.
			m_totalTime = seed;
		}

		void OnCollision()
		{
			if(m_active)
			{
				m_active = false;
				// LoadContent must have run before any collision, because the chirp is loaded only
				// there.
				m_chirp.Play();
			}
		}

		public void Draw()
		{
			if(m_active)
				m_animation.Draw();
		}

		public void LoadContent(ContentManager manager)
		{
			Texture2D texture = manager.Load<Texture2D>("Spritesheets/pigeon");
			m_chirp = manager.Load<SoundEffect>("Sounds/Misc/bird");

			m_animation = new Animation(m_batch, texture, 128, 128);
			m_animation.Padding = 1;
			m_animation.Speed = 500.0f;
			m_animation.Animating = true;

			m_animation.Update(m_totalTime);
		}

		public void Update(float dt)
		{
			if(m_active)
			{
				m_totalTime += dt;

				// Bobs 13 units up and down around the spawn position, which was fixed at
				// construction.
				m_offset.Y = (float)System.Math.Sin(m_totalTime / 450.0f) * 13;
				m_animation.Center = m_position + m_offset;

				m_animation.Update(dt);
			}
		}
	}
}
