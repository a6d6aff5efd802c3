/*
 * Runs the title menu: left and right input moves a five-position selection, confirming switches
 * Core.gamestate to the matching screen, and Draw shows a single fixed image. Update keeps the
 * menu song playing, reads input and calls MainChoice. Only after that does it store this frame's
 * states as previous, so the edge checks compare consecutive frames. Unlike Lobby and Pause, only
 * the keyboard and pad 1 can confirm here.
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
    public class MainMenu
    {

    

        #region Declares

        Texture2D F3;
        Settings settings;
        Intro intro;
        Song MenuSong;
        string Menu = "Main";
        /// <summary>
        /// Public selection index, kept within 0..4 by the bounds checks in Update; other code can
        /// read or reset it.
        /// </summary>
        public int selected = 0;
        KeyboardState keyboard;
        KeyboardState prevKeyboard;
        GamePadState gamepad1;
        GamePadState prevGamepad1;
        GamePadState gamepad2;
        GamePadState prevGamepad2;

        SoundEffect MenuNav, MenuChoose;
        public static SpriteFont MenuFont;

        List<string> buttonList = new List<string>();
        #endregion

        #region Initialize

        public MainMenu()
        {
            intro = new Intro("");
            settings = new Settings();

            buttonList.Add("Singleplayer");
            buttonList.Add("Highscore");
            buttonList.Add("Credits");
            buttonList.Add("Help");
            buttonList.Add("Exit");
        }

        #endregion

        #region LoadContent

        Texture2D Background;

        public void LoadContent(ContentManager Content)
        {
            F3 = Content.Load<Texture2D>("Material/Graphics/F3");
            MenuFont = Content.Load<SpriteFont>("Material/Fonts/MenuFont");
            MenuNav = Content.Load<SoundEffect>("Material/Soundeffects/Nav");
            MenuSong = Content.Load<Song>("Material/Soundeffects/Untitled");
            MenuChoose = Content.Load<SoundEffect>("Material/Soundeffects/Click");
        }

        #endregion

        #region Update

        public void Update(GameTime gameTime)
        {
            // Restarts MenuSong at full volume whenever the player is stopped or paused, so the
            // song loops and any music stopped or paused elsewhere is replaced while this menu
            // runs.
            if (MediaPlayer.State == (MediaState.Stopped) || MediaPlayer.State == (MediaState.Paused))
            {
                MediaPlayer.Play(MenuSong);
                MediaPlayer.Volume = 1f;
            }

            keyboard = Keyboard.GetState();
            gamepad1 = GamePad.GetState(PlayerIndex.One);
            gamepad2 = GamePad.GetState(PlayerIndex.Two);

            // Left and Right trigger on key release, so holding a key moves the selection only one
            // step.
            if (CheckKeyboard(Keys.Left))
            {
                if (selected > 0)
                {
                    selected--;
                    MenuNav.Play();
                }
            }


            if (CheckKeyboard(Keys.Right))
            {

                if (selected < buttonList.Count - 1)
                {
                    selected++;
                    MenuNav.Play();
                }
            }

            // Pad 1 steps when the d-pad is pressed, or when stick X leaves exact 0. The stick
            // must come back to exactly zero before it can step again.
            if (gamepad1.IsButtonDown(Buttons.DPadLeft) && prevGamepad1.IsButtonUp(Buttons.DPadLeft) || (gamepad1.ThumbSticks.Left.X < 0f && prevGamepad1.ThumbSticks.Left.X == 0f))
            {
                if (selected > 0)
                {
                    selected--;
                    MenuNav.Play();
                }
            }
            if (gamepad1.IsButtonDown(Buttons.DPadRight) && prevGamepad1.IsButtonUp(Buttons.DPadRight) || (gamepad1.ThumbSticks.Left.X > 0f && prevGamepad1.ThumbSticks.Left.X == 0f))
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

        /// <summary>
        /// Release edge on pad 1 only; pad 2 is read each frame but takes no part in confirming
        /// here.
        /// </summary>
        public bool CheckGamepad(Buttons buttons)
        {
            return gamepad1.IsButtonUp(buttons) && prevGamepad1.IsButtonDown(buttons) ;
        }

        public bool CheckKeyboard(Keys key)
        {
            return keyboard.IsKeyUp(key) && prevKeyboard.IsKeyDown(key);
        }


        public void MainChoice()
        {
            // Only an Enter release or a pad 1 A release confirms. Selected is not changed inside,
            // so at most one branch runs.
            if (CheckKeyboard(Keys.Enter) || CheckGamepad(Buttons.A))
            {
                // The first position enters Story and sets Core.StorySong_Played.
                if (selected == 0)
                {
                    Core.gamestate = Core.GameState.Story;
                    Core.StorySong_Played = true;                    
                    MenuChoose.Play();
                   
                    
                    

                }
                if (selected == 1)
                {
                    Core.gamestate = Core.GameState.Help;
                    MenuChoose.Play();
                    
                    
                }
                if (selected == 2)
                {
                    // The score class is initialized before the state switch, so it is ready
                    // before the Highscore screen's first frame.
                    Core.instance.scoreclass.Init();
                    Core.gamestate = Core.GameState.Highscore;
                    MenuChoose.Play();

                }
                if (selected == 3)
                {
                  
                    MenuChoose.Play();
                    Core.gamestate = Core.GameState.About;
                }
                if (selected == 4)
                {
                    MenuChoose.Play();                     
                    Core.gamestate = Core.GameState.Exit;
                }
            }
        }

        #endregion

        #region Draw

        public void Draw(SpriteBatch spriteBatch)
        {
            // Places the center of F3 at the point (1280, 720); for example, a 2560 by 1440 image
            // lands at the origin.
            spriteBatch.Draw(F3, new Vector2(1280 - (F3.Width / 2), 720 - (F3.Height / 2)), Color.White);
        }

        #endregion
    }
}
