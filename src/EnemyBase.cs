/*
 * Lets every enemy compete for the turret's target. On each update, if a turret exists and this
 * enemy is strictly closer than the turret's stored distance, the enemy writes its own distance
 * there and makes itself the target, then runs the base update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BAH
{
    public class EnemyBase : MovingGameObj
    {
        public override void Update(GameTime gameTime)
        {
            if (Core.instance.TurretExist)
            {
                if ((Position-Core.instance.GetBertilsTurret().Position).Length()
                    < Core.instance.GetBertilsTurret().distance)
                {
                    Core.instance.GetBertilsTurret().distance =
                        (Position - Core.instance.GetBertilsTurret().Position).Length();
                    Core.instance.GetBertilsTurret().target = this;
                }
            }
            base.Update(gameTime);
        }
    }
}
