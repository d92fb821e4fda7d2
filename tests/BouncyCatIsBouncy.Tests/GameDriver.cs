using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SerializedData;
using Xunit;

namespace BouncyCatIsBouncy.Tests
{
    /// <summary>
    /// Runs the real game in its window under Xvfb and plays a script against it as a player
    /// would: xdotool presses keys and buttons, and the screen is read back after a draw. The
    /// script yields its steps, each a run of how many milliseconds to let the game run before
    /// going on.
    /// </summary>
    class GameDriver : BaseGame
    {
        IEnumerator<int> m_script;
        Stopwatch m_clock = Stopwatch.StartNew();
        long m_resumeAt;
        Color[] m_pixel = new Color[1];
        Point? m_wanted;

        public bool ScriptDone { get; private set; }

        /// <summary>The open menu, which the screen alone does not tell apart.</summary>
        public object Menu
        {
            get { return typeof(BaseGame).GetField("m_currentMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this); }
        }

        /// <summary>
        /// MonoGame 3.8.6 crashes the next game in the same process once an earlier one is
        /// disposed or finalized, so finished games are kept.
        /// </summary>
        static List<GameDriver> s_finished = new List<GameDriver>();

        GameDriver(string[] args) : base(args) { }

        public static GameDriver Play(Func<GameDriver, IEnumerable<IEnumerable<int>>> script, params string[] args)
        {
            var game = new GameDriver(args);
            s_finished.Add(game);
            game.m_script = script(game).SelectMany(step => step).GetEnumerator();
            game.Run();
            return game;
        }

        protected override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            if (m_wanted != null || m_clock.ElapsedMilliseconds < m_resumeAt)
                return;

            if (m_script.MoveNext())
                m_resumeAt = m_clock.ElapsedMilliseconds + m_script.Current;
            else
            {
                ScriptDone = true;
                Exit();
            }
        }

        protected override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);

            if (m_wanted != null)
            {
                GraphicsDevice.GetBackBufferData(new Rectangle(m_wanted.Value, new Point(1, 1)), m_pixel, 0, 1);
                m_wanted = null;
            }
        }

        public static IEnumerable<int> Wait(int milliseconds)
        {
            yield return milliseconds;
        }

        /// <summary>The next draw reads the screen at (x, y).</summary>
        int Read(int x, int y)
        {
            m_wanted = new Point(x, y);
            return 0;
        }

        /// <summary>Whether the last pixel read is what the named texture holds at that spot.</summary>
        bool Shows(string texture, int x, int y)
        {
            Color[] expected = new Color[1];
            Content.Load<Texture2D>(texture).GetData(0, new Rectangle(x, y, 1, 1), expected, 0, 1);
            Vector4 diff = expected[0].ToVector4() - m_pixel[0].ToVector4();
            return Math.Max(Math.Max(Math.Abs(diff.X), Math.Abs(diff.Y)), Math.Abs(diff.Z)) < 0.02f;
        }

        /// <summary>
        /// Reads (x, y) at each draw until Shows gives the wanted answer, failing after some
        /// seconds; with hold, it must give that answer at every draw for those seconds instead.
        /// </summary>
        public IEnumerable<int> Await(string texture, int x, int y, bool shows = true, int seconds = 10, bool hold = false)
        {
            Stopwatch waited = Stopwatch.StartNew();

            while (waited.Elapsed.TotalSeconds < seconds)
            {
                yield return Read(x, y);
                if (Shows(texture, x, y) != shows)
                    Assert.False(hold, "stopped showing " + texture + " at " + x + "," + y + ": " + m_pixel[0]);
                else if (!hold)
                    yield break;
            }

            Assert.True(hold, (shows ? "never showed " : "kept showing ") + texture + " at " + x + "," + y + ": " + m_pixel[0]);
        }

        /// <summary>Where the shape of that Special stands in the built level data.</summary>
        public Point Find(int level, string special)
        {
            LevelData data = Content.Load<LevelData>("LevelData/level" + level + "-data");
            Vector2 center = data.OBBs.Where(obb => obb.Special == special).Select(obb => obb.Center)
                .Concat(data.RBBs.Where(rbb => rbb.Special == special).Select(rbb => rbb.Center)).First();
            return center.ToPoint();
        }

        static void Xdo(string args)
        {
            using (var xdotool = Process.Start("xdotool", args))
                xdotool.WaitForExit();
        }

        public static IEnumerable<int> Move(int x, int y)
        {
            Xdo("mousemove " + x + " " + y);
            yield return 100;
        }

        /// <summary>Moves there and holds the button down a while, as Input needs.</summary>
        public static IEnumerable<int> Click(int x, int y, int button = 1)
        {
            foreach (int wait in Move(x, y))
                yield return wait;
            Xdo("mousedown " + button);
            yield return 150;
            Xdo("mouseup " + button);
            yield return 100;
        }

        public static IEnumerable<int> Key(string key)
        {
            Xdo("keydown " + key);
            yield return 150;
            Xdo("keyup " + key);
            yield return 100;
        }
    }
}
