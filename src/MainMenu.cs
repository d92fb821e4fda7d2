/*
 * Title screen that starts the title music when built and shows a background with start and exit
 * buttons. A click runs the given handler and then sets Closed. Either button's OnEnter event
 * plays a sound from RandomCatSounds.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace BouncyCatIsBouncy
{
	class MainMenu : IMenu
	{
        const int DISTANCE_BETWEEN_BUTTONS = 125;

        SpriteBatch m_batch;
        Input<Activity> m_input;

        Texture2D m_background;
        Button m_start;
        Button m_exit;
        RandomCatSounds m_catSounds;

        public bool Closed { get; private set; }

        public MainMenu (ContentManager content, SpriteBatch batch, AudioBank music, Input<Activity> input, OnSelectedHandler start, OnSelectedHandler exit)
		{
            m_batch = batch;
            m_input = input;

            music.PlayCue("title");
            m_background = content.Load<Texture2D>("Menus/main-bg");

            m_start = new Button(content.Load<Texture2D>("Menus/btn-start"));
            // Buttons sit 125 either side of the centre and one button height above the bottom, as
            // in HelpMenu.
            m_start.Center = new Vector2(ScreenSize.HalfWidth - DISTANCE_BETWEEN_BUTTONS, ScreenSize.Height - m_start.Height);
             // The caller's handler runs before Closed is set, since handlers run in the order
             // they were added.
             m_start.OnClick += start;
            m_start.OnClick += () =>
            {
                Closed = true;
            };

            // The lambda reads m_catSounds when it runs, so assigning the field at the end of the
            // constructor is in time for any event raised after construction.
            m_start.OnEnter += () =>
            {
                m_catSounds.Play();
            };

            m_exit = new Button(content.Load<Texture2D>("Menus/btn-exit"));
            m_exit.Center = new Vector2(ScreenSize.HalfWidth + DISTANCE_BETWEEN_BUTTONS, ScreenSize.Height - m_exit.Height);
            m_exit.OnClick += exit;
            m_exit.OnClick += () =>
            {
                Closed = true;
            };

            m_exit.OnEnter += () =>
            {
                m_catSounds.Play();
            };

            m_catSounds = new RandomCatSounds(content);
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
