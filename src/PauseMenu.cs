/*
 * Shows a translucent pause overlay with two buttons, resume and main menu. Clicking either button
 * sets Closed, and so does pressing the Menu activity. The main button also invokes the exit
 * callback supplied by the caller. Update ignores input on its first call, so a Menu press still
 * registered then cannot close the menu at once. Draw issues sprite draws without calling Begin,
 * so the caller must already have begun the shared SpriteBatch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace BouncyCatIsBouncy
{
    internal class PauseMenu : IMenu
    {
        /// <summary>
        /// Each button is offset this far from the horizontal center, so the two centers are 250
        /// units apart.
        /// </summary>
        private const int DISTANCE_BETWEEN_BUTTONS = 125;

        private Texture2D m_background;
        private SpriteBatch m_batch;
        private Input<Activity> m_input;

        private bool m_waitedAFrame;

        private Button m_resume, m_main;

        public bool Closed { get; private set; }

        public PauseMenu(ContentManager content, SpriteBatch batch, Input<Activity> input, OnSelectedHandler exit)
        {
            m_batch = batch;
            m_input = input;
            m_background = content.Load<Texture2D>("Menus/paused-bg");

            m_resume = new Button(content.Load<Texture2D>("Menus/btn-resume"));
            // The center sits three button heights above the bottom, e.g. screen height 720 and
            // button height 60 give y = 540.
            m_resume.Center = new Vector2(ScreenSize.HalfWidth - DISTANCE_BETWEEN_BUTTONS, ScreenSize.Height - m_resume.Height * 3);
            m_resume.OnClick += () => { Closed = true; };

            m_main = new Button(content.Load<Texture2D>("Menus/btn-main"));
            m_main.Center = new Vector2(ScreenSize.HalfWidth + DISTANCE_BETWEEN_BUTTONS, ScreenSize.Height - m_main.Height * 3);
            m_main.OnClick += () => { Closed = true; };
            // The main button closes the menu and also runs the caller's exit handler.
            m_main.OnClick += exit;
        }

        public void Draw()
        {
            // A color with alpha 200 of 255 draws the background partly transparent.
            m_batch.Draw(m_background, Vector2.Zero, new Color(Color.White, 200));
            m_resume.Draw(m_batch);
            m_main.Draw(m_batch);
        }

        public void Update(float dt)
        {
            // The first call only sets the flag and returns, so button and Menu input are read
            // from the second call on.
            if (!m_waitedAFrame)
            {
                m_waitedAFrame = true;
                return;
            }

            if (m_input.IsActivityPressed(Activity.Menu))
                Closed = true;

            m_resume.Update(m_input);
            m_main.Update(m_input);
        }
    }
}
