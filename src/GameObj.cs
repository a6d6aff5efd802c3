/*
 * Holds a sprite's position, rotation and texture, plus a range circle. IsInRange checks whether a
 * moving object's collision circle overlaps that range, and Draw renders the texture centred on
 * Position, rotated by Angle and flipped vertically.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BAH
{
    public class GameObj
    {
        public Vector2 Position;
        public Texture2D Texture;
        public float Angle;
        /// <summary>
        /// Writing this field directly skips the minimum of 1 that RangeRadius applies.
        /// </summary>
        public float rangeRadius;

        public bool IsInRange(MovingGameObj CollidingObj)
        {
            // The comparison is strict, so circles that only touch are out of range: a distance of
            // 5 with radii 2 and 3 gives false.
            return (CollidingObj.Position - Position).Length()
                   < CollidingObj.CollisionRadius + RangeRadius;
        }

        public float RangeRadius
        {
            get
            {
                return rangeRadius;
            }
            set
            {
                rangeRadius = Math.Max(value, 1.0f);
            }
        }

        public virtual void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(
                Texture,
                Position,
                null,
                Color.White,
                Angle,
                new Vector2(Texture.Width / 2, Texture.Height / 2),
                1.0f,
                SpriteEffects.FlipVertically,
                0);
        }
    }
}
