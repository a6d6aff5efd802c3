/*
 * Runs the whole game as the framework's Game subclass. The constructor sets up the window from
 * Settings, Initialize builds the screen objects, and the LoadContent call that base.Initialize
 * triggers loads the assets and creates the player. Each frame, Update reads keyboard and gamepad,
 * ages the message lists, then switches on the static gamestate; Draw switches on the same value,
 * so every state pairs an update branch with a drawing branch. The Singleplayer branch is the main
 * loop: it turns the player's fire flags into Shot objects, moves and culls shots, applies hits
 * against the four enemy lists, runs the boss fight, spawns enemy batches, ends waves and does the
 * full reset after a game over. Other classes reach this object through the static instance field
 * and the two Get accessors.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Media;

namespace BAH
{
    /// <summary>
    /// Main engine of Bertil: Alien Hunter
    /// </summary>
    public class Core : Game
    {
        #region Bossstuff
        /// <summary>
        /// Sprite sheet for the boss's big-gun shots, which go into BossGrenades with a 100x99
        /// frame and nine frames along X, so the hit code can wait for frame 8 before removing a
        /// shot.
        /// </summary>
        public Texture2D BossBig;

        /// <summary>
        /// Texture for the boss's small-gun shots in BossBombs, drawn from a single 15x13 frame.
        /// </summary>
        public Texture2D BossSmall;

        /// <summary>
        /// Becomes true when WaveIsBoss reaches 10 at the start of a wave. It is cleared when
        /// PipeBeard has risen off the screen or in the game-over reset. While it is true, the
        /// normal batch spawning under Spawning is skipped and the boss is hit-tested, updated and
        /// drawn.
        /// </summary>
        public bool BossFight = false;
        
        /// <summary>
        /// Big-gun shots from the boss. They move only while a wave is in progress, stop and
        /// animate on touching the player, and are removed once their frame X reaches 8. The list
        /// is cleared when the boss leaves and in the game-over reset.
        /// </summary>
        public List<Shot> BossGrenades = new List<Shot>();
        #endregion
        
        #region Victorystuff
        /// <summary>
        /// Gates drawing of the WaveCompleted banner. The fade logic in Update sets it to false
        /// after one full fade up and fade down. Drawing also needs Bertil.FadeOut to be true and
        /// Bertil.AfterFadeOut to be "Lobby".
        /// </summary>
        public bool ShowWaveCompleted = true;

        /// <summary>
        /// Together with FadingUp this holds the banner's fade direction. At most one of the two is
        /// true at the end of each fade step, and the pair starts in the fading-up phase.
        /// </summary>
        public bool FadingDown;

        public bool FadingUp = true;

        /// <summary>
        /// Tint of the banner. LoadContent starts it at the integer constructor value (1, 1, 1),
        /// which is almost black, and Update raises or lowers all three channels together.
        /// </summary>
        public Color WaveCompletedColor;

        /// <summary>
        /// Banner drawn centred on the screen while a wave ends with a fade to the lobby.
        /// </summary>
        public Texture2D WaveCompleted;

        /// <summary>
        /// ABOUT, EXIT, HELP, PLAY and HIGHSCORE are full-screen backgrounds for the main menu.
        /// Draw picks one of them from Main.selected values 0 to 4.
        /// </summary>
        public Texture2D ABOUT;
        public Texture2D EXIT;
        public Texture2D HELP;

        public Texture2D PLAY;

        public Texture2D HIGHSCORE;

        /// <summary>
        /// Starts at 1 and goes up by one for each completed regular wave. When it equals 10 at the
        /// start of a wave, the boss fight begins, so the boss comes after nine completed waves. It
        /// is set back to 1 after the boss leaves and on game over.
        /// </summary>
        public int WaveIsBoss = 1;
        #endregion
        
        #region Skott

        /// <summary>
        /// Texture for the enemies in the Retarded list, a single 120x120 frame.
        /// </summary>
        public Texture2D RetardedAlien;

        /// <summary>
        /// WhichLaser and WhichframeSize are chosen again each Singleplayer frame from
        /// Bertil.savelaserstage 1 to 4. A new laser shot copies them. For any other stage value
        /// they keep whatever was chosen last.
        /// </summary>
        public Point WhichframeSize;
        public Texture2D WhichLaser;

        /// <summary>
        /// Texture for the two parallel cannon shots.
        /// </summary>
        public Texture2D CannonSkott;

        /// <summary>
        /// Laser1 to Laser4 go with laser stages 1 to 4 and with frame sizes 18x16, 33x29, 49x43
        /// and 64x56.
        /// </summary>
        public Texture2D Laser1;

        public Texture2D Laser2;

        public Texture2D Laser3;

        public Texture2D Laser4;

        /// <summary>
        /// Texture for single minigun shots with a 15x9 frame.
        /// </summary>
        public Texture2D MinigunSkott;

        /// <summary>
        /// Grenade sprite sheet, 100x99 per frame with nine frames. A grenade starts at Fps 0, a
        /// hit sets Fps to 20, and it is removed when currentFrame.X reaches 8.
        /// </summary>
        public Texture2D Grenade;

        public Texture2D Arrows;

        public Texture2D DPAD;

        public Texture2D RedBomb;

        public Texture2D BlueBomb;

        #endregion
        
        #region Pipebeard

        /// <summary>
        /// Texture for rifle shots, used with a 22x13 frame.
        /// </summary>
        public Texture2D RifleSkott;
        public Texture2D RifleUpgSkott;

        /// <summary>
        /// Makes sure the Boss object is created only once per boss fight. It is set back to false
        /// when the boss leaves the screen and in the game-over reset.
        /// </summary>
        public bool PipeBeardSpawned = false;
        
        /// <summary>
        /// While true, the boss moves down 2 pixels per frame until its Y reaches half of
        /// PipeBeardTex's height. After that it stays at that height until its health falls to 10
        /// or below.
        /// </summary>
        public bool PipeBeardEntering;
        #endregion

        #region Input

        /// <summary>
        /// Name-entry box, drawn centred on the GameOver screen while TypeInName is true.
        /// </summary>
        public Texture2D EnterNameTx;

        /// <summary>
        /// Font for the typed name. The two keyboard states below are sampled only during name
        /// entry, separately from keyboard and prevKeyboard, so CheckKey can compare them on its
        /// own.
        /// </summary>
        private SpriteFont keyboardfont;
        KeyboardState currentKeyboardState;
        KeyboardState lastKeyboardState;
        #endregion

        #region Name entry
        public Texture2D HighscoreBackground;
        /// <summary>
        /// Set to true in the frame the player's health reaches zero. It is cleared when the name
        /// is sent to scoreclass or in the game-over reset. While it is true, the GameOver branch
        /// reads keys into text.
        /// </summary>
        public bool TypeInName = false;
        /// <summary>
        /// The name being typed. AddKeyToText limits it to 20 characters. Update writes it to the
        /// console every frame.
        /// </summary>
        public string text = "";
        /// <summary>
        /// Keys polled in this order during name entry. The loop stops at the first released key,
        /// so at most one character is added per frame; if A and B are released in the same frame,
        /// only "a" is kept.
        /// </summary>
        Keys[] keysToCheck = new Keys[] {
            Keys.A, Keys.B, Keys.C, Keys.D,
            Keys.E, Keys.F, Keys.G, Keys.H,
            Keys.I, Keys.J, Keys.K, Keys.L,
            Keys.M, Keys.N, Keys.O, Keys.P,
            Keys.Q, Keys.R, Keys.S, Keys.T,
            Keys.U, Keys.V, Keys.W, Keys.X,
            Keys.Y, Keys.Z, Keys.Back, Keys.Space, Keys.D1,Keys.D2,Keys.D3,Keys.D4,Keys.D5,Keys.D6,Keys.D7
            ,Keys.D8,Keys.D9,Keys.D0,Keys.OemBackslash ,Keys.OemComma,Keys.OemPeriod, Keys.OemMinus
        };
        #endregion

        #region Texture2D

        public Texture2D B;
        /// <summary>
        /// Drawn at (5, 670) on the Help screen when Intro reports no controller connected.
        /// </summary>
        public Texture2D ESC;

        #endregion

        #region Spritefonts

        #endregion

        /// <summary>
        /// High-score object. Init runs at the end of LoadContent and again every five seconds in
        /// the Highscore state. Send gets the typed name, score and wave when the player confirms a
        /// name.
        /// </summary>
        public Score scoreclass;
        public static SpriteFont Scorefont;
        
        #region timer
        /// <summary>
        /// Countdown in seconds for reloading the Highscore screen. It starts at 5 and is set back
        /// to 5 after each reload.
        /// </summary>
        float timer = 5;
        #endregion

        /// <summary>
        /// Caps the enemy batches per wave, counted by MoreWaves. With maxwaves 3 and MoreWaves
        /// reset to 1, the spawn check can fire at most twice in a wave (1 to 2, then 2 to 3). Once
        /// MoreWaves reaches maxwaves, clearing the field ends the wave.
        /// </summary>
        public float maxwaves = 3f;
        /// <summary>
        /// Seconds after which the next batch spawns even if enemies are still alive, compared
        /// against spawntimer.
        /// </summary>
        public float waitingtime = 20f;

        #region PickupObjects

        /// <summary>
        /// Texture for the double-XP pickup, 64x64 frames in a 9x2 grid.
        /// </summary>
        public Texture2D XPPick;

        #endregion

        #region Alienskott

        public Texture2D ShotgunBulletTex;

        /// <summary>
        /// Texture for shooting-enemy bullets from wave 10 on. Those bullets carry Damage 10
        /// instead of the 20 used on earlier waves.
        /// </summary>
        public Texture2D AlienBulletUpgTex;
        #endregion

        #region Alien

        public Texture2D ShootingEnemyUpgTex;

        public Texture2D ZombieUpgTex;

        /// <summary>
        /// Full-screen overlay drawn on top of the Singleplayer view whenever Bertil.Health is 20
        /// or lower.
        /// </summary>
        public Texture2D NearDeath;
        public bool HasGivenPenalty = false;

        public float LowHealthVol;

        public bool LowHealthAlreadyPlayed;

        public bool PlayLowHealth;

        public Song LowHealth;

        #endregion

        #region PickUps

        /// <summary>
        /// One sound for all pickups: it plays when health, armor or double-XP items are taken.
        /// </summary>
        public SoundEffect PickUpArmor;

        /// <summary>
        /// ArmorPick uses 15 frames in one row; HealthPick below uses an 8x2 grid. Both have 64x64
        /// frames.
        /// </summary>
        public Texture2D ArmorPick;

        public Texture2D HealthPick;

        #endregion

        #region Turret

        /// <summary>
        /// Becomes true in the first Update after Bertil.TurretLevel reaches 1, in the same step
        /// that creates BertilsTurret. Every turret access in this class first checks this flag,
        /// since the turret field stays null until then. The game-over reset sets it back to false.
        /// </summary>
        public bool TurretExist;

        /// <summary>
        /// TurretStativTex goes to the Turret constructor, while TurretTornTex below is assigned to
        /// its Texture property.
        /// </summary>
        public Texture2D TurretStativTex;

        public Texture2D TurretTornTex;

        /// <summary>
        /// Turret shot texture, loaded from the Missile asset and drawn with a 15x15 frame.
        /// </summary>
        public Texture2D TurretBulletTex;

        #endregion

        #region Messages

        /// <summary>
        /// Font for AchievementMessages. Their positions are still measured with MessageFont in
        /// Draw.
        /// </summary>
        public static SpriteFont AchievementFont;

        /// <summary>
        /// Wave and boss reward messages. Each one is removed once its red channel is 10 or lower
        /// while it is fading down.
        /// </summary>
        public List<MessageBox> AchievementMessages = new List<MessageBox>();

        /// <summary>
        /// Kill messages. Each one is removed once its red channel has dropped to 90 or lower, with
        /// no check on fade direction.
        /// </summary>
        public List<MessageBox> Messages = new List<MessageBox>();

        /// <summary>
        /// Loaded from the AboutFont asset in Initialize.
        /// </summary>
        public static SpriteFont BiggerUpgradeFont;

        private About about;

        #endregion

        /// <summary>
        /// Shotgun pellet texture. It is loaded in Initialize rather than LoadContent, so it exists
        /// before any Singleplayer frame.
        /// </summary>
        public Texture2D ShotgunBullet;

        /// <summary>
        /// The player's turret. It stays null until TurretExist becomes true.
        /// </summary>
        public Turret BertilsTurret;

        /// <summary>
        /// Seconds since the last enemy batch, added each Singleplayer frame while a wave runs. It
        /// is set to 0 when a batch spawns, when a wave or the boss ends, and on death.
        /// </summary>
        public float spawntimer;

        /// <summary>
        /// Played together with AlienKilled when a zombie dies.
        /// </summary>
        public SoundEffect ZombieDies;

        #region Upgrades

        /// <summary>
        /// Upgrade screen object. Its ResetUpgrades call in the game-over reset undoes all
        /// purchased upgrades.
        /// </summary>
        public Upgrades upgrades;

        #endregion
        
        /// <summary>
        /// In the Story state, MediaPlayer.Stop is called after the volume reaches zero only if
        /// this is true.
        /// </summary>
        public static bool StorySong_Played;




        public string KillText;

        /// <summary>
        /// Played for every enemy death, whatever the enemy type.
        /// </summary>
        public SoundEffect AlienKilled;

        public Color KillMessageColor;
        
        #region FPS counter
        
        /// <summary>
        /// Simple FPS counter. Draw increments _total_frames, and Update adds elapsed milliseconds;
        /// once a full second has passed, the count is copied to _fps and both are zeroed. For
        /// example, 60 draws in 1000 ms show FPS=60 in the debug console.
        /// </summary>
        private int _total_frames = 0;
        private float _elapsed_time = 0.0f;
        private float _fps = 0;

        /// <summary>
        /// Counts enemy batches in the current wave, starting at 1. ResetToNewWave sets it back to
        /// 1, and the debug console shows it as MoreWaves / maxwaves.
        /// </summary>
        public int MoreWaves = 1;
        
        #endregion

        #region Fonts

        /// <summary>
        /// KillFont and MessageFont are static so other classes can draw with them. MessageFont
        /// also sets the layout of both message lists in Draw.
        /// </summary>
        public static SpriteFont KillFont;

        public static SpriteFont MessageFont;

        #endregion
        #region BoolCheck
        public bool EnemyKilledMessage = false;
        #endregion
        
        #region Class GameState

        /// <summary>
        /// Static so any class can switch screens. The switch in Update and the one in Draw both
        /// read it, and it starts at Intro.
        /// </summary>
        public static GameState gamestate = GameState.Intro;

        /// <summary>
        /// Gamestate variable. This determines how the game handles its updates and so on
        /// </summary>
        public enum GameState
        {
            Singleplayer, //Instead of Game this is Singleplayer since it'll be easier to show that this mode is in Singleplayer
            Story,
            /// <summary>
            /// No update or draw work happens in this state; both switch branches are empty.
            /// </summary>
            Settings,
            Main,
            /// <summary>
            /// Selecting this state makes both Update and Draw call Exit.
            /// </summary>
            Exit,
            Pause,
            /// <summary>
            /// The start state. Update sets Intro.nextgamestate to 1 every frame before updating
            /// it.
            /// </summary>
            Intro,
            Upgrades,
            Highscore,
            GameOver,
            Lobby,
            About,
            Help
        }
        #endregion

        /// <summary>
        /// Set up in the constructor from Settings. F3 toggles it to full screen at run time.
        /// </summary>
        private GraphicsDeviceManager graphics;
        /// <summary>
        /// Created in LoadContent. Draw opens one Begin/End pair around all drawing in a frame.
        /// </summary>
        private SpriteBatch spriteBatch;

        private List<int> PowerUpChance = new List<int>();

        /// <summary>
        /// Pickup lists filled when enemies die and cleared by ResetToNewWave. Health, armor and XP
        /// items are removed once their size is 0.1 or lower after updating.
        /// </summary>
        private List<PowerUp> HealthItem = new List<PowerUp>();
        private List<PowerUp> ArmorItem = new List<PowerUp>();
        private List<PowerUp> XPItem = new List<PowerUp>();
        private List<PowerUp> AmmoItem = new List<PowerUp>();

        #region Texture2D

        private Texture2D TitleScreen;
        /// <summary>
        /// Both backgrounds are drawn with Bertil.FadeOutColor. Background2 goes under the lasers
        /// and Background1 over them, so lasers appear beneath the Background1 layer.
        /// </summary>
        private Texture2D Background1;
        private Texture2D Background2;
        /// <summary>
        /// ResetToNewWave sets this to true; nothing in this class sets it back.
        /// </summary>
        public bool ResetWaveStringBool = false;

        private Texture2D AlienTex;
        private Texture2D ZombieTex;
        private Texture2D ShootingEnemyTex;
        private Texture2D PipeBeardTex;
        private Texture2D AlienBulletTex;

        #endregion

        #region Why Does This Exist

        /// <summary>
        /// Instance should just be here so i can call this class in Player, mainly so i can call the fade out timer.
        /// </summary>
        public static Core instance;
        /// <summary>
        /// Counts aliens added in the current batch. Zombies and shooting enemies are added only
        /// once it is at least 3, and it goes back to 0 at the end of each batch.
        /// </summary>
        public int counter = 0;
        /// <summary>
        /// Core's own flag, separate from Bertil.newWave. The spawn timer advances only while it is
        /// false.
        /// </summary>
        public bool newWave = false;
        
        /// <summary>
        /// Settings.Randomizer.Next(1, 4) gives 1, 2 or 3.
        /// </summary>
        public float randomSpeed;

        /// <summary>
        /// Played each time a contact enemy's damage timer lets it hurt the player.
        /// </summary>
        SoundEffect Bite;

        #endregion
        /// <summary>
        /// Default lists
        /// </summary>
        public List<Enemy> Alien = new List<Enemy>();
        /// <summary>
        /// Zombie and Retarded are the other two contact-enemy lists. Each Singleplayer frame moves
        /// them, bounces them apart and checks them against every player shot list.
        /// </summary>
        public List<Enemy> Zombie = new List<Enemy>();
        public List<Enemy> Retarded = new List<Enemy>();
        /// <summary>
        /// Player shots are kept in separate lists because each kind has its own hit rule: bullets
        /// disappear on the first hit, lasers and flames stay, and grenades stop and play out their
        /// explosion frames.
        /// </summary>
        List<Shot> Grenades = new List<Shot>();
        List<Shot> Bullets = new List<Shot>();
        List<Shot> Lasers = new List<Shot>();
        List<Shot> Flame = new List<Shot>();
        List<Shot> AlienBullet = new List<Shot>();
        List<Shot> TurretBullet = new List<Shot>();
        /// <summary>
        /// The 3 is only the starting capacity; the list grows when a batch adds more shooting
        /// enemies.
        /// </summary>
        public List<ShootingEnemy> ShootingAlien = new List<ShootingEnemy>(3);
        List<bool> KillMessage = new List<bool>();
        /// <summary>
        /// Small-gun shots from the boss. They bounce between X 455 and 910 and are removed when
        /// they touch the player.
        /// </summary>
        public List<Shot> BossBombs = new List<Shot>();
        public Texture2D BossBombsTex;

        ///These are all of the classes(i hate that word)
        #region Classes
        public static SpriteFont HUDFont;
        public static SpriteFont HUDBigFont;
        /// <summary>
        /// keyboard and prevKeyboard are sampled at the start of Update and copied at its end. This
        /// lets CheckKeyboard compare this frame with the last one.
        /// </summary>
        KeyboardState keyboard;
        KeyboardState prevKeyboard;
        private Texture2D Bullet;
        /// <summary>
        /// Purple flame sheet, 58x58 frames with nine frames along X.
        /// </summary>
        private Texture2D FlameTex;
        /// <summary>
        /// Main menu object. Its selected index, 0 to 4, also picks the background Draw puts behind
        /// it.
        /// </summary>
        private MainMenu Main;
        private Lobby lobby;
        private Scrolling scrolling;
        public GameOver gameover;
        /// <summary>
        /// Intro and Story are two instances of the same class with different asset paths. Intro
        /// gets nextgamestate 1 and Story gets nextgamestate 2.
        /// </summary>
        private Intro Intro;
        private Intro Story;
        private Intro End;
        /// <summary>
        /// The player. It is created in LoadContent, so Update relies on LoadContent having run
        /// first, which base.Initialize ensures.
        /// </summary>
        private Player Bertil;
        public bool Paused;
        private Pause pause;
        public bool nextWave;

        /// <summary>
        /// Gamepad state for player one, kept as a current/previous pair like the keyboard so
        /// CheckGamepad can detect presses.
        /// </summary>
        private GamePadState gamepad;
        private GamePadState prevGamepad;

        /// <summary>
        /// The boss. It stays null until the first boss fight creates it, and it is only used while
        /// BossFight is true.
        /// </summary>
        private Boss PipeBeard;
        #endregion

        /// <summary>
        /// Sets the static instance first, so any object created later, including the Player in
        /// LoadContent, can reach this Core.
        /// </summary>
        public Core()
        {
            instance = this;
            graphics = new GraphicsDeviceManager(this);
            // Back-buffer size and full-screen mode come from Settings. The same Settings width
            // and height are used for all screen-relative positions in this class.
            graphics.PreferredBackBufferWidth = Settings.ScreenWidth;
            graphics.PreferredBackBufferHeight = Settings.ScreenHeigth;
            graphics.IsFullScreen = Settings.Fullscreen;
            // Builds the window title from the calling assembly's version as Major.Minor.Build
            // followed by "A"; version 1.2.3 gives "Version: 1.2.3A".
            Window.Title = "Bertil: Alien Hunter  Version: " + System.Reflection.Assembly.GetCallingAssembly().GetName().Version.Major + "." + System.Reflection.Assembly.GetCallingAssembly().GetName().Version.Minor + "." + System.Reflection.Assembly.GetCallingAssembly().GetName().Version.Build + "A";
            // Content.Load paths below are relative to this root, such as
            // "Material/Graphics/Title".
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Creates the menu and screen objects before base.Initialize, because the framework calls
        /// LoadContent from inside base.Initialize and LoadContent calls LoadContent on these
        /// objects.
        /// </summary>
        protected override void Initialize()
        {
            lobby = new Lobby();
            Bite = Content.Load<SoundEffect>("Material/Soundeffects/Bite");
            // Only the first Intro gets Initialize here. Both get LoadContent later.
            Intro = new Intro("Material/Graphics/IntroversialLogotypeAnimationSystem");
            Story = new Intro("Material/Graphics/Storyintro");
            BiggerUpgradeFont = Content.Load<SpriteFont>("Material/Fonts/AboutFont");
            TitleScreen = Content.Load<Texture2D>("Material/Graphics/Title");
            AchievementFont = Content.Load<SpriteFont>("Material/Fonts/AchievementFont");
            scoreclass = new Score();
            upgrades = new Upgrades();
            about = new About();
            Main = new MainMenu();
            pause = new Pause();
            gameover = new GameOver();
            // Draws a random 1, 2 or 3 once at start-up.
            randomSpeed = Settings.Randomizer.Next(1, 4);
            // Each background layer gets two copies of its texture: one rectangle covers the
            // screen and a second of the same size starts one screen height lower, at Y =
            // Settings.ScreenHeigth.
            scrolling = new Scrolling(Content.Load<Texture2D>("Material/Graphics/Scrolling1"), Content.Load<Texture2D>("Material/Graphics/Scrolling1"), Content.Load<Texture2D>("Material/Graphics/Stars"), Content.Load<Texture2D>("Material/Graphics/Stars"), new Rectangle(0, 0, Settings.ScreenWidth, Settings.ScreenHeigth), new Rectangle(0, Settings.ScreenHeigth, Settings.ScreenWidth, Settings.ScreenHeigth), new Rectangle(0, 0, Settings.ScreenWidth, Settings.ScreenHeigth), new Rectangle(0, Settings.ScreenHeigth, Settings.ScreenWidth, Settings.ScreenHeigth));
            Intro.Initialize();
            HUDBigFont = Content.Load<SpriteFont>("Material/Fonts/HUDBigFont");
            MessageFont = Content.Load<SpriteFont>("Material/Fonts/MessageFont");
            ShotgunBullet = Content.Load<Texture2D>("Material/Graphics/ShotgunSkott");
            // We want to hide the cursor in the game
            IsMouseVisible = false;
            // Must stay last: base.Initialize runs LoadContent, which needs the objects created
            // above.
            base.Initialize();
        }

        /// <summary>
        /// Loads textures, sounds and fonts, then calls LoadContent on each screen object and the
        /// player. Player creation sits here because it needs the Crosshair texture loaded a few
        /// lines earlier.
        /// </summary>
        protected override void LoadContent()
        {
            BossBig = Content.Load<Texture2D>("Material/Graphics/BossBig");
            BossSmall = Content.Load<Texture2D>("Material/Graphics/BossSmall");
            // Integer (1, 1, 1) starts the banner almost black. The fade in Update brightens it
            // from this value.
            WaveCompletedColor = new Color(1, 1, 1);
            WaveCompleted = Content.Load<Texture2D>("Material/Graphics/WaveCompleted");
            ABOUT = Content.Load<Texture2D>("Material/Backgrounds/ABOUT");
            EXIT = Content.Load<Texture2D>("Material/Backgrounds/EXIT");
            HELP = Content.Load<Texture2D>("Material/Backgrounds/HELP");
            PLAY = Content.Load<Texture2D>("Material/Backgrounds/PLAY");
            HIGHSCORE = Content.Load<Texture2D>("Material/Backgrounds/HIGHSCORE");
            RetardedAlien = Content.Load<Texture2D>("Material/Graphics/RetardedAlien");
            CannonSkott = Content.Load<Texture2D>("Material/Graphics/CannonSkott");
            Laser1 = Content.Load<Texture2D>("Material/Graphics/lasers/1");
            Laser2 = Content.Load<Texture2D>("Material/Graphics/lasers/2");
            Laser3 = Content.Load<Texture2D>("Material/Graphics/lasers/3");
            Laser4 = Content.Load<Texture2D>("Material/Graphics/lasers/4");
            FlameTex = Content.Load<Texture2D>("Material/Graphics/Purple fire");
            MinigunSkott = Content.Load<Texture2D>("Material/Graphics/MinigunSkott");
            Grenade = Content.Load<Texture2D>("Material/Graphics/GrenadeLauncher");
            Arrows = Content.Load<Texture2D>("Material/Graphics/Arrows");
            DPAD = Content.Load<Texture2D>("Material/Graphics/DPAD");
            B = Content.Load<Texture2D>("Material/Graphics/ESCB");
            ESC = Content.Load<Texture2D>("Material/Graphics/ESC");
            NearDeath = Content.Load<Texture2D>("Material/Graphics/NearDeath");
            PickUpArmor = Content.Load<SoundEffect>("Material/Soundeffects/PickUpArmor");
            ArmorPick = Content.Load<Texture2D>("Material/Graphics/ArmorPick");
            HealthPick = Content.Load<Texture2D>("Material/Graphics/HealthPick");
            KillMessageColor = new Color(255, 255, 255);
            KillText = "Alien killed! +150 Score, +45 Credits!";
            TurretBulletTex = Content.Load<Texture2D>("Material/Graphics/Missile");
            // The only SpriteBatch in the game; Draw's Begin and End calls rely on it existing.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Each screen object loads its own assets through the shared ContentManager.
            Intro.LoadContent(Content);
            Story.LoadContent(Content);
            Main.LoadContent(Content);
            pause.LoadContent(Content);
            gameover.LoadContent(Content);
            lobby.LoadContent(Content);
            upgrades.LoadContent(Content);
            #region Textures         
            AlienTex = Content.Load<Texture2D>("Material/Graphics/Grön alien");
            AlienBulletTex = Content.Load<Texture2D>("Material/Graphics/Alien skott");
            ShootingEnemyTex = Content.Load<Texture2D>("Material/Graphics/Röd alien");
            // Loaded into a local only to be handed to the new Player's Crosshair property.
            Texture2D Crosshair = Content.Load<Texture2D>("Material/Graphics/Crosshair");
            Bullet = Content.Load<Texture2D>("Material/Graphics/Skott");
            HUDFont = Content.Load<SpriteFont>("Material/Fonts/HUDFont");
            Background1 = Content.Load<Texture2D>("Material/Graphics/Background/1");
            Background2 = Content.Load<Texture2D>("Material/Graphics/Background/2");
            KillFont = Content.Load<SpriteFont>("Material/Fonts/KillFONT");
            AlienKilled = Content.Load<SoundEffect>("Material/Soundeffects/Killed");
            ZombieTex = Content.Load<Texture2D>("Material/Graphics/Zombie");
            ZombieDies = Content.Load<SoundEffect>("Material/Soundeffects/ZombieDeath");
            upgrades.LoadContent(Content);
            about.LoadContent(Content);
            TurretTornTex = Content.Load<Texture2D>("Material/Graphics/TurretTorn");
            TurretStativTex = Content.Load<Texture2D>("Material/Graphics/TurretStativ");
            ZombieUpgTex = Content.Load<Texture2D>("Material/Graphics/ZombieUpg");
            ShootingEnemyUpgTex = Content.Load<Texture2D>("Material/Graphics/SoldierUpg");
            AlienBulletUpgTex = Content.Load<Texture2D>("Material/Graphics/Alien skott upg");
            XPPick = Content.Load<Texture2D>("Material/Graphics/DoubleXP");
            Scorefont = Content.Load<SpriteFont>("Material/Fonts/Highscore");
            keyboardfont = Content.Load<SpriteFont>("Material/Fonts/keyboardmessageFont");
            PipeBeardTex = Content.Load<Texture2D>("Material/Graphics/Boss");
            BossBombsTex = Content.Load<Texture2D>("Material/Graphics/Skott");
            RedBomb = Content.Load<Texture2D>("Material/Graphics/RedBomb");
            BlueBomb = Content.Load<Texture2D>("Material/Graphics/BlueBomb");
            // The player starts with Speed 5, Health 100, Armor 100, a collision radius of 40 and
            // one 100x100 frame. The game-over reset puts Speed and Health back to these values.
            Bertil = new Player(PlayerIndex.One)
            {
                Crosshair = Crosshair,
                Speed = 5,
                newWave = true, 
                CollisionRadius = 40,
                Health = 100,
                Armor = 100,
                frameSize = new Point(100, 100),
                totalFrames = new Point(1, 1),
                Fps = 0
            };
            RifleSkott = Content.Load<Texture2D>("Material/Graphics/RifleSkott");
            RifleUpgSkott = Content.Load<Texture2D>("Material/Graphics/RifleUpgSkott");

            // Runs after the object initializer, so the Player can use values such as Crosshair
            // while loading.
            Bertil.LoadContent(Content);
            #endregion
            EnterNameTx = Content.Load<Texture2D>("Material/Graphics/Enter Name");
            HighscoreBackground = Content.Load<Texture2D>("Material/Graphics/Highscore");
            // Loads the high-score data once at start-up. The Highscore state reloads it every
            // five seconds.
            scoreclass.Init();
        }

        protected override void UnloadContent() { }
        /// <summary>
        /// Prepares for the next wave: it resets the player's wave state, fade colour and wave
        /// text, sets MoreWaves back to 1 so batch counting restarts, and empties the pickup lists.
        /// Enemy and shot lists are left alone. It is called from the Lobby state and from the
        /// game-over reset.
        /// </summary>
        public void ResetToNewWave()
        {
            ResetWaveStringBool = true;
            Bertil.newWave = true;
            Bertil.FadeOut = false;
            Bertil.Reset();
            Bertil.ResetFadeOutColor();
            Bertil.ResetWaveString();
            MoreWaves = 1;
            HealthItem.Clear();
            ArmorItem.Clear();
            XPItem.Clear();
            AmmoItem.Clear();
        }
        /// <summary>
        /// Lets other classes reach the player through Core.instance.
        /// </summary>
        public Player GetBertil()
        {
            
            return Bertil;
        }

        /// <summary>
        /// Returns null until the player has reached turret level 1 and Update has created the
        /// turret.
        /// </summary>
        public Turret GetBertilsTurret()
        {
            
            return BertilsTurret;
        }
        /// <summary>
        /// Advances the game by one frame. It creates the turret when first needed, ages messages,
        /// updates the FPS counter, samples input, then runs the branch for the current gamestate.
        /// The input samples are saved as previous state at the end.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // Writes the current name-entry text to the console every frame.
            Console.WriteLine("Name: " + text);
            // Creates the turret once. TurretExist keeps this from running again until a game-over
            // reset clears it.
            if (Bertil.TurretLevel >= 1 && TurretExist == false)
            {
                // The turret sits at (500, 550) with a 350-pixel range and 30 damage per missile.
                // Its damagetimer of 65 is the number of frames between missiles while it is
                // firing.
                BertilsTurret = new Turret(TurretStativTex)
                {
                    Position = new Vector2(500, 550),
                    Texture = TurretTornTex,
                    RangeRadius = 350,
                    Damage = 30,
                    damagetimer = 65
                };
                TurretExist = true;
            }
            
            #region Messages
            // Updates each message and removes it once its red channel is 90 or lower. The i--
            // after RemoveAt makes the next pass look at the entry that moved into this slot.
            for (int i = 0; i < Messages.Count; i++)
            {
                Messages[i].Update(gameTime);
                if (Messages[i].MessageColor.R <= 90)
                {
                    Messages.RemoveAt(i--);
                }
            }
            for (int i = 0; i < AchievementMessages.Count; i++)
            {
                AchievementMessages[i].Update(gameTime);
                // Achievement messages are removed only while fading down, so their low starting
                // colour does not remove them before they have faded in.
                if (AchievementMessages[i].MessageColor.R <= 10 && AchievementMessages[i].FadeDown == true)
                {
                    AchievementMessages.RemoveAt(i--);
                }
            }
            #endregion
            
            #region FPS counter
            // Adds elapsed milliseconds. When a second has built up, the frames counted by Draw
            // become the shown FPS.
            _elapsed_time += (float)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (_elapsed_time >= 1000.0f)
            {
                _fps = _total_frames;
                _total_frames = 0;
                _elapsed_time = 0;
            }
            
            #endregion
            
            // Reads current input before the state switch, so every branch and every CheckKeyboard
            // or CheckGamepad call this frame sees the same snapshot.
            keyboard = Keyboard.GetState();
            gamepad = GamePad.GetState(PlayerIndex.One);

            // F3 toggles full screen when the key is released, as CheckKeyboard reports releases.
            if (CheckKeyboard(Keys.F3))
            {
                graphics.ToggleFullScreen();
            }

            // The background scrolling is updated in About, Lobby, Main, Pause, Highscore,
            // GameOver and Singleplayer, but not in Upgrades, Intro, Story or Help.
            switch (gamestate)
            {
                case GameState.About:
                    about.Update(gameTime);
                    scrolling.Update(gameTime);
                    break;
                case GameState.Lobby:
                    lobby.Update(gameTime);
                    scrolling.Update(gameTime);
                    // Set by the lobby when the next wave should be prepared. ResetToNewWave runs
                    // on every Lobby frame in which this is true.
                    if (lobby.ResetNewWaveBool == true)
                    {
                        ResetToNewWave();
                    }
                    break;
                case GameState.Main:
                    scrolling.Update(gameTime);
                    Main.Update(gameTime);
                    break;
                case GameState.Singleplayer:
                // Banner fade during the wave-end fade-out. Starting from R = 1 and adding 4 per
                // frame, R reaches 241 after 60 frames and the direction flips. Subtracting 3 per
                // frame reaches 10 after 77 more frames, which ends the cycle and hides the
                // banner.
                if (Bertil.FadeOut == true)
                {
                    if (FadingUp == true)
                    {
                        // Byte channels are raised together so the tint stays grey. The limit of
                        // 240 keeps R + 4 below 255.
                        WaveCompletedColor.R += 4;
                        WaveCompletedColor.G += 4;
                        WaveCompletedColor.B += 4;
                        if (WaveCompletedColor.R >= 240)
                        {
                            FadingUp = false;
                            FadingDown = true;
                        }
                    }

                    if (FadingDown == true)
                    {
                        WaveCompletedColor.R -= 3;
                        WaveCompletedColor.G -= 3;
                        WaveCompletedColor.B -= 3;
                        if (WaveCompletedColor.R <= 10)
                        {
                            FadingUp = true;
                            FadingDown = false;
                            // Resets the direction for the next fade and stops the banner from
                            // being drawn again.
                            ShowWaveCompleted = false;


                        }
                    }
                }
                
                    #region Turretstuff
                    // The turret is updated only once it exists, since BertilsTurret is null
                    // before that.
                    if (TurretExist == true) BertilsTurret.Update(gameTime);
                    #endregion

                    #region PowerUps
                    // Each pickup is updated first, then dropped once its size is 0.1 or lower.
                    for (int i = 0; i < HealthItem.Count; i++)
                    {
                        HealthItem[i].Update(gameTime);
                        if (HealthItem[i].size <= 0.1f) HealthItem.RemoveAt(i);
                    }
                    for (int i = 0; i < ArmorItem.Count; i++)
                    {
                        ArmorItem[i].Update(gameTime);

                        if (ArmorItem[i].size <= 0.1f) ArmorItem.RemoveAt(i);
                    }
                    
                    for (int i = 0; i < XPItem.Count; i++)
                    {
                        XPItem[i].Update(gameTime);
                        if (XPItem[i].size <= 0.1f) XPItem.RemoveAt(i);
                    }
                    
                    for (int i = 0; i < AmmoItem.Count; i++)
                    {
                        AmmoItem[i].Update(gameTime);
                    }
                    #endregion
                    #region Whatever is this doing here
                    // Clears the player's reload display flag whenever no wave is running.
                    if (Bertil.WaveInProgress == false)
                    {
                        Bertil.HUDReload = false;
                    }

                    scrolling.Update(gameTime);
                    #endregion

                    #region Player, shots and hits
                    // The player updates before the shot code below, so fire flags set this frame
                    // are turned into shots in this same frame.
                    Bertil.Update(gameTime);
                    for (int i = 0; i < ShootingAlien.Count; i++) ShootingAlien[i].Update(gameTime);
                    for (int i = 0; i < Retarded.Count; i++) Retarded[i].Update(gameTime);

                    // While the turret is firing, damagetimer counts down one per frame. At zero
                    // or below, one missile is emitted and firing stops until the turret reports a
                    // target in range again.
                    if (TurretExist == true)
                    {
                        if (BertilsTurret.IsFiring)
                        {

                            BertilsTurret.damagetimer--;
                            if (BertilsTurret.damagetimer <=0)
                            {
                                // The missile points along the turret angle plus 90 degrees: at
                                // angle 0, Direction is (cos 90°, sin 90°) = (0, 1), so it moves
                                // down the screen. It spawns one unit from the turret position and
                                // moves at the player's speed plus 5, which is 10 at the default
                                // speed of 5.
                                TurretBullet.Add(new Shot()
                                {
                                    frameSize = new Point(15, 15),
                                    totalFrames = new Point(1, 1),
                                    Texture = TurretBulletTex,
                                    Angle = BertilsTurret.Angle,
                                    Direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(MathHelper.ToDegrees(BertilsTurret.Angle) + 90)), (float)Math.Sin(MathHelper.ToRadians(MathHelper.ToDegrees(BertilsTurret.Angle) + 90))),
                                    Position = new Vector2((float)Math.Cos(BertilsTurret.Angle), (float)Math.Sin(BertilsTurret.Angle)) + BertilsTurret.Position,
                                    Speed = Bertil.Speed + 5,
                                    Power = BertilsTurret.BulletStrenght,
                                });
                        

                                BertilsTurret.IsFiring = false;
                                // Restores the turret's delay before its next missile.
                                BertilsTurret.damagetimerreset();
                            }
                            
                        }
                    }

                    #region Shoot
                    
                    //Shoot
                    if (Bertil.RifleWeaponFired)
                    {
                        // Rifle shot. It spawns 25 pixels from the player along (cos Angle, sin
                        // Angle) and flies along Angle plus 90 degrees. At Angle 0 it starts at
                        // Position + (25, 0) with Direction (0, 1) and speed 15 at the default
                        // player speed of 5.
                        Bullets.Add(new Shot()
                        {
                            frameSize = new Point(22, 13),
                            totalFrames = new Point(1, 1),
                            Texture = RifleSkott,
                            Angle = MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90),
                            Direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90)), (float)Math.Sin(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90))),
                            Position = new Vector2((float)(25 * Math.Cos(Bertil.Angle)), (float)(25 * Math.Sin(Bertil.Angle))) + Bertil.Position,
                            Speed = Bertil.Speed + 10,
                            Power = Bertil.BulletStrenght,
                        });
                        // The shot's Power is copied from BulletStrenght, which is then zeroed.
                        // The fire flag is cleared so each flag produces only one shot.
                        Bertil.BulletStrenght = 0;
                        Bertil.RifleWeaponFired = false;
                    }
                    // Shotgun: three pellets from the same point, flying at 80, 90 and 100 degrees
                    // past the player angle, which makes a 20-degree fan. Each moves at the
                    // player's speed plus 5.
                    if (Bertil.ShotgunWeaponFired)
                    {
                        Bullets.Add(new Shot()
                        {
                            frameSize = new Point(22, 13),
                            totalFrames = new Point(1, 1),
                            Texture = ShotgunBullet,
                            Angle = MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90),
                            Direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 80)), (float)Math.Sin(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 80))),
                            Position = new Vector2((float)(25 * Math.Cos(Bertil.Angle)), (float)(25 * Math.Sin(Bertil.Angle))) + Bertil.Position,
                            Speed = Bertil.Speed + 5,
                            Power = Bertil.BulletStrenght,
                        });
                        Bullets.Add(new Shot()
                        {
                            frameSize = new Point(22, 13),
                            totalFrames = new Point(1, 1),
                            Texture = ShotgunBullet,
                            Angle = MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90),
                            Direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90)), (float)Math.Sin(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90))),
                            Position = new Vector2((float)(25 * Math.Cos(Bertil.Angle)), (float)(25 * Math.Sin(Bertil.Angle))) + Bertil.Position,
                            Speed = Bertil.Speed + 5,
                            Power = Bertil.BulletStrenght,
                        });
                        Bullets.Add(new Shot()
                        {
                            frameSize = new Point(22, 13),
                            totalFrames = new Point(1, 1),
                            Texture = ShotgunBullet,
                            Angle = MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90),
                            Direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 100)), (float)Math.Sin(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 100))),
                            Position = new Vector2((float)(25 * Math.Cos(Bertil.Angle)), (float)(25 * Math.Sin(Bertil.Angle))) + Bertil.Position,
                            Speed = Bertil.Speed + 5,
                            Power = Bertil.BulletStrenght,
                        });
                        Bertil.BulletStrenght = 0;
                        Bertil.ShotgunWeaponFired = false;
                    }
                    // Minigun: one small shot per fire flag, aimed like the rifle but 5 slower.
                    if (Bertil.MiniFired)
                    {
                        Bullets.Add(new Shot()
                        {
                            frameSize = new Point(15, 9),
                            totalFrames = new Point(1, 1),
                            Texture = MinigunSkott,
                            Angle = MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90),
                            Direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90)), (float)Math.Sin(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90))),
                            Position = new Vector2((float)(25 * Math.Cos(Bertil.Angle)), (float)(25 * Math.Sin(Bertil.Angle))) + Bertil.Position,
                            Speed = Bertil.Speed + 5,
                            Power = Bertil.BulletStrenght,
                        });
                        Bertil.BulletStrenght = 0;
                        Bertil.MiniFired = false;
                    }
                    // Cannon: two parallel shots. Their X offsets use 35 and -30 times cos(Angle),
                    // so at Angle 0 they start 65 pixels apart on either side of the player.
                    if (Bertil.CannonFired)
                    {
                        Bullets.Add(new Shot()
                        {
                            frameSize = new Point(15, 9),
                            totalFrames = new Point(1, 1),
                            Texture = CannonSkott,
                            Angle = MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90),
                            Direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90)), (float)Math.Sin(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90))),
                            Position = new Vector2((float)(35 * Math.Cos(Bertil.Angle)), (float)(25 * Math.Sin(Bertil.Angle))) + Bertil.Position,
                            Speed = Bertil.Speed + 5,
                            Power = Bertil.BulletStrenght,
                        });
                        Bullets.Add(new Shot()
                        {
                            frameSize = new Point(15, 9),
                            totalFrames = new Point(1, 1),
                            Texture = CannonSkott,
                            Angle = MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90),
                            Direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90)), (float)Math.Sin(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90))),
                            Position = new Vector2((float)(-30 * Math.Cos(Bertil.Angle)), (float)(25 * Math.Sin(Bertil.Angle))) + Bertil.Position,
                            Speed = Bertil.Speed + 5,
                            Power = Bertil.BulletStrenght,
                        });
                        Bertil.BulletStrenght = 0;
                        Bertil.CannonFired = false;
                    }
                    // Grenade: starts with Fps 0, and a hit later sets Fps to 20. Its speed is the
                    // player's speed plus 3, the slowest of the bullet-type weapons.
                    if (Bertil.GrenadeLauncherFired)
                    {
                        Grenades.Add(new Shot()
                        {
                            Fps = 0,
                            frameSize = new Point(100, 99),
                            totalFrames = new Point(9, 1),
                            Texture = Grenade,
                            Angle = MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90),
                            Direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90)), (float)Math.Sin(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90))),
                            Position = new Vector2((float)(25 * Math.Cos(Bertil.Angle)), (float)(25 * Math.Sin(Bertil.Angle))) + Bertil.Position,
                            Speed = Bertil.Speed + 3,
                            Power = Bertil.BulletStrenght,
                        });
                        Bertil.BulletStrenght = 0;

                        Bertil.GrenadeLauncherFired = false;
                    }

                    // Flame: three particles in the same 80/90/100-degree fan as the shotgun. Each
                    // carries Bertil.FlameDamage, which is used later as the damage dealt to
                    // regular enemies.
                    if (Bertil.FlameFired)
                    {
                        Flame.Add(new Shot()
                        {
                            Fps = 10,
                            frameSize = new Point(58, 58),
                            totalFrames = new Point(9, 1),
                            Texture = FlameTex,
                            Angle = MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90),
                            Direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 80)), (float)Math.Sin(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 80))),
                            Position = new Vector2((float)(25 * Math.Cos(Bertil.Angle)), (float)(25 * Math.Sin(Bertil.Angle))) + Bertil.Position,
                            Speed = Bertil.Speed + 2,
                            Power = Bertil.BulletStrenght,
                            Damage = Bertil.FlameDamage,
                        });
                        Flame.Add(new Shot()
                        {
                            Fps = 10,
                            frameSize = new Point(58, 58),
                            totalFrames = new Point(9, 1),
                            Texture = FlameTex,
                            Angle = MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90),
                            Direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90)), (float)Math.Sin(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90))),
                            Position = new Vector2((float)(25 * Math.Cos(Bertil.Angle)), (float)(25 * Math.Sin(Bertil.Angle))) + Bertil.Position,
                            Speed = Bertil.Speed + 2,
                            Power = Bertil.BulletStrenght,
                            Damage = Bertil.FlameDamage,
                        });
                        Flame.Add(new Shot()
                        {
                            Fps = 10,
                            frameSize = new Point(58, 58),
                            totalFrames = new Point(9, 1),
                            Texture = FlameTex,
                            Angle = MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90),
                            Direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 100)), (float)Math.Sin(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 100))),
                            Position = new Vector2((float)(25 * Math.Cos(Bertil.Angle)), (float)(25 * Math.Sin(Bertil.Angle))) + Bertil.Position,
                            Speed = Bertil.Speed + 2,
                            Power = Bertil.BulletStrenght,
                            Damage = Bertil.FlameDamage,
                        });
                        Bertil.BulletStrenght = 0;

                        Bertil.FlameFired = false;
                    }
                    // Picks the laser texture and frame size from the player's laser stage. Larger
                    // stages use larger frames, from 18x16 at stage 1 to 64x56 at stage 4.
                    if(instance.GetBertil().savelaserstage==1)
                    {
                        WhichLaser = Laser1;
                        WhichframeSize = new Point(18, 16);
                    }
                    if (instance.GetBertil().savelaserstage == 2)
                    {
                        WhichLaser = Laser2;
                        WhichframeSize = new Point(33, 29);
                    }
                    if (instance.GetBertil().savelaserstage == 3)
                    {
                        WhichLaser = Laser3;
                        WhichframeSize = new Point(49, 43);
                    }
                    if (instance.GetBertil().savelaserstage == 4)
                    {
                        WhichLaser = Laser4;
                        WhichframeSize = new Point(64, 56);
                    }
                    
                    
                    // Laser shot using the texture and frame size just chosen. Its AliveTimer
                    // starts at 0.
                    if (Bertil.LaserFired)
                    {
                        Lasers.Add(new Shot()
                        {
                            Fps = 0,
                            frameSize = WhichframeSize,
                            totalFrames = new Point(1, 1),
                            AliveTimer = 0,
                            Texture = WhichLaser,
                            Angle = MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90),
                            Direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90)), (float)Math.Sin(MathHelper.ToRadians(MathHelper.ToDegrees(Bertil.Angle) + 90))),
                            Position = new Vector2((float)(25 * Math.Cos(Bertil.Angle)), (float)(25 * Math.Sin(Bertil.Angle))) + Bertil.Position,
                            Speed = Bertil.Speed + 2,
                            Power = Bertil.BulletStrenght,
                        });
                        Bertil.BulletStrenght = 0;
                        Bertil.LaserFired = false;
                    }

                    // For each shooting enemy that is firing, damagetimer counts down one per
                    // frame. At zero or below it fires one bullet and waits 110 frames before the
                    // next.
                    for (int i = 0; i < ShootingAlien.Count; i++)
                    {
                        if (ShootingAlien[i].IsFiring == true)
                        {
                            ShootingAlien[i].damagetimer--;
                            if (ShootingAlien[i].damagetimer <= 0)
                            {
                                // From wave 10 the bullet uses the upgraded texture with Damage
                                // 10; below wave 10 it uses the normal texture with Damage 20. The
                                // two Wave checks exclude each other, so only one bullet is added.
                                if (Bertil.Wave >= 10)
                                {
                                    AlienBullet.Add(new Shot()
                                    {
                                        Fps = 0,
                                        frameSize = new Point(23, 23),
                                        totalFrames = new Point(1, 1),
                                        Texture = AlienBulletUpgTex,
                                        Angle = ShootingAlien[i].Angle,
                                        Direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(MathHelper.ToDegrees(ShootingAlien[i].Angle) + 90)), (float)Math.Sin(MathHelper.ToRadians(MathHelper.ToDegrees(ShootingAlien[i].Angle) + 90))),
                                        Position = new Vector2((float)(25 * Math.Cos(ShootingAlien[i].Angle)), (float)(25 * Math.Sin(ShootingAlien[i].Angle))) + ShootingAlien[i].Position,
                                        Speed = Bertil.Speed + 2,
                                        Power = ShootingAlien[i].BulletStrenght,
                                        Damage = 10,
                                    });
                                }
                                if (Bertil.Wave < 10)
                                {
                                    AlienBullet.Add(new Shot()
                                    {
                                        Fps = 0,
                                        frameSize = new Point(23, 23),
                                        totalFrames = new Point(1, 1),
                                        Texture = AlienBulletTex,
                                        Angle = ShootingAlien[i].Angle,
                                        Direction = new Vector2((float)Math.Cos(MathHelper.ToRadians(MathHelper.ToDegrees(ShootingAlien[i].Angle) + 90)), (float)Math.Sin(MathHelper.ToRadians(MathHelper.ToDegrees(ShootingAlien[i].Angle) + 90))),
                                        Position = new Vector2((float)(25 * Math.Cos(ShootingAlien[i].Angle)), (float)(25 * Math.Sin(ShootingAlien[i].Angle))) + ShootingAlien[i].Position,
                                        Speed = Bertil.Speed + 2,
                                        Power = ShootingAlien[i].BulletStrenght,
                                        Damage = 20,
                                    });
                                }
                                ShootingAlien[i].damagetimer = 110;
                            }
                        }
                    }

                    // Lasers are moved and also spun by 0.1 radians per frame.
                    for (int i = 0; i < Lasers.Count; i++)
                    {
                        Lasers[i].Update(gameTime);
                        Lasers[i].Angle += 0.1f;
                    }

                    for (int i = 0; i < Flame.Count; i++)
                    {
                        // Every flame particle has its range set to 500 and its animation rate set
                        // to a random 10 to 49 each frame, so the flames flicker.
                        Flame[i].RangeRadius = 500;
                        Flame[i].Update(gameTime);
                        Flame[i].flame = true;
                        Flame[i].Fps = Settings.Randomizer.Next(10, 50);
                        // After AliveTimer passes 4000, speed drops by 0.1 per frame, and by 0.5
                        // per frame in total after 6000. Direction is then set to ±0.5 on X, once
                        // speed is at or below zero and the player is in range, and to ±1 on Y,
                        // depending on which side of the player the particle is.
                        if (Flame[i].AliveTimer > 4000)
                        {
                            if (Flame[i].AliveTimer > 4000) Flame[i].Speed -= 0.1f;
                            if (Flame[i].AliveTimer > 6000) Flame[i].Speed -= 0.4f;

                            if (Flame[i].IsInRange(Bertil) && Flame[i].Speed <= 0)
                            {
                                if (Flame[i].Position.X > Bertil.Position.X)
                                {
                                    Flame[i].Direction.X = 0.5f;
                                }
                                if (Flame[i].Position.X < Bertil.Position.X)
                                {
                                    Flame[i].Direction.X = -0.5f;
                                }
                            }
                            if (Flame[i].Position.Y > Bertil.Position.Y)
                            {
                                Flame[i].Direction.Y = 1f;
                            }
                            if (Flame[i].Position.Y < Bertil.Position.Y)
                            {
                                Flame[i].Direction.Y = -1f;
                            }
                        }
                        // A particle that touches the player after AliveTimer passes 4000 gives
                        // back one unit of FlameAmmo, unless the flame weapon is reloading, and is
                        // removed.
                        if (Flame[i].Hitbox().Intersects(Bertil.Hitbox()) && Flame[i].AliveTimer > 4000)
                        {
                            if (!Bertil.FlameReloading) Bertil.FlameAmmo++;
                            Flame.RemoveAt(i);
                        }

                    }
                    // Flames outside X 455 to 910 or Y 0 to 786 are removed. The same box is used
                    // for every shot list below.
                    for (int i = 0; i < Flame.Count; i++)
                    {
                        if (Flame[i].Position.X < 455 || Flame[i].Position.X > 910 || Flame[i].Position.Y < 0 ||
                            Flame[i].Position.Y > 786)
                        {
                            Flame.RemoveAt(i);
                        }
                    }
                    // Enemy bullets are removed once their Power becomes negative after updating.
                    for (int i = 0; i < AlienBullet.Count; i++)
                    {
                        AlienBullet[i].Update(gameTime);
                        if (AlienBullet[i].Power < 0) AlienBullet.RemoveAt(i);
                    }
                    for (int i = 0; i < AlienBullet.Count; i++)
                    {
                        if (AlienBullet[i].Position.X < 455 || AlienBullet[i].Position.X > 910 || AlienBullet[i].Position.Y < 0 ||
                            AlienBullet[i].Position.Y > 786) AlienBullet.RemoveAt(i);

                    }

                    // Enemy bullets that touch an alien or a zombie are removed without doing
                    // damage, so those enemies block shots aimed at the player.
                    for (int i = 0; i < AlienBullet.Count; i++)
                    {
                        for (int f = 0; f < Alien.Count; f++)
                        {
                            if (AlienBullet[i].Hitbox().Intersects(Alien[f].Hitbox()))
                            {
                                AlienBullet.RemoveAt(i);
                                break;
                            }
                        }
                    }
                    for (int i = 0; i < AlienBullet.Count; i++)
                    {
                        for (int f = 0; f < Zombie.Count; f++)
                        {
                            if (AlienBullet[i].Hitbox().Intersects(Zombie[f].Hitbox()))
                            {
                                AlienBullet.RemoveAt(i);
                                    break;
                            }
                        }
                    }

                    // Grenades are moved, then removed if they have left the rectangle.
                    for (int i = 0; i < Grenades.Count; i++)
                    {
                        Grenades[i].Update(gameTime);
                        if (Grenades[i].Position.X < 455 || Grenades[i].Position.X > 910 || Grenades[i].Position.Y < 0 ||
                            Grenades[i].Position.Y > 786)
                        {
                            Grenades.RemoveAt(i);
                        }
                    }
                    for (int i = 0; i < Lasers.Count; i++)
                    {
                        if (Lasers[i].Position.X < 455 || Lasers[i].Position.X > 910 || Lasers[i].Position.Y < 0 ||
                            Lasers[i].Position.Y > 786)
                        {
                            Lasers.RemoveAt(i);
                        }
                    }

                    // Bullets are moved, then removed if they have left the rectangle.
                    for (int i = 0; i < Bullets.Count; i++)
                    {
                        Bullets[i].Update(gameTime);
                        if (Bullets[i].Position.X < 455 || Bullets[i].Position.X > 910 || Bullets[i].Position.Y < 0 ||
                            Bullets[i].Position.Y > 786)
                        {
                            Bullets.RemoveAt(i);
                        }
                    }
                    // A bullet hitting an alien deals Bertil.Damage, not the shot's Power. The
                    // bullet is removed and the inner loop ends, so one bullet damages at most one
                    // alien.
                    for (int i = 0; i < Bullets.Count; i++)
                    {
                        for(int f = 0; f < Alien.Count; f++)
                        {
                            if(Bullets[i].Hitbox().Intersects(Alien[f].Hitbox()))
                            {
                                Bullets.RemoveAt(i);
                                Alien[f].Health -= Bertil.Damage;
                                Alien[f].Hurt = true;
                                break;
                            }
                        }
                    }
                    // The same bullet rule against the Retarded list.
                    for (int i = 0; i < Bullets.Count; i++)
                    {
                        for (int g = 0; g < Retarded.Count; g++)
                        {
                            if (Bullets[i].Hitbox().Intersects(Retarded[g].Hitbox()))
                            {
                                Bullets.RemoveAt(i);
                                Retarded[g].Health -= Bertil.Damage;
                                Retarded[g].Hurt = true;
                                break;
                            }                            
                        }
                    }
                    // Flames deal their own Damage and stay alive. Each hit adds 100 to
                    // AliveTimer, moving the particle toward its slowing phase sooner. Because of
                    // the breaks, one particle hits at most one enemy of each type per frame.
                    for (int i = 0; i < Flame.Count; i++)
                    {
                        for (int f = 0; f < Alien.Count; f++)
                        {
                            if (Flame[i].Hitbox().Intersects(Alien[f].Hitbox()))
                            {
                                Alien[f].Health -= Flame[i].Damage;
                                Flame[i].AliveTimer += 100;
                                Alien[f].Hurt = true;
                                break;
                            }
                        }
                        for (int g = 0; g < Retarded.Count; g++)
                        {
                            if (Flame[i].Hitbox().Intersects(Retarded[g].Hitbox()))
                            {
                                Retarded[g].Health -= Flame[i].Damage;
                                Flame[i].AliveTimer += 100;
                                Retarded[g].Hurt = true;
                                break;
                            }
                        }
                        for (int g = 0; g < Zombie.Count; g++)
                        {
                            if (Flame[i].Hitbox().Intersects(Zombie[g].Hitbox()))
                            {
                                Zombie[g].Health -= Flame[i].Damage;
                                Flame[i].AliveTimer += 100;
                                Zombie[g].Hurt = true;
                                break;
                            }

                        }
                        for (int s = 0; s < ShootingAlien.Count; s++)
                        {
                            if (Flame[i].Hitbox().Intersects(ShootingAlien[s].Hitbox()))
                            {
                                ShootingAlien[s].Health -= Flame[i].Damage;
                                Flame[i].AliveTimer += 100;
                                ShootingAlien[s].Hurt = true;
                                break;
                            }
                        }
                    }

                    // Lasers whose Damage has gone negative are removed.
                    for (int i = 0; i < Lasers.Count; i++)
                    {
                        if (Lasers[i].Damage < 0) Lasers.RemoveAt(i);
                    }
                    // Lasers deal Bertil.Damage and are not removed on contact, so a laser keeps
                    // hurting an enemy on every frame they overlap.
                    for (int i = 0; i < Lasers.Count; i++)
                    {
                        for (int f = 0; f < Alien.Count; f++)
                        {
                            if (Lasers[i].Hitbox().Intersects(Alien[f].Hitbox()))
                            {
                                Alien[f].Health -= Bertil.Damage;
                                Alien[f].Hurt = true;
                                Lasers[i].Damage -= Lasers[i].Damage * 0;
                                Bertil.Damage -= Bertil.Damage * 0;

                                break;
                            }
                        }
                        for (int g = 0; g < Retarded.Count; g++)
                        {
                            if (Lasers[i].Hitbox().Intersects(Retarded[g].Hitbox()))
                            {
                                Retarded[g].Health -= Bertil.Damage;
                                Retarded[g].Hurt = true;
                                Lasers[i].Damage -= Lasers[i].Damage * 0;
                                Bertil.Damage -= Bertil.Damage * 0;
                                break;
                            }
                        }
                    }

                    // A grenade that touches an alien stops and starts animating at Fps 20. It
                    // stays in place, so the alien loses Bertil.Damage on each frame of overlap
                    // until the grenade is removed at frame 8.
                    for (int i = 0; i < Grenades.Count; i++)
                    {
                        for (int f = 0; f < Alien.Count; f++)
                        {
                            if (Grenades[i].Hitbox().Intersects(Alien[f].Hitbox()))
                            {
                                Grenades[i].Speed = 0;
                                Grenades[i].Fps = 20;
                                Alien[f].Health -= Bertil.Damage;
                                Alien[f].Hurt = true;
                                break;
                            }
                        }
                        if (Grenades[i].currentFrame.X == 8)
                        {
                            Grenades[i].Fps = 0;
                            Grenades.RemoveAt(i);
                        }
                    }
                    for (int i = 0; i < Grenades.Count; i++)
                    {
                        for (int g = 0; g < Retarded.Count; g++)
                        {
                            if (Grenades[i].Hitbox().Intersects(Retarded[g].Hitbox()))
                            {
                                Grenades[i].Speed = 0;
                                Grenades[i].Fps = 20;
                                Retarded[g].Health -= Bertil.Damage;
                                Retarded[g].Hurt = true;
                                break;
                            }
                        }
                        if (Grenades[i].currentFrame.X == 8)
                        {
                            Grenades[i].Fps = 0;
                            Grenades.RemoveAt(i);
                        }
                    }
                    // Turret missiles are moved here. Hits are checked further down.
                    for (int i = 0; i < TurretBullet.Count; i++)
                    {
                        TurretBullet[i].Update(gameTime);
                    }

                    // Bullets against zombies: Bertil.Damage, the bullet removed, one zombie per
                    // bullet.
                    for (int i = 0; i < Bullets.Count; i++)
                    {
                        for (int z = 0; z < Zombie.Count; z++)
                        {
                            if (Bullets[i].Hitbox().Intersects(Zombie[z].Hitbox()))
                            {
                                Bullets.RemoveAt(i);
                                Zombie[z].Health -= Bertil.Damage;
                                Zombie[z].Hurt = true;
                                break;
                            }
                        }
                    }
                    // Lasers against zombies, with the same per-frame damage as against aliens.
                    for (int i = 0; i < Lasers.Count; i++)
                    {
                        for (int z = 0; z < Zombie.Count; z++)
                        {
                            if (Lasers[i].Hitbox().Intersects(Zombie[z].Hitbox()))
                            {
                                Zombie[z].Health -= Bertil.Damage;
                                Zombie[z].Hurt = true;
                                Lasers[i].Damage -= Lasers[i].Damage * 0;
                                Bertil.Damage -= Bertil.Damage * 0;
                                break;
                            }
                        }
                    }
                    // Grenades against zombies, with the same stop-and-explode rule as against
                    // aliens.
                    for (int i = 0; i < Grenades.Count; i++)
                    {
                        for (int z = 0; z < Zombie.Count; z++)
                        {
                            if (Grenades[i].Hitbox().Intersects(Zombie[z].Hitbox()))
                            {
                                Grenades[i].Speed = 0;
                                Grenades[i].Fps = 20;
                                Zombie[z].Health -= Bertil.Damage;
                                Zombie[z].Hurt = true;
                                break;
                            }
                        }
                        if (Grenades[i].currentFrame.X == 8)
                        {
                            Grenades[i].Fps = 0;
                            Grenades.RemoveAt(i);
                        }
                    }
                    // Enemy bullet hits the player. With armor, health loses half the damage and
                    // armor twice the damage. If armor then drops to zero or below, full damage is
                    // also taken from health. Example: Damage 20 and Armor 30 take 10 health and
                    // 40 armor, leaving -10 armor, so 20 more health is lost, 30 in total.
                    for (int i = 0; i < AlienBullet.Count; i++)
                    {
                        if (AlienBullet[i].Hitbox().Intersects(Bertil.Hitbox()))
                        {
                            Bertil.Hurt = true;
                            if (Bertil.Armor >= 1)
                            {
                                Bertil.Health -= AlienBullet[i].Damage / 2;
                                Bertil.Armor -= AlienBullet[i].Damage * 2;
                            }
                            if (Bertil.Armor <= 0)
                            {
                                Bertil.Health -= AlienBullet[i].Damage;
                            }
                            AlienBullet.RemoveAt(i);
                            // At most one enemy bullet is applied to the player per pass because
                            // of this break.
                            break;
                        }
                    }

                    

                    // Turret missiles deal the turret's Damage (30 at creation) and are removed on
                    // their first hit, checked against each enemy list in turn.
                    for (int i = 0; i < TurretBullet.Count; i++)
                    {
                        for (int z = 0; z < Zombie.Count; z++)
                        {
                            if (TurretBullet[i].Hitbox().Intersects(Zombie[z].Hitbox()))
                            {
                                Zombie[z].Health -= BertilsTurret.Damage;
                                TurretBullet.RemoveAt(i);
                                Zombie[z].Hurt = true;
                                break;
                            }
                        }
                    }
                    for (int i = 0; i < TurretBullet.Count; i++)
                    {
                        for (int g = 0; g < Alien.Count; g++)
                        {
                            if (TurretBullet[i].Hitbox().Intersects(Alien[g].Hitbox()))
                            {
                                Alien[g].Health -= BertilsTurret.Damage;
                                TurretBullet.RemoveAt(i);
                                Alien[g].Hurt = true;
                                break;
                            }
                        }
                    }
                    for (int i = 0; i < TurretBullet.Count; i++)
                    {
                        for (int r = 0; r < Retarded.Count; r++)
                        {
                            if (TurretBullet[i].Hitbox().Intersects(Retarded[r].Hitbox()))
                            {
                                Retarded[r].Health -= BertilsTurret.Damage;
                                TurretBullet.RemoveAt(i);
                                Retarded[r].Hurt = true;
                                break;
                            }
                        }
                    }
                    for (int i = 0; i < TurretBullet.Count; i++)
                    {
                        for (int f = 0; f < ShootingAlien.Count; f++)
                        {
                            if (TurretBullet[i].Hitbox().Intersects(ShootingAlien[f].Hitbox()))
                            {
                                ShootingAlien[f].Health -= BertilsTurret.Damage;
                                TurretBullet.RemoveAt(i);
                                ShootingAlien[f].Hurt = true;
                                break;
                            }
                        }
                    }

                    // Grenades against shooting enemies, with the same stop-and-explode rule.
                    for (int i = 0; i < Grenades.Count; i++)
                    {
                        for (int f = 0; f < ShootingAlien.Count; f++)
                        {
                            if (Grenades[i].Hitbox().Intersects(ShootingAlien[f].Hitbox()))
                            {
                                Grenades[i].Speed = 0;
                                Grenades[i].Fps = 20;
                                ShootingAlien[f].Health -= Bertil.Damage;
                                ShootingAlien[f].Hurt = true;
                                break;
                            }
                        }
                        if (Grenades[i].currentFrame.X == 8)
                        {
                            Grenades[i].Fps = 0;
                            Grenades.RemoveAt(i);
                        }
                    }

                    // Bullets against shooting enemies: Bertil.Damage, and the bullet removed.
                    for (int i = 0; i < Bullets.Count; i++)
                    {
                        for (int f = 0; f < ShootingAlien.Count; f++)
                        {
                            if (Bullets[i].Hitbox().Intersects(ShootingAlien[f].Hitbox()))
                            {
                                ShootingAlien[f].Health -= Bertil.Damage;
                                ShootingAlien[f].Hurt = true;
                                Bullets.RemoveAt(i);
                                break;
                            }
                        }
                    }
                    // Lasers against shooting enemies, with the same per-frame damage.
                    for (int i = 0; i < Lasers.Count; i++)
                    {
                        for (int f = 0; f < ShootingAlien.Count; f++)
                        {
                            if (Lasers[i].Hitbox().Intersects(ShootingAlien[f].Hitbox()))
                            {
                                ShootingAlien[f].Health -= Bertil.Damage;
                                ShootingAlien[f].Hurt = true;
                                Lasers[i].Damage -= Lasers[i].Damage * 0;
                                Bertil.Damage -= Bertil.Damage * 0;
                                break;
                            }
                        }
                    }
                    for (int i = 0; i < AlienBullet.Count; i++)
                    {
                        for (int f = 0; f < ShootingAlien.Count; f++)
                        {
                            if (AlienBullet[i].Hitbox().Intersects(Bertil.Hitbox()))
                            {
                                Bertil.Health -= ShootingAlien[f].Damage;
                                AlienBullet.RemoveAt(i);
                                break;
                            }
                        }
                    }

                    #endregion
                    #endregion

                    #region BOSS

                    // A boss wave starts when WaveIsBoss has reached 10, no fade-out is running
                    // and no wave is active. Turning off SpawnEnemiesBool keeps a regular batch
                    // from spawning.
                    if (WaveIsBoss == 10 && Bertil.FadeOut == false && !Bertil.WaveInProgress)
                    {
                        BossFight = true;
                        Bertil.WaveInProgress = true;
                        Bertil.SpawnEnemiesBool = false;
                    }

                    

                    if (BossFight == true)
                    {
                        if (PipeBeardSpawned == false)
                        {
                            // Boss stats scale with the wave. At wave 10 it gets 10000 health and
                            // 10 damage. It starts horizontally centred, 150 pixels above the top
                            // edge.
                            PipeBeard = new Boss()
                            {
                                Texture = PipeBeardTex,
                                Position = new Vector2(Settings.ScreenWidth / 2, -150),
                                MaxHealth = 1000 * instance.GetBertil().Wave,
                                Health = 1000 * Bertil.Wave,
                                Damage = 1f * Bertil.Wave,
                            };
                            PipeBeardEntering = true;
                            PipeBeardSpawned = true;
                        }

                        // Slides the boss down 2 pixels per frame. With a 300-pixel-tall texture
                        // it stops at Y 150 after 150 frames from its start at -150.
                        if (PipeBeardEntering)
                        {
                            PipeBeard.Position.Y += 2;
                            if (PipeBeard.Position.Y >= PipeBeardTex.Height/2)
                            {
                                PipeBeardEntering = false;
                            }
                        }

                        // Bullets hitting the boss deal Bertil.Damage and are removed. The break
                        // lets at most one bullet hit per frame.
                        for (int i = 0; i < Bullets.Count; i++)
                        {
                            if (Bullets[i].Hitbox().Intersects(PipeBeard.Hitbox()))
                            {
                                PipeBeard.Health -= Bertil.Damage;
                                Bullets.RemoveAt(i);
                                PipeBeard.Hurt = true;
                                break;
                            }
                        }
                        // Grenades stop and start their explosion frames on the boss, dealing
                        // Bertil.Damage while they overlap.
                        for (int i = 0; i < Grenades.Count; i++)
                        {
                            if (Grenades[i].Hitbox().Intersects(PipeBeard.Hitbox()))
                            {
                                Grenades[i].Speed = 0;
                                Grenades[i].Fps = 20;
                                PipeBeard.Health -= Bertil.Damage;
                                PipeBeard.Hurt = true;
                                break;
                            }
                            if (Grenades[i].currentFrame.X == 8)
                            {
                                Grenades[i].Fps = 0;
                                Grenades.RemoveAt(i);
                            }
                        }
                        // Lasers and flames against the boss both deal Bertil.Damage, so the
                        // flame's own Damage value plays no part here, unlike against regular
                        // enemies.
                        for (int i = 0; i < Lasers.Count; i++)
                        {
                            if (Lasers[i].Hitbox().Intersects(PipeBeard.Hitbox()))
                            {
                                PipeBeard.Health -= Bertil.Damage;
                                PipeBeard.Hurt = true;
                                break;
                            }
                        }
                        for (int i = 0; i < Flame.Count; i++)
                        {
                            if (Flame[i].Hitbox().Intersects(PipeBeard.Hitbox()))
                            {
                                PipeBeard.Health -= Bertil.Damage;
                                PipeBeard.Hurt = true;
                                break;
                            }
                        }

                        #region Shoot
                        // The boss's gun flags are read only during an active wave. Each raised
                        // flag adds one shot and is cleared, so one flag gives one shot.
                        if (Bertil.WaveInProgress)
                        {
                            #region Big Laser
                            // The big guns fire straight down from 145 pixels left and right of
                            // the boss centre, 20 pixels above it. They move 2 faster than the
                            // boss's BulletSpeed.
                            if (PipeBeard.LeftBigGun)
                            {
                                BossGrenades.Add(new Shot()
                                {
                                    Fps = 0,
                                    frameSize = new Point(100, 99),
                                    totalFrames = new Point(9, 1),
                                    Texture = BossBig,
                                    Angle = 0,
                                    Direction = new Vector2(0, 1),
                                    Position = new Vector2(PipeBeard.Position.X - 145, PipeBeard.Position.Y - 20),
                                    Speed = PipeBeard.BulletSpeed + 2,
                                    Power = 400
                                });
                                PipeBeard.LeftBigGun = false;
                            }
                            if (PipeBeard.RightBigGun)
                            {
                                BossGrenades.Add(new Shot()
                                {
                                    Fps = 0,
                                    frameSize = new Point(100, 99),
                                    totalFrames = new Point(9, 1),
                                    Texture = BossBig,
                                    Angle = 0,
                                    Direction = new Vector2(0, 1),
                                    Position = new Vector2(PipeBeard.Position.X + 145, PipeBeard.Position.Y - 20),
                                    Speed = PipeBeard.BulletSpeed + 2,
                                    Power = 400
                                });
                                PipeBeard.RightBigGun = false;
                            }
                            #endregion


                            #region Bombs
                            // Small guns sit 59, 70 and 80 pixels to each side of the boss, 20
                            // pixels below it. On each side they aim (-1.25, 1), (0, 1) and (1.25,
                            // 1) in different orders, so bombs spread out and cross.
                            if (PipeBeard.LeftSmallGun1)
                            {
                                BossBombs.Add(new Shot()
                                {
                                    Fps = 0,
                                    frameSize = new Point(15, 13),
                                    totalFrames = new Point(1, 1),
                                    Texture = BossSmall,
                                    Angle = 1.25f,
                                    Direction = new Vector2(-1.25f,1),
                                    Position = new Vector2(PipeBeard.Position.X - 59, PipeBeard.Position.Y + 20),
                                    Speed = PipeBeard.BulletSpeed,
                                    Power = 400
                                });
                                PipeBeard.LeftSmallGun1 = false;
                            }
                            if (PipeBeard.LeftSmallGun2)
                            {
                                BossBombs.Add(new Shot()
                                {
                                    Fps = 0,
                                    frameSize = new Point(15, 13),
                                    totalFrames = new Point(1, 1),
                                    Texture = BossSmall,
                                    Angle = 1.5f,
                                    Direction = new Vector2(0,1),
                                    Position = new Vector2(PipeBeard.Position.X - 70, PipeBeard.Position.Y + 20),
                                    Speed = PipeBeard.BulletSpeed,
                                    Power = 400
                                });
                                PipeBeard.LeftSmallGun2 = false;
                            }
                            if (PipeBeard.LeftSmallGun3)
                            {
                                BossBombs.Add(new Shot()
                                {
                                    Fps = 0,
                                    frameSize = new Point(15, 13),
                                    totalFrames = new Point(1, 1),
                                    Texture = BossSmall,
                                    Angle = 1.75F,
                                    Direction = new Vector2(1.25f,1),
                                    Position = new Vector2(PipeBeard.Position.X - 80, PipeBeard.Position.Y + 20),
                                    Speed = PipeBeard.BulletSpeed,
                                    Power = 400
                                });
                                PipeBeard.LeftSmallGun3 = false;
                            }

                            if (PipeBeard.RightSmallGun1)
                            {
                                BossBombs.Add(new Shot()
                                {
                                    Fps = 0,
                                    frameSize = new Point(15, 13),
                                    totalFrames = new Point(1, 1),
                                    Texture = BossSmall,
                                    Angle = 1.25f,
                                    Direction = new Vector2(1.25f,1),
                                    Position = new Vector2(PipeBeard.Position.X + 59, PipeBeard.Position.Y + 20),
                                    Speed = PipeBeard.BulletSpeed,
                                    Power = 400
                                });
                                PipeBeard.RightSmallGun1 = false;
                            }
                            if (PipeBeard.RightSmallGun2)
                            {
                                BossBombs.Add(new Shot()
                                {
                                    Fps = 0,
                                    frameSize = new Point(15, 13),
                                    totalFrames = new Point(1, 1),
                                    Texture = BossSmall,
                                    Angle = 1.5f,
                                    Direction = new Vector2(0,1),
                                    Position = new Vector2(PipeBeard.Position.X + 70, PipeBeard.Position.Y + 20),
                                    Speed = PipeBeard.BulletSpeed,
                                    Power = 400
                                });
                                PipeBeard.RightSmallGun2 = false;
                            }
                            if (PipeBeard.RightSmallGun3)
                            {
                                BossBombs.Add(new Shot()
                                {
                                    Fps = 0,
                                    frameSize = new Point(15, 13),
                                    totalFrames = new Point(1, 1),
                                    Texture = BossSmall,
                                    Angle = 1.75f,
                                    Direction = new Vector2(-1.25f,1),
                                    Position = new Vector2(PipeBeard.Position.X + 80, PipeBeard.Position.Y + 20),
                                    Speed = PipeBeard.BulletSpeed,
                                    Power = 400
                                });
                                PipeBeard.RightSmallGun3 = false;
                            }
                            #endregion
                        }
                        #endregion

                        // Bounces bombs off the side limits: at X 455 or less they turn to (1.25,
                        // 1), at X 910 or more to (-1.25, 1). They keep moving down while they
                        // zigzag.
                        for (int i = 0; i < BossBombs.Count; i++)
                        {
                            
                            if (BossBombs[i].Position.X <= 455)
                            {
                                BossBombs[i].Direction = new Vector2(1.25f, 1);
                                BossBombs[i].Angle = 1.25f;
                            }
                            else
                            {
                                if (BossBombs[i].Position.X >= 910)
                                {
                                    BossBombs[i].Direction = new Vector2(-1.25f, 1);
                                    BossBombs[i].Angle = 2.25f;
                                }
                            }
                        }

                        // Bounces big-gun shots the same way, but off the left edge they turn to
                        // (1, 1) instead of (1.25, 1).
                        for (int i = 0; i < BossGrenades.Count; i++)
                        {
                            if (BossGrenades[i].Position.X <= 455)
                            {
                                BossGrenades[i].Direction = new Vector2(1f, 1);
                                BossGrenades[i].Angle = 1.25f;
                            }
                            else
                            {
                                if (BossGrenades[i].Position.X >= 910)
                                {
                                    BossGrenades[i].Direction = new Vector2(-1.25f, 1);
                                    BossGrenades[i].Angle = 2.25f;
                                }
                            }
                        }

                        // At 10 health or less the boss rises 10 pixels per frame. Once it is
                        // fully above the screen (Y at or below minus its texture height), the
                        // fight ends with the same fade to the lobby as a normal wave.
                        if (PipeBeard.Health <= 10)
                        {
                            PipeBeard.Position.Y -= 10;

                            if (PipeBeard.Position.Y <= -PipeBeard.Texture.Height)
                            {
                                WaveIsBoss = 1;
                                Bertil.currentFrame.X = 1;
                                BossFight = false;
                                if (TurretExist == true) BertilsTurret.target.Position = new Vector2(Settings.ScreenWidth / 2, -100);
                                spawntimer = 0;
                                Bertil.AfterFadeOut = "Lobby";
                                Flame.Clear();
                                Bertil.FadeOut = true;
                                Bertil.WaveInProgress = false;
                                Bertil.PlaySong = false;
                                Bertil.FadeOutSong = true;
                                PipeBeardSpawned = false;
                                // The boss reward is given only when Tries is 1. Tries is then set
                                // back to 1 for the next fight.
                                if (Bertil.Tries == 1)
                                {
                                    int Score = 100 * Bertil.Wave;
                                    int Credits = 510 * Bertil.Wave;
                                    Bertil.Score += 1000 * Bertil.Wave;
                                    Bertil.Coins += 510 * Bertil.Wave;
                                    AchievementMessages.Add(new MessageBox("Faught back Pipebeard!\n+ " + Score.ToString() + " Score!\n+ " + Credits.ToString() + " Credits!", true, "Dark", "Achievement"));
                                }
                                BossFight = false;
                                BossBombs.Clear();
                                BossGrenades.Clear();
                                Bertil.Tries = 1;
                                PipeBeardEntering = false;
                            }
                        }
                    }

                    // Boss shots move only while a wave is active, so they stay still during the
                    // fade-out.
                    if (Bertil.WaveInProgress)
                    {
                        for (int i = 0; i < BossBombs.Count; i++)
                        {
                            BossBombs[i].Update(gameTime);
                        }

                        for (int i = 0; i < BossGrenades.Count; i++)
                        {
                            BossGrenades[i].Update(gameTime);
                        }   
                    }
                    
                    //Hits
                    for (int i = 0; i < BossBombs.Count; i++)
                    {
                        if (BossBombs[i].Hitbox().Intersects(Bertil.Hitbox()))
                        {
                            Bertil.Hurt = true;
                            if (Bertil.Armor >= 1)
                            {
                                Bertil.Health -= PipeBeard.Damage/4;
                                Bertil.Armor -= PipeBeard.Damage/2;
                            }
                            if (Bertil.Armor <= 0)
                            {
                                Bertil.Health -= PipeBeard.Damage/2;
                            }
                            BossBombs.RemoveAt(i);
                            break;
                        }
                    }
                    //Hits

                    for (int i = 0; i < BossGrenades.Count; i++)
                    {
                        // Big-gun shots that have played through their explosion are removed. The
                        // continue skips the hit test for that index.
                        if (BossGrenades[i].currentFrame.X >= 8)
                        {
                            BossGrenades[i].Fps = 0;
                            BossGrenades.RemoveAt(i);
                            continue;
                        }

                        // A big-gun shot that touches the player stops and starts animating.
                        // Damage is applied only while its frame X is 2: half the boss damage to
                        // health and armor, or the full damage to health with no armor.
                        if (BossGrenades[i].Hitbox().Intersects(Bertil.Hitbox()))
                        {
                            BossGrenades[i].Speed = 0;
                            BossGrenades[i].Fps = 20;
                            if (BossGrenades[i].currentFrame.X == 2)
                            {
                                Bertil.Hurt = true;
                                if (Bertil.Armor >= 1)
                                {
                                    Bertil.Health -= PipeBeard.Damage / 2;
                                    Bertil.Armor -= PipeBeard.Damage / 2;
                                }
                                if (Bertil.Armor <= 0)
                                {
                                    Bertil.Health -= PipeBeard.Damage;
                                }
                                break;
                            }
                        }
                    }
                    // The boss runs its own logic, such as raising gun flags, only during an
                    // active boss wave.
                    if (BossFight && Bertil.WaveInProgress) PipeBeard.Update(gameTime);
                    #endregion

                    #region QuickRemove
                    for (int i = 0; i < Alien.Count; i++)
                    {
                        if (Alien[i].Position.X < 492 && Alien[i].Position.X > 900)
                        {
                            Alien.RemoveAt(i);
                        }
                        // Removes enemies whose X prints as "NaN". This can come from
                        // Vector2.Normalize on a zero vector in the bounce code, when two enemies
                        // share the same position.
                        if (Alien[i].Position.X.ToString() == "NaN")
                        {
                            Alien.RemoveAt(i);
                        }
                    }
                    for (int i = 0; i < Retarded.Count; i++)
                    {
                        if (Retarded[i].Position.X < 492 && Retarded[i].Position.X > 900)
                        {
                            Retarded.RemoveAt(i);
                        }
                        if (Retarded[i].Position.X.ToString() == "NaN")
                        {
                            Retarded.RemoveAt(i);
                        }
                    }
                    for (int i = 0; i < ShootingAlien.Count; i++)
                    {
                        if (ShootingAlien[i].Position.X < 492 && ShootingAlien[i].Position.X > 900)
                        {
                            ShootingAlien.RemoveAt(i);
                        }
                        if (ShootingAlien[i].Position.X.ToString() == "NaN")
                        {
                            ShootingAlien.RemoveAt(i);
                        }
                    }
                    for (int i = 0; i < Zombie.Count; i++)
                    {
                        if (Zombie[i].Position.X < 492 && Zombie[i].Position.X > 900)
                        {
                            Zombie.RemoveAt(i);
                        }
                        if (Zombie[i].Position.X.ToString() == "NaN")
                        {
                            Zombie.RemoveAt(i);
                        }
                    }
                    #endregion
                    #region Spawning
                    // Batch spawning is paused during the boss fight.
                    if (!BossFight)
                    {
                        if (Bertil.WaveInProgress && !newWave)
                        {
                            spawntimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                            // Because && binds tighter than ||, a batch is triggered when the
                            // field is empty, or when spawntimer has reached waitingtime, and in
                            // both cases only while MoreWaves is below maxwaves.
                            if (Alien.Count == 0 && Zombie.Count == 0 && ShootingAlien.Count == 0 && Retarded.Count == 0 && MoreWaves < maxwaves || spawntimer >= waitingtime && MoreWaves < maxwaves)
                            {
                                spawntimer = 0;
                                Bertil.SpawnEnemiesBool = true;
                                MoreWaves++;
                            }
                        }

                        if (Bertil.SpawnEnemiesBool)
                        {

                            // Alien count per batch rises with the wave. The bound 4 + Wave × 0.5
                            // is 4.5 at wave 1, giving five aliens, and 5.5 at wave 3, giving six.
                            for (int i = 0; i < (4f + (Bertil.Wave * 0.5f)); i++)
                            {

                                // Aliens enter at a random X from 455 to 909, 200 pixels above the
                                // top. Their health and rewards grow per wave; wave 5 gives 120
                                // health, 70 credits and 175 score.
                                Alien.Add(new Enemy(Bertil)
                                {

                                    Texture = AlienTex,
                                    Position = new Vector2(Settings.Randomizer.Next(455, 910), -200),
                                    CollisionRadius = 30,
                                    Speed = 1.5f,
                                    frameSize = new Point(75, 75),
                                    totalFrames = new Point(8, 1),
                                    Fps = 15,
                                    Health = 70 + Bertil.Wave * 10,
                                    KilledCredits = 45 + Bertil.Wave * 5,
                                    KilledScore = 150 + Bertil.Wave * 5,
                                    Damage = 2,
                                    damagetimer = 50,
                                    MaxHealth = 70 + Bertil.Wave * 10
                                });
                                counter++;
                            }

                            // One Retarded enemy is added per batch, with a 60 radius and a
                            // 25-frame damage delay.
                            Retarded.Add(new Enemy(Bertil)
                            {
                                Texture = RetardedAlien,
                                Position = new Vector2(Settings.Randomizer.Next(455, 910), -200),
                                CollisionRadius = 60,
                                Speed = 1.2f,
                                frameSize = new Point(120, 120),
                                totalFrames = new Point(1, 1),
                                Fps = 0,
                                Health = 60 + Bertil.Wave * 10,
                                KilledCredits = 35 + Bertil.Wave * 5,
                                KilledScore = 95 + Bertil.Wave * 5,
                                Damage = 5,
                                damagetimer = 25,
                                MaxHealth = 60 + Bertil.Wave * 10

                            });

                            // Zombies are added only up to wave 6. With at least five aliens per
                            // batch, counter is always at least 3 here.
                            if (counter >= 3)
                            {
                                if (Bertil.Wave <= 6)
                                {

                                    Zombie.Add(new Enemy(Bertil)
                                    {
                                        Texture = ZombieTex,
                                        Position = new Vector2(Settings.Randomizer.Next(455, 910), -300),
                                        CollisionRadius = 64,
                                        Speed = 1f,
                                        frameSize = new Point(128, 128),
                                        totalFrames = new Point(16, 1),
                                        Fps = 13,
                                        Health = 100 + Bertil.Wave * 10,
                                        KilledCredits = 60 + Bertil.Wave * 5,
                                        KilledScore = 180 + Bertil.Wave * 5,
                                        Damage = 10,
                                        damagetimer = 150,
                                        MaxHealth = 100 + Bertil.Wave * 10
                                    });
                                }
                            }

                            // Shooting enemies join from wave 5. Each has a 500-pixel range and a
                            // 50-frame damage delay.
                            if (Bertil.Wave >= 5 && counter >= 3)
                            {

                                ShootingAlien.Add(new ShootingEnemy(Bertil)
                                {
                                    Texture = ShootingEnemyTex,
                                    Position = new Vector2(Settings.Randomizer.Next(455, 910), -200),
                                    CollisionRadius = 75,
                                    RangeRadius = 500,
                                    Speed = 0.5f,
                                    frameSize = new Point(150, 150),
                                    totalFrames = new Point(1, 1),
                                    Health = 110 + Bertil.Wave * 10,
                                    KilledCredits = 80 + Bertil.Wave * 5,
                                    KilledScore = 100 + Bertil.Wave * 5,
                                    Damage = 15,
                                    damagetimer = 50,
                                    MaxHealth = 110 + Bertil.Wave * 10,
                                    BulletStrenght = 600
                                });

                            }
                            // Ends the batch: counter is cleared, the spawn request consumed and
                            // the wave marked active.
                            counter = 0;
                            Bertil.SpawnEnemiesBool = false;
                            Bertil.WaveInProgress = true;
                        }
                    }


                    // With no enemies left, the turret's target is parked above the screen at
                    // (ScreenWidth / 2, -100).
                    if (TurretExist == true)
                    {
                        if (Alien.Count == 0 && Zombie.Count == 0 && ShootingAlien.Count == 0 && Retarded.Count == 0) BertilsTurret.target.Position = new Vector2(Settings.ScreenWidth / 2, -100);
                    }

                    // The wave is complete when every enemy list is empty, all batches have
                    // spawned and a wave is active. WaveIsBoss goes up and the fade to the lobby
                    // starts.
                    if (Alien.Count == 0 && Bertil.WaveInProgress && Zombie.Count == 0 && ShootingAlien.Count == 0 && MoreWaves >= maxwaves && Retarded.Count == 0)
                    {
                        WaveIsBoss++;
                        if (TurretExist == true) BertilsTurret.target.Position = new Vector2(Settings.ScreenWidth / 2, -100);
                        spawntimer = 0;
                        Bertil.AfterFadeOut = "Lobby";
                        Bertil.FadeOut = true;
                        Bertil.WaveInProgress = false;
                        Bertil.PlaySong = false;
                        Bertil.FadeOutSong = true;
                        // Bonus only when Tries is 1: 500 score and 255 credits per wave number.
                        // Wave 3 gives 1500 score and 765 credits.
                        if (Bertil.Tries == 1)
                        {
                            int Score = 500 * Bertil.Wave;
                            int Credits = 255 * Bertil.Wave;
                            Bertil.Score += 500 * Bertil.Wave;
                            Bertil.Coins += 255 * Bertil.Wave;
                            AchievementMessages.Add(new MessageBox("Completed wave!\n+ " + Score.ToString() + " Score!\n+ " + Credits.ToString() + " Credits!", true, "Dark", "Achievement"));
                        }
                        Bertil.Tries = 1;
                    }
                    #endregion

                    // The turret starts firing when its target is in range. The countdown near the
                    // top of this branch then emits missiles.
                    if (TurretExist == true)
                    {
                        if (BertilsTurret.IsInRange(BertilsTurret.target))
                        {
                            BertilsTurret.IsFiring = true;
                        }
                    }

                    #region PickingUpObjects
                    // A health item adds 25 health only if the player is below MaxHealth.
                    // Otherwise it stays on the ground. The break means only the first overlapping
                    // item is looked at each frame.
                    for (int i = 0; i < HealthItem.Count; i++)
                    {
                        if (Bertil.AreCollidingPowerUp(HealthItem[i]) && !HealthItem[i].PickedUp)
                        {
                            if (Bertil.Health < Bertil.MaxHealth && !HealthItem[i].PickedUp)
                            {
                                HealthItem[i].PickedUp = true;
                                Bertil.Health += 25;

                                PickUpArmor.Play(1, 0, 0);
                            }
                            break;
                        }
                    }
                    // An armor item adds 20 armor only while armor is below MaxArmor.
                    for (int i = 0; i < ArmorItem.Count; i++)
                    {
                        if (Bertil.AreCollidingPowerUp(ArmorItem[i]) && !ArmorItem[i].PickedUp)
                        {
                            if (Bertil.Armor < Bertil.MaxArmor && !ArmorItem[i].PickedUp)
                            {
                                ArmorItem[i].PickedUp = true;
                                Bertil.Armor += 20;

                                PickUpArmor.Play(1, 0, 0);
                            }
                            break;
                        }
                    }

                    // A double-XP item sets XPBonus to 2, which doubles score and credits from
                    // later kills until the game-over reset sets it back to 1.
                    for (int i = 0; i < XPItem.Count; i++)
                    {
                        if (Bertil.AreCollidingPowerUp(XPItem[i]) && !XPItem[i].PickedUp)
                        {
                            if (!XPItem[i].PickedUp)
                            {
                                XPItem[i].PickedUp = true;
                                Bertil.XPBonus = 2;
                                PickUpArmor.Play(1, 0, 0);
                            }
                            break;
                        }
                    }
                    #endregion
                    #region Retarded alien
                    // Updates each Retarded enemy and handles its death: score and credits times
                    // XPBonus, a kill message and a possible pickup. After a removal the loop
                    // stops for this frame.
                    for (int i = 0; i < Retarded.Count; i++)
                    {
                        Retarded[i].Update(gameTime);
                        if (Retarded[i].Health <= 0)
                        {
                            int Random;
                            int Random2;
                            AlienKilled.Play();
                            Bertil.Score += Retarded[i].KilledScore * Bertil.XPBonus;
                            Bertil.Coins += Retarded[i].KilledCredits * Bertil.XPBonus;
                            Messages.Add(new MessageBox("Rammer killed! +" + Retarded[i].KilledScore * Bertil.XPBonus + " Score, +" + Retarded[i].KilledCredits * Bertil.XPBonus + " Credits!", true, "Dark", ""));
                            Random = Settings.Randomizer.Next(1, 4);
                            Random2 = Settings.Randomizer.Next(1, 101);

                            // Random2 is 1 to 100, and values 2 through 6 pass, a 5% drop chance.
                            // Random (1 to 3) then picks a health, armor or XP item at the enemy's
                            // position.
                            if (Random2 > 1 && Random2 < 7)
                            {
                                if (Random == 1)
                                {
                                    HealthItem.Add(new PowerUp()
                                    {
                                        Texture = HealthPick,
                                        Position = Retarded[i].Position,
                                        CollisionRadius = 32,
                                        frameSize = new Point(64, 64),
                                        totalFrames = new Point(8, 2),
                                        Fps = 19
                                    });
                                }

                                if (Random == 2)
                                {
                                    ArmorItem.Add(new PowerUp()
                                    {
                                        Texture = ArmorPick,
                                        Position = Retarded[i].Position,
                                        CollisionRadius = 32,
                                        frameSize = new Point(64, 64),
                                        totalFrames = new Point(15, 1),
                                        Fps = 17
                                    });
                                }

                                if (Random == 3)
                                {
                                    XPItem.Add(new PowerUp()
                                    {
                                        Texture = XPPick,
                                        Position = Retarded[i].Position,
                                        CollisionRadius = 32,
                                        frameSize = new Point(64, 64),
                                        totalFrames = new Point(9, 2),
                                        Fps = 17
                                    });
                                }

                                Random = 0;
                                Random2 = 0;
                            }

                            Random = 0;
                            Random2 = 0;
                            Retarded.RemoveAt(i);
                            break;

                        }
                        // The damage delay counts down one per frame. Contact damage is only
                        // possible once it reaches 0.
                        if (Retarded[i].damagetimer > 0) Retarded[i].damagetimer--;
                        // While a wave runs, the music flag is kept on and the enemy's speed is
                        // restored, undoing any stop from a collision in the previous frame.
                        if (Bertil.WaveInProgress)
                        {
                            Bertil.PlaySong = true;
                            Retarded[i].Speed = 1.2f;
                        }
                        // Colliding with an alien stops that alien and pushes this enemy back
                        // along the line between centres to exactly the sum of the radii. With
                        // radii 60 and 30 they end up 90 pixels apart.
                        for (int f = 0; f < Alien.Count; f++)
                        {
                            if (Retarded[i].AreColliding(Alien[f]))
                            {
                                Alien[f].Speed = 0;
                                Vector2 direction = Vector2.Normalize(Alien[f].Position - Retarded[i].Position);
                                Retarded[i].Position = Alien[f].Position - direction * (Retarded[i].CollisionRadius + Alien[f].CollisionRadius); //Bounce lol
                            }
                        }
                        for (int f = 0; f < Zombie.Count; f++)
                        {
                            if (Retarded[i].AreColliding(Zombie[f]))
                            {
                                Zombie[f].Speed = 0;
                                Vector2 direction = Vector2.Normalize(Zombie[f].Position - Retarded[i].Position);
                                Retarded[i].Position = Zombie[f].Position - direction * (Retarded[i].CollisionRadius + Zombie[f].CollisionRadius); //Bounce lol
                            }
                        }
                        for (int f = 0; f < ShootingAlien.Count; f++)
                        {
                            if (Retarded[i].AreColliding(ShootingAlien[f]))
                            {
                                Vector2 direction = Vector2.Normalize(ShootingAlien[f].Position - Retarded[i].Position);

                                Retarded[i].Position = ShootingAlien[f].Position - direction * (Retarded[i].CollisionRadius + ShootingAlien[f].CollisionRadius); //Bounce lol
                            }
                        }
                        // A Retarded enemy touching the player stops. If its delay is at 0 it
                        // bites, applying damage by the same armor rule as bullets, and the delay
                        // restarts at 50 frames.
                        for (int f = 0; f < Retarded.Count; f++)
                        {
                            if (Bertil.AreColliding(Retarded[f]))
                            {
                                
                                Retarded[f].Speed = 0;
                                if (Retarded[f].damagetimer == 0)
                                {
                                    
                                    Bertil.Hurt = true;
                                    if (Bertil.Armor >= 1)
                                    {
                                        Bertil.Health -= Retarded[f].Damage / 2;
                                        Bertil.Armor -= Retarded[f].Damage * 2;
                                    }
                                    if (Bertil.Armor <= 0)
                                    {
                                        Bertil.Health -= Retarded[f].Damage;
                                    }
                                    Bite.Play();
                                    Retarded[f].damagetimer = 50;
                                }

                            }
                        }
                    }
                    #endregion
                    // Runs from the end of the list, so removing a dead alien at i leaves the
                    // indices of the aliens not yet visited unchanged.
                    for (int i = Alien.Count - 1; i >= 0; i--)
                    {
                        Alien[i].Update(gameTime);
                        if (Alien[i].damagetimer > 0) Alien[i].damagetimer--;
                        if (Bertil.WaveInProgress)
                        {
                            Bertil.PlaySong = true;
                            Alien[i].Speed = 1.5f;
                        }
                        // Pushes overlapping aliens apart. The i != f check keeps an alien from
                        // colliding with itself.
                        for (int f = 0; f < Alien.Count; f++)
                        {
                            if (i != f)
                            {
                                if (Alien[i].AreColliding(Alien[f]))
                                {
                                    Vector2 direction = Vector2.Normalize(Alien[f].Position - Alien[i].Position);
                                    Alien[i].Position = Alien[f].Position - direction * (Alien[i].CollisionRadius + Alien[f].CollisionRadius); //Bounce lol
                                }
                            }
                        }
                        for (int f = 0; f < Zombie.Count; f++)
                        {
                            if (Alien[i].AreColliding(Zombie[f]))
                            {
                                Zombie[f].Speed = 0;
                                Vector2 direction = Vector2.Normalize(Zombie[f].Position - Alien[i].Position);
                                Alien[i].Position = Zombie[f].Position - direction * (Alien[i].CollisionRadius + Zombie[f].CollisionRadius); //Bounce lol
                            }
                        }
                        for (int f = 0; f < ShootingAlien.Count; f++)
                        {
                            if (Alien[i].AreColliding(ShootingAlien[f]))
                            {
                                Vector2 direction = Vector2.Normalize(ShootingAlien[f].Position - Alien[i].Position);

                                Alien[i].Position = ShootingAlien[f].Position - direction * (Alien[i].CollisionRadius + ShootingAlien[f].CollisionRadius); //Bounce lol
                            }
                        }
                        // Contact bite from aliens: 2 damage with a 50-frame delay, using the same
                        // armor rule.
                        for (int f = 0; f < Alien.Count; f++)
                        {
                            if (Bertil.AreColliding(Alien[f]))
                            {
                                Alien[f].Speed = 0;
                                if (Alien[f].damagetimer == 0)
                                {
                                    Bertil.Hurt = true;
                                    if (Bertil.Armor >= 1)
                                    {
                                        Bertil.Health -= Alien[f].Damage / 2;
                                        Bertil.Armor -= Alien[f].Damage * 2;
                                    }
                                    if (Bertil.Armor <= 0)
                                    {
                                        Bertil.Health -= Alien[f].Damage;
                                    }
                                    Bite.Play();
                                    Alien[f].damagetimer = 50;
                                }
                            }
                        }

                        // A dead alien gives KilledScore and KilledCredits times XPBonus and has
                        // the same 5% pickup drop as other enemies.
                        if (Alien[i].Health <= 0)
                        {
                            int Random;
                            int Random2;
                            AlienKilled.Play();
                            Bertil.Score += Alien[i].KilledScore * Bertil.XPBonus;
                            Bertil.Coins += Alien[i].KilledCredits * Bertil.XPBonus;
                            Messages.Add(new MessageBox("Minion killed! +" + Alien[i].KilledScore * Bertil.XPBonus + " Score, +" + Alien[i].KilledCredits * Bertil.XPBonus + " Credits!", true, "Dark", ""));
                            Random = Settings.Randomizer.Next(1, 4);
                            Random2 = Settings.Randomizer.Next(1, 101);

                            if (Random2 > 1 && Random2 < 7)
                            {
                                if (Random == 1)
                                {
                                    HealthItem.Add(new PowerUp()
                                    {
                                        Texture = HealthPick,
                                        Position = Alien[i].Position,
                                        CollisionRadius = 32,
                                        frameSize = new Point(64, 64),
                                        totalFrames = new Point(8, 2),
                                        Fps = 19
                                    });
                                }

                                if (Random == 2)
                                {
                                    ArmorItem.Add(new PowerUp()
                                    {
                                        Texture = ArmorPick,
                                        Position = Alien[i].Position,
                                        CollisionRadius = 32,
                                        frameSize = new Point(64, 64),
                                        totalFrames = new Point(15, 1),
                                        Fps = 17
                                    });
                                }

                                if (Random == 3)
                                {
                                    XPItem.Add(new PowerUp()
                                    {
                                        Texture = XPPick,
                                        Position = Alien[i].Position,
                                        CollisionRadius = 32,
                                        frameSize = new Point(64, 64),
                                        totalFrames = new Point(9, 2),
                                        Fps = 17
                                    });
                                }

                                Random = 0;
                                Random2 = 0;
                            }
                            Random = 0;
                            Random2 = 0;
                            Alien.RemoveAt(i);
                        }
                    }
                    #region Zombie
                    // Zombie handling follows the Retarded pattern, but zombies also bounce off
                    // each other and their bite delay is 150 frames.
                    for (int i = 0; i < Zombie.Count; i++)
                    {
                        Zombie[i].Update(gameTime);
                        
                        if (Zombie[i].Health <= 0)
                        {
                            // A zombie death plays both the zombie and the general kill sound.
                            ZombieDies.Play();
                            AlienKilled.Play();
                            Bertil.Score += Zombie[i].KilledScore * Bertil.XPBonus;
                            Bertil.Coins += Zombie[i].KilledCredits * Bertil.XPBonus;
                            Messages.Add(new MessageBox("Zombie killed! +" + Zombie[i].KilledScore * Bertil.XPBonus + " Score, +" + Zombie[i].KilledCredits * Bertil.XPBonus + " Credits!", true, "Dark", ""));
                            int Random = 0;
                            int Random2 = 0;
                            Random = Settings.Randomizer.Next(1, 4);


                            Random2 = Settings.Randomizer.Next(1, 101);

                            if (Random2 > 1 && Random2 < 7)
                            {
                                if (Random == 1)
                                {
                                    HealthItem.Add(new PowerUp()
                                    {
                                        Texture = HealthPick,
                                        Position = Zombie[i].Position,
                                        CollisionRadius = 32,
                                        frameSize = new Point(64, 64),
                                        totalFrames = new Point(8, 2),
                                        Fps = 19
                                    });
                                }

                                if (Random == 2)
                                {
                                    ArmorItem.Add(new PowerUp()
                                    {
                                        Texture = ArmorPick,
                                        Position = Zombie[i].Position,
                                        CollisionRadius = 32,
                                        frameSize = new Point(64, 64),
                                        totalFrames = new Point(15, 1),
                                        Fps = 17
                                    });
                                }

                                if (Random == 3)
                                {
                                    XPItem.Add(new PowerUp()
                                    {
                                        Texture = XPPick,
                                        Position = Zombie[i].Position,
                                        CollisionRadius = 32,
                                        frameSize = new Point(64, 64),
                                        totalFrames = new Point(9, 2),
                                        Fps = 17

                                    });
                                }

                                Random = 0;
                                Random2 = 0;
                            }
                            Random = 0;
                            Random2 = 0;
                            Zombie.RemoveAt(i);
                            break;
                        }
                        
                        if (Zombie[i].damagetimer > 0) Zombie[i].damagetimer--;
                        if (Bertil.WaveInProgress)
                        {
                            
                            Zombie[i].Speed = 1f;
                        }
                        for (int f = 0; f < Zombie.Count; f++)
                        {
                            if (i != f)
                            {
                                if (Zombie[i].AreColliding(Zombie[f]))
                                {
                                    Vector2 direction = Vector2.Normalize(Zombie[f].Position - Zombie[i].Position);
                                    Zombie[i].Position = Zombie[f].Position - direction * (Zombie[i].CollisionRadius + Zombie[f].CollisionRadius); //Bounce lol
                                }
                            }
                        }
                        for (int f = 0; f < ShootingAlien.Count; f++)
                        {
                            if (Zombie[i].AreColliding(ShootingAlien[f]))
                            {
                                Vector2 direction = Vector2.Normalize(ShootingAlien[f].Position - Zombie[i].Position);

                                Zombie[i].Position = ShootingAlien[f].Position - direction * (Zombie[i].CollisionRadius + ShootingAlien[f].CollisionRadius); //Bounce lol
                            }
                        }
                        for (int f = 0; f < Alien.Count; f++)
                        {
                            if (Zombie[i].AreColliding(Alien[f]))
                            {
                                // A zombie touching an alien stops itself, where other enemy pairs
                                // stop the alien instead.
                                Zombie[i].Speed = 0;
                                Vector2 direction = Vector2.Normalize(Alien[f].Position - Zombie[i].Position);
                                Zombie[i].Position = Alien[f].Position - direction * (Zombie[i].CollisionRadius + Alien[f].CollisionRadius); //Bounce lol
                            }
                        }
                        for (int f = 0; f < Zombie.Count; f++)
                        {
                            if (Bertil.AreColliding(Zombie[f]))
                            {
                                Zombie[f].Speed = 0;
                                // A zombie bite deals 10 damage by the armor rule, then waits 150
                                // frames.
                                if (Zombie[f].damagetimer == 0)
                                {
                                    Bertil.Hurt = true;
                                    if (Bertil.Armor >= 1)
                                    {
                                        Bertil.Health -= Zombie[f].Damage / 2;
                                        Bertil.Armor -= Zombie[f].Damage * 2;
                                    }
                                    if (Bertil.Armor <= 0)
                                    {
                                        Bertil.Health -= Zombie[f].Damage;
                                    }

                                    Bite.Play();
                                    Zombie[f].damagetimer = 150;
                                }

                            }
                        }

                    }
                    #endregion
                    #region Shootingalien
                    // Shooting enemies use hitbox overlap for contact damage rather than the
                    // circular AreColliding test used for bounces.
                    for (int i = 0; i < ShootingAlien.Count; i++)
                    {
                        ShootingAlien[i].Update(gameTime);
                        
                        if (ShootingAlien[i].Health <= 0)
                        {
                            // A dead shooting enemy gives rewards times XPBonus and has the same
                            // 5% pickup drop.
                            AlienKilled.Play();
                            Bertil.Score += ShootingAlien[i].KilledScore * Bertil.XPBonus;
                            Bertil.Coins += ShootingAlien[i].KilledCredits * Bertil.XPBonus;
                            Messages.Add(new MessageBox("Soldier killed! +" + ShootingAlien[i].KilledScore * Bertil.XPBonus + " Score, +" + ShootingAlien[i].KilledCredits * Bertil.XPBonus + " Credits!", true, "Dark", ""));
                            int Random = 0;
                            int Random2 = 0;
                            Random = Settings.Randomizer.Next(1, 4);
                            Random2 = Settings.Randomizer.Next(1, 101);

                            if (Random2 > 1 && Random2 < 7)
                            {
                                if (Random == 1)
                                {
                                    HealthItem.Add(new PowerUp()
                                    {
                                        Texture = HealthPick,
                                        Position = ShootingAlien[i].Position,
                                        CollisionRadius = 32,
                                        frameSize = new Point(64, 64),
                                        totalFrames = new Point(8, 2),
                                        Fps = 19
                                    });
                                }

                                if (Random == 2)
                                {
                                    ArmorItem.Add(new PowerUp()
                                    {
                                        Texture = ArmorPick,
                                        Position = ShootingAlien[i].Position,
                                        CollisionRadius = 32,
                                        frameSize = new Point(64, 64),
                                        totalFrames = new Point(15, 1),
                                        Fps = 17
                                    });
                                }

                                if (Random == 3)
                                {
                                    XPItem.Add(new PowerUp()
                                    {
                                        Texture = XPPick,
                                        Position = ShootingAlien[i].Position,
                                        CollisionRadius = 32,
                                        frameSize = new Point(64, 64),
                                        totalFrames = new Point(9, 2),
                                        Fps = 17
                                    });
                                }

                                Random = 0;
                                Random2 = 0;
                            }
                            Random = 0;
                            Random2 = 0;
                            ShootingAlien.RemoveAt(i);
                            break;
                        }
                        if (ShootingAlien[i].damagetimer > 0) ShootingAlien[i].damagetimer--;
                        if (Bertil.WaveInProgress)
                        {
                            Bertil.PlaySong = true;
                            ShootingAlien[i].Speed = 1;
                        }
                        if (Bertil.Hitbox().Intersects(ShootingAlien[i].Hitbox()))
                        {
                            if (ShootingAlien[i].damagetimer == 0)
                            {
                                Bertil.Hurt = true;
                                if (Bertil.Armor >= 1)
                                {
                                    Bertil.Health -= ShootingAlien[i].Damage / 2;
                                    Bertil.Armor -= ShootingAlien[i].Damage * 2;
                                }
                                if (Bertil.Armor <= 0)
                                {
                                    Bertil.Health -= ShootingAlien[i].Damage;
                                }
                                Bite.Play();
                                ShootingAlien[i].damagetimer = 50;
                            }
                        }
                        for (int f = 0; f < ShootingAlien.Count; f++)
                        {
                            if (i != f)
                            {
                                if (ShootingAlien[i].AreColliding(ShootingAlien[f]))
                                {
                                    Vector2 direction = Vector2.Normalize(ShootingAlien[f].Position - ShootingAlien[i].Position);
                                    ShootingAlien[i].Position = ShootingAlien[f].Position - direction * (ShootingAlien[i].CollisionRadius + ShootingAlien[f].CollisionRadius); //Bounce lol
                                }
                            }
                        }
                        for (int f = 0; f < Alien.Count; f++)
                        {
                            if (ShootingAlien[i].AreColliding(Alien[f]))
                            {
                                Vector2 direction = Vector2.Normalize(Alien[f].Position - ShootingAlien[i].Position);
                                ShootingAlien[i].Position = Alien[f].Position - direction * (ShootingAlien[i].CollisionRadius + Alien[f].CollisionRadius); //Bounce lol
                            }
                        }
                        for (int f = 0; f < Zombie.Count; f++)
                        {
                            if (ShootingAlien[i].AreColliding(Zombie[f]))
                            {
                                Vector2 direction = Vector2.Normalize(Zombie[f].Position - ShootingAlien[i].Position);
                                ShootingAlien[i].Position = Zombie[f].Position - direction * (ShootingAlien[i].CollisionRadius + Zombie[f].CollisionRadius); //Bounce lol
                            }
                        }
                        // When the player is in range and the enemy is below the top edge (Y > 0),
                        // it stops and starts firing. The countdown earlier in this branch then
                        // turns that into bullets.
                        for (int f = 0; f < ShootingAlien.Count; f++)
                        {
                            if (ShootingAlien[i].IsInRange(Bertil))
                            {
                                if (ShootingAlien[i].Position.Y > 0)
                                {
                                    ShootingAlien[i].Speed = 0;
                                    ShootingAlien[i].IsFiring = true;
                                }
                            }
                        }
                        // A shooting enemy touching the player also stops moving.
                        for (int f = 0; f < ShootingAlien.Count; f++)
                        {
                            if (Bertil.AreColliding(ShootingAlien[f]))
                            {
                                ShootingAlien[f].Speed = 0;
                            }
                        }
                    }
                    #endregion
                    
                    #region Death and start over
                    
                    // On death the game prepares for name entry and the game-over screen: the
                    // player stops, the turret target moves to (ScreenWidth / 2, 100), the screen
                    // fades out and the music fades.
                    if (Bertil.Health <= 0)
                    {
                        instance.TypeInName = true;
                        Bertil.AfterFadeOut = "GameOver";
                        Bertil.Speed = 0;
                        if (TurretExist == true) BertilsTurret.target.Position = new Vector2(Settings.ScreenWidth / 2, 100);
                        Bertil.FadeOut = true;
                        Bertil.PlaySong = false;
                        Bertil.FadeOutSong = true;
                        spawntimer = 0;
                    }

                    // Once the game-over screen reports ResetFadeOut, the whole run is reset:
                    // weapons back to the rifle only, wave 1, zero score and coins, upgrade levels
                    // cleared, all enemies and boss shots removed, and full health and armor.
                    if (gameover.ResetFadeOut == true)
                    {
                        Bertil.XPBonus = 1;
                        Flame.Clear();
                        BossBombs.Clear();
                        BossGrenades.Clear();
                        if(TurretExist == true) GetBertilsTurret().IsFiring = false;
                        // Dropping TurretExist makes the turret be created again only when
                        // TurretLevel reaches 1 later. TurretLevel is set to 0 just below.
                        TurretExist = false;
                        WaveIsBoss = 1;
                        Bertil.EquippedWeapon = 1;
                        Bertil.UnlockedWeapons.Clear();
                        Bertil.UnlockedWeapons.Add("Rifle");
                        BossFight = false;
                        Bertil.Speed = 5;
                        Bertil.Wave = 1;
                        Bertil.Score = 0;
                        Bertil.Coins = 0;
                        Bertil.ArmorLevel = 0;
                        Bertil.RifleLevel = 1;
                        Bertil.ShotgunLevel = 0;
                        Bertil.TurretLevel = 0;
                        Bertil.Tries = 1;
                        // TotalDeaths goes up here, while score and coins are zeroed.
                        Bertil.TotalDeaths++;
                        // ResetToNewWave runs before Health and Armor are set, so those values
                        // come after its Bertil.Reset call.
                        ResetToNewWave();
                        Bertil.Reset();
                        Bertil.Health = 100;
                        Bertil.MaxArmor = 100;
                        Bertil.Armor = Bertil.MaxArmor;
                        Alien.Clear();
                        Zombie.Clear();
                        Retarded.Clear();
                        PipeBeardEntering = false;
                        PipeBeardSpawned = false;
                        ShootingAlien.Clear();
                        BossFight = false;
                        spawntimer = 0;
                        MoreWaves = 1;
                        gameover.Reset();
                        // Clearing the game-over flags keeps this reset from running again on the
                        // next frame.
                        gameover.ResetFadeOut = false;
                        TypeInName = false;
                        upgrades.ResetUpgrades(); //Resets every upgrades
                        HasGivenPenalty = false;
                    }
                    
                    
                    #endregion
                    #region Turret target reset
                    // The turret's distance is set to 10000 at the end of every Singleplayer
                    // frame.
                    if (TurretExist == true) BertilsTurret.distance = 10000;
                    #endregion
                    break;
                // Pause only updates its own menu and the background. Nothing in the game world
                // moves.
                case GameState.Pause:
                    pause.Update(gameTime);
                scrolling.Update(gameTime);
                break;
                case GameState.Settings:
                    break;
                // Exit is requested as soon as this state is reached.
                case GameState.Exit:
                    Exit();
                    break;
                case GameState.Upgrades:
                    upgrades.Update(gameTime);
                    break;
                case GameState.Intro:
                    Intro.nextgamestate = 1;
                    Intro.Update(gameTime);
                    break;
                // Counts down from 5 seconds, then reloads the high-score data and starts again,
                // refreshing the list about every five seconds.
                case GameState.Highscore:
                    if (timer > 0)
                        timer -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                    if (timer <=0)
                    {
                        scoreclass.Init();
                        timer = 5;
                    }
                    scrolling.Update(gameTime);
                    scoreclass.Update(gameTime);
                    break;
                // Lowers the music volume by 0.01 per frame, about 100 frames from full volume. At
                // zero it stops the song if StorySong_Played is true and sets the Story screen's
                // next state to 2.
                case GameState.Story:
                    if (MediaPlayer.Volume >= 0)
                        MediaPlayer.Volume -= 0.01f;
                    if (MediaPlayer.Volume <= 0)
                        if (StorySong_Played) MediaPlayer.Stop();
                    if (MediaPlayer.Volume <= 0)
                        Story.nextgamestate = 2;
                    Story.Update(gameTime);
                    break;
                case GameState.Help:
                    // Escape goes back to the main menu when released, and gamepad B when pressed.
                    if (CheckKeyboard(Keys.Escape) || CheckGamepad(Buttons.B))
                    {
                        gamestate = GameState.Main;
                    }
                    break;
                case GameState.GameOver:
                    scrolling.Update(gameTime);
                    gameover.Update(gameTime);
                    // During name entry, at most one polled key is turned into text per frame. The
                    // state pair is saved after polling so the next frame can detect releases.
                    if (TypeInName == true)
                    {
                        currentKeyboardState = Keyboard.GetState();

                        foreach (Keys key in keysToCheck)
                        {
                            if (CheckKey(key))
                            {
                                AddKeyToText(key);
                                break;
                            }
                        }

                        lastKeyboardState = currentKeyboardState;

                        // A name is accepted only if it is not empty and is not one or two spaces.
                        // Then A, Start, Back or Enter sends it with the player's score and wave
                        // as text.
                        if (text.Length >= 1 && text != " " && text != "  ")
                        {
                            if (CheckGamepad(Buttons.A) ||
                            CheckGamepad(Buttons.Start) || CheckGamepad(Buttons.Back) ||
                            CheckKeyboard(Keys.Enter))
                            {
                                scoreclass.Send(text, GetBertil().Score, GetBertil().Wave.ToString());
                                TypeInName = false;
                            }
                        }
                    }
                    break;
            }

            // Saving this frame's input as previous state is what lets CheckKeyboard and
            // CheckGamepad see edges on the next frame.
            prevKeyboard = keyboard;
            prevGamepad = gamepad;
            base.Update(gameTime);
        }

        /// <summary>
        /// Checks the keyboard input
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool CheckKeyboard(Keys key)
        {
            // True only in the frame a key is released: up now, down last frame. Holding F3 does
            // nothing until it is let go.
            return keyboard.IsKeyUp(key) && prevKeyboard.IsKeyDown(key);
        }

        /// <summary>
        /// Pretty self explainatory
        /// </summary>
        /// <param name="buttons"></param>
        /// <returns></returns>
        public bool CheckGamepad(Buttons buttons)
        {
            // True only in the first frame a button is pressed: down now, up last frame. This is
            // the opposite edge from CheckKeyboard.
            return gamepad.IsButtonDown(buttons) && prevGamepad.IsButtonUp(buttons);
        }
        /// <summary>
        /// Turns one key into text. Digits and a few symbols map to their characters, and
        /// OemBackslash gives "&lt;". Letters are lower case unless a Shift key is held; Shift+A
        /// gives "A", while Shift+1 still gives "1".
        /// </summary>
        private void AddKeyToText(Keys key)
        {
            string addition = "";

            // A name of 20 characters accepts only Back, so it can be shortened but not made
            // longer.
            if (text.Length >= 20 && key != Keys.Back)
                return;

            switch (key)
            {
                case Keys.OemMinus:
                    addition += "-";
                    break;
                case Keys.OemComma:
                    addition += ",";
                    break;
                case Keys.OemPeriod:
                    addition += ".";
                    break;
                case Keys.OemBackslash:
                    addition += "<";
                    break;
                case Keys.D0:
                    addition += "0";
                    break;
                case Keys.D1:
                    addition += "1";
                    break;
                case Keys.D2:
                    addition += "2";
                    break;
                case Keys.D3:
                    addition += "3";
                    break;
                case Keys.D4:
                    addition += "4";
                    break;
                case Keys.D5:
                    addition += "5";
                    break;
                case Keys.D6:
                    addition += "6";
                    break;
                case Keys.D7:
                    addition += "7";
                    break;
                case Keys.D8:
                    addition += "8";
                    break;
                case Keys.D9:
                    addition += "9";
                    break;
                case Keys.A:
                    addition += "a";
                    break;
                case Keys.B:
                    addition += "b";
                    break;
                case Keys.C:
                    addition += "c";
                    break;
                case Keys.D:
                    addition += "d";
                    break;
                case Keys.E:
                    addition += "e";
                    break;
                case Keys.F:
                    addition += "f";
                    break;
                case Keys.G:
                    addition += "g";
                    break;
                case Keys.H:
                    addition += "h";
                    break;
                case Keys.I:
                    addition += "i";
                    break;
                case Keys.J:
                    addition += "j";
                    break;
                case Keys.K:
                    addition += "k";
                    break;
                case Keys.L:
                    addition += "l";
                    break;
                case Keys.M:
                    addition += "m";
                    break;
                case Keys.N:
                    addition += "n";
                    break;
                case Keys.O:
                    addition += "o";
                    break;
                case Keys.P:
                    addition += "p";
                    break;
                case Keys.Q:
                    addition += "q";
                    break;
                case Keys.R:
                    addition += "r";
                    break;
                case Keys.S:
                    addition += "s";
                    break;
                case Keys.T:
                    addition += "t";
                    break;
                case Keys.U:
                    addition += "u";
                    break;
                case Keys.V:
                    addition += "v";
                    break;
                case Keys.W:
                    addition += "w";
                    break;
                case Keys.X:
                    addition += "x";
                    break;
                case Keys.Y:
                    addition += "y";
                    break;
                case Keys.Z:
                    addition += "z";
                    break;
                case Keys.Space:
                    addition += " ";
                    break;
                case Keys.Back:
                    // Back deletes the last character if there is one and returns before the Shift
                    // handling.
                    if(text.Length != 0) text = text.Remove(text.Length - 1);
                    return;
            }

            if (currentKeyboardState.IsKeyDown(Keys.RightShift) || currentKeyboardState.IsKeyDown(Keys.LeftShift))
            {
                addition = addition.ToUpper();
            }
            text += addition;
        }
        /// <summary>
        /// Release check for name entry. It uses its own pair of states, updated only in the
        /// GameOver branch.
        /// </summary>
        private bool CheckKey(Keys theKey)
        {
            return lastKeyboardState.IsKeyDown(theKey) && currentKeyboardState.IsKeyUp(theKey);
        }
        /// <summary>
        /// Draws the current gamestate inside one SpriteBatch Begin/End. The message lists are
        /// drawn after the switch, so they appear over every screen.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            // Counts drawn frames for the FPS value worked out in Update.
            _total_frames++;
            
            GraphicsDevice.Clear(Color.Black);

            spriteBatch.Begin();

            switch (gamestate)
            {
                // The Help screen reuses the Intro's keyboard image and shows a different
                // back-button hint depending on whether a controller is connected.
                case GameState.Help:
                    spriteBatch.Draw(Intro.KeyboardTx, new Vector2(0, 0), Color.White);
                    if (Intro.isControllerConnected == false)
                    {
                        spriteBatch.Draw(ESC, new Vector2(5, 670), Color.White);
                    }
                    if (Intro.isControllerConnected == true)
                    {
                        spriteBatch.Draw(B, new Vector2(5, 670), Color.White);
                    }
                    break;
                    case GameState.About:
                    scrolling.Draw(spriteBatch);
                    about.Draw(spriteBatch);

                    break;
                case GameState.Lobby:
                    scrolling.Draw(spriteBatch);
                    lobby.Draw(spriteBatch);

                    break;
                // Draws the background for the menu entry at Main.selected, then the menu on top.
                case GameState.Main:
                    if (Main.selected == 0)
                        spriteBatch.Draw(PLAY, new Vector2(0, 0), Color.White);
                    if (Main.selected == 1)
                        spriteBatch.Draw(HELP, new Vector2(0, 0), Color.White);
                    if(Main.selected == 2)
                        spriteBatch.Draw(HIGHSCORE, new Vector2(0, 0), Color.White);
                    if (Main.selected == 3)
                        spriteBatch.Draw(ABOUT, new Vector2(0, 0), Color.White);
                    if (Main.selected == 4)
                        spriteBatch.Draw(EXIT, new Vector2(0, 0), Color.White);

                    Main.Draw(spriteBatch);
                    break;
                    // Singleplayer layers from back to front: scrolling, Background2, lasers,
                    // Background1, boss and its shots, player shots, pickups, player, enemies,
                    // crosshair, debug text, turret, near-death overlay and banner.
                    case GameState.Singleplayer:
                    scrolling.Draw(spriteBatch);

                    spriteBatch.Draw(Background2, new Vector2(0, 0), Bertil.FadeOutColor);
                    #region Skotts
                    for (int i = 0; i < Lasers.Count; i++) if (Bertil.WaveInProgress == true) Lasers[i].Draw(spriteBatch, Bertil.FadeOutColor, 1);
                    spriteBatch.Draw(Background1, new Vector2(0, 0), Bertil.FadeOutColor);

                    if(BossFight == true)
                    {

                        for (int i = 0; i < BossBombs.Count; i++) BossBombs[i].Draw(spriteBatch);
                        
                        for (int i = 0; i < BossGrenades.Count; i++) BossGrenades[i].Draw(spriteBatch, Bertil.FadeOutColor, 1);
                        PipeBeard.Draw(spriteBatch);

                    }
                    // Player and enemy shots are drawn only during an active wave. Pickups and
                    // enemies are drawn regardless.
                    for (int i = 0; i < Bullets.Count; i++) if (Bertil.WaveInProgress == true) Bullets[i].Draw(spriteBatch, Bertil.FadeOutColor, 1);

                    for (int i = 0; i < Grenades.Count; i++) if (Bertil.WaveInProgress == true) Grenades[i].Draw(spriteBatch, Bertil.FadeOutColor, 1);

                    for (int i = 0; i < Flame.Count; i++) if (Bertil.WaveInProgress == true) Flame[i].Draw(spriteBatch, Bertil.FadeOutColor, 1);

                    for (int i = 0; i < AlienBullet.Count; i++) if (Bertil.WaveInProgress == true) AlienBullet[i].Draw(spriteBatch, Bertil.FadeOutColor, 1);

                    for (int i = 0; i < HealthItem.Count; i++) HealthItem[i].Draw(spriteBatch);
                    for (int i = 0; i < ArmorItem.Count; i++) ArmorItem[i].Draw(spriteBatch);

                    for (int i = 0; i < XPItem.Count; i++) XPItem[i].Draw(spriteBatch);
                    for (int i = 0; i < AmmoItem.Count; i++) AmmoItem[i].Draw(spriteBatch);

                    #endregion

                    Bertil.Draw(spriteBatch);
                    for (int i = 0; i < Alien.Count; i++) Alien[i].Draw(spriteBatch, 1);
                    for (int i = 0; i < Zombie.Count; i++) Zombie[i].Draw(spriteBatch, 1);

                    for (int i = 0; i < ShootingAlien.Count; i++) ShootingAlien[i].Draw(spriteBatch, 1);

                    for (int i = 0; i < Retarded.Count; i++) Retarded[i].Draw(spriteBatch, 1);

                    // XPBonus picks the normal or double-XP crosshair. Both are centred using the
                    // normal Crosshair's size.
                    if (Bertil.XPBonus == 1) spriteBatch.Draw(Bertil.Crosshair, Bertil.CrosshairPos, null, Bertil.FadeOutColor, 0, new Vector2(Bertil.Crosshair.Width / 2, Bertil.Crosshair.Height / 2), 1, SpriteEffects.None, 0);
                    if (Bertil.XPBonus == 2) spriteBatch.Draw(Bertil.CrosshairXP2, Bertil.CrosshairPos, null, Bertil.FadeOutColor, 0, new Vector2(Bertil.Crosshair.Width / 2, Bertil.Crosshair.Height / 2), 1, SpriteEffects.None, 0);
                    
                    // Debug overlay in red at X 1100: wave batches, FPS, weapon, damage, spawn
                    // timer, media state, enemy counts and alien positions.
                    if (Bertil.DebugConsole)
                    {
                        #region DEBUG
                        spriteBatch.DrawString(HUDFont, "-----DEBUG-CONSOLE-----", new Vector2(1100, 50 + HUDFont.LineSpacing), Color.Red);
                        for (int i = 0; i < Bertil.Debug.Count; i++)
                        {
                            spriteBatch.DrawString(HUDFont, Bertil.Debug[i], new Vector2(1100, 100 + HUDFont.LineSpacing * i), Color.Red);
                        }
                        spriteBatch.DrawString(HUDFont, "Waves: " + MoreWaves.ToString()+" / "+maxwaves, new Vector2(1100, 150 + HUDFont.LineSpacing), Color.Red);
    spriteBatch.DrawString(HUDFont, string.Format("FPS={0}", _fps), new Vector2(1100, 170 + HUDFont.LineSpacing), Color.Red);
    spriteBatch.DrawString(HUDFont, "UnlockedWeapons: "+Bertil.UnlockedWeapons.ToString(), new Vector2(1100, 190 + HUDFont.LineSpacing), Color.Red);
    spriteBatch.DrawString(HUDFont, "Weapon: "+Bertil.Weapon.ToString(), new Vector2(1100, 230+ HUDFont.LineSpacing), Color.Red);
    spriteBatch.DrawString(HUDFont, ", level: "+ Bertil.RifleLevel.ToString(), new Vector2(1205, 230 + HUDFont.LineSpacing), Color.Red);

    spriteBatch.DrawString(HUDFont, "Damage: "+Bertil.Damage, new Vector2(1100, 210 + HUDFont.LineSpacing), Color.Red);
    spriteBatch.DrawString(HUDFont, "--PRESS-F2-TO-DISABLE--", new Vector2(1100, 520 + HUDFont.LineSpacing), Color.Red);
    
    spriteBatch.DrawString(HUDFont, Bertil.CrosshairPos.ToString(),Bertil.CrosshairPos, Color.Black);

    for (int i = 0; i < Bullets.Count; i++)
    {
        spriteBatch.DrawString(HUDBigFont, Bullets[i].Direction.ToString(),new Vector2(500,500+30*i), Color.Red);

    }
    spriteBatch.DrawString(HUDFont, "Bossfight: "+BossFight.ToString(),new Vector2(1100,270), Color.Red);
    spriteBatch.DrawString(HUDFont, "Next wave in: "+spawntimer.ToString(),new Vector2(1100,280), Color.Red);
    spriteBatch.DrawString(HUDFont, "Mediastate: "+MediaPlayer.State.ToString(),new Vector2(1100,290), Color.Red);
    if(TurretExist == true)spriteBatch.DrawString(HUDBigFont, "Turret Target", BertilsTurret.target.Position, Color.Red);
    spriteBatch.DrawString(HUDFont, "Aliens: "+Alien.Count, new Vector2(1100,305), Color.Red);
    spriteBatch.DrawString(HUDFont, "Rammers: "+Retarded.Count, new Vector2(1100,320), Color.Red);
    spriteBatch.DrawString(HUDFont, "Soldiers: "+ShootingAlien.Count, new Vector2(1100,340), Color.Red);
    spriteBatch.DrawString(HUDFont, "Zombies: "+Zombie.Count, new Vector2(1100,360), Color.Red);
    spriteBatch.DrawString(HUDFont, "Wave In Progress: "+Bertil.WaveInProgress.ToString(), new Vector2(1100, 380), Color.Red);
    spriteBatch.DrawString(HUDFont, "Bossfight? "+BossFight.ToString(), new Vector2(1100, 400), Color.Red);
    spriteBatch.DrawString(HUDFont, "Waitingtime: "+waitingtime.ToString(), new Vector2(1100, 420), Color.Red);
    for (int i = 0; i < Alien.Count; i++)
    {
        spriteBatch.DrawString(HUDFont, "Alien "+i+" pos: "+Alien[i].Position.ToString(), new Vector2(1100, 440 + 10*i), Color.Red);

    }
    #endregion
    
    #region Rest
    }
    // The turret and its missiles are drawn only once the turret exists.
    if (Bertil.TurretLevel >= 1 && TurretExist == true) BertilsTurret.Draw(spriteBatch, 1);
    for (int i = 0; i < TurretBullet.Count; i++) TurretBullet[i].Draw(spriteBatch, Bertil.FadeOutColor, 1);
    if (Bertil.Health <= 20)
    {
        spriteBatch.Draw(NearDeath, new Vector2(0, 0), Color.White);
    }
    // The banner appears during a fade to the lobby, centred by subtracting half its size from the
    // screen centre. A 400x100 banner on a 1280x720 screen is drawn at (440, 310).
    if (Bertil.FadeOut == true && ShowWaveCompleted == true && Bertil.AfterFadeOut == "Lobby")
    {
        spriteBatch.Draw(WaveCompleted, new Vector2(((Settings.ScreenWidth/2) - (WaveCompleted.Width / 2)), ((Settings.ScreenHeigth/2) - (WaveCompleted.Height / 2))), WaveCompletedColor);
    }
    break;
    // Pause draws over the scrolling background only.
    case GameState.Pause:
    scrolling.Draw(spriteBatch);
    pause.Draw(spriteBatch);
    
    #endregion
    break;
    case GameState.Settings:
    break;
    // Exit is also requested from Draw in this state.
    case GameState.Exit:
    Exit();
    break;
    case GameState.Upgrades:
    upgrades.Draw(spriteBatch);
    break;
    case GameState.Intro:
    Intro.Draw(spriteBatch);
    break;
    case GameState.Highscore:
    scrolling.Draw(spriteBatch);
    scoreclass.Draw(spriteBatch, new Vector2(0, 0));
    break;
    case GameState.Story:
    Story.Draw(spriteBatch);
    break;
    case GameState.GameOver:
    scrolling.Draw(spriteBatch);
    gameover.Draw(spriteBatch);
    // The name box is centred on screen, with the typed text centred horizontally by its measured
    // width, 12 pixels above the vertical centre.
    if (TypeInName == true)
    {
        spriteBatch.Draw(EnterNameTx, new Vector2((((Settings.ScreenWidth) / 2) - EnterNameTx.Width / 2), (((Settings.ScreenHeigth) / 2) - EnterNameTx.Height / 2)), Color.White);
        spriteBatch.DrawString(keyboardfont, text, new Vector2(((Settings.ScreenWidth) / 2) - keyboardfont.MeasureString(text).X / 2, ((Settings.ScreenHeigth) / 2) - 42 + 30), Color.Red);
    }
    break;
    }
    #region Message
    // Messages stack upward from near the bottom. With a LineSpacing of 30, the term (30 - 70) × i
    // lifts each later message by 40 pixels.
    for (int i = 0; i < Messages.Count; i++)
    {
        Messages[i].Draw(spriteBatch, new Vector2(Settings.ScreenWidth / 2 - MessageFont.MeasureString(Messages[i].MessageText).X / 2, Settings.ScreenHeigth - 20 - (MessageFont.MeasureString(Messages[i].MessageText).Y / 2 - (MessageFont.LineSpacing - 70) * i)), MessageFont);
    }
    // Achievement messages use the same stacking, 40 pixels higher than kill messages, and are
    // drawn in AchievementFont.
    for (int i = 0; i < AchievementMessages.Count; i++)
    {
        AchievementMessages[i].Draw(spriteBatch, new Vector2(Settings.ScreenWidth / 2 - MessageFont.MeasureString(AchievementMessages[i].MessageText).X / 2, Settings.ScreenHeigth - 60 - (MessageFont.MeasureString(AchievementMessages[i].MessageText).Y / 2 - (MessageFont.LineSpacing - 70) * i)), AchievementFont);
    }
    #endregion
    
    spriteBatch.End();
    // Hands the frame back to the framework after the batch has ended.
    base.Draw(gameTime);
}

}
}
