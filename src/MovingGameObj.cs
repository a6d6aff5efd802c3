/*
 * Adds movement and collision to the sprite. Update steps Position by Direction times Speed,
 * AreColliding compares centre distance with the summed radii, and Fps converts to and from the
 * frame length.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace BAH
{
    public class MovingGameObj : GameObj
    {
        public Vector2 Direction;
        public float Speed;
        public Point currentFrame;
        public Point frameSize;
        public Point totalFrames;
        protected float frameLength = 0.5f;//500 ms
        protected float timer = 0;
        public float distance = 10000.0f;

        private float radius;

        public float CollisionRadius
        {
            get
            {
                return radius;
            }
            set
            {
                radius = Math.Max(value, 1.0f);
            }
        }

        // Not pretty, but what the heck...
        public float Fps
        {
            get
            {
                return (int)((1.0f / frameLength));
            }
            set
            {
                // Frame length floors at 0.01 seconds, so a rate of 250 reads back as 100.
                frameLength = Math.Max(1.0f / value, 0.01f);
            }
        }


        public bool AreColliding(MovingGameObj CollidingObj)
        {
            return (CollidingObj.Position - Position).Length()
                   < CollidingObj.CollisionRadius + CollisionRadius;
        }

        public virtual void Update(GameTime gameTime)
        {
            // Movement is not scaled by elapsed time, so a Speed of 2 moves 2 units per call.
            Position += Direction * Speed;
        }
    }
}
