using Chromatism;
using Xunit;

namespace Game.Tests
{
    /// <summary>The rules of the game's own pieces: the player's colour, the balls, the trail
    /// particles and the background shapes.</summary>
    public class RulesTests
    {
        static Player Updated(int colour, int updates, float red = 1, float green = 0, float blue = 0)
        {
            Player p = new Player(0) { colour = colour, red = red, green = green, blue = blue };
            for (int i = 0; i < updates; i++)
            {
                p.Update();
            }
            return p;
        }

        [Fact]
        public void PlayerColourEasesTowardTheChosenColourAndClampsFallingChannels()
        {
            // Blue moves at 0.05 a step: one step in, red and blue have each moved half a tenth.
            Player p = Updated(1, 1);
            Assert.Equal(0.95f, p.red, 3);
            Assert.Equal(0.05f, p.blue, 3);
            // Red stops at 0 instead of going below it, and blue reaches full after twenty steps.
            p = Updated(1, 25);
            Assert.Equal(0f, p.red);
            Assert.True(p.blue >= 1f);
            Assert.Equal(new Microsoft.Xna.Framework.Color(p.red, p.green, p.blue, 1f), p.col);

            // Yellow raises red and green by 0.1 and drops blue to 0 without overshooting.
            p = Updated(2, 1, 0.5f, 0.5f, 0.05f);
            Assert.Equal(0.6f, p.red, 3);
            Assert.Equal(0.6f, p.green, 3);
            Assert.Equal(0f, p.blue);

            // Red clears green and blue, clamping both at 0.
            p = Updated(0, 1, 0.5f, 0.05f, 0.05f);
            Assert.Equal(0.6f, p.red, 3);
            Assert.Equal(0f, p.green);
            Assert.Equal(0f, p.blue);
        }

        [Fact]
        public void BallIsCreatedAboveTheScreenWithItsColourFavouringThePlayers()
        {
            Ball ball = new Ball();
            int[] counts = new int[4];
            for (int i = 0; i < 2000; i++)
            {
                ball.Create(1280, 1, 2, 2f, 0);
                counts[ball.colour]++;
                Assert.Equal(-100f, ball.posY);
                Assert.False(ball.moving);
                Assert.InRange(ball.posX, 150f, 1129f);
                Assert.InRange(ball.speed, 1f, 5.98f);
            }
            // Draws above numCol become the player's colour 1; numCol itself (2) is kept.
            Assert.Equal(0, counts[3]);
            Assert.True(counts[1] > counts[0] && counts[1] > counts[2]);
            Assert.True(counts[2] > 0);
        }

        [Fact]
        public void BallFallsOnlyWhileMoving()
        {
            Ball ball = new Ball { posY = 10, speed = 3 };
            ball.Update(720, 1280, 0, 0);
            Assert.Equal(10f, ball.posY);
            ball.moving = true;
            ball.Update(720, 1280, 0, 0);
            Assert.Equal(13f, ball.posY);
        }

        [Fact]
        public void TrailParticleFadesDriftsAndFreezesWhenGone()
        {
            Trail t = new Trail { alpha = 1, red = 0.5f, speedX = 0.5f, speedY = -0.5f, randrot = 0.1f };
            t.Update();
            Assert.Equal(0.998f, t.alpha, 4);
            Assert.Equal(0.499f, t.red, 4);
            Assert.Equal(0f, t.green);
            Assert.Equal(0.5f, t.posX);
            Assert.Equal(-0.5f, t.posY);
            Assert.Equal(0.499f, t.speedX, 4);
            Assert.Equal(-0.499f, t.speedY, 4);
            Assert.Equal(0.998f, t.size, 4);
            Assert.Equal(0.1f, t.rot, 4);

            // Speeds decay to the ±0.1 band and stay there; the size stops near 0.1.
            for (int i = 0; i < 480; i++)
            {
                t.Update();
            }
            Assert.InRange(t.speedX, 0.099f, 0.101f);
            Assert.InRange(t.speedY, -0.101f, -0.099f);
            Assert.InRange(t.size, 0.098f, 0.101f);

            // Once alpha has run out nothing moves any more.
            t.alpha = 0;
            float x = t.posX;
            t.Update();
            Assert.Equal(x, t.posX);
            Assert.Equal(0f, t.alpha);
        }

        [Fact]
        public void BackgroundShapeTakesItsTintGrowsAndDies()
        {
            Background red = new Background(), blue = new Background(), yellow = new Background(), grey = new Background();
            red.Create(0, 1280, 720);
            blue.Create(1, 1280, 720);
            yellow.Create(2, 1280, 720);
            grey.Create(3, 1280, 720);
            Assert.Equal((1f, 0.5f, 0.5f), (red.red, red.green, red.blue));
            Assert.Equal((0.5f, 0.5f, 1f), (blue.red, blue.green, blue.blue));
            Assert.Equal((0.75f, 0.75f, 0.5f), (yellow.red, yellow.green, yellow.blue));
            Assert.Equal((0.5f, 0.5f, 0.5f), (grey.red, grey.green, grey.blue));

            Background b = new Background { size = 0, sizeMax = 0.25f, sizeSpeed = 0.1f, speedX = 1, speedY = 2, rotDif = 0.5f };
            for (int i = 0; i < 5; i++)
            {
                b.Update();
            }
            Assert.Equal(0.3f, b.size, 4);
            Assert.Equal((505f, 410f, 2.5f), (b.posX, b.posY, b.rot));
            Assert.Equal(0.5f, b.alpha);

            b.dying = true;
            for (int i = 0; i < 4; i++)
            {
                b.Update();
            }
            Assert.Equal(-0.1f, b.size, 4);
            Assert.Equal(0.3f, b.alpha, 4);
        }
    }
}
