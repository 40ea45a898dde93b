/*
 * Models one falling coloured ball. Create places it above the screen with a random x, speed and
 * colour. Update drops it only while moving is true, which Create clears, so the caller must set
 * it to start the fall. Draw first paints a dark shadow that grows and darkens as the ball
 * descends, then the ball itself tinted by colour.
 */
using System;

namespace Chromatism
{
    class Ball
    {
        public int colour;
        public float posX;
        public float posY;
        public float speed;
        public bool moving;
        public float maxSpeed;
        Random randomize = new Random();

        public Ball()
        {
            posY = 800;
            maxSpeed = 25f;
        }

        public void Create(int screenWidth, int col, int numCol, float ballSpeed, int score)
        {
            posY = -100;
            posX = randomize.Next(150, screenWidth - 150);
            // Gives 0.50 to 2.99 in steps of 0.01, which is then scaled by ballSpeed.
            speed = randomize.Next(50,300) / 100f;
            // Draws from 0 to numCol*2-1. Values above numCol are replaced by col, so col gets
            // extra odds. With numCol 3, the results 4 and 5 become col, and 0 to 3 are kept.
            colour = randomize.Next(numCol * 2);
            moving = false;
            speed = speed * ballSpeed;
            if (colour > numCol)
            {
                colour = col;
            }
        }

        public void Update(int screenHeight, int screenWidth, float plPosX, float plPosY)
        {
            if (moving)
            {
                posY = posY + speed;
            }        
        }

        public void Draw(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch, Microsoft.Xna.Framework.Graphics.Texture2D ballTex, Microsoft.Xna.Framework.Graphics.Texture2D ballTex2, float screenHeight)
        {
            

            // Alpha and scale both grow with posY. With screenHeight 600 and posY 300, the shadow
            // has alpha 1/6 and scale 0.5.
            Microsoft.Xna.Framework.Color ghostC = new Microsoft.Xna.Framework.Color(0f, 0f, 0f, posY / (screenHeight*3));
            // The shadow stays pinned near the bottom until the ball passes screenHeight-70, then
            // it follows 20 pixels below the ball. Its origin uses ballTex's size, not ballTex2's.
            if (posY < screenHeight - 70)
            {
                spriteBatch.Draw(ballTex2, new Microsoft.Xna.Framework.Vector2(posX, screenHeight-50), null, ghostC, 0, new Microsoft.Xna.Framework.Vector2(ballTex.Width / 2, ballTex.Height / 2), posY / screenHeight, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0); 
            }
            else
            {
                spriteBatch.Draw(ballTex2, new Microsoft.Xna.Framework.Vector2(posX, posY + 20), null, ghostC, 0, new Microsoft.Xna.Framework.Vector2(ballTex.Width / 2, ballTex.Height / 2), posY / screenHeight, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0); 
            }

            // Index 0 is red, 1 is blue and 2 is yellow, each at alpha 0.8. Any other value draws
            // only the shadow.
            if (colour == 0)
            {
                spriteBatch.Draw(ballTex, new Microsoft.Xna.Framework.Vector2(posX, posY), null, new Microsoft.Xna.Framework.Color(1f, 0f, 0f, 0.8f), 0, new Microsoft.Xna.Framework.Vector2(ballTex.Width / 2, ballTex.Height / 2), 1, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
            }
            else if (colour == 1)
            {
                spriteBatch.Draw(ballTex, new Microsoft.Xna.Framework.Vector2(posX, posY), null, new Microsoft.Xna.Framework.Color(0f, 0f, 1f, 0.8f), 0, new Microsoft.Xna.Framework.Vector2(ballTex.Width / 2, ballTex.Height / 2), 1, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
            }
            else if (colour == 2)
            {
                spriteBatch.Draw(ballTex, new Microsoft.Xna.Framework.Vector2(posX, posY), null, new Microsoft.Xna.Framework.Color(1f, 1f, 0f, 0.8f), 0, new Microsoft.Xna.Framework.Vector2(ballTex.Width / 2, ballTex.Height / 2), 1, Microsoft.Xna.Framework.Graphics.SpriteEffects.None, 0);
            }
        }
    }
}
