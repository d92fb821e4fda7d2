/*
 * Plays each cue of the shipped music bank while pumping its engine with Update, then checks that
 * a cue name the bank lacks throws ArgumentException.
 */
using System;
using System.Threading;
using Xunit;

namespace BouncyCatIsBouncy.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one at a time, so this never overlaps the other tests
    /// that open the game window.
    /// </summary>
    [Collection("Game window")]
    public class AudioBankTests
    {
        [Fact]
        public void ShippedBankPlaysItsCuesAndRefusesOthers()
        {
            var bank = new AudioBank("Content/Music/Music.xgs", "Content/Music/MusicWave.xwb", "Content/Music/Music.xsb");

            foreach (string cue in new[] { "title", "prelaunch", "launch" })
            {
                bank.PlayCue(cue);
                bank.Update();
            }

            // Long enough for the cues to run out while the engine is pumped.
            for (int frame = 0; frame < 120; frame++)
            {
                Thread.Sleep(10);
                bank.Update();
            }

            Assert.Throws<ArgumentException>(() => bank.PlayCue("credits"));
        }
    }
}
