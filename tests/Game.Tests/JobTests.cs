using System.Collections.Generic;
using System.IO;
using System.Linq;
using Chromatism;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace Game.Tests
{
    /// <summary>One test for each of the game's jobs, through Game1 as Program runs it.</summary>
    public class JobTests
    {
        [Fact]
        public void StartOpensTheTitleScreenWithMusicAndTheDefaultHighScores()
        {
            string storage = Play.NewStorage();
            Play.Run(1, Script);

            IEnumerable<int> Script(Play play)
            {
                Assert.Equal(0, play.State);
                Assert.Equal(0, play.Get<int>("pad1"));
                float sky = play.Get<float>("skypos");
                float shape = play.Get<Background[]>("background1")[0].posX;
                yield return 10;
                Assert.NotEqual(sky, play.Get<float>("skypos"));
                Assert.NotEqual(shape, play.Get<Background[]>("background1")[0].posX);

                AudioEngine engine = play.Get<AudioEngine>("engine");
                List<Cue> cues = (List<Cue>)typeof(AudioEngine).GetField("ActiveCues", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(engine);
                Assert.Equal(new[] { "music", "piano", "piano2", "drums" }, cues.Select(c => c.Name));
                Assert.All(cues, c => Assert.True(c.IsPlaying));
                foreach (string category in new[] { "jetL", "jetR", "combo" })
                {
                    float[] volume = (float[])typeof(AudioCategory).GetField("_volume", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(engine.GetCategory(category));
                    Assert.Equal(0f, volume[0]);
                }

                Game1.HighScore[] table = play.Get<Game1.HighScore[]>("highScore1");
                Assert.Equal(new[] { 10000, 8000, 6000, 4000, 2000 }, table.Select(h => h.score));
                Assert.All(table, h => Assert.Equal("", h.name));
                for (int i = 0; i < 5; i++)
                {
                    Assert.True(File.Exists(Path.Combine(storage, "ChromatismHiScore" + i + ".xml")));
                }
            }
        }

        [Fact]
        public void StartOnAnyPadClaimsTheGameAndShowsTheMainMenu()
        {
            Play.NewStorage();
            Play.Run(4, Script);

            IEnumerable<int> Script(Play play)
            {
                play.Button(3, Play.Start);
                yield return Play.Hold;
                play.Button(3, Play.Start, false);
                yield return Play.Hold;
                Assert.Equal(3, play.Get<int>("pad1"));
                Assert.Equal(0, play.State);
                Assert.Single(play.Players);
                Assert.Equal(0, play.Get<int>("multmenu"));
                Assert.Equal(10000, play.Get<Game1.HighScore[]>("highScore1")[0].score);

                // Down moves the highlight on pad 3, which now owns the menu; up from the top wraps.
                play.Button(3, Play.Down);
                yield return Play.Hold;
                play.Button(3, Play.Down, false);
                yield return Play.Hold;
                Assert.Equal(1, play.Get<int>("menuOpt"));
                play.Stick(3, 0, -1);
                yield return Play.Hold;
                play.Stick(3, 0, 0);
                yield return Play.Hold;
                play.Button(3, Play.Up);
                yield return Play.Hold;
                play.Button(3, Play.Up, false);
                yield return Play.Hold;
                Assert.Equal(2, play.Get<int>("menuOpt"));

                // A on Multi Player opens the player-count menu.
                play.Button(3, Play.Down);
                yield return Play.Hold;
                play.Button(3, Play.Down, false);
                yield return Play.Hold;
                play.Button(3, Play.Down);
                yield return Play.Hold;
                play.Button(3, Play.Down, false);
                yield return Play.Hold;
                play.Button(3, Play.A);
                yield return Play.Hold;
                play.Button(3, Play.A, false);
                yield return Play.Hold;
                Assert.Equal(1, play.Get<int>("multmenu"));
            }
        }
    }
}
