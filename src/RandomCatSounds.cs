using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace BouncyCatIsBouncy
{
    internal class RandomCatSounds : ILoadableContent
    {
        private System.Random m_rand = new System.Random();

        private SoundEffect[] m_soundEffects;

        public RandomCatSounds() { }

        public RandomCatSounds(ContentManager content)
        {
            LoadContent(content);
        }

        public void Play()
        {
            // Play does nothing if the parameterless constructor was used and LoadContent has not
            // run. Next(Length) picks an index from 0 to Length-1, 0 to 4 here. The sound plays at
            // volume 0.45 with zero pitch and pan.
            if (m_soundEffects != null)
                m_soundEffects[m_rand.Next(m_soundEffects.Length)].Play(0.45f, 0, 0);
        }

        public void LoadContent(ContentManager manager)
        {
            // Each call builds a new five-element array, and Play picks from the one assigned
            // last.
            m_soundEffects = new SoundEffect[]
                {
                    manager.Load<SoundEffect>("Sounds/Cat/angrymeow"),
                    manager.Load<SoundEffect>("Sounds/Cat/cry"),
                    manager.Load<SoundEffect>("Sounds/Cat/growl"),
                    manager.Load<SoundEffect>("Sounds/Cat/meow"),
                    manager.Load<SoundEffect>("Sounds/Cat/meow2")
                };
        }
    }
}
