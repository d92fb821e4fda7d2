/*
 * Owns the game loop, switching each frame between a menu and a CatGame. A non-null m_currentMenu
 * takes all updates; when it is null, m_catGame runs, and a game that reports Ended is swapped for
 * a new main menu. Escape opens a pause menu only while no menu is open, and F1 swaps the main
 * menu for the help menu. Draw renders the game first and any menu over it in one sprite batch, so
 * a pause menu shows the level behind it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BouncyCatIsBouncy {
    public class BaseGame : Game {
        GraphicsDeviceManager m_graphics;
        SpriteBatch m_spriteBatch;
        CatGame m_catGame;
        /// <summary>
        /// One Input instance is shared with every menu and game; a key may feed several
        /// activities, as the arrow keys drive both the debug and the editor activities.
        /// </summary>
        Input<Activity> m_input = new Input<Activity> ();
        IMenu m_currentMenu;
        AudioBank m_musicBank;
        /// <summary>
        /// Every bank listed here gets Update once a frame; the music bank is added in LoadContent.
        /// </summary>
        List<AudioBank> m_audioBanks = new List<AudioBank> ();
        /// <summary>
        /// Set by --editor among the program's arguments: each cat game then runs the level editor.
        /// </summary>
        bool m_editor;


        public BaseGame (string[] args) {
            // Only an exact "--editor" argument counts.
            m_editor = Array.IndexOf (args, "--editor") >= 0;
            m_graphics = new GraphicsDeviceManager (this);

            IsMouseVisible = true;
            Content.RootDirectory = "Content";

            // The game also stretches the level background to ScreenSize.
            m_graphics.PreferredBackBufferHeight = (int)ScreenSize.Height;
            m_graphics.PreferredBackBufferWidth = (int)ScreenSize.Width;

            // A fixed 10 ms target step, so the dt computed in Update is normally 10.
            TargetElapsedTime = TimeSpan.FromMilliseconds (10);

            BindKeys ();
        }

        void BindKeys () {
            m_input.AddBinding (Keys.Space, Activity.Launch, BindingType.Primary);
            m_input.AddBinding (MouseButton.LeftButton, Activity.Launch, BindingType.Primary);
            m_input.AddBinding (Keys.Escape, Activity.Menu, BindingType.Primary);
            m_input.AddBinding (Keys.R, Activity.Reset, BindingType.Primary);
            m_input.AddBinding (MouseButton.RightButton, Activity.Reset, BindingType.Secondary);
            m_input.AddBinding (Keys.F1, Activity.Help, BindingType.Primary);

            m_input.AddBinding (Keys.Up, Activity.Debug_Up, BindingType.Primary);
            m_input.AddBinding (Keys.Down, Activity.Debug_Down, BindingType.Primary);
            m_input.AddBinding (Keys.Left, Activity.Debug_Left, BindingType.Primary);
            m_input.AddBinding (Keys.Right, Activity.Debug_Right, BindingType.Primary);

            m_input.AddBinding (Keys.N, Activity.Debug_ToggleControlledStep, BindingType.Primary);
            m_input.AddBinding (Keys.C, Activity.Debug_Step, BindingType.Primary);
            m_input.AddBinding (Keys.X, Activity.Debug_SingleStep, BindingType.Primary);

            m_input.AddBinding (Keys.OemMinus, Activity.Editor_DecreaseRot, BindingType.Primary);
            m_input.AddBinding (Keys.OemPlus, Activity.Editor_IncreaseRot, BindingType.Primary);
            m_input.AddBinding (MouseButton.ScrollUp, Activity.Editor_IncreaseRot, BindingType.Secondary);
            m_input.AddBinding (MouseButton.ScrollDown, Activity.Editor_DecreaseRot, BindingType.Secondary);
            m_input.AddBinding (Keys.LeftShift, Activity.Editor_FineChange, BindingType.Primary);
            m_input.AddBinding (Keys.RightShift, Activity.Editor_FineChange, BindingType.Secondary);
            m_input.AddBinding (Keys.K, Activity.Editor_NewOBB, BindingType.Primary);
            m_input.AddBinding (Keys.L, Activity.Editor_NewRadialBB, BindingType.Primary);
            m_input.AddBinding (Keys.Delete, Activity.Editor_Delete, BindingType.Primary);
            m_input.AddBinding (MouseButton.LeftButton, Activity.Editor_Interact, BindingType.Primary);
            m_input.AddBinding (Keys.Up, Activity.Editor_IncreaseHeight, BindingType.Primary);
            m_input.AddBinding (Keys.Right, Activity.Editor_IncreaseWidth, BindingType.Primary);
            m_input.AddBinding (Keys.Down, Activity.Editor_DecreaseHeight, BindingType.Primary);
            m_input.AddBinding (Keys.Left, Activity.Editor_DecreaseWidth, BindingType.Primary);
            m_input.AddBinding (Keys.S, Activity.Editor_Save, BindingType.Primary);
            m_input.AddBinding (Keys.D, Activity.Editor_Load, BindingType.Primary);
        }

        protected override void LoadContent () {
            m_spriteBatch = new SpriteBatch (GraphicsDevice);

            // These are plain file paths, not Content asset names; the bank is kept for music and
            // also added to the list that is updated each frame.
            m_audioBanks.Add (m_musicBank = new AudioBank ("Content/Music/Music.xgs", "Content/Music/MusicWave.xwb", "Content/Music/Music.xsb"));

            MainMenu ();
        }

        /// <summary>
        /// Used as the menus' start callback; it does not clear m_currentMenu, so the new game only
        /// gets updates once that menu reports Closed.
        /// </summary>
        void StartCatGame () {
            m_catGame = new CatGame (Content, m_spriteBatch, m_input, m_musicBank, m_editor);
        }

        void MainMenu () {
            m_currentMenu = new MainMenu (Content, m_spriteBatch, m_musicBank, m_input, StartCatGame, () => Exit ());
            // Dropping the game also stops Draw from rendering it behind the menu.
            m_catGame = null;
        }

        protected override void Update (GameTime gameTime) {
            foreach (var bank in m_audioBanks) {
                bank.Update ();
            }

            // Input must refresh before any IsActivityPressed query below in this frame.
            m_input.Update ();

            if (m_currentMenu == null) {

                if (m_input.IsActivityPressed (Activity.Menu)) {
                    // The pause menu is given MainMenu as its callback, which discards the running
                    // game when invoked.
                    m_currentMenu = new PauseMenu (Content, m_spriteBatch, m_input, MainMenu);
                }
            }

            // The help menu takes the main menu's place, with the same Start and Exit.
            if (m_currentMenu is MainMenu && m_input.IsActivityPressed (Activity.Help)) {
                m_currentMenu = new HelpMenu (Content, m_spriteBatch, m_input, StartCatGame, () => Exit ());
            }

            float dt = (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            if (m_currentMenu != null) {

                m_currentMenu.Update (dt);

                if (m_currentMenu.Closed) {
                    // Clearing the menu hands the next frame to m_catGame.
                    m_currentMenu = null;
                }
            } else {
                m_catGame.Update (dt);

                if (m_catGame.Ended) {
                    // The replacement happens in the same frame the game ends.
                    MainMenu ();
                }
            }

            base.Update (gameTime);
        }

        protected override void Draw (GameTime gameTime) {
            GraphicsDevice.Clear (Color.CornflowerBlue);

            m_spriteBatch.Begin ();

            // Game first, menu second, so the menu draws on top.
            if (m_catGame != null) {
                m_catGame.Draw ();
            }

            if (m_currentMenu != null) {
                m_currentMenu.Draw ();
            }

            m_spriteBatch.End ();

            base.Draw (gameTime);
        }
    }
}
