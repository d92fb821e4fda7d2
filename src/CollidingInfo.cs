/*
 * Groups a physics body with a normal vector and a penetration depth.
 */
using Microsoft.Xna.Framework;

namespace BouncyCatIsBouncy
{
    internal struct CollidingInfo
    {
        public PhysicsBody Body;
        public Vector2 Normal;
        public float Penetration;
    }
}
