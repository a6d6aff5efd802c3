/*
 * Runs the pause screen: a three-position vertical selection over a full-screen background, where
 * confirming resumes play, leaves to the main menu or exits. Both pads can navigate and confirm,
 * alongside the keyboard. Update reads input, moves the selection and calls MainChoice, then saves
 * the states as previous. Resuming during a wave restarts the paused music through GetBertil()'s
 * volume and FadeInSong fields.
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
    public class Pause
    {


        #region Declares

        Texture2D Pause2Gfx;
        Texture2D Pause3Gfx;
        Settings settings;
        Intro intro;
        string Menu = "Main";

        /// <summary>
        /// Selection index, kept within 0..2 by the bounds checks in Update.
        /// </summary>
        int selected = 0;
        KeyboardState keyboard;
        KeyboardState prevKeyboard;
        GamePadState gamepad1;
        GamePadState prevGamepad1;
        GamePadState gamepad2;
        GamePadState prevGamepad2;
        Player player;
        Texture2D Pausegfx;

        SoundEffect MenuNav, MenuChoose;
        public static SpriteFont MenuFont;

        List<string> buttonList = new List<string>();
        #endregion


        #region Initialize
        public Pause()
        {
            intro = new Intro("");
            player = new Player(PlayerIndex.One);
            settings = new Settings();
            
            buttonList.Add("Continue");
            buttonList.Add("Exit to main menu");
            buttonList.Add("Exit to desktop");
        }
        Scrolling scrolling1;
        Scrolling scrolling2;
        Texture2D Background;
        #endregion

        #region LoadContent
        public void LoadContent(ContentManager Content)
        {
            MenuFont = Content.Load<SpriteFont>("Material/Fonts/MenuFont");
            MenuNav = Content.Load<SoundEffect>("Material/Soundeffects/Nav");
            MenuChoose = Content.Load<SoundEffect>("Material/Soundeffects/Click");
            Background = Content.Load<Texture2D>("Material/Graphics/SPACESHIP");
            Pausegfx = Content.Load<Texture2D>("Material/pause/Pause continue");
            Pause3Gfx = Content.Load<Texture2D>("Material/pause/pause exit to desktop");
            Pause2Gfx = Content.Load<Texture2D>("Material/pause/pause exit to main menu");
        }
        #endregion

        #region Update

        public virtual void Update(GameTime gameTime)
        {
            keyboard = Keyboard.GetState();
            gamepad1 = GamePad.GetState(PlayerIndex.One);
            gamepad2 = GamePad.GetState(PlayerIndex.Two);

            // Keyboard steps trigger on key release, so holding Up or Down moves the selection
            // only once.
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
            // Pad 1 moves up when the d-pad is pressed, or when the stick leaves exact center.
            if (gamepad1.IsButtonDown(Buttons.DPadUp) && prevGamepad1.IsButtonUp(Buttons.DPadUp) || (gamepad1.ThumbSticks.Left.Y > 0f && prevGamepad1.ThumbSticks.Left.Y == 0f))
            {
                if (selected > 0)
                {
                    selected--;
                    MenuNav.Play();
                }
            }
            // Down from either pad is one combined test, so it steps at most once per frame.
            if (gamepad1.IsButtonDown(Buttons.DPadDown) && prevGamepad1.IsButtonUp(Buttons.DPadDown) || (gamepad1.ThumbSticks.Left.Y < 0f && prevGamepad1.ThumbSticks.Left.Y == 0f) || gamepad2.IsButtonDown(Buttons.DPadDown) && prevGamepad2.IsButtonUp(Buttons.DPadDown) || (gamepad2.ThumbSticks.Left.Y < 0f && prevGamepad2.ThumbSticks.Left.Y == 0f))
            {
                if (selected < buttonList.Count - 1)
                {
                    selected++;
                    MenuNav.Play();
                }
            }
            // Pad 2's up test is separate from pad 1's, so if both pads push up in the same frame
            // the selection moves up two steps, still stopping at 0.
            if (gamepad2.IsButtonDown(Buttons.DPadUp) && prevGamepad2.IsButtonUp(Buttons.DPadUp) || (gamepad2.ThumbSticks.Left.Y > 0f && prevGamepad2.ThumbSticks.Left.Y == 0f))
            {
                if (selected > 0)
                {
                    selected--;
                    MenuNav.Play();
                }
            }
            MainChoice();
            prevKeyboard = keyboard;
            prevGamepad1 = gamepad1;
            prevGamepad2 = gamepad2;

        }

        public bool CheckKeyboard(Keys key)
        {
            return keyboard.IsKeyUp(key) && prevKeyboard.IsKeyDown(key);
        }



        public void MainChoice()
        {
            // Confirming takes an Enter release or a press of A on either pad.
            if (CheckKeyboard(Keys.Enter) || gamepad1.IsButtonDown(Buttons.A) && prevGamepad1.IsButtonUp(Buttons.A) || gamepad2.IsButtonDown(Buttons.A) && prevGamepad2.IsButtonUp(Buttons.A))
            {
                if (selected == 0)
                {
                    // During a wave, MediaPlayer resumes while GetBertil().volume is set to 0 and
                    // FadeInSong is raised. Outside a wave the music is left untouched.
                    if (Core.instance.GetBertil().WaveInProgress == true)
                    {
                        MediaPlayer.Resume();
                        Core.instance.GetBertil().FadeInSong = true;
                        Core.instance.GetBertil().volume = 0f;
                    }
                    Core.gamestate = Core.GameState.Singleplayer;
                    MenuChoose.Play();

                }
                if (selected == 1)
                {
                    // Only the state changes here; MainMenu.Update starts its own song whenever
                    // music is stopped or paused.
                    Core.gamestate = Core.GameState.Main ;
                    MenuChoose.Play();


                }
                if (selected == 2)
                {
                    Core.gamestate = Core.GameState.Exit;
                    MenuChoose.Play();
                }
            }
        }

        #endregion

        #region Draw

        public void Draw(SpriteBatch spriteBatch)
        {
            // The background is drawn first, then the full-screen overlay for the current
            // selection is drawn at the origin on top of it.
            spriteBatch.Draw(Background, new Vector2(0, 0), Color.White);
            if (selected == 0)
                spriteBatch.Draw(Pausegfx, new Vector2(0, 0), Color.White);
            if (selected == 1)
                spriteBatch.Draw(Pause2Gfx, new Vector2(0, 0), Color.White);
            if (selected == 2)
                spriteBatch.Draw(Pause3Gfx, new Vector2(0, 0), Color.White);
        }

        #endregion
    }
}
