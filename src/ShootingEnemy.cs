/*
 * Models an enemy that turns toward and follows a player. Each Update sets a step of 1 or -1 per
 * axis toward the target, clamps the position to a play area, computes a facing angle and tints
 * the sprite by remaining health. It then hands off to EnemyBase for turret targeting and the base
 * update. Reset respawns the enemy above the screen at full health. Draw renders the current
 * animation frame rotated to the facing angle, using the player's fade-out colour while that fade
 * is active.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BAH
{
    public class ShootingEnemy : EnemyBase
    {
        public int damagetimer;
        Player target;
        /// <summary>
        /// Never below 1 when set through this property; writing the public rangeRadius field
        /// directly skips that floor.
        /// </summary>
        public float RangeRadius
        {
            get { return rangeRadius; }
            set { rangeRadius = Math.Max(value,1f); }
        }

        public int KilledScore;
        public int KilledCredits;
        public float rangeRadius;
        public int Damage;
        public bool Hurt;
        public Color color;
        public float Health = 100;
        public float MaxHealth;
        public float PercentageOfHealth;
        public float BulletStrenght;
        float DeltaY;
        float DeltaX;
        public bool IsFiring;
        private int hurtTimer = 255;
        /// <summary>
        /// Circle overlap test: true when the centre distance is under the other object's collision
        /// radius plus this range. For example, radius 20 with range 100 matches anything closer
        /// than 120.
        /// </summary>
        public bool IsInRange(MovingGameObj CollidingObj)
        {
            return (CollidingObj.Position - Position).Length() < CollidingObj.CollisionRadius + RangeRadius;
        }

        public ShootingEnemy(Player target)
        {
            this.target = target;
            Speed = 1;
            color = new Color(255, 255, 255);
        }

        /// <summary>
        /// Respawns 200 pixels above the top at a random X from 455 to 909, since Random.Next
        /// excludes its upper bound. The next Update clamps X to at least 492.
        /// </summary>
        public void Reset()
        {
            Health = 100;
            Position = new Vector2(Settings.Randomizer.Next(455, 910), -200);
            color = new Color(255, 255, 255);
        }

        /// <summary>
        /// The rectangle is centred on Position, matching the centred origin Draw uses.
        /// </summary>
        public Rectangle Hitbox()
        {
            return new Rectangle(
                (int)Position.X - frameSize.X / 2,
                (int)Position.Y - frameSize.Y / 2,
                frameSize.X, frameSize.Y);
        }

        #region Update
        public override void Update(GameTime gameTime)
        {
            // Each axis steps toward the target. An equal coordinate leaves that axis's previous
            // direction unchanged.
            if (Position.X > target.Position.X)
            {
                Direction.X = -1;
            }
            if (Position.X < target.Position.X)
            {
                Direction.X = 1;
            }

            if (Position.Y > target.Position.Y)
            {
                Direction.Y = -1;
            }
            if (Position.Y < target.Position.Y)
            {
                Direction.Y = 1;
            }
            // Keeps X between 492 and 900 and Y between -1000 and 800.
            Position.X = MathHelper.Clamp(Position.X, 482 + 10, 910 - 10);
            Position.Y = MathHelper.Clamp(Position.Y, -1000, 800);

            DeltaY = target.Position.Y - Position.Y;
            DeltaX = target.Position.X - Position.X;

            // Atan2 gives the angle to the target with 0 pointing right. Subtracting 90 degrees
            // shifts it, so a target straight below gives 90 - 90 = 0 rotation.
            Angle = (float)Math.Atan2(DeltaY, DeltaX);
            Angle = MathHelper.ToDegrees(Angle) - 90;
            Angle = MathHelper.ToRadians(Angle);
            BulletStrenght = 600;

            PercentageOfHealth = Health / MaxHealth;

            // Blue and green scale with remaining health. At half health they become 127, leaving
            // the sprite tinted red.
            if (Hurt)
            {
                color.B = (byte)(255* PercentageOfHealth);
                color.G = (byte)(255 * PercentageOfHealth); 
            }

            // Runs last so EnemyBase measures the turret distance from this frame's clamped
            // position.
            base.Update(gameTime);
        }
        #endregion

        #region Draw
        public virtual void Draw(SpriteBatch spriteBatch, float size)
        {
            // Both branches draw the same frame, rotation and vertical flip; only the tint
            // differs, switching to the player's fade-out colour during that fade.
            if (!Core.instance.GetBertil().FadeOut)
                spriteBatch.Draw(
                                Texture,
                                Position,
                                new Rectangle(frameSize.X * currentFrame.X, frameSize.Y * currentFrame.Y, frameSize.X, frameSize.Y),
                                color,
                                Angle,
                                new Vector2(frameSize.X / 2, frameSize.Y / 2),
                                size,
                                SpriteEffects.FlipVertically,
                                0f);
            if (Core.instance.GetBertil().FadeOut)
                spriteBatch.Draw(
                                Texture,
                                Position,
                                new Rectangle(frameSize.X * currentFrame.X, frameSize.Y * currentFrame.Y, frameSize.X, frameSize.Y),
                                Core.instance.GetBertil().FadeOutColor,
                                Angle,
                                new Vector2(frameSize.X / 2, frameSize.Y / 2),
                                size,
                                SpriteEffects.FlipVertically,
                                0f);
        }
        #endregion
    }
}
