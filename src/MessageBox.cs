/*
 * Drives a one-shot fading text message. The constructor picks a starting colour from the Lighting
 * and Special strings. Update steps the colour channels each frame through a fade-up phase and
 * then a fade-down phase, and clears Message when the second phase ends. Draw writes the text only
 * while Message is true. Only three combinations animate: "Light" or "Dark" with an empty Special,
 * and "Dark" with "Achievement". Any other pair keeps the default colour and never clears Message
 * on its own.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BAH
{
    public class MessageBox
    {
        #region Variables
        public bool Message;
        public string MessageText;
        public Color MessageColor = new Color(255, 200, 200);
        public bool FadeUp = true;
        public bool FadeDown;
        public string Lighting;
        public string Special;
        #endregion


        /// <summary>
        /// The default colour is assigned before the checks, so unmatched Lighting and Special
        /// pairs keep (255, 200, 200).
        /// </summary>
        public MessageBox(string messageText, bool message, string lighting, string special)//change variables to predone values
        {
            MessageText = messageText;
            Message = message;
            Special = special;
            MessageColor = new Color(255, 200, 200);
            Lighting = lighting;
            if (Lighting == "Dark" && Special == "")//default color and begin with transparency == 255
                MessageColor = new Color(255, 200, 200);
            if (Lighting == "Light" && Special == "")
                MessageColor = new Color(180, 178, 179);
            if (Lighting == "Dark" && Special == "Achievement")
                MessageColor = new Color(1, 1, 1);// G and R is added 2 each

        }

        #region Update
        /// <summary>
        /// Channel arithmetic is on bytes and wraps rather than clamping. The end checks below
        /// depend on these exact step sizes landing inside their thresholds.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (Message)//when this bool is enabled the validator below will work with the color
            {
                // Trace: G starts at 178 and drops 3 per update, reaching 7 after 57 updates with
                // alpha at 198. Fading down adds 3 back, so G returns to 178 after another 57
                // updates and the message ends.
                if (Lighting == "Light" && Special == "")
                {
                    if (FadeUp)
                    {
                        MessageColor.G -= 3;
                        MessageColor.B -= 3;
                        MessageColor.A -= 1;
                    }
                    if (FadeDown)
                    {
                        MessageColor.G += 3;
                        MessageColor.B += 3;
                        MessageColor.A += 1;
                    }
                }

                // Trace: from (1, 1, 1), R and G rise 2 per update to 251 after 125 updates, then
                // fall to 9 after another 121.
                if (Lighting == "Dark" && Special == "Achievement")
                {
                    if (FadeUp)
                    {
                        MessageColor.R += 2;
                        MessageColor.G += 2;
                    }
                    if (FadeDown)
                    {
                        MessageColor.R -= 2;
                        MessageColor.G -= 2;
                    }
                }
                // Trace: G falls 4 per update from 200 to 8 in 48 updates while R falls to 207. R
                // then drops 9 per update and reaches 90 after 13 more.
                if (Lighting == "Dark" && Special == "")
                {
                    if (FadeUp)
                    {
                        MessageColor.G -= 4;
                        MessageColor.B -= 4;
                        MessageColor.R -= 1;
                    }
                    if (FadeDown)
                    {
                        MessageColor.R -= 9;
                    }
                }
            }
            #region Validators
            // These checks run even when Message is false. Once FadeDown is set they can only
            // clear Message, never restart the fade.
            if (Lighting == "Light" && Special == "")
            {
                if (MessageColor.G <= 8 && FadeUp)
                {
                    FadeUp = false;
                    FadeDown = true;
                }
                if (MessageColor.G >= 178 && FadeDown)
                {
                    Message = false;
                }
            }

            if (Lighting == "Dark" && Special == "Achievement")
            {
                if (MessageColor.R >= 250 && FadeUp && MessageColor.G >= 215)
                {
                    FadeUp = false;
                    FadeDown = true;
                }
                if (MessageColor.R <= 10 && FadeDown && MessageColor.G <= 10)
                {
                    Message = false;
                }
            }

            if (Lighting == "Dark" && Special == "")
            {
                if (MessageColor.G <= 8 && FadeUp)
                {
                    FadeUp = false;
                    FadeDown = true;
                }
                if (MessageColor.R <= 90 && FadeDown)
                {
                    Message = false;
                }
            }
            #endregion
        }
        #endregion

        #region Draw
        public void Draw(SpriteBatch spriteBatch, Vector2 position, SpriteFont font)
        {
            if (Message)
            {
                spriteBatch.DrawString(font, MessageText, position, MessageColor);
            }
        }
        #endregion
    }
}
