/*
 * Steers an enemy toward its Player target each frame, aims its sprite at that target, advances
 * its animation and tints it redder as health falls. Update should run before Draw in each frame,
 * because Draw reuses the Angle, frame and color that Update leaves behind. Horizontal chasing
 * only happens while the enemy is within 550 units of Core.instance.GetBertil().
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace BAH
{
    public class Enemy : EnemyBase
    {
        Player target;
        public int damagetimer;
        float DeltaY;
        float DeltaX;
        public float Health = 100;

        public bool Hurt;
        public Color color;
        private int hurtTimer = 255;

        float radius;

        public float MaxHealth;
        public float PercentageOfHealth;
        public int KilledScore;
        public int KilledCredits;
        public int Damage;

        public Enemy(Player target)
        {
            this.target = target;
            radius = 37;
            Speed = 1;
            // Spawns 200 pixels above the top edge at an X from 455 to 909, since Next excludes
            // its upper bound; the first Update then clamps X into 492..900.
            Position = new Vector2(Settings.Randomizer.Next(455, 910), -200);
            color = new Color(255, 255, 255);
            
        }
        /// <summary>
        /// The box is centered on Position, matching the half-frame origin Draw uses, so it lines
        /// up with the drawn sprite.
        /// </summary>
        public Rectangle Hitbox()
        {
            return new Rectangle((int)Position.X - frameSize.X / 2, (int)Position.Y - frameSize.Y / 2, frameSize.X, frameSize.Y);
        }

        public void Reset()
        {
            Health = 100;
            Position = new Vector2(Settings.Randomizer.Next(455, 910), -200);
            color = new Color(255, 255, 255);
        }
        

        public override void Update(GameTime gameTime)
        {
            #region edgeCheck
            // Later assignments in this method replace these flips whenever the enemy and target
            // differ on that axis.
            if (Position.X >= Settings.ScreenWidth || Position.X <= 0)
            {
                Direction.X *= -1;
            }
            if (Position.Y >= Settings.ScreenHeigth || Position.Y <= 0)
            {
                Direction.Y *= -1;
            }
            #endregion

            // Distance is measured to GetBertil(), but steering is toward target. At exactly 550
            // neither this branch nor the next one runs, so Direction.X keeps its old value.
            if ((Position - Core.instance.GetBertil().Position).Length() < 550)
            {
                if (Position.X > target.Position.X)
                {
                    Direction.X = -1;
                }

                if (Position.X < target.Position.X)
                {
                    Direction.X = 1;
                }

            }
            if ((Position - Core.instance.GetBertil().Position).Length() > 550)
                Direction.X = 0;

            if (Position.Y > target.Position.Y)
            {
                Direction.Y = -1;
            }

            if (Position.Y < target.Position.Y)
            {
                Direction.Y = 1;
            }
            DeltaY = target.Position.Y - Position.Y;
            DeltaX = target.Position.X - Position.X;
            // Atan2 gives the heading toward the target, and subtracting 90 degrees turns it to
            // match the sprite's own facing. For example, a target straight below (DeltaX 0,
            // DeltaY 100) gives 90 - 90 = 0.
            Angle = (float)Math.Atan2(DeltaY, DeltaX);
            Angle = MathHelper.ToDegrees(Angle) - 90;
            Angle = MathHelper.ToRadians(Angle);
            currentFrame.Y = 0;
            timer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // The frame column wraps with modulo, so with 4 frames column 3 steps back to 0; the
            // timer restarts at 0 rather than carrying over the excess.
            if (timer >= frameLength)
            {
                timer = 0f;
                currentFrame.X = (currentFrame.X + 1) % totalFrames.X;
            }

            PercentageOfHealth = Health / MaxHealth;

            // Red stays at 255 while blue and green scale with remaining health; 50 of 100 gives
            // 127 after the byte cast truncates 127.5. Clearing Hurt means the tint is recomputed
            // only after the next hit.
            if (Hurt)
            {
                color.B = (byte)(255 * PercentageOfHealth);
                color.G = (byte)(255 * PercentageOfHealth);
                Hurt = false;
            }

            Position.X = MathHelper.Clamp(Position.X, 492, 900 );
            Position.Y = MathHelper.Clamp(Position.Y, -1000, 800);



            base.Update(gameTime);
        }

        public virtual void Draw(SpriteBatch spriteBatch, float size)
        {
            // While FadeOut is set, GetBertil().FadeOutColor replaces the hurt tint; both calls
            // use the same source rectangle, origin and vertical flip.
            if (Core.instance.GetBertil().FadeOut == false)
                spriteBatch.Draw(Texture, Position, new Rectangle(frameSize.X * currentFrame.X, frameSize.Y * currentFrame.Y, frameSize.X, frameSize.Y), color, Angle, new Vector2(frameSize.X / 2, frameSize.Y / 2), size, SpriteEffects.FlipVertically, 0f);
            if (Core.instance.GetBertil().FadeOut == true)
            spriteBatch.Draw(Texture, Position, new Rectangle(frameSize.X * currentFrame.X, frameSize.Y * currentFrame.Y, frameSize.X, frameSize.Y), Core.instance.GetBertil().FadeOutColor, Angle, new Vector2(frameSize.X / 2, frameSize.Y / 2), size, SpriteEffects.FlipVertically, 0f);
        }
    }
}
