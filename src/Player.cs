/*
 * Holds one player's position, score, lives and colour state; each Update call eases the red,
 * green and blue channels a fixed step toward the target for the current colour index and rebuilds
 * col from them. Index 0 moves toward red, index 1 toward blue at half the step, and index 2
 * toward yellow.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Chromatism {
    class Player {
        public float posX, posY, posY2, speedX, speedY, rot, rot2, grav;
        public int score, combo, colour, lives;
        public Color comboFlash;
        public float comboFlashTime, comboTime;
        public bool dead, pressStart;
        public float colTime;
        public GamePadState padState;
        public float red, green, blue;
        public Color col;
        public bool winner;
        public bool stick;
        public float vibTime;
        Random randomize = new Random();

        public Player(int i) {
            // Players are spaced 150 apart horizontally, so index 2 starts at x = 500.
            posX = i * 150 + 200;
            // Next's upper bound is exclusive, so the start height is 100 to 499.
            posY = randomize.Next(100, 500);
            comboFlash = Color.White;
            lives = 4;
            col = Color.Red;
            // Red starts at 1 so the channels already match colour 0 and the red starting col.
            red = 1;
            winner = false;
        }

        public void Update() {
            if (colour == 0) {
                if (red < 1) {
                    // Rising channels are not clamped. The Color float constructor clamps each
                    // channel to 0..1 when col is built.
                    red += 0.1f;
                }
                if (green > 0) {
                    green -= 0.1f;
                }
                // Falling channels are clamped after the step, so green 0.05 becomes 0 rather than
                // -0.05.
                if (green < 0) {
                    green = 0;
                }
                if (blue > 0) {
                    blue -= 0.1f;
                }
                if (blue < 0) {
                    blue = 0;
                }
            }

            if (colour == 1) {
                if (red > 0) {
                    // The 0.05 step makes the change to blue take about twenty updates, against
                    // about ten for the other colours.
                    red -= 0.05f;
                }
                if (green > 0) {
                    green -= 0.05f;
                }
                if (green < 0) {
                    green = 0;
                }
                if (blue < 1) {
                    blue += 0.05f;
                }
                if (red < 0) {
                    red = 0;
                }
            }

            if (colour == 2) {
                if (red < 1) {
                    red += 0.1f;
                }
                if (green < 1) {
                    green += 0.1f;
                }
                if (blue > 0) {
                    blue -= 0.1f;
                }
                if (blue < 0) {
                    blue = 0;
                }
            }
            
            col = new Color(red, green, blue, 1);
        }
    }
}
