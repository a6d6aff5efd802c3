/*
 * Plays a full-screen video, then branches on a stage number. Stage 0 waits for the video to stop,
 * stage 1 sends the game to the main menu, and stage 2 shows a controls picture with a pulsing
 * prompt until Enter or Start. That input resets the player, enemies, bosses, upgrades and wave
 * counters and starts single-player. The constructor stores the video asset name, and LoadContent
 * must load it before Update or Draw use the video player. Callers set nextgamestate and may call
 * Reset to jump straight to that stage.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace BAH
{
    public class Intro
    {
        public bool isControllerConnected = false;
        /// <summary>
        /// Exactly one of this flag and fadingdown drives the stage-2 prompt pulse at a time; the
        /// pulse starts in the fading-down direction.
        /// </summary>
        public bool fadingup;
        public bool fadingdown = true;
        /// <summary>
        /// Gate for the controls screen. Draw shows it while this is positive in stage 2, and a
        /// negative value triggers the game start. Nothing in this class counts it down.
        /// </summary>
        public float ControlTimer = 400;
        public Color fadingcolor;
        public Texture2D KeyboardTx;
        KeyboardState keyboard;
        KeyboardState prevKeyboard;
        GamePadState gamepad1;
        GamePadState prevGamepad1;
        GamePadState gamepad2;
        GamePadState prevGamepad2;
        /// <summary>
        /// Stage entered once the video stops; Reset also jumps straight to it.
        /// </summary>
        public int nextgamestate;
        private Video vid;
        /// <summary>
        /// Static, so it is shared by every Intro instance. Each LoadContent replaces it, and all
        /// instances then stop, play and draw from the most recently created player.
        /// </summary>
        private static VideoPlayer vidPlayer;
        private Texture2D vidTexture;
        private Rectangle vidRectangle;

        /// <summary>
        /// Ensures Play is called once. Only the constructor clears it, so Reset does not replay
        /// the video.
        /// </summary>
        public bool played = false;

        public Song IntroSong;
        public bool IntroSong_Played = false;


        public string uri;
        int level = 0;
        private Color color;
        public void Initialize()
        {
        }


        public Intro(string video)
        {
            uri = video;
            played = false;
        }
        /// <summary>
        /// Skips the video wait by jumping to nextgamestate, restores full opacity, and sets
        /// ControlTimer to 100 so stage 2 shows the controls screen again.
        /// </summary>
        public void Reset()
        {
            level = nextgamestate;
            color.A = 255;
            ControlTimer = 100;
        }

        public void LoadContent(ContentManager Content)
        {
            fadingcolor = new Color(255,255,255);
            color = new Color(255, 255, 255);
            vid = Content.Load<Video>(uri);            
            // Stretches the video to the full screen size from Settings.
            vidRectangle = new Rectangle(0, 0, Settings.ScreenWidth, Settings.ScreenHeigth);
            vidPlayer = new VideoPlayer();
            KeyboardTx = Content.Load<Texture2D>("Material/Graphics/keyboard");
        }

        public bool CheckGamepad(Buttons buttons)
        {
            return gamepad1.IsButtonUp(buttons) && prevGamepad1.IsButtonDown(buttons);
        }

        private bool CheckKeyboard(Keys key)
        {
            return keyboard.IsKeyUp(key) && prevKeyboard.IsKeyDown(key);
        }

        public void Update(GameTime gameTime)
        {
            #region GamepadAndKeyboard
            keyboard = Keyboard.GetState();
            gamepad1 = GamePad.GetState(PlayerIndex.One);
            gamepad2 = GamePad.GetState(PlayerIndex.Two);
            #endregion

            isControllerConnected = gamepad1.IsConnected;

            #region Escape & Enter & Gamepad Start & Gamepad A
            // Escape, Enter, Start, A or Back, each on release, stop the video. In stage 0 the
            // stopped state then advances to nextgamestate.
            if (CheckKeyboard(Keys.Escape) || CheckKeyboard(Keys.Enter))
            {
                vidPlayer.Stop();
            }
            if (CheckGamepad(Buttons.Start) || CheckGamepad(Buttons.A) || CheckGamepad(Buttons.Back))
            {
                vidPlayer.Stop();
            }
            #endregion

            // Lowers music volume by 0.01 per update, so full volume of 1.0 reaches 0 in about 100
            // updates. Once silent, playback is stopped only if Core.StorySong_Played is set.
            if (MediaPlayer.Volume >= 0)
                MediaPlayer.Volume -= 0.01f;
            if (MediaPlayer.Volume <= 0 && Core.StorySong_Played)
                MediaPlayer.Stop();

            #region Play
            if (played == false)
            {
                vidPlayer.Play(vid);
                played = true;
            }
            #endregion


            #region LevelHandeler
            // Stage 0 changes level in place, so the new stage's case first runs on the next
            // update.
            switch (level)
            {
                case 0:
                    if (vidPlayer.State == MediaState.Stopped)
                    {
                        level = nextgamestate;
                    }
                    break;
                case 1:
                    Core.gamestate = Core.GameState.Main;
                    break;
                case 2:
                    // Enter or Start on release sets ControlTimer negative, so the game-start
                    // block below runs in this same update.
                    if (CheckKeyboard(Keys.Enter) || CheckGamepad(Buttons.Start))
                    {
                        ControlTimer = -1;
                    }
                    // Pulse trace: from 255, G and B drop by 3 per update and reach 9, below 12,
                    // after 82 updates. They then rise by 4 per update and reach 253, above 249,
                    // after 61 updates, and the cycle repeats. The byte casts wrap instead of
                    // throwing if a step crosses 0 or 255.
                    if (fadingdown == true)
                    {
                        fadingcolor.G = (byte)(fadingcolor.G-3);
                        fadingcolor.B = (byte)(fadingcolor.B-3);
                        if (fadingcolor.G < 12)
                        {
                            fadingdown = false;
                            fadingup = true;
                        }
                    }
                    if (fadingup == true)
                    {
                        fadingcolor.G = (byte)(fadingcolor.G + 4);
                        fadingcolor.B = (byte)(fadingcolor.B + 4);
                        if (fadingcolor.G > 249)
                        {
                            fadingdown = true;
                            fadingup = false;
                        }
                    }
                    #region StartGame
                    // Starts a fresh run. It clears boss projectiles and enemy lists and puts the
                    // player back on wave 1 with only the rifle, zero score, coins and upgrade
                    // levels, and full health and armour. It also resets the game-over screen and
                    // the upgrades. TotalDeaths is incremented rather than cleared, so it
                    // accumulates across runs.
                    if (ControlTimer < 0)
                    {
                        Core.instance.GetBertil().ResetDamage();
                        Core.gamestate = Core.GameState.Singleplayer;
                        Core.instance.BossBombs.Clear();
                        Core.instance.BossGrenades.Clear();
                        MediaPlayer.Stop();
                        MediaPlayer.Play(Core.instance.GetBertil().InGameSong);
                        if (Core.instance.TurretExist)
                            Core.instance.GetBertilsTurret().IsFiring = false;
                        Core.instance.GetBertil().EquippedWeapon = 1;
                        Core.instance.GetBertil().UnlockedWeapons.Clear();//Player unlocked weapons
                        Core.instance.GetBertil().UnlockedWeapons.Add("Rifle");
                        Core.instance.GetBertil().XPBonus = 1;
                        Core.instance.PipeBeardEntering = false;
                        Core.instance.PipeBeardSpawned = false;
                        Core.instance.TurretExist = false;
                        Core.instance.WaveIsBoss = 1;
                        Core.instance.Retarded.Clear();
                        Core.instance.BossFight = false;
                        Core.instance.GetBertil().Speed = 5;
                        Core.instance.GetBertil().Wave = 1;
                        Core.instance.GetBertil().Score = 0;
                        Core.instance.GetBertil().Coins = 0;
                        Core.instance.GetBertil().ArmorLevel = 0;
                        Core.instance.GetBertil().RifleLevel = 1;
                        Core.instance.GetBertil().ShotgunLevel = 0;
                        Core.instance.GetBertil().TurretLevel = 0;
                        Core.instance.GetBertil().Tries = 1;

                        Core.instance.GetBertil().TotalDeaths++;

                        // ResetToNewWave and the player's Reset run before Health, MaxArmor and
                        // Armor are assigned, so these assignments override whatever values those
                        // resets set.
                        Core.instance.ResetToNewWave();
                        Core.instance.GetBertil().Reset();
                        Core.instance.GetBertil().Health = 100;
                        Core.instance.GetBertil().MaxArmor = 100;
                        Core.instance.GetBertil().Armor = Core.instance.GetBertil().MaxArmor;
                        Core.instance.Alien.Clear();
                        Core.instance.Zombie.Clear();
                        Core.instance.ShootingAlien.Clear();
                        Core.instance.BossFight = false;
                        Core.instance.spawntimer = 0;
                        Core.instance.MoreWaves = 1;
                        Core.instance.gameover.Reset();
                        Core.instance.gameover.ResetFadeOut = false;
                        Core.instance.upgrades.ResetUpgrades();
                        Core.instance.HasGivenPenalty = false;


                        MediaPlayer.Stop();
                    }
                    #endregion
                    break;
            }
            #endregion

            prevKeyboard = keyboard;
            prevGamepad1 = gamepad1;
            prevGamepad2 = gamepad2;
        }

        /// <summary>
        /// Draws the current video frame every frame, tinted with the colour set in LoadContent or
        /// Reset. In stage 2, while ControlTimer is positive, the keyboard picture is overlaid with
        /// a prompt matching the connected input device.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            vidTexture = vidPlayer.GetTexture();

            spriteBatch.Draw(vidTexture, vidRectangle, color);
            #region ControlSchemeHandler
            if (ControlTimer > 0 && level == 2)
            {
                spriteBatch.Draw(KeyboardTx, new Vector2(0, 0), Color.White);
                // The prompt is centred by subtracting half the measured string width from half
                // the screen width and placed 100 pixels above the bottom. For example, a
                // 400-pixel string on a 1280-pixel screen starts at x = 440. It is tinted with the
                // pulsing colour.
                if (isControllerConnected == false)
                    spriteBatch.DrawString(Core.HUDBigFont, "Press Enter to continue",
                new Vector2((Settings.ScreenWidth / 2) -
                Core.HUDBigFont.MeasureString("Press Enter to continue").X / 2, Settings.ScreenHeigth - 100),
                fadingcolor);
                if (isControllerConnected == true)
                    spriteBatch.DrawString(Core.HUDBigFont, "Press Start to continue",
                    new Vector2((Settings.ScreenWidth / 2) -
                    Core.HUDBigFont.MeasureString("Press Start to continue").X / 2, Settings.ScreenHeigth - 100),
                    fadingcolor);
            }
            #endregion
        }
    }
}
