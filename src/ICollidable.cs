/*
 * Contract for objects with a settable center that test against a RadialBB.
 */
using Microsoft.Xna.Framework;

namespace BouncyCatIsBouncy
{
    interface ICollidable
    {
        CollisionInfo Collides(RadialBB other);

        Vector2 Center { get; set; }
    }
}
