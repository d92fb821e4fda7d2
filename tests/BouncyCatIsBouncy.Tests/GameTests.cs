/*
 * Plays the game's main paths as scripts of steps in the real window: starting level one from the
 * main or help menu, quitting, winning both levels, losing to the heater, resetting, and pausing.
 * Screen checks compare one pixel with a background texture, so a matching pixel means nothing is
 * drawn over that spot. Each script's steps are iterators, so their code runs only when the driver
 * reaches them.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Xunit;

namespace BouncyCatIsBouncy.Tests
{
    /// <summary>
    /// The jobs of the game as a player plays them, in the real window with the built content.
    /// </summary>
    [Collection("Game window")]
    public class GameTests
    {
        /// <summary>
        /// The pixel at (5, 5) tells these screens apart.
        /// </summary>
        const string MainMenu = "Menus/main-bg", Level1 = "LevelData/level1-bg", Level2 = "LevelData/level2-bg";

        /// <summary>
        /// Shared with the editor script: waits for the main menu, clicks its start button at (515,
        /// 650) and allows two seconds for level one.
        /// </summary>
        internal static IEnumerable<IEnumerable<int>> StartLevelOne(GameDriver game)
        {
            yield return game.Await(MainMenu, 5, 5);
            yield return GameDriver.Click(515, 650);
            yield return game.Await(Level1, 5, 5, seconds: 2);
        }

        [Fact]
        public void MainMenuStartBeginsLevelOne()
        {
            Assert.True(GameDriver.Play(StartLevelOne).ScriptDone);
        }

        [Fact]
        public void F1OpensTheHelpMenuWhoseStartBeginsLevelOne()
        {
            // The help menu's start button sits at the same spot as the main menu's.
            Assert.True(GameDriver.Play(game => new[] {
                game.Await(MainMenu, 5, 5), GameDriver.Key("F1"), HelpIsOpen(game),
                GameDriver.Click(515, 650), game.Await(Level1, 5, 5, seconds: 2) }).ScriptDone);
        }

        /// <summary>
        /// An iterator body runs only when the driver reaches this step, so the menu is checked
        /// after F1 has been pressed, not when the array is built.
        /// </summary>
        static IEnumerable<int> HelpIsOpen(GameDriver game)
        {
            Assert.IsType<HelpMenu>(game.Menu);
            yield break;
        }

        [Fact]
        public void MainMenuExitQuits()
        {
            // The exit button ends the game before the five-second wait runs out, so ScriptDone
            // stays false.
            GameDriver game = GameDriver.Play(driver => new[] {
                driver.Await(MainMenu, 5, 5), GameDriver.Click(765, 650), GameDriver.Wait(5000) });

            Assert.False(game.ScriptDone);
        }

        [Fact]
        public void LaunchesAtTheYarnWinLevelOneThenEndTheGame()
        {
            Assert.True(GameDriver.Play(WinBothLevels).ScriptDone);
        }

        static IEnumerable<IEnumerable<int>> WinBothLevels(GameDriver game)
        {
            foreach (var step in StartLevelOne(game)) yield return step;
            // Find takes the yarn's centre from the built level data and uses it as a screen point
            // to aim at.
            Point yarn = game.Find(1, "Yarn");
            yield return GameDriver.Click(yarn.X, yarn.Y);
            // The default ten seconds cover the flight and the loading of level two.
            yield return game.Await(Level2, 5, 5);
            yarn = game.Find(2, "Yarn");
            yield return GameDriver.Click(yarn.X, yarn.Y);
            // Winning the second level goes back to the main menu.
            yield return game.Await(MainMenu, 5, 5);
        }

        [Fact]
        public void HeaterLosesAndTheLevelComesBackAfterTheWait()
        {
            Assert.True(GameDriver.Play(LoseToTheHeater).ScriptDone);
        }

        static IEnumerable<IEnumerable<int>> LoseToTheHeater(GameDriver game)
        {
            foreach (var step in StartLevelOne(game)) yield return step;
            Point heater = game.Find(1, "Heater");
            yield return GameDriver.Click(heater.X, heater.Y - 80);
            // The heater shows itself when touched, and stays until the level reloads.
            yield return game.Await(Level1, heater.X, heater.Y, shows: false);
            Stopwatch shown = Stopwatch.StartNew();
            yield return game.Await(Level1, heater.X, heater.Y);
            Assert.InRange(shown.ElapsedMilliseconds, 2500, 6000);
        }

        [Fact]
        public void ResetByKeyOrRightClickReloadsTheLevel()
        {
            Assert.True(GameDriver.Play(ResetTwice).ScriptDone);
        }

        static IEnumerable<IEnumerable<int>> ResetTwice(GameDriver game)
        {
            foreach (var step in StartLevelOne(game)) yield return step;
            // Each pass launches at the pigeon, waits for the background where it stood, resets by
            // the r key or a right click (button 3), then wants the pigeon drawn again within a
            // second.
            Point pigeon = game.Find(1, "Pigeon");

            // A pigeon that the cat flies through is gone for the level, and back once it reloads.
            foreach (var reset in new[] { GameDriver.Key("r"), GameDriver.Click(pigeon.X, pigeon.Y, 3) })
            {
                yield return GameDriver.Click(pigeon.X, pigeon.Y);
                yield return game.Await(Level1, pigeon.X, pigeon.Y);
                yield return reset;
                yield return game.Await(Level1, pigeon.X, pigeon.Y, shows: false, seconds: 1);
            }
        }

        [Fact]
        public void PauseMenuResumesAndReturnsToTheMainMenu()
        {
            Assert.True(GameDriver.Play(Pause).ScriptDone);
        }

        static IEnumerable<IEnumerable<int>> Pause(GameDriver game)
        {
            foreach (var step in StartLevelOne(game)) yield return step;
            // Escape opens the pause menu, covering the level's corner, and a second Escape closes
            // it.
            yield return GameDriver.Key("Escape");
            yield return game.Await(Level1, 5, 5, shows: false, seconds: 1);
            yield return GameDriver.Key("Escape");
            yield return game.Await(Level1, 5, 5, seconds: 1);
            yield return GameDriver.Key("Escape");
            // The pause menu's buttons at (515, 510) and (765, 510) resume the level and return to
            // the main menu.
            yield return GameDriver.Click(515, 510);
            yield return game.Await(Level1, 5, 5, seconds: 1);
            yield return GameDriver.Key("Escape");
            yield return GameDriver.Click(765, 510);
            yield return game.Await(MainMenu, 5, 5, seconds: 1);
        }
    }
}
