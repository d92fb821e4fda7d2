/*
 * A circle bounding shape. Overlap compares the squared center distance with the squared sum of
 * radii, so the square root is taken only on a hit.
 */
using Microsoft.Xna.Framework;

namespace BouncyCatIsBouncy
{
	struct RadialBB : ICollidable
	{	
		public float Radius { get; set; }
		public Vector2 Center { get; set; }

		public RadialBB(float radius)
		{
			this = default(RadialBB);
			Radius = radius;
		}

		public RadialBB(float radius, Vector2 center)
			: this(radius)
		{
			Center = center;
		}

		public CollisionInfo Collides(RadialBB other)
		{
			Vector2 centerDelta = Center - other.Center;
			float centerDeltaSquared = centerDelta.LengthSquared();

			float totalRadii = (Radius + other.Radius);

			if(centerDeltaSquared <= totalRadii * totalRadii)
			{
				// The normal points from the other center toward this one. For radii 3 and 2 with
				// centers 4 apart, 16 <= 25 and the penetration is 5 - 4 = 1.
				Vector2 contactNormal = Vector2.Normalize(centerDelta);
				float penetration = totalRadii - (float)System.Math.Sqrt(centerDeltaSquared);

				return new CollisionInfo(true, contactNormal, penetration);
			}
			
			return default(CollisionInfo);
		}
	}
}
