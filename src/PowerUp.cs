/*
 * Drives a collectible pickup that loops through its sprite-sheet animation and collides as a
 * circle. It shrinks away once it has existed for a while or has been picked up. Update advances a
 * frame timer and a lifetime counter, and shrinks the draw scale. Draw renders the current frame
 * scaled by that size and tinted by the player's fade state.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;

namespace BAH
{
    public class PowerUp
    {
        protected float frameLength = 0.5f;
        public Point currentFrame;
        public Point frameSize;
        public Point totalFrames;

        protected float timer = 0;
        private float radius;
        public Vector2 Position;
        public Texture2D Texture;
        public float Angle;
        public int ExistedTime = 0;
        public int ExistedTimer = 0;
        public float size = 1;
        public bool PickedUp;
        public float CollisionRadius
        {
            get { return radius; }
            // Clamped to at least 1, so even a radius set to zero or a negative value still gives
            // a circle of radius 1.
            set { radius = Math.Max(value, 1f); }
        }

        /// <summary>
        /// Circle overlap test: the centre distance must be strictly less than the summed radii, so
        /// circles that only touch do not count.
        /// </summary>
        public bool AreColliding(MovingGameObj CollidingObj)
        {
            //Räkna ut avståndet mellan objekten
            return (CollidingObj.Position - Position).Length() < CollidingObj.CollisionRadius + CollisionRadius;
        }


        public int Fps
        {
            get { return (int)(1.0f / frameLength); }
            // frameLength is never allowed below 0.01 s, so the getter reports at most 100; the
            // default 0.5 s reads back as 2.
            set { frameLength = Math.Max(1.0f / value, 0.01f); }
        }


        public virtual void Update(GameTime gameTime)
        {
            currentFrame.Y = 0;

            timer += (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (timer >= frameLength)
            {
                timer = 0f;
                // Wraps to 0 after the last column, so totalFrames.X must be non-zero or the
                // modulo throws.
                currentFrame.X = (currentFrame.X + 1) % totalFrames.X;
            }


            //Timer som räknar varje sekund PowerUpen existerad
            if(ExistedTimer > 51)
            {
                ExistedTime++;
                ExistedTimer = 0;
            }
            ExistedTimer++;


            // From ten ExistedTime ticks on, the scale loses 0.01 per call; picking up shrinks it
            // five times faster, and both can apply together.
            if (ExistedTime >= 10)
                size -= 0.01f;


            if (PickedUp == true)
            {
                size -= 0.05f;
            }



        }
        public virtual void Draw(SpriteBatch spriteBatch)
        {
            // Draws the same centred, horizontally flipped frame either way; only the tint
            // changes, to the player's FadeOutColor while fading.
            if (Core.instance.GetBertil().FadeOut == false)
                spriteBatch.Draw(Texture, Position, new Rectangle(frameSize.X * currentFrame.X, frameSize.Y * currentFrame.Y, frameSize.X, frameSize.Y), Color.White,
                    Angle, new Vector2(frameSize.X / 2, frameSize.Y / 2), size, SpriteEffects.FlipHorizontally, 0);

            if (Core.instance.GetBertil().FadeOut == true)
                spriteBatch.Draw(Texture, Position, new Rectangle(frameSize.X * currentFrame.X, frameSize.Y * currentFrame.Y, frameSize.X, frameSize.Y), Core.instance.GetBertil().FadeOutColor,
                    Angle, new Vector2(frameSize.X / 2, frameSize.Y / 2), size, SpriteEffects.FlipHorizontally, 0);

        }
    }
}
