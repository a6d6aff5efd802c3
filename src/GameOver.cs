/*
 * Runs the game-over screen: a background that slowly shrinks and tilts until it hits fixed
 * limits, a song restarted whenever the media player stops, and a two-entry menu. Each Update
 * reads the keyboard and both gamepads, moves the selection, then lets MainChoice act on Enter or
 * A, and finally saves the current input as the previous frame's state. While
 * Core.instance.TypeInName is set, navigation and choice are skipped and Draw shows the submit
 * image instead of the menu. Reset restores the starting zoom and tilt, which Update otherwise
 * only ever decreases.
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
    public class GameOver
    {
        /// <summary>
        /// Starts at 2.5 and drops by 0.0005 per Update until clamped at 1.6, so the zoom settles
        /// after (2.5 - 1.6) / 0.0005 = 1800 updates.
        /// </summary>
        private float scale = 2.5f;

        private string Menu = "Main";
        /// <summary>
        /// Index into buttonList; the navigation checks keep it between 0 and buttonList.Count - 1.
        /// </summary>
        private int selected = 0;

        public Texture2D SubmitTx;

        /// <summary>
        /// Set when "Start over" is chosen; nothing in this class clears it again.
        /// </summary>
        public bool ResetFadeOut = false;

        Settings settings;
        /// <summary>
        /// Falls by 0.0003 per Update to a floor of -0.4, reached after about 1334 updates.
        /// </summary>
        private float rotation;
        Intro intro;

        Song GameOverSong;

        KeyboardState keyboard;
        KeyboardState prevKeyboard;
        GamePadState gamepad1;
        GamePadState prevGamepad1;
        GamePadState gamepad2;
        GamePadState prevGamepad2;
        Player player;
        SoundEffect MenuNav;
        SoundEffect MenuChoose;
        public static SpriteFont MenuFont;
        Texture2D Background;
        Texture2D Deathscreen;
        List<string> buttonList =
        new List<string>();

        public GameOver()
        {
            intro = new Intro("");
            player = new Player(PlayerIndex.One);
            settings = new Settings();
            
            buttonList.Add("Start over");
            buttonList.Add("View highscores");
        }



        public void LoadContent(ContentManager Content)
        {
            SubmitTx = Content.Load<Texture2D>("Material/Graphics/submit score");
            MenuFont = Content.Load<SpriteFont>("Material/Fonts/MenuFont");
            GameOverSong = Content.Load<Song>("Material/Soundeffects/TwoSpooky");
            MenuNav = Content.Load<SoundEffect>("Material/Soundeffects/Nav");
            MenuChoose = Content.Load<SoundEffect>("Material/Soundeffects/Click");
            Background = Content.Load<Texture2D>("Material/Graphics/DEAD");
            Deathscreen = Content.Load<Texture2D>("Material/Graphics/Deathscreen");
        }

        public void Reset()
        {
            rotation = 0;
            scale = 2.5f;
        }
        public virtual void Update(GameTime gameTime)
        {
            
            rotation -= 0.0003f;
            scale -= 0.0005f;

            if (scale <= 1.6f)
            { 
                scale = 1.6f;
            }

            if (rotation <= -0.4f)
                rotation = -0.4f;

           // Checked every Update, so the song starts again each time it ends.
           if (MediaPlayer.State == MediaState.Stopped)
           {
                MediaPlayer.Play(GameOverSong);
                      MediaPlayer.Volume = 1;
           }
           
                keyboard = Keyboard.GetState();
                gamepad1 = GamePad.GetState(PlayerIndex.One);
                gamepad2 = GamePad.GetState(PlayerIndex.Two);

            // Arrow keys use CheckKeyboard, which fires on release, while the D-pad checks below
            // fire on the press (down now, up last frame).
            if (!Core.instance.TypeInName)
                {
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

                if (gamepad1.IsButtonDown(Buttons.DPadUp) && prevGamepad1.IsButtonUp(Buttons.DPadUp))
                {
                    if (selected > 0)
                    {
                        selected--;
                        MenuNav.Play();
                    }
                }

                if (gamepad1.IsButtonDown(Buttons.DPadDown) && prevGamepad1.IsButtonUp(Buttons.DPadDown))
                {
                    if (selected < buttonList.Count - 1)
                    {
                        selected++;
                        MenuNav.Play();
                    }
                }

                if (gamepad2.IsButtonDown(Buttons.DPadDown) && prevGamepad2.IsButtonUp(Buttons.DPadDown))
                {
                    if (selected < buttonList.Count - 1)
                    {
                        selected++;
                        MenuNav.Play();
                    }
                }

                if (gamepad2.IsButtonDown(Buttons.DPadUp) && prevGamepad2.IsButtonUp(Buttons.DPadUp))
                {
                    if (selected > 0)
                    {
                        selected--;
                        MenuNav.Play();
                    }
                }
            }
            
            // Runs after navigation, so a selection changed this frame is the one acted on.
            if (!Core.instance.TypeInName)
                MainChoice();
            // Must come after every input check; otherwise the edge tests would compare against
            // stale state and miss or repeat presses.
            prevKeyboard = keyboard;
            prevGamepad1 = gamepad1;
            prevGamepad2 = gamepad2;
        }

        /// <summary>
        /// True only in the frame a button goes from down to up on either pad, so holding A
        /// triggers once, on release.
        /// </summary>
        public bool CheckGamepad(Buttons buttons)
        {
            return
                gamepad1.IsButtonUp(buttons) && prevGamepad1.IsButtonDown(buttons)
                || gamepad2.IsButtonUp(buttons) && prevGamepad2.IsButtonDown(buttons);
        }

        public bool CheckKeyboard(Keys key)
        {
            return
                keyboard.IsKeyUp(key) && prevKeyboard.IsKeyDown(key);
        }


        /// <summary>
        /// Index 0 starts a new single-player game and raises ResetFadeOut; index 1 switches to the
        /// highscore state.
        /// </summary>
        public void MainChoice()
        {
            if (CheckKeyboard(Keys.Enter) || CheckGamepad(Buttons.A))
            {
                if (selected == 0)
                {
                    MenuChoose.Play();
                    ResetFadeOut = true;
                    Core.gamestate = Core.GameState.Singleplayer;
                }
                if (selected == 1)
                {
                    MenuChoose.Play();
                    Core.gamestate = Core.GameState.Highscore;
                }   
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {

            Color colors;
            int space = 30;
            // The origin is the texture's centre and the position the screen's centre, so rotation
            // and scaling pivot on the middle of the screen.
            spriteBatch.Draw(Background, new Vector2(Settings.ScreenWidth / 2, Settings.ScreenHeigth / 2), null, Color.White, rotation, new Vector2(Background.Width / 2, Background.Height / 2), scale, SpriteEffects.None, 0f);

            for (int i = 0; i < buttonList.Count; i++)
            {
                colors = Color.LightSteelBlue;

                if (i == selected)
                    colors = Color.DarkOrange;

                // Each entry is centred horizontally; rows start at ScreenHeigth - 200 -
                // LineSpacing * Count / 2 (integer division) and step by LineSpacing + 30. With
                // LineSpacing 40 and two entries, rows sit at ScreenHeigth - 240 and ScreenHeigth
                // - 170.
                if (!Core.instance.TypeInName)
                    spriteBatch.DrawString(MenuFont, buttonList[i],
                        new Vector2(
                            Settings.ScreenWidth / 2
                            - (MenuFont.MeasureString(buttonList[i]).X / 2),
                            Settings.ScreenHeigth - 200
                            - (MenuFont.LineSpacing * buttonList.Count / 2) + (MenuFont.LineSpacing + space) * i), colors);
            }

           
                // Centred horizontally, with its top edge 250 pixels above the bottom of the
                // screen.
                if (Core.instance.TypeInName)
                    spriteBatch.Draw(SubmitTx, new Vector2(((Settings.ScreenWidth / 2) - (SubmitTx.Width / 2)), Settings.ScreenHeigth - 250), Color.White);
            }
        }
    
}
