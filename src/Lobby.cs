/*
 * Runs the between-waves menu: up and down input moves a three-position selection, confirming
 * changes Core.gamestate, and Draw shows one full image for each selection plus a stack of fading
 * messages. Update reads fresh keyboard and pad states, moves the selection and calls MainChoice.
 * Only then does it store those states as previous, so every edge check compares this frame with
 * the last one. Messages is public so other code can queue entries, and Update drops each entry
 * once it has faded.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;



namespace BAH
{
    public class Lobby
    {


        #region Declares

       public Texture2D MAIN;
       public Texture2D PLAY;
       public Texture2D UPGRADE;
       public Color color;
       /// <summary>
       /// Entries are updated and removed in Update, and Draw stacks them by their position in this
       /// list.
       /// </summary>
       public List<MessageBox> Messages = new List<MessageBox>();
       public Texture2D WaveCompleted;
        
        Settings settings;
        Intro intro;

        string Menu = "Main";
        /// <summary>
        /// Index of the highlighted choice; the bounds checks in Update keep it within 0 to
        /// buttonList.Count - 1, that is 0..2.
        /// </summary>
        int selected = 0;
        /// <summary>
        /// Raised when the first choice is confirmed; nothing in this class clears it.
        /// </summary>
        public bool ResetNewWaveBool;

        KeyboardState keyboard;
        KeyboardState prevKeyboard;
        GamePadState gamepad1;
        GamePadState prevGamepad1;
        GamePadState gamepad2;
        GamePadState prevGamepad2;
        Player player;

        SoundEffect MenuNav, MenuChoose;
        /// <summary>
        /// Static, so the most recent LoadContent of any Lobby sets the font for all of them.
        /// </summary>
        public static SpriteFont MenuFont;

        List<string> buttonList = new List<string>();
        #endregion


        #region Initialize
        public Lobby()
        {
            intro = new Intro("");
            player = new Player(PlayerIndex.One);
            settings = new Settings();
            buttonList.Add("Upgrades");
            buttonList.Add("Next wave!");
            buttonList.Add("Back to main menu");
        }
        Scrolling scrolling1;
        Scrolling scrolling2;
        Texture2D Background;
        #endregion

        #region LoadContent
        public void LoadContent(ContentManager Content)
        {
            UPGRADE = Content.Load<Texture2D>("Material/Lobby/UPPGRADE");
            PLAY = Content.Load<Texture2D>("Material/Lobby/PLAY");
            MAIN = Content.Load<Texture2D>("Material/Lobby/MAIN MENU");
            WaveCompleted = Content.Load<Texture2D>("Material/Graphics/Completed");
            MenuFont = Content.Load<SpriteFont>("Material/Fonts/MenuFont");
            MenuNav = Content.Load<SoundEffect>("Material/Soundeffects/Nav");
            MenuChoose = Content.Load<SoundEffect>("Material/Soundeffects/Click");
            Background = Content.Load<Texture2D>("Material/Graphics/EndWave");
        }
        #endregion

        #region Update

        public virtual void Update(GameTime gameTime)
        {

            for (int i = 0; i < Messages.Count; i++)
            {
                Messages[i].Update(gameTime);
                // A message is removed once its green channel reaches 200 while FadeDown is set.
                // The i-- keeps the loop on the element that shifts into the removed slot, so none
                // is skipped.
                if (Messages[i].MessageColor.G >= 200 && Messages[i].FadeDown)
                {
                    Messages.RemoveAt(i--);
                }
            }

            keyboard = Keyboard.GetState();
            gamepad1 = GamePad.GetState(PlayerIndex.One);
            gamepad2 = GamePad.GetState(PlayerIndex.Two);

            // Keyboard steps trigger on release (see CheckKeyboard), so holding a key moves the
            // selection only once.
            if (CheckKeyboard(Keys.Up))
            {
                if (selected > 0)
                {
                    selected--;
                    MenuNav.Play();
                }
            }
            if (CheckKeyboard(Keys.Down))
            {

                if (selected < buttonList.Count - 1)
                {
                    selected++;
                    MenuNav.Play();
                }
            }
            // Pad 1 steps when the d-pad is pressed, or when the stick leaves exact center. The
            // stick must return to exactly 0 before it can step again.
            if (gamepad1.IsButtonDown(Buttons.DPadUp) && prevGamepad1.IsButtonUp(Buttons.DPadUp) || (gamepad1.ThumbSticks.Left.Y > 0f && prevGamepad1.ThumbSticks.Left.Y == 0f))
            {
                if (selected > 0)
                {
                    selected--;
                    MenuNav.Play();
                }
            }
            if (gamepad1.IsButtonDown(Buttons.DPadDown) && prevGamepad1.IsButtonUp(Buttons.DPadDown) || (gamepad1.ThumbSticks.Left.Y < 0f && prevGamepad1.ThumbSticks.Left.Y == 0f))
            {
                if (selected < buttonList.Count - 1)
                {
                    selected++;
                    MenuNav.Play();
                }
            }
            MainChoice();
            prevKeyboard = keyboard;
            prevGamepad1 = gamepad1;
            prevGamepad2 = gamepad2;

        }

        public bool CheckGamepad(Buttons buttons)
        {
            // Release edge: true only on the frame the button goes from down to up.
            return gamepad1.IsButtonUp(buttons) && prevGamepad1.IsButtonDown(buttons);
        }

        public bool CheckKeyboard(Keys key)
        {
            return keyboard.IsKeyUp(key) && prevKeyboard.IsKeyDown(key);
        }



        public void MainChoice()
        {
            // Confirming takes an Enter release, a pad 1 A release, or a pad 2 A press. Selected
            // does not change inside, so only one branch runs.
            if (CheckKeyboard(Keys.Enter) || CheckGamepad(Buttons.A) || gamepad2.IsButtonDown(Buttons.A) && prevGamepad2.IsButtonUp(Buttons.A))
            {
                // The first position returns to Singleplayer, resets XPBonus to 1 and sets
                // WaveCompletedColor to 1 out of 255 on each channel, which is near black.
                if (selected == 0)
                {
                    ResetNewWaveBool = true ;
                    Core.instance.ShowWaveCompleted = true;
                    Core.gamestate = Core.GameState.Singleplayer;
                    Core.instance.GetBertil().XPBonus = 1;
                    Core.instance.WaveCompletedColor = new Color(1, 1, 1);
                    MenuChoose.Play();

                }
                if (selected == 1)
                {
                    Core.gamestate = Core.GameState.Upgrades;
                    MenuChoose.Play();


                }
                // The third position stops MediaPlayer and clears PlaySong before switching to
                // Main.
                if (selected == 2)
                {
                    Core.instance.GetBertil().PlaySong = false;
                    MediaPlayer.Stop();
                    Core.gamestate = Core.GameState.Main;
                    MenuChoose.Play();
                    MediaPlayer.Stop();
                }
            }
        }

        #endregion

        #region Draw

        public void Draw(SpriteBatch spriteBatch)
        {

            

            // Each selection has its own full image, centered on screen; for example, a 600-wide
            // image on the 1366-wide screen is drawn at X 383.
            if (selected == 0)
                spriteBatch.Draw(PLAY, new Vector2(Settings.ScreenWidth / 2 - PLAY.Width / 2, Settings.ScreenHeigth / 2 - PLAY.Height / 2), Color.White);
            if (selected == 1)
                spriteBatch.Draw(UPGRADE, new Vector2(Settings.ScreenWidth / 2 - UPGRADE.Width / 2, Settings.ScreenHeigth / 2 - UPGRADE.Height / 2), Color.White);
            if (selected == 2)
                spriteBatch.Draw(MAIN, new Vector2(Settings.ScreenWidth / 2 - MAIN.Width / 2, Settings.ScreenHeigth / 2 - MAIN.Height / 2), Color.White);
            for (int i = 0; i < Messages.Count; i++)
            {
                // Each message is centered horizontally. Y works out to ScreenHeigth - 20 -
                // height/2 + (LineSpacing - 70) * i, so with a line spacing below 70 each later
                // message sits higher; a LineSpacing of 30 stacks them 40 pixels apart.
                Messages[i].Draw(spriteBatch, new Vector2(Settings.ScreenWidth / 2 - Core.MessageFont.MeasureString(Messages[i].MessageText).X / 2, Settings.ScreenHeigth - 20 - (Core.MessageFont.MeasureString(Messages[i].MessageText).Y / 2 - (Core.MessageFont.LineSpacing - 70) * i)), Core.MessageFont);
            }
        }

        #endregion


    }
}
