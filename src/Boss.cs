/*
 * Models an enemy whose health and damage scale with the current wave read from
 * Core.instance.GetBertil(), and whose attacks follow a fixed timeline driven by a countdown. Each
 * Update call recomputes the health fraction, refreshes the red tint when Hurt is set, steps
 * Attackchain down by one and, at set counter values, raises the public flags for the big and
 * small guns on each side. After the counter reaches zero the timeline starts again. Hitbox and
 * Draw share the same half-scale, center-origin geometry, so the collision rectangle matches the
 * drawn sprite when Angle is zero. Reset re-derives the wave-scaled stats and the tint, but leaves
 * the attack counter and gun flags as they are.
 */
using System;
using System.Web;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BAH
{
    class Boss : GameObj
    {

        /// <summary>
        /// Tint passed to Draw. White leaves the texture unchanged; Update lowers the blue and
        /// green channels as health falls, shifting the sprite toward red.
        /// </summary>
        public Color color = new Color(255, 255, 255);
        /// <summary>
        /// Denominator for PercentageOfHealth. It is computed once from the wave when the object is
        /// built and again in Reset, so it follows the wave only if Reset is called.
        /// </summary>
        public float MaxHealth = 2500 * Core.instance.GetBertil().Wave;
        /// <summary>
        /// Frame countdown for the attack timeline. Starting at 1000, the first volley, at 800,
        /// comes 200 Update calls after creation. Later cycles restart at 801, so volleys resume on
        /// the very next call.
        /// </summary>
        float Attackchain = 1000;

        /// <summary>
        /// Scales with the wave as 0.5 times half the wave number, for example 0.5 * (4 / 2) = 1 on
        /// wave 4. Reset recomputes it with the same formula.
        /// </summary>
        public float Damage = (0.5f * (Core.instance.GetBertil().Wave / 2));
        /// <summary>
        /// Current health, starting equal to MaxHealth. Update divides it by MaxHealth each frame
        /// to get the tint fraction.
        /// </summary>
        public float Health = 2500 * Core.instance.GetBertil().Wave;
        public float BulletSpeed = 2;
        /// <summary>
        /// Fire requests for the six small guns and two big guns. This class only ever sets them to
        /// true, in Update; nothing here sets them back to false, and Reset leaves them unchanged.
        /// </summary>
        public bool LeftBigGun = false;
        public bool RightBigGun = false;
        public bool LeftSmallGun1 = false;
        public bool LeftSmallGun2 = false;
        public bool LeftSmallGun3 = false;
        public bool RightSmallGun1 = false;
        public bool RightSmallGun2 = false;
        public bool RightSmallGun3 = false;
        public Boss()
        {

        }

        /// <summary>
        /// Axis-aligned rectangle centered on Position, half the texture's width and height, to
        /// match the 0.5 draw scale. For example, a 200x100 texture at (400,300) gives
        /// (350,275,100,50). The rectangle ignores Angle.
        /// </summary>
        public Rectangle Hitbox()
        {
            return new Rectangle((int)Position.X - Texture.Width / 4, (int)Position.Y - Texture.Height / 4, Texture.Width / 2, Texture.Height / 2); 
        }

        /// <summary>
        /// When true, the next Update recomputes the tint from the health fraction and then clears
        /// the flag, so each hit is applied to the color once.
        /// </summary>
        public bool Hurt = false;
        /// <summary>
        /// Health divided by MaxHealth, refreshed at the start of every Update. It is 1 at full
        /// health and 0.5 at half.
        /// </summary>
        public float PercentageOfHealth;

        /// <summary>
        /// Restores the wave-scaled stats for the wave current at the time of the call.
        /// Attackchain, Hurt and the gun flags are not touched, so the attack timeline continues
        /// from where it was.
        /// </summary>
        public void Reset()
        {
            MaxHealth = 2500 * Core.instance.GetBertil().Wave;
            Health = 2500 * Core.instance.GetBertil().Wave;
            Damage = (0.5f * (Core.instance.GetBertil().Wave / 2));
            // Returns the tint to white so the red shading from the previous fight does not carry
            // over.
            color = new Color(255, 255, 255);
        }


        /// <summary>
        /// Meant to run once per frame. The timeline counts calls rather than elapsed time, so the
        /// attack pace depends on how often this is called; gameTime is not read.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            PercentageOfHealth =Health/MaxHealth;
            if (Hurt)
            {
                // Blue and green are scaled together while red stays at 255. At 50% health the
                // cast gives (byte)127.5 = 127, producing a pink-red tint; at zero health the
                // sprite is pure red.
                color.B = (byte)(255 * PercentageOfHealth);
                color.G = (byte)(255 * PercentageOfHealth);
                Hurt = false;
            }

            // Decremented before the checks, so each value is seen for exactly one call.
            // Whole-number steps keep the float exact, which lets the == comparisons below match.
            Attackchain--;
            // Writes the counter to the console on every call.
            Console.WriteLine(Attackchain);
            // First branch of the timeline: all six small guns fire together.
            if (Attackchain == 800)
            {
                LeftSmallGun1 = true;
                LeftSmallGun2 = true;
                LeftSmallGun3 = true;
                RightSmallGun1 = true;
                RightSmallGun2 = true;
                RightSmallGun3 = true;

            }
            else if (Attackchain == 750)
            {
                // At 750 both big guns fire along with the first small pair. From there, paired
                // small guns sweep 1, 2, 3, 3, 2, 1 in bursts five counts apart down to 640.
                RightBigGun = true;
                LeftBigGun = true;
                RightSmallGun1 = true;
                LeftSmallGun1 = true;
            }
            else if (Attackchain == 745)
            {

                RightSmallGun1 = true;
                LeftSmallGun1 = true;
            }
            else if (Attackchain == 740)
            {

                RightSmallGun1 = true;
                LeftSmallGun1 = true;
            }
            else if (Attackchain == 730)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 725)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 720)
            {

                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 710)
            {
                RightSmallGun3 = true;
                LeftSmallGun3 = true;
            }
            else if (Attackchain == 705)
            {
                RightSmallGun3 = true;
                LeftSmallGun3 = true;
            }
            else if (Attackchain == 700)
            {

                RightSmallGun3 = true;
                LeftSmallGun3 = true;
            }
            else if (Attackchain == 690)
            {
                RightSmallGun3 = true;
                LeftSmallGun3 = true;
            }
            else if (Attackchain == 685)
            {
                RightSmallGun3 = true;
                LeftSmallGun3 = true;
            }
            else if (Attackchain == 680)
            {

                RightSmallGun3 = true;
                LeftSmallGun3 = true;
            }
            else if (Attackchain == 670)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 665)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 660)
            {

                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 650)
            {
                RightSmallGun1 = true;
                LeftSmallGun1 = true;
            }
            else if (Attackchain == 645)
            {
                RightSmallGun1 = true;
                LeftSmallGun1 = true;
            }
            else if (Attackchain == 640)
            {
                RightSmallGun1 = true;
                LeftSmallGun1 = true;

            }
            else if (Attackchain == 600)
            {
                // From 600 to 540, every 20 counts, the attack alternates sides: all three small
                // guns on one side fire together with the big gun on the opposite side.
                RightSmallGun1 = true;
                RightSmallGun2 = true;
                RightSmallGun3 = true;
                LeftBigGun = true;

            }
            else if (Attackchain == 580)
            {
                LeftSmallGun1 = true;
                LeftSmallGun2 = true;
                LeftSmallGun3 = true;
                RightBigGun = true;

            }
            else if (Attackchain == 560)
            {
                RightSmallGun1 = true;
                RightSmallGun2 = true;
                RightSmallGun3 = true;
                LeftBigGun = true;

            }
            else if (Attackchain == 540)
            {
                LeftSmallGun1 = true;
                LeftSmallGun2 = true;
                LeftSmallGun3 = true;
                RightBigGun = true;

            }
            else if (Attackchain == 550)
            {
                // 550 sits after 540 in this chain, but it is still reached, because the counter
                // passes 550 before 540.
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            // A second, separate chain begins here. At 540 both this branch and the 540 branch
            // above run, so that frame also fires the second small pair on top of the alternating
            // volley.
            if (Attackchain == 540)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 530)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 520)
            {

                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }

            else if (Attackchain == 510)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 500)
            {

                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 490)
            {
                // From 490 to 440, the first small pair fires every 10 counts.
                RightSmallGun1 = true;
                LeftSmallGun1 = true;
            }
            else if (Attackchain == 480)
            {
                RightSmallGun1 = true;
                LeftSmallGun1 = true;
            }
            else if (Attackchain == 470)
            {
                RightSmallGun1 = true;
                LeftSmallGun1 = true;

            }
            else if (Attackchain == 460)
            {
                RightSmallGun1 = true;
                LeftSmallGun1 = true;

            }
            else if (Attackchain == 450)
            {
                RightSmallGun1 = true;
                LeftSmallGun1 = true;

            }
            else if (Attackchain == 440)
            {
                RightSmallGun1 = true;
                LeftSmallGun1 = true;

            }
            else if (Attackchain == 430)
            {
                // At 430 both big guns fire, then the third small pair repeats every 10 counts
                // down to 390. No flags are set between 380 and 350.
                RightBigGun = true;
                LeftBigGun = true;

                RightSmallGun3 = true;
                LeftSmallGun3 = true;
            }
            else if (Attackchain == 420)
            {
                RightSmallGun3 = true;
                LeftSmallGun3 = true;

            }
            else if (Attackchain == 410)
            {
                RightSmallGun3 = true;
                LeftSmallGun3 = true;

            }
            else if (Attackchain == 400)
            {
                RightSmallGun3 = true;
                LeftSmallGun3 = true;
            }
            else if (Attackchain == 390)
            {
                RightSmallGun3 = true;
                LeftSmallGun3 = true;
            }

            else if (Attackchain == 340)
            {
                // From 340 down, the second small pair fires every 10 counts, and both big guns
                // join every 40 counts: 340, 300, 260 and so on down to 20.
                RightBigGun = true;
                LeftBigGun = true;
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 330)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            else if (Attackchain == 320)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            else if (Attackchain == 310)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            else if (Attackchain == 300)
            {
                RightBigGun = true;
                LeftBigGun = true;
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 290)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            else if (Attackchain == 280)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 270)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            else if (Attackchain == 260)
            {
                RightBigGun = true;
                LeftBigGun = true;
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 250)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 240)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            else if (Attackchain == 230)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            else if (Attackchain == 220)
            {
                RightBigGun = true;
                LeftBigGun = true;
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }

            else if (Attackchain == 210)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            else if (Attackchain == 200)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 190)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            else if (Attackchain == 180)
            {
                RightBigGun = true;
                LeftBigGun = true;
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 170)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 160)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }

            else if (Attackchain == 150)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            else if (Attackchain == 140)
            {
                RightBigGun = true;
                LeftBigGun = true;
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 130)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            else if (Attackchain == 120)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            else if (Attackchain == 110)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 100)
            {
                RightBigGun = true;
                LeftBigGun = true;
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            else if (Attackchain == 90)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 80)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            else if (Attackchain == 70)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            else if (Attackchain == 60)
            {
                RightBigGun = true;
                LeftBigGun = true;
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            else if (Attackchain == 50)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            else if (Attackchain == 40)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            else if (Attackchain == 30)
            {
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            else if (Attackchain == 20)
            {
                RightBigGun = true;
                LeftBigGun = true;
                RightSmallGun2 = true;
                LeftSmallGun2 = true;
            }
            else if (Attackchain == 10)
            {
                // Last volley of the cycle. Counts 9 through 1 set no flags.
                RightSmallGun2 = true;
                LeftSmallGun2 = true;

            }
            // Uses <= rather than == so a counter that falls below zero still wraps around.
            if (Attackchain <= 0)
            {
                // Set to 801 rather than 800 because the next call decrements before checking,
                // making that call's value exactly 800 and restarting the timeline with the
                // six-gun volley.
                Attackchain = 801;
            }

        }
        public override void Draw(SpriteBatch spriteBatch)
        {



            // Origin at the texture center makes Position the sprite's center, and Angle rotates
            // it about that point. The 0.5 scale matches the half-size rectangle returned by
            // Hitbox.
            spriteBatch.Draw(Texture, Position, null, color, Angle, new Vector2(Texture.Width / 2, Texture.Height / 2), 0.5f, SpriteEffects.None, 0);
        }


    }



   
}
