/*
 * Moves a projectile that animates through its sprite frames, loses power on each update and, in
 * flame mode, grows in size. Movement itself is left to the MovingGameObj base update, which runs
 * after this class's own counters. Draw always tints the shot with the player's current fade
 * colour.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

using Microsoft.Xna.Framework.Media;

namespace BAH
{
    public class Shot : MovingGameObj
    {
        public bool flame = false;
        public float Power;
        public float Damage;
        public float AliveTimer = 0;
        public float Size = 1;
        public Rectangle Hitbox()
        {
            // The box has the unscaled size of one frame and is centred on Position, so Size does
            // not widen it.
            return new Rectangle((int)Position.X - frameSize.X / 2, (int)Position.Y - frameSize.Y / 2, frameSize.X, frameSize.Y);
        }

        public override void Update(GameTime gameTime)
        {
            if (flame)//om flamthrower
                Size += 1;

            //Ökar med 100 varje frame
            AliveTimer += 100;


            currentFrame.Y = 0;

            timer += (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (timer >= frameLength)
            {
                timer = 0f;
                currentFrame.X = (currentFrame.X + 1) % totalFrames.X;
            }

            // Power falls 7.5 per call, so a shot that starts at 400 goes non-positive after 54
            // calls.
            Power -= 7.5f;
            base.Update(gameTime);
        }
        public virtual void Draw(SpriteBatch spriteBatch, Color fadeOutColor, float size)
        {
            // The caller's size overwrites Size, so the flame growth added in Update is replaced
            // on each draw; both branches end up drawing at this scale.
            Size = size;
            if(flame == false)
                spriteBatch.Draw(Texture, Position, new Rectangle(frameSize.X * currentFrame.X, frameSize.Y * currentFrame.Y, frameSize.X, frameSize.Y), Core.instance.GetBertil().FadeOutColor, 
                    Angle, new Vector2(frameSize.X / 2, frameSize.Y / 2), size, SpriteEffects.FlipHorizontally, 0);

            if(flame == true)
                spriteBatch.Draw(Texture, Position, new Rectangle(frameSize.X * currentFrame.X, frameSize.Y * currentFrame.Y, frameSize.X, frameSize.Y), Core.instance.GetBertil().FadeOutColor,
                    Angle, new Vector2(frameSize.X / 2, frameSize.Y / 2), Size, SpriteEffects.FlipHorizontally, 0);
        }
    }
}
