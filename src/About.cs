/*
 * Runs the credits screen. LoadContent pulls in the fonts, sounds and menu song. Update polls the
 * keyboard and first gamepad each frame, keeps the song playing, and returns to the main game
 * state on Escape, on B, or when the single button is confirmed. Draw writes the credit lines and
 * a control hint. Every press check compares the current input snapshot with the one saved at the
 * end of the previous Update, and the hint depends on the connection flag that Update sets.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BAH
{
    public class About
    {
        #region variables
        protected SpriteFont AboutFontSmall;
        protected SpriteFont AboutFontBig;
        Settings settings;
        Intro intro;

        Song MenuSong;

        KeyboardState keyboard;
        KeyboardState prevKeyboard;
        GamePadState gamepad1;
        GamePadState prevGamepad1;
        GamePadState gamepad2;
        GamePadState prevGamepad2;

        /// <summary>
        /// Set from the first gamepad at the start of Update, before the new state is read, so it
        /// reflects the snapshot taken on the previous frame. Draw uses it to pick which
        /// back-button icon to show.
        /// </summary>
        bool isControllerConnected = false;

        SoundEffect MenuNav;
        SoundEffect MenuChoose;

        public static SpriteFont MenuFont;

        String Menu = "Main";

        /// <summary>
        /// Index into buttonList of the highlighted entry. Up and Down keep it between 0 and
        /// buttonList.Count - 1, so with the single entry added in the constructor it stays at 0.
        /// </summary>
        int selected = 0;

        List<string> buttonList = new List<string>();

        Texture2D Background;
        #endregion


        public About()
        {
            intro = new Intro("");
            settings = new Settings();
            buttonList.Add("Go back to main menu");
        }





        /// <summary>
        /// Must run before Update or Draw touch the fonts, sounds or song. MenuFont is static, so
        /// loading it here replaces the font every other reader of About.MenuFont sees.
        /// </summary>
        public void LoadContent(ContentManager Content)
        {
            MenuFont = Content.Load<SpriteFont>("Material/Fonts/MenuFont");
            MenuNav = Content.Load<SoundEffect>("Material/Soundeffects/Nav");
            MenuSong = Content.Load<Song>("Material/Soundeffects/Untitled");
            MenuChoose = Content.Load<SoundEffect>("Material/Soundeffects/Click");
            AboutFontBig = Content.Load<SpriteFont>("Material/Fonts/AboutFont");
            AboutFontSmall = Content.Load<SpriteFont>("Material/Fonts/AboutFontSmall");
        }

        public void Update(GameTime gameTime)
        {

            isControllerConnected = gamepad1.IsConnected;

            #region PlayChosenSong
            // Restarts the menu song whenever the media player is stopped or paused, so music
            // resumes as soon as this screen is updated.
            if (MediaPlayer.State == MediaState.Stopped || MediaPlayer.State == MediaState.Paused)
            {
                MediaPlayer.Play(MenuSong);
            }
            #endregion

            keyboard = Keyboard.GetState();
            gamepad1 = GamePad.GetState(PlayerIndex.One);
            gamepad2 = GamePad.GetState(PlayerIndex.Two);

            // Fires on the frame the key is released, not pressed. With one entry, neither Up nor
            // Down passes its bounds check, so no navigation sound plays.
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

            // Escape and the gamepad B button leave at once, without the click sound that
            // MainChoice plays.
            if (CheckKeyboard(Keys.Escape))
                Core.gamestate = Core.GameState.Main;


            if (CheckGamepad(Buttons.B))
                Core.gamestate = Core.GameState.Main;


            #region MenuControls
            // Stick movement counts only on the frame Y leaves exactly zero. Holding the stick
            // tilted moves the selection once, and any drift off zero on the previous frame
            // suppresses the move.
            if ((gamepad1.IsButtonDown(Buttons.DPadUp) && prevGamepad1.IsButtonUp(Buttons.DPadUp))
                || (gamepad1.ThumbSticks.Left.Y > 0 && prevGamepad1.ThumbSticks.Left.Y == 0))
            {
                if (selected > 0)
                {
                    selected--;
                    MenuNav.Play();
                }
            }
            if ((gamepad1.IsButtonDown(Buttons.DPadDown) && prevGamepad1.IsButtonUp(Buttons.DPadDown))
                || (gamepad1.ThumbSticks.Left.Y < 0 && prevGamepad1.ThumbSticks.Left.Y == 0))
            {
                if (selected < buttonList.Count-1)
                {
                    selected++;
                    MenuNav.Play();
                }
            }
            #endregion

            MainChoice();

            // Saving the snapshots last makes the next frame's release checks compare against this
            // frame. If they were saved before the checks, current and previous would match and
            // every release test would be false.
            prevKeyboard = keyboard;
            prevGamepad1 = gamepad1;
            prevGamepad2 = gamepad2;
        }

        #region Gamepad&Keyboard
        /// <summary>
        /// True only on the frame the button is released: up now and down in the previous snapshot.
        /// A held button returns false every frame.
        /// </summary>
        public bool CheckGamepad(Buttons buttons)
        {
            return gamepad1.IsButtonUp(buttons) && prevGamepad1.IsButtonDown(buttons);
        }

        public bool CheckKeyboard(Keys key)
        {
            return keyboard.IsKeyUp(key) && prevKeyboard.IsKeyDown(key);
        }
        #endregion

        /// <summary>
        /// Confirms with Enter or A on release. Index 0 is the only handled entry; it returns to
        /// the main menu and plays the click.
        /// </summary>
        public void MainChoice()
        {
            if (CheckKeyboard(Keys.Enter) || CheckGamepad(Buttons.A))
            {
                if (selected == 0)
                {
                    Core.gamestate = Core.GameState.Main;
                    MenuChoose.Play();
                }
            }
        }

        //SHOW EVERYTHING

        public void Draw(SpriteBatch spriteBatch)
        {
            // Credits sit at fixed pixel positions. Headings use the large font at x = 20 for the
            // left column and x = 550 for the right. Entries use the small font, indented ten
            // pixels in the left column, with rows 40 to 50 pixels apart.
            spriteBatch.DrawString(AboutFontBig, "Code: ", new Vector2(20, 10), Color.Coral);
            spriteBatch.DrawString(AboutFontSmall, "Jamie Doe",
                new Vector2(30, 60), Color.LightCoral);
            spriteBatch.DrawString(AboutFontSmall, "Robin Roe",
                new Vector2(30, 100), Color.LightCoral);

            spriteBatch.DrawString(AboutFontBig, "Graphics: ", new Vector2(20, 150), Color.Coral);
            spriteBatch.DrawString(AboutFontSmall, "Casey Moe",
                new Vector2(30, 200), Color.LightCoral);


            spriteBatch.DrawString(AboutFontBig, "Soundeffects: ", new Vector2(20, 330), Color.Coral);
            spriteBatch.DrawString(AboutFontSmall, "Soundbible.net", new Vector2(30, 380), Color.LightCoral);
            spriteBatch.DrawString(AboutFontSmall, "Freesound.org", new Vector2(30, 420), Color.LightCoral);


            spriteBatch.DrawString(AboutFontBig, "Music: ", new Vector2(550, 10), Color.Coral);
            spriteBatch.DrawString(AboutFontSmall,
                "New Life 'Hardstyle' - Composer One, Newgrounds.com", new Vector2(550, 60), Color.LightCoral);
            spriteBatch.DrawString(AboutFontSmall,
                "Two Spooky Four Dougie - Composer Two, Newgrounds.com", new Vector2(550, 100), Color.LightCoral);
            spriteBatch.DrawString(AboutFontSmall,
                "Untitled WIP - Composer Three, Newgrounds.com", new Vector2(550, 140), Color.LightCoral);
            spriteBatch.DrawString(AboutFontSmall,
                "Valiant - Composer Four, Newgrounds.com", new Vector2(550, 180), Color.LightCoral);
            spriteBatch.DrawString(AboutFontSmall,
                "Decisive Battle 1 - Composer Five, Newgrounds.com", new Vector2(550, 220), Color.LightCoral);


            spriteBatch.DrawString(AboutFontSmall, "Intro by Example School", new Vector2(20, 610), Color.LightCoral);


            #region Tooltip Controls
            // Shows the Escape icon without a controller and the B icon with one, both at (5,
            // 670), matching the exit inputs Update accepts.
            if (!isControllerConnected)
            {
                spriteBatch.Draw(Core.instance.ESC, new Vector2(5, 670), Color.White);
            }
            if (isControllerConnected)
            {
                spriteBatch.Draw(Core.instance.B, new Vector2(5, 670), Color.White);
            }
            #endregion




        }

    }
}
