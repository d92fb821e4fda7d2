/*
 * Immutable result of one shape-against-shape test: whether the shapes overlap, the contact normal
 * and the penetration. Physics reads it when it collects collisions.
 */
using Microsoft.Xna.Framework;

namespace BouncyCatIsBouncy
{
    struct CollisionInfo
    {
        public bool Collides { get; private set; }
        public Vector2 Normal { get; private set; }
        public float Penetration { get; private set; }

        /// <summary>
        /// Chaining to this() zero-fills the struct, so the auto-property setters may be called
        /// before every field is assigned.
        /// </summary>
        public CollisionInfo(bool collides, Vector2 normal, float penetration) : this()
        {
            Collides = collides;
            Normal = normal;
            Penetration = penetration;
        }

        public override string ToString()
        {
            return "CollisionInfo: " +
                "{Colliding: " + Collides +
                " Normal: " + Normal +
                " Penetration: " + Penetration + "}";
        }
    } // CollisionInfo
} // BouncyCatIsBouncy
