/*
 * Holds one drifting, rotating background sprite with its own tint, position, speed, spin and
 * size. Create tints it by colour index. Update moves it, then either grows it toward sizeMax or,
 * once dying is set, fades and shrinks it. Draw renders it centred on its position and scaled.
 * Because the constructor leaves shape, the speeds, sizeMax and sizeSpeed unset, the caller must
 * assign them before Update or Draw has a visible effect.
 */
using System;

namespace Chromatism
{
    class Background
    {
        public Microsoft.Xna.Framework.Graphics.Texture2D shape;
        public float posX;
        public float posY;
        public float speedX;
        public float speedY;
        public float alpha;
        public float red;
        public float green;
        public float blue;
        public float size;
        public float sizeMax;
        public float sizeSpeed;
        public float rot;
        public float rotDif;
        public bool dying;
        /// <summary>
        /// A new Random per instance, each seeded on its own; nothing in this class draws from it.
        /// </summary>
        Random rand = new Random();

        public Background()
        {
            posX = 500.0f;
            posY = 400.0f;
            size = 1.0f;
            alpha = 0.5f;
            red = 0.5f;
            green = 0.5f;
            blue = 0.5f;
            dying = false;
        }

        /// <summary>
        /// Doubling or multiplying by 1.5 acts on the 0.5 defaults, so index 0 gives red 1.0, index
        /// 1 gives blue 1.0 and index 2 gives red and green 0.75 (yellow). Any other index keeps
        /// the grey tint.
        /// </summary>
        public void Create(int col, int screenWidth, int screenHeight)
        {
            if (col == 0)
            {
                red = red * 2;
            }
            else if (col == 1)
            {
                blue = blue * 2;
            }
            else if (col == 2)
            {
                red = red * 1.5f;
                green = green * 1.5f;
            }
        }

        public void Update()
        {
            posX = posX + speedX;
            posY = posY + speedY;
            rot = rot + rotDif;

            // At 0.05 per call, the default alpha of 0.5 reaches zero after 10 calls.
            if (dying)
            {
                alpha = alpha - 0.05f;
                // The check comes before the step, so size can end up to one sizeSpeed below zero.
                if (size > 0)
                {
                    size = size - sizeSpeed;
                }
            }
            else
            {
                // The same order lets size overshoot sizeMax by up to one sizeSpeed.
                if (size < sizeMax)
                {
                    size = size + sizeSpeed;
                }
            }
        }

        public void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch SB)
        {
            // The origin is half the texture size multiplied by the current size, so it moves as
            // the sprite grows. The last argument sets layer depth 1.
            SB.Draw(shape, new Microsoft.Xna.Framework.Vector2(posX, posY), null, new Microsoft.Xna.Framework.Color(red, green, blue, alpha), rot, new Microsoft.Xna.Framework.Vector2(shape.Width * size / 2, shape.Height * size / 2), size, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 1);
        }
    }
}
