/*
 * Drives a fixed gun that swings its barrel toward a target object and draws itself on a stand
 * sprite. Update recomputes the aim angle from the target's position on every call. Draw renders
 * the stand unrotated and the barrel rotated about its centre, both tinted by the player's fade
 * state. Texture is not set by the constructor, so it must be assigned before Hitbox or Draw is
 * called.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace BAH
{
    public class Turret : GameObj
    {
        
        private float DeltaY;
        private float DeltaX;
        public float BulletStrenght;
        public float resettimer = 35;
        public Color color;
        /// <summary>
        /// Starts at the top centre of the screen, 100 px down, until another object's position is
        /// copied in.
        /// </summary>
        public MovingGameObj target = new MovingGameObj();
        public float damagetimer = 35;
        public float Damage = 55;
        public bool IsFiring;
        /// <summary>
        /// Starts very large, so any measured distance will be smaller.
        /// </summary>
        public float distance = 100000;
        public Texture2D TurretStativ;


        public Turret(Texture2D turretstativ)
        {
            TurretStativ = turretstativ;
            color = new Color(255,255,255);
            target.Position = new Vector2(Settings.ScreenWidth / 2, 100);

        }


        public void Reset()
        {
            // Also resets the tint, undoing any colour change made elsewhere.
            Position = new Vector2(450, 550) ;
            color = new Color(255,255,255);
        }


        public Rectangle Hitbox()
        {
            return new Rectangle((int)Position.X - Texture.Width / 2, (int)Position.Y - Texture.Height / 2, Texture.Width, Texture.Height); 
        }


        public void damagetimerreset()
        {
            // Restores the countdown to resettimer, which defaults to 35.
            damagetimer = resettimer;
        }


        public void Update (GameTime gameTime)
        {
            DeltaY = target.Position.Y - Position.Y;
            DeltaX = target.Position.X - Position.X;

            // Atan2 gives the direction to the target in radians, with y growing downward on
            // screen.
            Angle = (float)Math.Atan2(DeltaY, DeltaX);

            // A quarter turn is taken off the angle; for a target straight above, atan2 gives -90°
            // and the result is -180°.
            Angle = MathHelper.ToDegrees(Angle) - 90;
            Angle = MathHelper.ToRadians(Angle);
            // Reset on every update, so any change made between updates lasts only until the next
            // call.
            BulletStrenght = 400;
        }

        public virtual void Draw(SpriteBatch spriteBatch, float size)
        {
            if (Core.instance.GetBertil().FadeOut == false)
            {
                // The stand is offset left by a whole barrel width and centred vertically on
                // Position.
                spriteBatch.Draw(TurretStativ, new Vector2(Position.X - Texture.Width, Position.Y - TurretStativ.Height / 2), Color.White);
                spriteBatch.Draw(Texture, Position, new Rectangle(0, 0, Texture.Width, Texture.Height), color, Angle, new Vector2(Texture.Width / 2, Texture.Height / 2), size, SpriteEffects.FlipHorizontally, 0);
            }
            // While the player fades, FadeOutColor replaces both the White of the stand and the
            // barrel's own color tint.
            if (Core.instance.GetBertil().FadeOut == true)
            {
                spriteBatch.Draw(TurretStativ, new Vector2(Position.X - Texture.Width, Position.Y - TurretStativ.Height / 2), Core.instance.GetBertil().FadeOutColor);
                spriteBatch.Draw(Texture, Position, new Rectangle(0, 0, Texture.Width, Texture.Height), Core.instance.GetBertil().FadeOutColor, Angle, new Vector2(Texture.Width / 2, Texture.Height / 2), size, SpriteEffects.FlipHorizontally, 0);
            }
        }
    }
}
