/*
 * Holds a parameter along a three-point curve, starting at 0.5 and moving 0.00025 per unit of dt,
 * so dt 16 moves it 0.004. Nothing here clamps it.
 */
using Microsoft.Xna.Framework;
namespace BouncyCatIsBouncy
{
	class Track
	{
		const float POSITION_DELTA = 0.00025f;

		Curve2D m_curve = new Curve2D();

		float m_position = 0.5f;

		public Track()
		{
			m_curve.AddPosition(0.0f, new Vector2(50.0f, 420.0f));

			m_curve.AddPosition(0.5f, new Vector2(100.0f, 670.0f));

			m_curve.AddPosition(1.0f, new Vector2(150.0f, 670.0f));
		}

		public Vector2 GetCurrentPosition()
		{
			return m_curve.Evaluate(m_position);
		}

		public void MoveLeft(float dt)
		{
			m_position -= POSITION_DELTA * dt;
		}

		public void MoveRight(float dt)
		{
			m_position += POSITION_DELTA * dt;
		}
	}
}
