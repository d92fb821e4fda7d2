/*
 * Represents the cat as a physics body with one circle shape, registered as the simulator's
 * primary body and drawn with a spinning animation. Launch stores a direction and fires OnLaunch;
 * Update then counts down 2000 ms before applying the impulse, gravity and blast sound. After
 * that, CheckVelocity counts 1000 ms of near stillness before marking the cat Dead and raising
 * OnDeath. Collisions re-roll the spin and sometimes play a cat sound. LoadContent must run before
 * Update, Draw or setting Position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using System;

namespace BouncyCatIsBouncy {
    class Cat : IDynamicObject, IUpdateable, IDrawable, ILoadableContent {
        const int CAT_SIZE = 80;
        const float TIME_BEFORE_DEAD = 1000;

        public delegate void EventHandler ();

        SpriteBatch m_batch;
        bool m_launched;
        PhysicsBody m_body;
        Animation m_animation;
        RandomCatSounds m_catSounds;
        SoundEffect m_cannonBlast;

        Random m_rand = new Random ();
        float m_launchDelay = 2000; //Miliseconds 
        float m_rotationAmount;
        /// <summary>
        /// Starts full and refills whenever the cat moves, so only continuous stillness counts.
        /// </summary>
        float m_timeSinceMovement = TIME_BEFORE_DEAD;
        Vector2 m_launchNormal;

        public event EventHandler OnLaunch;
        public event EventHandler OnDeath;

        public bool Launched {
            get { return m_launched; }
        }

        public Vector2 Position {
            get { return m_body.Position; }
            // Moves the sprite too, so it is placed correctly even before the next Update.
            set { m_animation.Center = m_body.Position = value; }
        }

        public bool Dead { get; private set; }

        public Cat (SpriteBatch batch, Physics simulator) {
            m_batch = batch;
            m_body = new PhysicsBody ();

            //So the cat bounces...it likes to bounce
            m_body.CoeffRestitution = 0.95f;
            m_body.OnCollision += OnCollision;

            // The shape is handed the body and not kept here; its radius is half of CAT_SIZE,
            // matching the 80-pixel drawn size.
            new PhysicsGeom (m_body, new RadialBB (CAT_SIZE / 2f));

            simulator.SetPrimary (m_body);
        }

        public void Update (float dt) {
            if (Dead) {
                return;
            }

            m_animation.Update (dt);
            // m_rotationAmount is radians per millisecond, so the spin scales with dt.
            m_animation.Rotation += m_rotationAmount * dt;
            m_animation.Center = m_body.Position;

            if (m_launched) {
                if (m_launchDelay > 0) {
                    m_launchDelay -= dt;

                    if (m_launchDelay <= 0) {
                        //The 1.3 is because Vector2 normals are shorter than the radius of the cannon
                        m_body.ApplyImpulse (m_launchNormal * 1.3f);

                        // Cats also like gravity apparently
                        m_body.Gravity = new Vector2 (0, 0.00025f);

                        // Bang
                        m_cannonBlast.Play ();
                    }
                } else {
                    // Stillness is only judged once the launch impulse has been applied.
                    CheckVelocity (dt);
                }
            }
        }

        void CheckVelocity (float dt) {
            // A squared speed under 0.01 means a speed under 0.1 units per millisecond.
            if (m_body.Velocity.LengthSquared () < 0.01f) {
                m_timeSinceMovement -= dt;

                if (m_timeSinceMovement < 0.0f) {
                    //Cat just gives up
                    m_body.Velocity = m_body.Gravity = Vector2.Zero;
                    Dead = true;

                    // Just gives up...
                    if (OnDeath != null) {
                        OnDeath ();
                    }
                }
            } else {
                m_timeSinceMovement = TIME_BEFORE_DEAD;
            }
        }

        public void Launch (Vector2 normal) {
            // A second Launch is ignored, so OnLaunch fires at most once per cat.
            if (!m_launched) {
                m_launchNormal = normal;
                m_launched = true;

                if (OnLaunch != null) {
                    OnLaunch ();
                }

                m_animation.Animating = true;
                ApplyRotation ();
            }
        }

        void OnCollision (PhysicsBody otherBody) {
            if (Dead) {
                return;
            }

            ApplyRotation ();

            // NextDouble is in [0, 1), so roughly 15% of contacts with responding bodies play a
            // sound.
            if (otherBody.CollisionResponseEnable && m_rand.NextDouble () > 0.85) {
                m_catSounds.Play ();
            }
        }

        /// <summary>
        /// (x − 0.5) / 50 with x in [0, 1) gives a spin in [−0.01, 0.01) radians per millisecond,
        /// up to 10 radians per second.
        /// </summary>
        void ApplyRotation () {
            //Random direction, scaled down to a small spin per millisecond
            m_rotationAmount = (float)(m_rand.NextDouble () - 0.5) / 50.0f;
        }

        public void Draw () {
            // m_launchDelay only falls after Launch, so the cat stays hidden until the cannon
            // fires it.
            if (m_launchDelay <= 0) {
                m_animation.Draw ();
            }
        }

        public void LoadContent (ContentManager manager) {
            m_animation = new Animation (m_batch, manager.Load<Texture2D> ("Spritesheets/mittens"), 256, 256);
            m_animation.Height = m_animation.Width = CAT_SIZE;
            m_catSounds = new RandomCatSounds (manager);
            m_cannonBlast = manager.Load<SoundEffect> ("Sounds/Misc/cannonlaunch");
        }
    }
}
