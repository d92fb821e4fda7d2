/*
 * Moves one primary body against a list of secondary bodies. Each Update advances all bodies and
 * gathers every overlap between a primary shape and a secondary shape. It then bounces the primary
 * off each overlap and notifies both bodies. Secondaries are never tested against each other.
 * Nothing runs, secondaries included, until SetPrimary has been given a body.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BouncyCatIsBouncy
{
	class Physics
	{
        List<PhysicsBody> m_bodies = new List<PhysicsBody>();
		PhysicsBody m_primaryBody;
       
        public void Add(PhysicsBody obj)
        {
            m_bodies.Add(obj);
        }

        public void SetPrimary(PhysicsBody obj)
        {
            m_primaryBody = obj;
        }

        /// <summary>
        /// Keeps the primary, so the Editor can rebuild the level's bodies without losing the
        /// moving body.
        /// </summary>
        public void ClearAllSecondaries()
        {
            m_bodies.Clear();
        }

        public void ClearAll()
        {
            ClearAllSecondaries();
            m_primaryBody = null;
        }

        private void ResolveCollisions(List<CollidingInfo> collisions)
        {
            foreach (var collision in collisions)
            {
                if (m_primaryBody.CollisionResponseEnable && collision.Body.CollisionResponseEnable)
                {
                    // Backs the primary up along its velocity, reflects the velocity about the
                    // normal, then moves forward the same amount. Velocity (3, 4), normal (0, -1)
                    // and penetration 0.5 give a net move of (0, -4) and velocity (3, -4).
                    // Restitutions 0.8 and 0.5 then scale it to (1.2, -1.6).
                    m_primaryBody.Position -= m_primaryBody.Velocity * collision.Penetration;
                    m_primaryBody.Velocity = Vector2.Reflect(m_primaryBody.Velocity, collision.Normal);
                    m_primaryBody.Position += m_primaryBody.Velocity * collision.Penetration;
                    m_primaryBody.Velocity *= collision.Body.CoeffRestitution * m_primaryBody.CoeffRestitution;
                }
                // Both bodies hear of the contact even when either has collision response off.
                collision.Body.Collision(m_primaryBody);
                m_primaryBody.Collision(collision.Body);
            }
            
        }

        public void Update(float dt)
        {
            if(m_primaryBody != null)
            {
                List<CollidingInfo> collisions = new List<CollidingInfo>();
                m_primaryBody.Update(dt);
                foreach (PhysicsBody body in m_bodies)
                {
                    body.Update(dt);
                }
                // All contacts are found against this step's positions before any is resolved;
                // when there are several, they reflect the velocity in turn.
                foreach (PhysicsGeom self in m_primaryBody.Geometry)
                {
                    foreach (PhysicsBody body in m_bodies)
                    {
                        foreach (PhysicsGeom geometry in body.Geometry)
                        {
                            CollisionInfo info = geometry.BroadCollides(self);

                            if (info.Collides)
                            {
                                collisions.Add(new CollidingInfo
                                {
                                    Body =  body,
                                    Normal = info.Normal,
                                    Penetration = info.Penetration
                                });
                            }
                        }
                    }
                }

                if (collisions.Count > 0)
                {
                    ResolveCollisions(collisions);
                }
            }
        }
    } // class Physics
} // namespace BouncyCatIsBouncy
