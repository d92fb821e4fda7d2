/*
 * Moves a body by explicit Euler steps, adding gravity times dt to velocity and then velocity
 * times dt to position. Collision raises OnCollision only when a contact begins. After the last
 * Collision, one Update clears m_isColliding and a second clears m_wasColliding, so contact must
 * be absent for two Updates before the event fires again.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace BouncyCatIsBouncy {
    class PhysicsBody {
        //So we can know when a collision begins, and it doesn't
        //continually constantly constantly spam the passed function 
        bool m_isColliding;
        bool m_wasColliding;
        /// <summary>
        /// Free for callers to attach data; nothing here reads it.
        /// </summary>
        public object Tag;

        public Vector2 Position { get; set; }

        public float Mass { get; set; }
        public float CoeffRestitution { get; set; }

        public delegate void CollisionEventHandler (PhysicsBody other);
        public event CollisionEventHandler OnCollision;

        /// <summary>
        /// Outside the assembly, velocity changes only through ApplyImpulse.
        /// </summary>
        public Vector2 Velocity { get; internal set; }
        public bool CollisionResponseEnable { get; set; }

        public Vector2 Gravity { get; set; }

        List<PhysicsGeom> m_geometry = new List<PhysicsGeom> ();

        public PhysicsBody () {
            CoeffRestitution = 1;
            CollisionResponseEnable = true;
        }

        public void ApplyImpulse (Vector2 impulse) {
            Velocity += impulse;
        }

        public List<PhysicsGeom> Geometry {
            get { return m_geometry; }
        }

        public void Update (float dt) {
            Velocity += Gravity * dt;
            Position += Velocity * dt;

            if (m_isColliding) {
                m_isColliding = false;
            } else if (m_wasColliding) {
                m_wasColliding = false;
            }
        }

        public void Collision (PhysicsBody other) {
            if (!m_wasColliding && OnCollision != null) {
                OnCollision (other);
            }

            m_wasColliding = m_isColliding = true;
        }
    }
}
