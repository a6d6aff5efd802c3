/*
 * Scrolls two pairs of stacked textures downward, the first pair by 1 pixel and the second by 2
 * pixels per Update. Each rectangle wraps above its partner once it passes its own texture height,
 * so each pair tiles endlessly. Draw paints the slow pair first, so the fast pair lies on top.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace BAH
{
    class Scrolling : MovingGameObj
    {
        Texture2D Background1;
        Texture2D Background2;
        Texture2D Background3;
        Texture2D Background4;

        Rectangle Rectangle1;
        Rectangle Rectangle2;
        Rectangle Rectangle3;
        Rectangle Rectangle4;

        public Scrolling(Texture2D background1, Texture2D background2, Texture2D background3, Texture2D background4, Rectangle rectangle1, Rectangle rectangle2, Rectangle rectangle3, Rectangle rectangle4)
        {
            

            this.Background1 = background1;
            this.Background2 = background2;
            this.Background3 = background3;
            this.Background4 = background4;

            this.Rectangle1 = rectangle1;
            this.Rectangle2 = rectangle2;
            this.Rectangle3 = rectangle3;
            this.Rectangle4 = rectangle4;
        }

        public virtual void Update(GameTime gameTime)
        {

            // The wrap test runs before the step. For example, with heights of 768, Rectangle1 at
            // 768 and Rectangle2 at 0, Rectangle1 moves to -768, just above its partner.
            if (Rectangle1.Y - Background1.Height >= 0)
                Rectangle1.Y = Rectangle2.Y - Background2.Height;

            if (Rectangle2.Y - Background2.Height >= 0)
                Rectangle2.Y = Rectangle1.Y - Background1.Height;

            // The second pair's wraps take Background2's and Background1's heights as the partner
            // sizes.
            if (Rectangle3.Y - Background3.Height >= 0)
                Rectangle3.Y = Rectangle4.Y - Background2.Height;

            if (Rectangle4.Y - Background4.Height >= 0)
                Rectangle4.Y = Rectangle3.Y - Background1.Height;

            Rectangle1.Y = Rectangle1.Y + 1;
            Rectangle2.Y = Rectangle2.Y + 1;
            Rectangle3.Y = Rectangle3.Y + 2;
            Rectangle4.Y = Rectangle4.Y + 2;

            base.Update(gameTime);  
        }
        

        public override void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(Background1, Rectangle1, Color.White);
            spriteBatch.Draw(Background2, Rectangle2, Color.White);

            spriteBatch.Draw(Background3, Rectangle3, Color.White);
            spriteBatch.Draw(Background4, Rectangle4, Color.White);
        }
    }
}
