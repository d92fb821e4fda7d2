/*
 * Steps a ball set as the primary body against a solid wall, checking the bounce, contact with a
 * non-solid body, how secondaries step, and when OnCollision fires. xUnit builds a new instance
 * for each test, so every test starts from the state the constructor sets.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace BouncyCatIsBouncy.Tests
{
    public class PhysicsTests
    {
        Physics m_physics = new Physics();
        PhysicsBody m_ball = new PhysicsBody { CoeffRestitution = 0.5f };
        PhysicsBody m_wall;
        int m_ballHits, m_wallHits;

        public PhysicsTests()
        {
            new PhysicsGeom(m_ball, new RadialBB(10));
            m_physics.SetPrimary(m_ball);
            // An impulse of UnitX leaves the ball moving 1 per millisecond, as the non-solid test
            // shows.
            m_ball.ApplyImpulse(Vector2.UnitX);
            m_ball.OnCollision += other => m_ballHits++;

            // The wall's left face is at x = 10, so one step of 1 ms puts the ball 1 into it.
            m_wall = SolidArea.Create(m_physics, new OBB(10, 100, 0, new Vector2(15, 0)));
            m_wall.CoeffRestitution = 0.8f;
            m_wall.OnCollision += other => m_wallHits++;
        }

        [Fact]
        public void SolidHitReflectsAndScalesByBothRestitutions()
        {
            m_physics.Update(1);

            // Velocity 1 reflects to -1 and scales by 0.5 × 0.8 to -0.4.
            Assert.Equal(-0.4f, m_ball.Velocity.X, 4);
            Assert.Equal(0, m_ball.Velocity.Y, 4);
            Assert.Equal(-1, m_ball.Position.X, 4);
            // Each side reports the hit once.
            Assert.Equal(1, m_ballHits);
            Assert.Equal(1, m_wallHits);
        }

        [Fact]
        public void NonSolidBodyReportsButChangesNothing()
        {
            // With response off the ball keeps velocity 1 and moves 1 in 1 ms into the wall, yet
            // both bodies still report the contact.
            m_wall.CollisionResponseEnable = false;

            m_physics.Update(1);

            Assert.Equal(Vector2.UnitX, m_ball.Velocity);
            Assert.Equal(Vector2.UnitX, m_ball.Position);
            Assert.Equal(1, m_ballHits);
            Assert.Equal(1, m_wallHits);
        }

        [Fact]
        public void SecondariesStepOnceWhateverThePrimaryGeometryCount()
        {
            // A second geometry on the ball; the wall, moving 1 down, must still go only 1 in one
            // step of 1 ms.
            new PhysicsGeom(m_ball, new RadialBB(10));
            m_wall.ApplyImpulse(Vector2.UnitY);

            m_physics.Update(1);

            Assert.Equal(new Vector2(15, 1), m_wall.Position);
        }

        [Fact]
        public void OnCollisionFiresOncePerRunOfTouchingSteps()
        {
            // A body outside the world, fed contacts by hand: contacts in two steps in a row count
            // once.
            PhysicsBody body = new PhysicsBody();
            int hits = 0;
            body.OnCollision += other => hits++;

            body.Collision(m_wall);
            body.Update(1);
            body.Collision(m_wall);
            body.Update(1);
            Assert.Equal(1, hits);

            // A whole step without contact ends the run, and the next contact fires again.
            body.Update(1);
            body.Collision(m_wall);
            // Collision fires OnCollision at once, without waiting for Update.
            Assert.Equal(2, hits);
        }
    }
}
