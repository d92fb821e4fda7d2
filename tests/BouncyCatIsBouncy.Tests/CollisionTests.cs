/*
 * Checks what Collides reports for a box against circles, turned and not, and for two circles:
 * whether they meet, how deep, and the normal, which points from the other shape toward this one.
 */
using System;
using Microsoft.Xna.Framework;
using Xunit;

namespace BouncyCatIsBouncy.Tests
{
    public class CollisionTests
    {
        /// <summary>
        /// Half extents are 10 across and 5 down, so its faces lie at x 90 and 110 and at y 95 and
        /// 105.
        /// </summary>
        static readonly OBB Box = new OBB(20, 10, 0, new Vector2(100, 100));

        [Fact]
        public void BoxAgainstCircleHitsTouchesAndMisses()
        {
            // The centre is 3 past the face at 110 and the radius is 5, so penetration is 5 - 3 =
            // 2.
            CollisionInfo hit = Box.Collides(new RadialBB(5, new Vector2(113, 100)));
            Assert.True(hit.Collides);
            Assert.Equal(2, hit.Penetration, 4);
            Assert.Equal(new Vector2(-1, 0), hit.Normal);

            // The centre is exactly one radius below the face at 105: touching counts as a hit of
            // depth 0.
            CollisionInfo touch = Box.Collides(new RadialBB(5, new Vector2(100, 110)));
            Assert.True(touch.Collides);
            Assert.Equal(0, touch.Penetration, 4);

            Assert.False(Box.Collides(new RadialBB(5, new Vector2(116, 100))).Collides);

            // A center inside the box leaves through the nearest face, 2 away on the right.
            CollisionInfo inside = Box.Collides(new RadialBB(5, new Vector2(108, 101)));
            Assert.True(inside.Collides);
            Assert.Equal(new Vector2(-1, 0), inside.Normal);
            // Depth is the radius plus the distance to that face: 5 + 2 = 7.
            Assert.Equal(7, inside.Penetration, 4);
        }

        [Fact]
        public void TurnedBoxCollidesAlongItsOwnAxes()
        {
            // A quarter turn makes the 20 wide box 20 tall, so a circle above it now reaches it
            // and one beside it no longer does.
            OBB turned = new OBB(20, 10, MathHelper.PiOver2, new Vector2(100, 100));

            // Turned, the half extents are 5 across and 10 down, so the top face is at 90, one
            // radius above; the face at 105 is 3 from 108, and the unturned face at 110 lies
            // beyond it.
            Assert.True(turned.Collides(new RadialBB(2, new Vector2(100, 88))).Collides);
            Assert.False(turned.Collides(new RadialBB(2, new Vector2(108, 100))).Collides);
            Assert.True(Box.Collides(new RadialBB(2, new Vector2(108, 100))).Collides);
        }

        [Fact]
        public void CirclesCollideWithNormalTowardThis()
        {
            RadialBB circle = new RadialBB(3, new Vector2(4, 0));

            // Centres 4 apart with radii 3 and 2 overlap by 5 - 4 = 1.
            CollisionInfo info = circle.Collides(new RadialBB(2, Vector2.Zero));
            Assert.True(info.Collides);
            Assert.Equal(1, info.Penetration, 4);
            Assert.Equal(Vector2.UnitX, info.Normal);

            // Radii summing to 4 just touch and count; 3.5 falls short.
            Assert.True(circle.Collides(new RadialBB(1, Vector2.Zero)).Collides);
            Assert.False(circle.Collides(new RadialBB(0.5f, Vector2.Zero)).Collides);
        }
    }
}
