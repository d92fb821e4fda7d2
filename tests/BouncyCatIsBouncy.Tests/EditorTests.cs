/*
 * Drives the level editor with keys and the mouse, checking the screen and the saved XML along the
 * way: a box placed at the cursor, its save, its removal and return, and a launched cat stopped by
 * it.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Intermediate;
using SerializedData;
using Xunit;

namespace BouncyCatIsBouncy.Tests
{
    [Collection("Game window")]
    public class EditorTests
    {
        const string Level1 = "LevelData/level1-bg";

        [Fact]
        public void EditorPlacesSavesDeletesAndLoadsABox()
        {
            // Deleted on both sides so each run starts and ends with no saved level in the working
            // directory.
            File.Delete("LevelData.xml");

            // ScriptDone turns true only once the script has run out of steps.
            Assert.True(GameDriver.Play(EditABox, "--editor").ScriptDone);

            File.Delete("LevelData.xml");
        }

        static IEnumerable<IEnumerable<int>> EditABox(GameDriver game)
        {
            foreach (var step in GameTests.StartLevelOne(game)) yield return step;

            // Straight above the cannon, and drawn in outline with a cross at its centre.
            yield return GameDriver.Move(100, 450);
            yield return GameDriver.Key("k");
            // shows: false means the pixel no longer matches the background, so the new box is
            // drawn there.
            yield return game.Await(Level1, 100, 450, shows: false, seconds: 1);

            yield return GameDriver.Key("s");
            LevelData saved;
            using (XmlReader reader = XmlReader.Create("LevelData.xml"))
                saved = IntermediateSerializer.Deserialize<LevelData>(reader, null);
            // Five in all: the level's four boxes and the new one, 100 square at the cursor.
            Assert.Equal(5, saved.OBBs.Count);
            Assert.Contains(saved.OBBs, obb => obb.Center == new Vector2(100, 450) && obb.Width == 100 && obb.Height == 100);

            // Delete takes the box off the screen, so its centre shows the background again; d
            // then draws it back.
            yield return GameDriver.Key("Delete");
            yield return game.Await(Level1, 100, 450, seconds: 1);
            yield return GameDriver.Key("d");
            yield return game.Await(Level1, 100, 450, shows: false, seconds: 1);

            // Back in the simulator too: a cat launched straight up bounces off it and never
            // gets higher.
            yield return GameDriver.Click(100, 100);
            // hold needs the background at y 300 on every draw for 4 seconds, so the cat never
            // passes there.
            yield return game.Await(Level1, 100, 300, seconds: 4, hold: true);
        }
    }
}
