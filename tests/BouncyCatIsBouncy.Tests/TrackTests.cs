/*
 * Checks that a new Track sets the cannon at (100, 670) and that MoveRight and MoveLeft move it
 * along its path, which ends higher on the left at (50, 420).
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace BouncyCatIsBouncy.Tests
{
    public class TrackTests
    {
        /// <summary>
        /// Two decimal places leave room for float error in the movement.
        /// </summary>
        static void AssertAt(float x, float y, Vector2 actual)
        {
            Assert.Equal(x, actual.X, 2);
            Assert.Equal(y, actual.Y, 2);
        }

        [Fact]
        public void TrackStartsAtTheCannonAndMovesBothWays()
        {
            Track track = new Track();
            AssertAt(100, 670, track.GetCurrentPosition());

            track.MoveRight(2000);
            AssertAt(150, 670, track.GetCurrentPosition());

            track.MoveLeft(4000);
            AssertAt(50, 420, track.GetCurrentPosition());
        }
    }
}
