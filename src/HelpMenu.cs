/*
 * Screen with a background and two buttons. Each button runs the handler it was given and then
 * marks the menu closed, which the owner can read through Closed.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace BouncyCatIsBouncy
{
	/// <summary>
	/// Shows the same background and buttons as the main menu, placed as the main menu places them.
	/// </summary>
	class HelpMenu : IMenu
	{
        /// <summary>
        /// Horizontal distance of each button from the screen centre, so the two sit 250 apart.
        /// </summary>
        const int DISTANCE_BETWEEN_BUTTONS = 125;

        SpriteBatch m_batch;
        Input<Activity> m_input;

        Texture2D m_background;
        Button m_start;
        Button m_exit;
        public bool Closed { get; private set; }

		public HelpMenu (ContentManager content, SpriteBatch batch, Input<Activity> input, OnSelectedHandler start, OnSelectedHandler exit)
		{
            m_batch = batch;
            m_input = input;

            m_background = content.Load<Texture2D>("Menus/main-bg");

            m_start = new Button(content.Load<Texture2D>("Menus/btn-start"));
            // The centre sits one button height above the bottom. On a 720-high screen, a 100-high
            // button is centred at y 620, leaving half its height clear below it.
            m_start.Center = new Vector2(ScreenSize.HalfWidth - DISTANCE_BETWEEN_BUTTONS, ScreenSize.Height - m_start.Height);
            m_start.OnClick += start;
            // Added after the caller's handler, so that handler runs before Closed turns true.
            m_start.OnClick += () =>
            {
                Closed = true;
            };

            m_exit = new Button(content.Load<Texture2D>("Menus/btn-exit"));
            m_exit.Center = new Vector2(ScreenSize.HalfWidth + DISTANCE_BETWEEN_BUTTONS, ScreenSize.Height - m_exit.Height);
            m_exit.OnClick += exit;
            m_exit.OnClick += () =>
            {
                Closed = true;
            };
		}

        public void Draw()
        {
            // Draw Background
            m_batch.Draw(m_background, Vector2.Zero, Color.White);
            m_start.Draw(m_batch);
            m_exit.Draw(m_batch);
        }

        public void Update(float dt)
        {
            m_start.Update(m_input);
            m_exit.Update(m_input);
        }
	}
}
