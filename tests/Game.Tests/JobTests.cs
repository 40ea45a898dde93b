/*
 * Tests each job of Game1 end to end: the title screen, claiming a pad, the menus, flying,
 * pausing, dying, the high-score prompt and its saved files, multiplayer joining, and both ways to
 * win. Every test starts with a fresh storage folder and hands Play.Run a script that taps virtual
 * pads and waits frames. Between steps it reads Game1's private fields, such as state, the pad
 * numbers and the menu indexes. One test then runs a second game on the same folder to show that
 * the saved table loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Chromatism;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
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
                // Before any pad claims the game, pad1 is 0. Once a pad claims it, pad1 holds that
                // pad's number from 1 to 4.
                Assert.Equal(0, play.Get<int>("pad1"));
                float sky = play.Get<float>("skypos");
                float shape = play.Get<Background[]>("background1")[0].posX;
                yield return 10;
                Assert.NotEqual(sky, play.Get<float>("skypos"));
                Assert.NotEqual(shape, play.Get<Background[]>("background1")[0].posX);

                AudioEngine engine = play.Get<AudioEngine>("engine");
                // The playing cues are read from a private list inside MonoGame's AudioEngine,
                // because it has no public way to list them.
                List<Cue> cues = (List<Cue>)typeof(AudioEngine).GetField("ActiveCues", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(engine);
                Assert.Equal(new[] { "music", "piano", "piano2", "drums" }, cues.Select(c => c.Name));
                Assert.All(cues, c => Assert.True(c.IsPlaying));
                Assert.Equal(new[] { 0f, 0f, 0f }, new[] { "jetL", "jetR", "combo" }.Select(play.Volume));

                Game1.HighScore[] table = play.Get<Game1.HighScore[]>("highScore1");
                Assert.Equal(new[] { 10000, 8000, 6000, 4000, 2000 }, table.Select(h => h.score));
                Assert.All(table, h => Assert.Equal("", h.name));
                // f[^5] is the character just before ".xml", so "...3.xml" gives '3'. All five
                // slot files already exist on the title screen, before any game is played.
                Assert.Equal(new[] { "0", "1", "2", "3", "4" }, Directory.GetFiles(storage, "*.xml").Select(f => f[^5].ToString()).OrderBy(n => n));
            }
        }

        [Fact]
        public void StartOnAnyPadClaimsTheGameAndShowsTheMainMenu()
        {
            Play.NewStorage();
            Play.Run(4, Script);

            IEnumerable<int> Script(Play play)
            {
                // Pad 3 claims the game even though pad 1 never pressed anything.
                yield return play.Tap(3, Play.Start);
                Assert.Equal(3, play.Get<int>("pad1"));
                Assert.Equal(0, play.State);
                Assert.Single(play.Players);
                Assert.Equal(0, play.Get<int>("multmenu"));
                Assert.Equal(10000, play.Get<Game1.HighScore[]>("highScore1")[0].score);

                // Down moves the highlight on pad 3, which now owns the menu; up from the top wraps.
                yield return play.Tap(3, Play.Down);
                Assert.Equal(1, play.Get<int>("menuOpt"));
                // Stick y of -1 is up. Holding it for Hold frames and then releasing it for Hold
                // frames moves the highlight from 1 to 0 once, and then Up from 0 wraps round to
                // 2.
                play.Stick(3, 0, -1);
                yield return Play.Hold;
                play.Stick(3, 0, 0);
                yield return Play.Hold;
                yield return play.Tap(3, Play.Up);
                Assert.Equal(2, play.Get<int>("menuOpt"));

                // A on Multi Player opens the player-count menu.
                yield return play.Tap(3, Play.Down);
                yield return play.Tap(3, Play.Down);
                yield return play.Tap(3, Play.A);
                Assert.Equal(1, play.Get<int>("multmenu"));
            }
        }

        [Fact]
        public void YOnTheMainMenuShowsTheInstructionsAndBClosesThem()
        {
            Play.NewStorage();
            Play.Run(1, Script);

            IEnumerable<int> Script(Play play)
            {
                yield return play.Tap(1, Play.Start);
                yield return play.Tap(1, Play.Y);
                Assert.True(play.Get<bool>("showHelp"));
                yield return play.Tap(1, Play.B);
                Assert.False(play.Get<bool>("showHelp"));
                Assert.Equal(0, play.State);
            }
        }

        [Fact]
        public void SinglePlayerThrustsSteersChangesColourCatchesAndIsHit()
        {
            Play.NewStorage();
            Play.Run(1, Script);

            IEnumerable<int> Script(Play play)
            {
                foreach (int f in play.StartSinglePlayer())
                {
                    yield return f;
                }
                Player p = play.Players[0];
                // A new single-player pilot starts with four lives.
                Assert.Equal(4, p.lives);

                // Holding A for 20 frames makes speedY negative and turns up both jet volumes.
                // Tapping the stick right gives a positive speedX.
                play.Button(1, Play.A);
                yield return 20;
                Assert.True(p.speedY < 0);
                Assert.True(play.Volume("jetL") > 0 && play.Volume("jetR") > 0);
                play.Button(1, Play.A, false);
                play.Stick(1, 1, 0);
                yield return 10;
                Assert.True(p.speedX > 0);
                play.Stick(1, 0, 0);

                yield return play.Tap(1, Play.X);
                Assert.Equal(1, p.colour);
                yield return play.Tap(1, Play.Y);
                Assert.Equal(2, p.colour);
                yield return play.Tap(1, Play.B);
                Assert.Equal(0, p.colour);

                // A ball of the pilot's own colour is a catch that starts the combo at 1. Sixty
                // frames later, a colour-1 ball is a hit that clears the combo and costs a life,
                // without killing the pilot.
                yield return play.PutBall(p, 0);
                Assert.Equal((1, 1), (p.combo, p.score));
                yield return 60;
                yield return play.PutBall(p, 1);
                Assert.Equal((0, 3), (p.combo, p.lives));
                Assert.False(p.dead);
            }
        }

        [Fact]
        public void StartPausesAndResumesAndExitClosesToTheMenuAsDoesAnUnpluggedPad()
        {
            Play.NewStorage();
            Play.Run(1, Script);

            IEnumerable<int> Script(Play play)
            {
                foreach (int f in play.StartSinglePlayer())
                {
                    yield return f;
                }
                // Start while A thrusts: the held A does not pick Resume.
                play.Button(1, Play.A);
                yield return Play.Hold;
                yield return play.Tap(1, Play.Start);
                Assert.Equal(2, play.State);
                play.Button(1, Play.A, false);
                yield return Play.Hold;
                yield return play.Tap(1, Play.Start);
                Assert.Equal(1, play.State);

                // While paused (state 2), the pilot's posY stays the same for 10 frames. Start
                // then resumes play.
                yield return play.Tap(1, Play.Start);
                Assert.Equal(2, play.State);
                float y = play.Players[0].posY;
                yield return 10;
                Assert.Equal(y, play.Players[0].posY);
                yield return play.Tap(1, Play.Start);
                Assert.Equal(1, play.State);
                yield return play.Tap(1, Play.Start);
                // On a fresh pause, A on the highlighted first entry resumes play.
                yield return play.Tap(1, Play.A);
                Assert.Equal(1, play.State);

                // Down then A picks the second pause entry. The state passes through -2 before the
                // menu returns at 0.
                yield return play.Tap(1, Play.Start);
                yield return play.Tap(1, Play.Down);
                yield return play.Tap(1, Play.A);
                Assert.Equal(-2, play.State);
                foreach (int f in play.Until(() => play.State == 0))
                {
                    yield return f;
                }

                foreach (int f in play.StartSinglePlayer())
                {
                    yield return f;
                }
                // Unplugging the playing pad pauses the game.
                play.Unplug(1);
                yield return Play.Hold;
                Assert.Equal(2, play.State);
            }
        }

        [Fact]
        public void LosingTheLastLifeWithAHighScoreAsksANameAndSavesTheTable()
        {
            string storage = Play.NewStorage();
            // The one line on standard input answers the name prompt.
            Console.SetIn(new StringReader("Tester" + Environment.NewLine));
            Play.Run(1, Script);
            // After the run, slot 2 holds the new entry and slot 3 holds the old 6000, so the
            // saved files follow the shifted table.
            Assert.Equal(new[] { "Tester", "7000" }, Saved(storage, 2));
            Assert.Equal(new[] { "", "6000" }, Saved(storage, 3));
            // A second game on the same storage folder must load the saved table.
            Play.Run(1, Loaded);

            IEnumerable<int> Script(Play play)
            {
                foreach (int f in play.StartSinglePlayer())
                {
                    yield return f;
                }
                Player p = play.Players[0];
                // A score of 7000 beats 6000. The colour-2 ball then meets the pilot with one life
                // left and colTime at 2, so it ends the game.
                p.score = 7000;
                p.lives = 1;
                p.colTime = 2;
                p.posY = 100;
                p.speedY = 0;
                yield return play.PutBall(p, 2);
                Assert.True(p.dead);
                Assert.Equal(1, play.State);
                Game1.HighScore[] table = play.Get<Game1.HighScore[]>("highScore1");
                // The score takes third place straight away, while the name stays unset until the
                // console prompt closes.
                Assert.Equal(new[] { 10000, 8000, 7000, 6000, 4000 }, table.Select(h => h.score));
                foreach (int f in play.Until(() => !Guide.IsVisible))
                {
                    yield return f;
                }
                Assert.Equal("Tester", table[2].name);

                // Not before 0.8 s and a release of every button.
                yield return play.Tap(1, Play.A);
                Assert.Equal(1, play.State);
                // Falling, the dead pilot has tilted to lie flat.
                Assert.Equal(-MathHelper.PiOver2, p.rot);
                // Fifty more frames pass the 0.8 s, so A now leaves through state -2.
                yield return 50;
                yield return play.Tap(1, Play.A);
                Assert.Equal(-2, play.State);
                foreach (int f in play.Until(() => play.State == 0))
                {
                    yield return f;
                }

                // The next game's death screen waits its 0.8 s again.
                foreach (int f in play.StartSinglePlayer())
                {
                    yield return f;
                }
                p = play.Players[0];
                p.lives = 1;
                p.colTime = 2;
                // This tap comes just 14 frames after the death, so the death screen stays.
                yield return play.PutBall(p, 2);
                yield return play.Tap(1, Play.A);
                Assert.Equal(1, play.State);
            }

            IEnumerable<int> Loaded(Play play)
            {
                Game1.HighScore[] table = play.Get<Game1.HighScore[]>("highScore1");
                Assert.Equal(new[] { 10000, 8000, 7000, 6000, 4000 }, table.Select(h => h.score));
                Assert.Equal("Tester", table[2].name);
                yield break;
            }
        }

        static string[] Saved(string storage, int slot)
        {
            // slot 2 matches "*2.xml". Single fails the test unless exactly one file ends that
            // way. The root's name and score elements are returned in that order.
            XDocument xml = XDocument.Load(Directory.GetFiles(storage, "*" + slot + ".xml").Single());
            return new[] { xml.Root.Element("name").Value, xml.Root.Element("score").Value };
        }

        [Fact]
        public void MultiplayerSetUpJoinsEachFurtherPadOnceAndBBacksOut()
        {
            Play.NewStorage();
            Play.Run(4, Script);

            IEnumerable<int> Script(Play play)
            {
                yield return play.Tap(1, Play.Start);
                yield return play.Tap(1, Play.Down);
                yield return play.Tap(1, Play.A);
                Assert.Equal(1, play.Get<int>("multmenu"));
                // The player-count menu wraps over four entries: up from 2 is Back.
                yield return play.Tap(1, Play.Up);
                // In the player-count menu, entry 0 is two players, so picking entry 1 sets
                // numPlayers to 3. The next menu, multmenu 2, has first to a thousand at entry 0.
                Assert.Equal(3, play.Get<int>("menuOpt"));
                yield return play.Tap(1, Play.Down);
                yield return play.Tap(1, Play.Down);
                yield return play.Tap(1, Play.A);
                Assert.Equal((3, 2), (play.Get<int>("numPlayers"), play.Get<int>("multmenu")));
                yield return play.Tap(1, Play.Down);
                // Picking the second entry opens the join screen (state 8) with thousand false.
                yield return play.Tap(1, Play.A);
                Assert.Equal(8, play.State);
                Assert.False(play.Get<bool>("thousand"));

                // B on pad 2 backs out of the join screen to state 0 with multmenu 3, and Down
                // then A there opens the join screen again.
                yield return play.Tap(2, Play.B);
                Assert.Equal((0, 3), (play.State, play.Get<int>("multmenu")));
                yield return play.Tap(1, Play.Down);
                yield return play.Tap(1, Play.A);
                Assert.Equal(8, play.State);

                // Pad 1 is player one already, and pad 3 takes one slot however often it presses.
                yield return play.Tap(1, Play.Start);
                Assert.Equal(1, play.Get<int>("playersIn"));
                yield return play.Tap(3, Play.Start);
                yield return play.Tap(3, Play.Start);
                // Pad 3 joins first, so it becomes player two and pad2 holds 3. Pad 2, joining
                // next, becomes player three.
                Assert.Equal((2, 3), (play.Get<int>("playersIn"), play.Get<int>("pad2")));
                yield return play.Tap(2, Play.Start);
                Assert.Equal((3, 2), (play.Get<int>("playersIn"), play.Get<int>("pad3")));
                // Once numPlayers pads have joined, the game starts by itself, and every player
                // has four lives.
                foreach (int f in play.Until(() => play.State == 1))
                {
                    yield return f;
                }
                Assert.Equal(3, play.Players.Length);
                Assert.All(play.Players, p => Assert.Equal(4, p.lives));
            }
        }

        [Fact]
        public void FirstToAThousandPointsWins()
        {
            Play.NewStorage();
            Play.Run(2, Script);

            IEnumerable<int> Script(Play play)
            {
                foreach (int f in play.StartMultiPlayer(2, true))
                {
                    yield return f;
                }
                Player second = play.Players[1];
                second.score = 999;
                // The catch takes player 2 from 999 to 1000, which ends the game at once in state
                // 3.
                yield return play.PutBall(second, second.colour);
                Assert.Equal(3, play.State);
                Assert.Equal("Player 2 wins!!", play.Get<string>("win"));
                yield return 70;
                // The loser has tilted flat as it falls.
                Assert.Equal(-MathHelper.PiOver2, play.Players[0].rot);
                // After the 70 frames, A on pad 1 leaves the win screen up, and A on pad 2 closes
                // it.
                yield return play.Tap(1, Play.A);
                Assert.Equal(3, play.State);
                yield return play.Tap(2, Play.A);
                foreach (int f in play.Until(() => play.State == 0))
                {
                    yield return f;
                }
            }
        }

        [Fact]
        public void InSurvivalTheLastPlayerAliveWins()
        {
            Play.NewStorage();
            Play.Run(3, Script);

            IEnumerable<int> Script(Play play)
            {
                foreach (int f in play.StartMultiPlayer(3, false))
                {
                    yield return f;
                }
                Player[] players = play.Players;
                // Players one and three each have one life, and one colour-1 hit each kills them.
                // The first death keeps play going in state 1, and the second leaves player two as
                // the winner.
                players[0].lives = 1;
                players[2].lives = 1;
                players[0].colTime = players[2].colTime = 2;
                // PutBall reuses the game's first ball, so the second ball is placed only after
                // the first has met its player.
                yield return play.PutBall(players[0], 1);
                Assert.True(players[0].dead);
                Assert.Equal(1, play.State);
                yield return play.PutBall(players[2], 1);
                Assert.Equal(3, play.State);
                Assert.Equal("Player 2 wins!!", play.Get<string>("win"));
                yield return 70;
                yield return play.Tap(2, Play.Start);
                foreach (int f in play.Until(() => play.State == 0))
                {
                    yield return f;
                }
            }
        }

        [Fact]
        public void ExitOnTheMainMenuEndsTheGame()
        {
            Play.NewStorage();
            Play.Run(1, Script, gameExits: true);

            IEnumerable<int> Script(Play play)
            {
                yield return play.Tap(1, Play.Start);
                // Up from the top entry wraps round to Exit.
                yield return play.Tap(1, Play.Up);
                yield return play.Tap(1, Play.A);
                // The game must close itself within these 600 frames. If the script ended first,
                // Run would fail the test.
                yield return 600;
            }
        }
    }
}
