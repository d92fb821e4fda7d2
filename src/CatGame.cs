/*
 * Runs one play-through of the numbered levels, from level1 to LAST_LEVEL. Load moves to the next
 * index, replaces the ObjectManager, clears the physics and builds the Level, wiring its win to
 * either the next Load or Ended and its loss to a reset. A loss freezes physics for 3000 ms and
 * then reloads the same level by stepping the index back first; the Reset activity does this at
 * once.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BouncyCatIsBouncy {
    class CatGame {
        const int LAST_LEVEL = 2;
        const float RESET_WAIT_TIME = 3000;

        SpriteBatch m_batch;
        Input<Activity> m_input;
        Physics m_physics = new Physics ();
        ObjectManager m_manager;
        ContentManager m_content;
        Level m_currentLevel;
        Editor m_editor;

        AudioBank m_music;
        float m_resetWait = RESET_WAIT_TIME;

        bool m_ended;
        public bool Ended {
            get { return m_ended; }
        }

        /// <summary>
        /// Starts at 0, so the constructor's Load opens level1.
        /// </summary>
        int m_levelIndex;
        bool m_resetting;

        public CatGame (ContentManager content, SpriteBatch batch, Input<Activity> input, AudioBank music, bool editor) {
            m_content = content;
            m_batch = batch;
            m_input = input;
            m_music = music;

            // One editor for the whole game, so its shapes outlive level loads.
            if (editor) {
                m_editor = new Editor (m_physics, m_batch, m_input);
            }

            Load ();
        }

        void Load () {
            m_levelIndex++;
            m_manager = new ObjectManager (m_content);
            m_physics.ClearAll ();

            m_currentLevel = new Level ("LevelData/level" + m_levelIndex, m_batch, m_content, m_physics, m_input, m_manager, m_music);
            // With LAST_LEVEL 2, winning level1 loads level2 and winning level2 ends the game.
            if (m_levelIndex == LAST_LEVEL) {
                m_currentLevel.OnWin += () => {
                    m_ended = true;
                };
            } else {
                // Load itself is the handler, so a win swaps in the next level's manager and
                // physics contents.
                m_currentLevel.OnWin += Load;
            }

            m_currentLevel.OnLose += () => m_resetting = true;

            // The physics was cleared above, so the editor's shapes go back in.
            if (m_editor != null) {
                m_editor.SyncWithSimulator ();
            }
        }

        public void Update (float dt) {
            if (m_ended) {
                return;
            }

            if (m_input.IsActivityPressed (Activity.Reset)) {
                // Step back so Load reloads the current level rather than the next one, and drop
                // any reload still counting down from a loss.
                m_resetWait = RESET_WAIT_TIME;
                m_resetting = false;
                m_levelIndex--;
                Load ();
            }

            if (m_editor != null) {
                m_editor.Update (dt);
            }

            if (m_resetting) {
                // Physics stays frozen during the wait while objects still update; at dt 10 the
                // 3000 ms wait lasts about 300 frames.
                m_resetWait -= dt;

                if (m_resetWait < 0) {
                    m_resetWait = RESET_WAIT_TIME;
                    m_resetting = false;
                    m_levelIndex--;
                    Load ();
                }
            } else {
                m_physics.Update (dt);
            }

            m_manager.Update (dt);
        }

        public void Draw () {
            if (m_currentLevel.Background != null) {
                // The background is stretched to the full screen size.
                m_batch.Draw (m_currentLevel.Background, new Rectangle (0, 0, (int)ScreenSize.Width, (int)ScreenSize.Height), Color.White);
            }

            m_manager.Draw ();

            if (m_editor != null) {
                m_editor.Draw ();
            }
        }
    }
}
