using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace BouncyCatIsBouncy {
    /// <summary>
    /// An oriented box that tests only against circles. Center is the middle of the box and the
    /// sizes are full extents.
    /// </summary>
    struct OBB : ICollidable {
        float m_width, m_height, m_rotation;
        Vector2 m_unitX, m_unitY;

        public float Width {
            get {
                return m_width;
            }

            set {
                // Negative sizes clamp to zero, and the cached half sizes stay in step with them.
                m_width = MathHelper.Max (value, 0);
                m_halfWidth = m_width / 2;
            }
        }

        public float Height {
            get {
                return m_height;
            }

            set {
                m_height = MathHelper.Max (value, 0);
                m_halfHeight = m_height / 2;
            }
        }

        public float Rotation {
            get {
                return m_rotation;
            }

            set {
                m_rotation = value;
                CalculateOrientations ();
            }
        }

        public Vector2 Center { get; set; }
        float m_halfWidth, m_halfHeight;

        public OBB (float width, float height, float rotation) {
            // Clears every field first so the struct is fully set before its property setters run.
            this = new OBB ();
            Width = width;
            Height = height;
            Rotation = rotation;
        }

        public OBB (float width, float height, float rotation, Vector2 center) : this (width, height, rotation) {
            Center = center;
        }

        static Vector2 RotateVector (Vector2 position, float radians) { // Radian rotation
            // 2D Rotation Matrix = |cos(t),  -sin(t)|
            //                      |sin(t),   cos(t)|
            //  Don't worry about the math :) just use the function
            //  It rotates a vector clockwise, I only needed the clockwise-rotated version to check collisions
            //  (1,0) == rotation IDENTITY
            //  (0,1)

            float sinR = (float)Math.Sin (-radians);
            float cosR = (float)Math.Cos (-radians);

            // Uses -radians, so the axes turn the other way from the positive angle.
            return new Vector2 (position.X * cosR + position.Y * -sinR,
                position.X * sinR + position.Y * cosR);
        }

        void CalculateOrientations () {
            m_unitX = RotateVector (Vector2.UnitX, Rotation);
            m_unitY = RotateVector (Vector2.UnitY, Rotation);
        }

        static Vector2 GetDistance (Vector2 localSystem, Vector2 unit, float halfSize) {
            // [number] represents scalar projection
            //              a   x  [ax]
            //              | \    |
            //         proj |  \   |
            // a (onto b) = | [ax]\| / |b|    : which is why [ax] == dot(a, b) / b
            //              |______|        => dot(a, b) == b * a cos(thetaAB)
            //              |   b     /
            //
            // cos(theta) = adjacent / hypotenuse => which is the same setup as the diagram above

            float proj = Vector2.Dot (localSystem, unit);
            // Clamping the projection to the half extent keeps the point on the box. A projection
            // of 7 with a half width of 5 gives 5.
            return MathHelper.Clamp (proj, -halfSize, halfSize) * unit;
        }

        Vector2 CalcClosestPointToOBB (Vector2 radialCenter) { //Circle
            //Get the distance from the center, and its magnitude
            //If the magnitude is less than the radius, then it's colliding
            Vector2 radialDist = new Vector2 (radialCenter.X - Center.X, radialCenter.Y - Center.Y);
            Vector2 position = Center;

            //A projections of the closest point onto the unit vector
            position += GetDistance (radialDist, m_unitX, m_halfWidth);
            position += GetDistance (radialDist, m_unitY, m_halfHeight);

            return position;
        }

        public CollisionInfo Collides (RadialBB other) {
            Vector2 closestPoint = CalcClosestPointToOBB (other.Center);
            Vector2 diff = closestPoint - other.Center;
            float distSquared = diff.LengthSquared ();
            float radius = other.Radius;

            // A circle center inside the box gives no direction, so it leaves through the nearest
            // face: 8 along a half width of 10 is 2 from that face, for a depth of radius + 2.
            if (distSquared == 0) {
                float x = Vector2.Dot (other.Center - Center, m_unitX), y = Vector2.Dot (other.Center - Center, m_unitY);
                float toFaceX = m_halfWidth - Math.Abs (x), toFaceY = m_halfHeight - Math.Abs (y);

                if (toFaceX < toFaceY) {
                    return new CollisionInfo (true, (x < 0 ? 1 : -1) * m_unitX, radius + toFaceX);
                }
                return new CollisionInfo (true, (y < 0 ? 1 : -1) * m_unitY, radius + toFaceY);
            }

            // Touching counts as colliding.
            if (distSquared <= radius * radius) {
                //Normalized distance * radius = exact contact
                Vector2 normal = Vector2.Normalize (diff);
                // For a radius of 10 and a distance of 6, the depth is 4.
                float depth = radius - (float)Math.Sqrt (distSquared);

                return new CollisionInfo (true, normal, depth);
            }
            return new CollisionInfo ();
        }
    }
}
