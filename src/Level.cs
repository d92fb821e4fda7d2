/*
 * Builds one playable level. It creates the cat, its controller and the cannon, then turns each
 * box and circle in the level's data asset into a static physics body. Each body's collisions are
 * wired to an optional sound, its solidity and any special object. Special objects report through
 * OnWin and OnLose, and the cat's launch switches the music cue. Asset names are formed from the
 * level name, as level-data and level-bg.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using SerializedData;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using BouncyCatIsBouncy.Debugging;

namespace BouncyCatIsBouncy
{
    class Level
    {
        /// <summary>
        /// Shared source for sound pitch and for the value passed to each Pigeon.
        /// </summary>
        Random m_rand = new Random();
        public delegate void LevelHandler();
        public event LevelHandler OnWin;
        public event LevelHandler OnLose;

        public Texture2D Background { get; private set; }

        private Cat m_cat;
        private AudioBank m_music;

        public Level(string level, SpriteBatch batch,
            ContentManager content, Physics physics, Input<Activity> input,
            ObjectManager manager, AudioBank music)
        {
            m_music = music;
            // The prelaunch cue plays as soon as the level is built; OnLaunch later switches to
            // the launch cue.
            m_music.PlayCue("prelaunch");
            m_cat = new Cat(batch, physics);
            manager.AddDynamicObject(m_cat);
            m_cat.OnLaunch += OnLaunch;
            m_cat.OnDeath += Lose;
            CatController controller = new CatController(input, m_cat, new Track());
            
            manager.AddObject(controller);

            LevelData data = content.Load<LevelData>(level + "-data");
            foreach (OBBData obb in data.OBBs)
            {
                PhysicsBody body = SolidArea.Create(physics, new OBB(obb.Width, obb.Height, obb.Rotation, obb.Center));
                
                // A non-empty Sound names a SoundEffect asset that plays on every collision of
                // this body.
                if (obb.Sound.Length > 0)
                {
                    SoundEffect sound = content.Load<SoundEffect>(obb.Sound);
                    body.OnCollision += (PhysicsBody unused) =>
                        {
                            // Volume 0.25, pan centred, and a pitch picked from [0, 0.5) on each
                            // hit.
                            sound.Play(0.25f, (float)m_rand.NextDouble() / 2, 0);
                        };
                }

                // A body that is not solid still raises OnCollision, because Physics only skips
                // the bounce for it.
                body.CollisionResponseEnable = obb.Solid;
                HandleSpecialCases(body, manager, batch, obb.Special);
            }

            foreach (RadialBBData radial in data.RBBs)
            {
                PhysicsBody body = SolidArea.Create(physics, new RadialBB(radial.Radius, radial.Center));

                if (radial.Sound.Length > 0)
                {
                    SoundEffect sound = content.Load<SoundEffect>(radial.Sound);
                    body.OnCollision += (PhysicsBody unused) =>
                    {
                        sound.Play(0.25f, (float)m_rand.NextDouble() / 2, 0);
                    };
                }

                body.CollisionResponseEnable = radial.Solid;
                HandleSpecialCases(body, manager, batch, radial.Special);
            }
        
            manager.AddDynamicObject(new Cannon(batch, m_cat, input));
            Background = content.Load<Texture2D>(level + "-bg");
        }

        private void HandleSpecialCases(PhysicsBody body, ObjectManager manager, 
            SpriteBatch batch, string type)
        {
            // Names not listed here, and a null type, add nothing. The Yarn and Heater handlers
            // subscribe after any sound handler.
            switch(type)
            {
                case "Yarn":
                    body.OnCollision += (PhysicsBody unused) =>
                        {
                            Win();
                        };
                    manager.AddDynamicObject(new Yarn(batch, body.Position));
                    break;
                case "Heater":
                    body.OnCollision += (PhysicsBody unused) =>
                        {
                            Lose();
                        };
                    manager.AddDynamicObject(new Heater(batch, body));
                    break;
                case "Pigeon":
                    // The Pigeon receives a random value below 570.
                    manager.AddDynamicObject(new Pigeon(batch, body, (float)m_rand.NextDouble() * 570));
                    break;
                case "Chandelier":
                    manager.AddDynamicObject(new Chandelier(batch, body));
                    break;
            }
        }

        private void Win()
        {
            // Raises the event only when a handler is attached, since an event with no subscribers
            // is null.
            if (OnWin != null)
                OnWin();
        }

        private void Lose()
        {
            if (OnLose != null)
                OnLose();
        }

        private void OnLaunch()
        {
            m_music.PlayCue("launch");
        }
    } // Level
} // BouncyCatIsBouncy
