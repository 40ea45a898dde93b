/*
 * Checks Game1's rules for scoring, damage, combo timeout, level-up and the high-score table by
 * running one-pad games through Play and changing a player's fields between frames. Each script is
 * an iterator, and every number it yields is how many frames pass before it goes on. So a check
 * written after yielding PutBall sees the frame in which the ball has met the player.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Chromatism;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules of Game1 that the jobs rest on, in single-player games run as Program
    /// runs them.</summary>
    public class GameRulesTests
    {
        /// <summary>
        /// Each run gets a fresh storage folder, so the default high scores load. The local Script
        /// chains the menu steps and the test's rules into the one iterator that Play.Run expects.
        /// </summary>
        static void RunSinglePlayer(Func<Play, Player, IEnumerable<int>> rules)
        {
            Play.NewStorage();
            Play.Run(1, Script);

            IEnumerable<int> Script(Play play)
            {
                foreach (int f in play.StartSinglePlayer())
                {
                    yield return f;
                }
                foreach (int f in rules(play, play.Players[0]))
                {
                    yield return f;
                }
            }
        }

        [Fact]
        public void ACatchScoresTheNewComboAndEveryTenthGivesALifeUnderFour()
        {
            RunSinglePlayer(Rules);

            IEnumerable<int> Rules(Play play, Player p)
            {
                p.combo = 3;
                yield return play.PutBall(p, p.colour);
                Assert.Equal((4, 4), (p.combo, p.score));

                // A life is added only when the catch takes the combo from 8 to 9 or from 18 to 19
                // and lives are under four. With 4 lives the count stays at 4, and going from 9 to
                // 10 gives nothing.
                foreach ((int combo, int lives, int after) in new[] { (8, 3, 4), (18, 2, 3), (8, 4, 4), (9, 3, 3) })
                {
                    p.combo = combo;
                    p.lives = lives;
                    yield return play.PutBall(p, p.colour);
                    Assert.Equal((combo + 1, after), (p.combo, p.lives));
                }
            }
        }

        [Fact]
        public void AHitGivesOneSecondWithoutHitsAndAComboIsLostAfterThreeSeconds()
        {
            RunSinglePlayer(Rules);

            IEnumerable<int> Rules(Play play, Player p)
            {
                // With colTime at 2, the first ball takes a life. The second ball meets the player
                // about 42 frames later and is ignored. The third comes about 64 frames later and
                // costs a life, so the grace ends near 60 frames.
                p.colTime = 2;
                yield return play.PutBall(p, 1);
                Assert.Equal(3, p.lives);
                yield return 40;
                yield return play.PutBall(p, 1);
                Assert.Equal(3, p.lives);
                yield return 20;
                yield return play.PutBall(p, 1);
                Assert.Equal(2, p.lives);

                // Starting from comboTime 2.5, after 10 frames it is about 2.67 and the combo is
                // kept. Thirty frames later it is about 3.17 and the combo is gone.
                p.combo = 5;
                p.comboTime = 2.5f;
                yield return 10;
                Assert.Equal(5, p.combo);
                yield return 30;
                Assert.Equal(0, p.combo);
            }
        }

        [Fact]
        public void EveryThousandPointsRaisesTheLevelTheBallSpeedAndCount()
        {
            RunSinglePlayer(Rules);

            IEnumerable<int> Rules(Play play, Player p)
            {
                foreach ((int score, int level, float speed, int balls) in new[] { (999, 3, 1f, 5), (1999, 4, 1f, 10), (2999, 5, 2f, 15) })
                {
                    p.score = score;
                    p.combo = 0;
                    // With combo 0, the catch adds exactly one point and crosses the thousand.
                    // Calm then clears the extra balls that the new level allows.
                    yield return play.PutBall(p, p.colour);
                    Assert.Equal(score + 1, p.score);
                    Assert.Equal((level, level - 1), (play.Get<int>("level"), play.Get<int>("level2")));
                    Assert.Equal(speed, play.Get<float>("ballSpeed"));
                    Assert.Equal(balls, play.Get<int>("maxBalls"));
                    play.Calm();
                }
            }
        }

        [Fact]
        public void AHighScoreTakesTheFirstPlaceItBeatsAndShiftsTheRestDown()
        {
            Console.SetIn(new StringReader("Bottom" + Environment.NewLine + "Top" + Environment.NewLine));
            Play.NewStorage();
            Play.Run(1, Script);

            IEnumerable<int> Script(Play play)
            {
                // The array is read only once, so the later checks pass only if the game writes
                // new entries into this same array.
                Game1.HighScore[] table = play.Get<Game1.HighScore[]>("highScore1");
                (int, int[], string[])[] cases =
                {
                    (3000, new[] { 10000, 8000, 6000, 4000, 3000 }, new[] { "", "", "", "", "Bottom" }),
                    (12000, new[] { 12000, 10000, 8000, 6000, 4000 }, new[] { "Top", "", "", "", "" }),
                    (100, new[] { 12000, 10000, 8000, 6000, 4000 }, new[] { "Top", "", "", "", "" }),
                };
                // The lines on standard input answer the prompts in turn.
                foreach ((int score, int[] scores, string[] names) in cases)
                {
                    foreach (int f in play.StartSinglePlayer())
                    {
                        yield return f;
                    }
                    Player p = play.Players[0];
                    p.score = score;
                    p.lives = 1;
                    p.colTime = 2;
                    // Each game ends on this hit. The 50 frames let the background console read
                    // deliver the name. Counting PutBall's 2 frames, the A tap lands after 52
                    // frames, past the 0.8 s the death screen waits.
                    yield return play.PutBall(p, 1);
                    yield return 50;
                    Assert.Equal(scores, table.Select(h => h.score));
                    Assert.Equal(names, table.Select(h => h.name));
                    yield return play.Tap(1, Play.A);
                    foreach (int f in play.Until(() => play.State == 0))
                    {
                        yield return f;
                    }
                }
            }
        }
    }
}
