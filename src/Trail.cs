/*
 * Models one fading trail particle. Each Update call runs only while alpha is positive. It dims
 * the colour, lowers alpha, moves and spins the particle, shrinks it toward 0.1 and slows it
 * toward a ±0.1 drift. Draw renders it centred with its current tint and size.
 */
namespace Chromatism
{
    class Trail
    {
        public float posX;
        public float posY;

        public float speedX;
        public float speedY;

        public float rot;
        public float randrot;

        public float size;

        public float alpha;
        public float red;
        public float green;
        public float blue;

        /// <summary>
        /// alpha is left at 0, so Update does nothing until the caller raises it. The colour starts
        /// black.
        /// </summary>
        public Trail()
        {
            size = 1;
            red = 0f;
            green = 0f;
            blue = 0f;
        }
        public void Update()
        {
            if (alpha > 0)
            {
                if (red > 0)
                {
                    red = red - 0.001f;
                }
                if (blue > 0)
                {
                    blue = blue - 0.001f;
                }
                if (green > 0)
                {
                    green = green - 0.001f;
                }
                // At 0.002 per call, an alpha of 1 lasts 500 calls.
                alpha = alpha - 0.002f;
                posX = posX + speedX;
                posY = posY + speedY;
                if (size > 0.1)
                {
                    size = size - 0.002f;
                }
                // Speeds inside ±0.1 are left unchanged. For example, a speedX of 0.5 reaches that
                // band after about 400 calls.
                if (speedX > 0.1)
                {
                    speedX = speedX - 0.001f;
                }
                else if (speedX < -0.1)
                {
                    speedX = speedX + 0.001f;
                }

                if (speedY > 0.1)
                {
                    speedY = speedY - 0.001f;
                }
                else if (speedY < -0.1)
                {
                    speedY = speedY + 0.001f;
                }
                rot = rot + randrot;
            }
        }

        public void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch SB, Microsoft.Xna.Framework.Graphics.Texture2D trailTex)
        {
            // Draws at every alpha, so a faded particle is still drawn, just fully transparent.
            SB.Draw(trailTex, new Microsoft.Xna.Framework.Vector2(posX, posY), null, new Microsoft.Xna.Framework.Color(red, green, blue, alpha), rot, new Microsoft.Xna.Framework.Vector2(trailTex.Width / 2, trailTex.Height / 2), size, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 1);

        }

    }
}
