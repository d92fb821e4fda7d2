/*
 * Attaches a collision shape to a physics body at a fixed offset. Before each broad-phase test,
 * both shapes are moved to their body's position plus that offset.
 */
using Microsoft.Xna.Framework;

namespace BouncyCatIsBouncy
{
	class PhysicsGeom
	{
		PhysicsBody m_body;

		ICollidable m_bounding;
		
		Vector2 m_offset;

		public PhysicsBody Body { get { return m_body; } }
		public ICollidable Bounding
		{
			get { return m_bounding; }
			set { m_bounding = value; }
		}

		public PhysicsGeom(PhysicsBody body, ICollidable bounding) : this(body, bounding, Vector2.Zero)
		{}

		public PhysicsGeom(PhysicsBody body, ICollidable bounding, Vector2 offset)
		{
			m_bounding = bounding;
			body.Geometry.Add(this);

			m_offset = offset;
			m_body = body;
		}

		void UpdateBoundingPosition()
		{
			m_bounding.Center = m_body.Position + m_offset;
		}

		public CollisionInfo BroadCollides(PhysicsGeom other)
		{
			UpdateBoundingPosition();
			other.UpdateBoundingPosition();

			// The other geom's shape must be a RadialBB; any other ICollidable makes this cast
			// throw.
			return m_bounding.Collides((RadialBB)other.Bounding);
		}
	}
}
