/*
 * Keeps the cat on its track until it is launched. On each update, a Launch press fires the cat
 * toward the cursor; otherwise the debug keys slide it along the track, and the new track position
 * is copied onto the cat.
 */
using Microsoft.Xna.Framework;

namespace BouncyCatIsBouncy
{
	class CatController : IUpdateable
	{
		Input<Activity> m_input;

		Cat m_cat;
		Track m_track;

		public CatController(Input<Activity> input, Cat cat, Track track)
		{
			m_input = input;
			m_cat = cat;
			m_track = track;

			m_cat.Position = m_track.GetCurrentPosition();
		}

		public void Update(float dt)
		{
			if(!m_cat.Launched)
			{
				// A cursor exactly on the cat gives no direction to launch in, so the press waits
				// for one.
				if(m_input.IsActivityPressed(Activity.Launch) && m_input.Cursor2DLocation != m_cat.Position)
				{
					// The return skips the debug movement for the frame in which the cat is
					// launched.
					m_cat.Launch(Vector2.Normalize(m_input.Cursor2DLocation - m_cat.Position));
					return;
				}

				if(m_input.IsActivityDown(Activity.Debug_Left))
				{
					m_track.MoveLeft(dt);
					m_cat.Position = m_track.GetCurrentPosition();
				}

				if(m_input.IsActivityDown(Activity.Debug_Right))
				{
					m_track.MoveRight(dt);
					m_cat.Position = m_track.GetCurrentPosition();
				}
			}
		}
	}
}
