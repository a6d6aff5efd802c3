/*
 * Drives the player character. Each Update reads keyboard, gamepad and mouse, then works in a
 * fixed order: it advances the sprite animation and hurt flash, picks the equipped weapon and its
 * Damage, steps the music fades, and aims toward the mouse or a stick-driven crosshair. It then
 * runs the wave banner and screen fade, counts down reloads, fires weapons and sets Direction
 * before calling base.Update. Draw reads the same state to choose HUD images, the body sprite for
 * the armor level and weapon, and the banner, reload prompt and message overlays. Draw writes
 * frameSize and totalFrames, which the next Update's frame step and Hitbox read back. LoadContent
 * has to run before Update or Draw, because both use the sounds, textures and fonts it loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;

namespace BAH
{
    public class Player : MovingGameObj
    {
        #region Instance Fields
        
        /// <summary>
        /// Rate limiter shared by held fire on the rifle, shotgun and cannon. Each held frame
        /// subtracts 100 (rifle, shotgun) or 150 (cannon). A shot goes out once the value is at or
        /// below 0, and it then returns to 1000. Holding the rifle from 1000 therefore fires on
        /// every 10th Update, and the cannon on every 7th (1000 - 7 × 150 = -50, while six steps
        /// still leave 100).
        /// </summary>
        public int FireTimer = 1000;
        /// <summary>
        /// D-pad cursor over weapon slots 1 to 7. Only the D-pad path reads or writes it, and that
        /// path then copies it into EquippedWeapon. A number-key switch leaves it at the last D-pad
        /// choice, so the next D-pad step starts from there.
        /// </summary>
        public int SelectedWeapon = 1; //Current Weapon
        public SoundEffect MiniStart; //Minigun Sound effect
        public Song MiniShoot; //Minigun Sound effect
        public SoundEffect MiniStop; //Minigun Sound effect
        /// <summary>
        /// Laser charge level from 0 to 4, raised while the fire input is held. Update maps levels
        /// 1 to 4 onto LaserDamage plus 0 to 3, and sets the level back to 0 when the charged shot
        /// is released.
        /// </summary>
        public int laserstage = 0; //Saves current Stage
        /// <summary>
        /// Written when the laser fires, just before laserstage returns to 0, so it keeps the
        /// charge level of the last shot.
        /// </summary>
        public int savelaserstage; //Saves current Stage
        /// <summary>
        /// Rises by 150 on each spun-up frame while the minigun is held, and a shot goes out at 600
        /// or more, which resets it to 0. That gives one shot every 4th frame (0, 150, 300, 450,
        /// 600). Starting at 600 makes the very first spun-up frame fire.
        /// </summary>
        public float miniguntimer = 600; //Timer for Minigun/Basic Weapon
        public bool laserbuilding; //If the player is currently building up
        /// <summary>
        /// Rises by 2 per charging frame, so it reaches 50 every 25 Update calls; each time, the
        /// charge may step up and the timer returns to 0.
        /// </summary>
        public float lasertimer; //Timer for the laser building animation
        /// <summary>
        /// Every shot sets this to 0, and the start of Update adds 500 while it is under 1000.
        /// After a shot it therefore reads 0 for the rest of that frame, 500 during the next Update
        /// and 1000 from the one after, where it stays until the next shot.
        /// </summary>
        public float MuzzleTimer = 1000;
        /// <summary>
        /// Set to true whenever minigun fire input is accepted; nothing in this class sets it back
        /// to false.
        /// </summary>
        public bool startmini;
        public Texture2D Muzzle;
        public Texture2D Dpad1;
        public Texture2D Dpad2;
        public Texture2D Dpad3;
        public Texture2D Dpad4;
        public Texture2D Dpad5;
        public Texture2D Dpad6;
        public Texture2D Dpad7;
        public Texture2D pc1;
        public Texture2D pc2;
        public Texture2D pc3;
        public Texture2D pc4;
        public Texture2D pc5;
        public Texture2D pc6;
        public Texture2D pc7;
        /// <summary>
        /// Phase flags for the hurt flash in Update: the darkening phase runs first. Update swaps
        /// them together, so exactly one of them is true as long as only Update changes them.
        /// </summary>
        public bool HurtDown = true;
        public bool HurtUp = false;
        public Texture2D RegularCydazoMini;
        public Texture2D RegularCydazoLaser;
        public Texture2D RegularCydazoCannon;
        public Texture2D RegularCydazoGrenade;
        public Texture2D RegularCydazoFlame;
        public Texture2D ArmorCydazoMini;
        public Texture2D ArmorCydazoLaser;
        public Texture2D ArmorCydazoCannon;
        public Texture2D ArmorCydazoGrenade;
        public Texture2D ArmorCydazoFlame;
        /// <summary>
        /// Tint for the body sprite outside the fade-out. It is white except during the hurt flash,
        /// when only green and blue change, so the sprite shades toward red.
        /// </summary>
        public Color HurtColor;
        public Song BossSong;
        public Texture2D RifleX;
        public Texture2D RifleQ;
        public Texture2D ShotgunX;
        public Texture2D ShotgunQ;
        public Texture2D CrosshairXP2;
        public Song InGameSong2;
        public Texture2D ArmorCydazoUpgradeRifle1;
        public Texture2D RegularCydazoUpgradeRifle1;
        public Vector2 HUDPos;
        public Texture2D HUD;
        public SpriteFont CurrentWaveFont;
        public Texture2D ArmorCydazoShotgun;
        public Texture2D RegularCydazoShotgun;
        /// <summary>
        /// On-screen notices. Update drops each one once the red channel of its MessageColor is 90
        /// or lower, and Draw stacks the rest by their list index.
        /// </summary>
        public List<MessageBox> Messages = new List<MessageBox>();

        /// <summary>
        /// A value of 2 starts a timed bonus. Update counts XPTime up to 15 and then sets this back
        /// to 1; XPTimer counts Update calls between XPTime ticks.
        /// </summary>
        public int XPBonus = 1;
        public int XPTime = 0;
        public int XPTimer = 0;
        public float MaxArmor = 100;
        public int MissingArmor;
        public int MissingHealth;
        public float PercentageOfArmor;
        /// <summary>
        /// Clamped to the range 0 to MaxArmor on every Update; Health gets the same treatment
        /// against MaxHealth.
        /// </summary>
        public float Armor = 100;
        public bool Hurt;
        public Color color;
        public float MaxSpeed;
        public int Tries = 1;
        public float Health;
        public int Score;
        public bool SpawnEnemiesBool;
        public bool FadeOut;
        /// <summary>
        /// Set to 500 by a shot from every weapon except the flamethrower, which sets 10. This
        /// class never resets it after a shot.
        /// </summary>
        public float BulletStrenght;
        public bool ShotgunWeaponFired;
        public float PercentageOfHealth;
        public bool RifleWeaponFired;
        /// <summary>
        /// Active weapon slot 1 to 7, matching the UnlockedWeapons names: 1 Rifle, 2 Shotgun, 3
        /// Flamethrower, 4 GrenadeLauncher, 5 HandCannons, 6 Lasercannon, 7 Minigun. The reload,
        /// fire and Draw branches all key on it, and Update copies it into Weapon.
        /// </summary>
        public int EquippedWeapon = 1;
        public bool GrenadeLauncherFired;
        public bool FlameFired;
        public bool CannonFired;
        public bool LaserFired;
        public bool MiniFired;
        public int TotalDeaths;
        /// <summary>
        /// Lets at most one switch through within a weapon-selection block. Both blocks set it back
        /// to false before they end, so from them it never carries over into the next frame.
        /// </summary>
        public bool ChangedWeapon;
        public float MaxHealth = 100;
        /// <summary>
        /// Update overwrites this from the equipped weapon's damage field, so 1337 only lasts until
        /// the first Update assigns a weapon value.
        /// </summary>
        public float Damage = 1337;
        /// <summary>
        /// Weapon names that gate both selection paths by exact string match: Rifle, Shotgun,
        /// Flamethrower, GrenadeLauncher, HandCannons, Lasercannon, Minigun. A name spelled any
        /// other way leaves its slot locked.
        /// </summary>
        public List<string> UnlockedWeapons = new List<string>();
        public int TurretLevel;
        public int ShotgunLevel;
        public int GrenadeLauncherLevel;
        public int RifleLevel = 1;
        public int MiniLevel;
        public int ArmorLevel;
        public int LaserLevel;
        public int CannonLevel;
        public int FlameLevel;
        /// <summary>
        /// Capacities are stored as float but cast to int when ammo is refilled or printed. The
        /// low-ammo prompt compares against half of them without rounding, so a capacity of 1 only
        /// prompts at 0 rounds.
        /// </summary>
        public float MaxRifleAmmo = 10;
        public float MaxShotgunAmmo = 6;
        public float MaxGrenadeAmmo = 1;
        public float MaxFlameAmmo = 500;
        public float MaxCannonAmmo = 8;
        public float MaxLaserAmmo = 1;
        public float MaxMiniAmmo = 100;
        public float RifleDamage = 25;
        public float ShotgunDamage = 15;
        public float GrenadeLauncherDamage = 20;
        public float CannonDamage = 20;
        public float LaserDamage = 5;
        public float FlameDamage = 0.2f;
        public float MiniDamage = 35;
        public bool AddDebug;
        public bool DebugConsole;
        /// <summary>
        /// Music volume that the fades step and copy into MediaPlayer.Volume. Fade-in stops at 0.3,
        /// and fade-out stops playback once the volume is at or below 0.0025.
        /// </summary>
        public float volume = 0.05f;
        public bool PlaySong;
        public bool FadeOutSong;
        public bool FadeInSong;
        public Song InGameSong;
        /// <summary>
        /// Where the game goes once the screen fade reaches black: "Lobby" or "GameOver". Any other
        /// value, including null, leaves the game state alone.
        /// </summary>
        public string AfterFadeOut;
        public bool HUDReload;
        public Texture2D Crosshair; //Crosshair
        public Vector2 CrosshairPos; //Crosshairpos
        public string Ammostring;
        public int Weapon = 1; //Current Weapon
        /// <summary>
        /// Current wave number. The lobby fade raises it by one; below 6 the first in-game song
        /// plays and from 6 on the second.
        /// </summary>
        public int Wave = 15;
        public bool WaveInProgress;
        public float Coins = 500000;
        public bool MiniReloading;
        public bool RifleReloading;
        public bool ShotgunReloading;
        public bool LaserReloading;
        public bool FlameReloading;
        public bool CannonReloading;
        public bool GrenadeLauncherReloading;
        public SpriteFont WaveFont;
        public Color WaveColor;
        public string WaveString;
        public bool newWave;
        public string timeLeftString;
        /// <summary>
        /// Counts Update calls; each time it passes 51, timeleft drops by one and the count
        /// restarts, so the countdown moves about every 52 calls.
        /// </summary>
        public int timeleftTimer;
        public Color FadeOutColor;
        public Color HUDReloadColor;
        public int MiniAmmo = 100;
        public int LaserAmmo = 1;
        public int RifleAmmo = 10;
        public int ShotgunAmmo = 6;
        public int GrenadeLauncherAmmo = 8;
        public int FlameAmmo = 500;
        public int CannonAmmo = 8;
        /// <summary>
        /// Frame countdowns for the first reload of each weapon. After a reload completes, Update
        /// loads a different value per weapon (shotgun 150, rifle 100, grenade 60, flame 150,
        /// cannon 110, laser 1, minigun 500). ResetDamage restores these starting values.
        /// </summary>
        public int RifleRelTimer = 60;
        public int ShotgunRelTimer = 50;
        public int GrenadeLauncherRelTimer = 60;
        public int CannonRelTimer = 70;
        public int FlameRelTimer = 300;
        public int LaserRelTimer = 1;
        public int MiniRelTimer = 300;
        public SoundEffect shot;
        public SoundEffect reload; 
        public int timeleft = 5;
        public Texture2D ArmorCydazo;
        public Texture2D RegularCydazo;
        private Pause pause;
        private Texture2D Background;
        /// <summary>
        /// Current and previous input snapshots for the edge helpers. The previous ones are saved
        /// only at the very end of Update, so every CheckKeyboard and CheckGamepad call inside a
        /// frame compares against the last frame.
        /// </summary>
        private KeyboardState keyboard, prevKeyboard;
        private GamePadState gamepad, prevGamepad;
        /// <summary>
        /// Collision circle radius. The constructor writes 150 here directly, while the
        /// CollisionRadius setter keeps any value it receives at 1 or more.
        /// </summary>
        private float radius; //Collisionradius
        public bool isControllerConnected = false;
        /// <summary>
        /// Controller crosshair position in screen pixels. The right stick moves it, and Update
        /// clamps it to the same box as the player position.
        /// </summary>
        private float ThumbstickX; //Crosshair Controller X Position
        private float ThumbstickY; //Crosshair Controller Y Position
        private float SightY; //Either Crosshair controller y or Mouse Y Position
        private float SightX; //Either Crosshair Controller X or Mouse X position
        private float DeltaY;
        private float DeltaX;
        /// <summary>
        /// The previous mouse state lets a fresh click (pressed now, released last frame) fire a
        /// single shot apart from the held-fire path.
        /// </summary>
        private MouseState ms,PrevMs; //Mousestate current and Previous (for clicking with mouse)
        private GamePadState Oldgamepad; //Gamepadstate of last frame 
        private KeyboardState Oldkeyboard;  //Keystate of last frame 
        public List<string> Debug = new List<string>(); //DebugConsole

        #endregion 

        #region Constructors

        /// <summary>
        /// Rifle is the only weapon unlocked after construction. Reset then places the player and
        /// fills health, armor and ammo. WaveIsBoss is written through Core.instance, so that
        /// instance has to exist before a Player is created.
        /// </summary>
        public Player(PlayerIndex GamePadNumber)
        {
            UnlockedWeapons.Clear();
            UnlockedWeapons.Add("Rifle");
            MaxSpeed = 2;
            Score = 0;
            BulletStrenght = 0;
            radius = 150;
            Reset();
            color = new Color(255,255,255);
            HurtColor = new Color(255, 255, 255);
            Core.instance.WaveIsBoss = 1;
        }
        #endregion

        #region Properties

        /// <summary>
        /// The setter turns 0 or negative values into 1, so the collision sum in AreColliding never
        /// uses a zero radius from here.
        /// </summary>
        public float CollisionRadius //Collisionradius
        {
            get { return radius; }
            set
            {
                radius = Math.Max(value, 1);
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Circle overlap test on center distance. With this radius at 150 and an enemy radius of
        /// 30, the two collide when their centers are less than 180 apart; exactly 180 does not
        /// count.
        /// </summary>
        public  bool AreColliding(Enemy CollidingEnemy)
        {
            float distance = (CollidingEnemy.Position - Position).Length();
            return distance < (CollidingEnemy.CollisionRadius + CollisionRadius);
        }

        /// <summary>
        /// Same strict circle test as AreColliding, applied to a power-up's radius.
        /// </summary>
        public bool AreCollidingPowerUp(PowerUp CollidingPowerUp)
        {
            float distance = (CollidingPowerUp.Position - Position).Length();
            return distance < (CollidingPowerUp.CollisionRadius + CollisionRadius);
        }

        /// <summary>
        /// Rectangle of frameSize centered on Position, using integer halves. With 110 by 105 at
        /// (683, 692) it spans x 628 to 738 and y 640 to 745. Draw sets frameSize to 110 by 105 for
        /// the laser and minigun and leaves it unchanged for the other weapons.
        /// </summary>
        public Rectangle Hitbox()
        {
            return new Rectangle((int)Position.X - frameSize.X / 2, (int)Position.Y - frameSize.Y / 2, frameSize.X, frameSize.Y);
        }


        /// <summary>
        /// Returns ammo, reload timers, capacities, upgrade levels and damage to their starting
        /// values. Health, armor, unlocked weapons, coins and score are untouched. Ammo here comes
        /// from literals; Reset is the method that refills each count from its maximum.
        /// </summary>
        public void ResetDamage() //Resets ammo and weapon damage and weaponlevel
        {
            MiniAmmo = 100;
            LaserAmmo = 1;
            RifleAmmo = 10;
            ShotgunAmmo = 6;
            GrenadeLauncherAmmo = 8;
            FlameAmmo = 500;
            CannonAmmo = 8;

            RifleRelTimer = 60;
            ShotgunRelTimer = 50;
            GrenadeLauncherRelTimer = 60;
            CannonRelTimer = 70;
            FlameRelTimer = 300;
            LaserRelTimer = 1;
            MiniRelTimer = 300;

            MaxRifleAmmo = 10;
            MaxShotgunAmmo = 6;
            MaxGrenadeAmmo = 1;
            MaxFlameAmmo = 500;
            MaxCannonAmmo = 8;
            MaxLaserAmmo = 1;
            MaxMiniAmmo = 100;

            TurretLevel = 0;
            ShotgunLevel = 0;
            GrenadeLauncherLevel = 0;
            RifleLevel = 1;
            MiniLevel = 0;
            ArmorLevel = 0;
            LaserLevel = 0;
            CannonLevel = 0;
            FlameLevel = 0;


            RifleDamage = 25;
            ShotgunDamage = 15;
            GrenadeLauncherDamage = 20;
            CannonDamage = 20;
            LaserDamage = 5;
            FlameDamage = 0.2f;
            MiniDamage = 35;
        }


        /// <summary>
        /// Moves the player to (683, 692), which lies inside the box Update clamps to. It refills
        /// health and armor, sets every ammo count from its current maximum, and builds the banner
        /// strings. Upgrades, Wave, Score, Coins and the equipped weapon are left as they are.
        /// </summary>
        public void Reset() //Resets Player stats
        {
            HurtColor = new Color(255,255,255);
            Position = new Vector2(683, 692); 
            Angle = 0;
            Health = MaxHealth; //Sets Health back to full
            Armor = MaxArmor; //Sets Armor back to full
            ShotgunAmmo = (int)MaxShotgunAmmo;
            RifleAmmo = (int)MaxRifleAmmo;
            GrenadeLauncherAmmo = (int)MaxGrenadeAmmo;
            FlameAmmo = (int)MaxFlameAmmo;
            CannonAmmo = (int)MaxCannonAmmo;
            LaserAmmo = (int)MaxLaserAmmo;
            MiniAmmo = (int)MaxMiniAmmo;
            // Only the bare count goes in here. Update replaces it with the "count/max" form on
            // its next run whenever the equipped weapon has at least 1 round.
            if (EquippedWeapon == 1)
                Ammostring = RifleAmmo.ToString(); //Sets Ammo according to weapon
            if (EquippedWeapon == 2)
                Ammostring = ShotgunAmmo.ToString(); //Sets Ammo according to weapon
            if (EquippedWeapon == 3)
                Ammostring = FlameAmmo.ToString(); //Sets Ammo according to weapon
            if (EquippedWeapon == 4)
                Ammostring = GrenadeLauncherAmmo.ToString(); //Sets Ammo according to weapon
            if (EquippedWeapon == 5)
                Ammostring = CannonAmmo.ToString(); //Sets Ammo according to weapon
            if (EquippedWeapon == 6)
                Ammostring = LaserAmmo.ToString(); //Sets Ammo according to weapon
            if (EquippedWeapon == 7)
                Ammostring = MiniAmmo.ToString(); //Sets Ammo according to weapon
            // Update rebuilds both strings every frame in slightly different wording, so these
            // versions only last until then.
            WaveString = "Wave " + Wave + " is approaching!"; //Creates
            timeLeftString = "In " + timeleft; //Creates
        }

        /// <summary>
        /// Must run before Update and Draw, which use the loaded sounds, textures and fonts. It
        /// also sets all tints back to white, creates the Pause object, and centers the mouse
        /// crosshair and the stick crosshair on the screen. Update later clamps the stick crosshair
        /// into the movement box.
        /// </summary>
        public void LoadContent(ContentManager Content) //Loads Content
        { 
            //regularbertil asset load
            MiniStart = Content.Load<SoundEffect>("Material/Soundeffects/MinigunStart");
            MiniShoot = Content.Load<Song>("Material/Soundeffects/MinigunShootsmp3");
            MiniStop = Content.Load<SoundEffect>("Material/Soundeffects/MinigunEnd");
            Muzzle = Content.Load<Texture2D>("Material/Graphics/Muzzle");
            pc1 = Content.Load<Texture2D>("Material/Graphics/pc/1");
            pc2 = Content.Load<Texture2D>("Material/Graphics/pc/2");
            pc3 = Content.Load<Texture2D>("Material/Graphics/pc/3");
            pc4 = Content.Load<Texture2D>("Material/Graphics/pc/4");
            pc5 = Content.Load<Texture2D>("Material/Graphics/pc/5");
            pc6 = Content.Load<Texture2D>("Material/Graphics/pc/6");
            pc7 = Content.Load<Texture2D>("Material/Graphics/pc/7");
            Dpad1 = Content.Load<Texture2D>("Material/Graphics/Dpad/1"); //Dpad graphics meaning the hud stuff when using controller
            Dpad2 = Content.Load<Texture2D>("Material/Graphics/Dpad/2"); //Dpad graphics meaning the hud stuff when using controller
            Dpad3 = Content.Load<Texture2D>("Material/Graphics/Dpad/3"); //Dpad graphics meaning the hud stuff when using controller
            Dpad4 = Content.Load<Texture2D>("Material/Graphics/Dpad/4"); //Dpad graphics meaning the hud stuff when using controller
            Dpad5 = Content.Load<Texture2D>("Material/Graphics/Dpad/5"); //Dpad graphics meaning the hud stuff when using controller
            Dpad6 = Content.Load<Texture2D>("Material/Graphics/Dpad/6"); //Dpad graphics meaning the hud stuff when using controller
            Dpad7 = Content.Load<Texture2D>("Material/Graphics/Dpad/7"); //Dpad graphics meaning the hud stuff when using controller
            RegularCydazoMini = Content.Load<Texture2D>("Material/Graphics/RegularCydazoMini");
            RegularCydazoCannon = Content.Load<Texture2D>("Material/Graphics/RegularCydazoCannon");
            RegularCydazoLaser = Content.Load<Texture2D>("Material/Graphics/RegularCydazoLaser");
            RegularCydazoFlame = Content.Load<Texture2D>("Material/Graphics/RegularCydazoFlame");
            RegularCydazoGrenade = Content.Load<Texture2D>("Material/Graphics/RegularCydazoGrenade");
            ArmorCydazoMini = Content.Load<Texture2D>("Material/Graphics/ArmorCydazoMini");
            ArmorCydazoCannon = Content.Load<Texture2D>("Material/Graphics/ArmorCydazoCannon");
            ArmorCydazoLaser = Content.Load<Texture2D>("Material/Graphics/ArmorCydazoLaser");
            ArmorCydazoFlame = Content.Load<Texture2D>("Material/Graphics/ArmorCydazoFlame");
            ArmorCydazoGrenade = Content.Load<Texture2D>("Material/Graphics/ArmorCydazoGrenade");
            HurtColor = new Color(255, 255, 255);
            color = new Color(255,255,255);
            pause = new Pause();
            FadeOutColor = new Color(255, 255, 255);
            WaveColor = new Color(255, 255, 255);
            HUDReloadColor = new Color(255, 255, 255);
            Background = Content.Load<Texture2D>("Material/Graphics/SPACESHIP");
            InGameSong = Content.Load<Song>("Material/Soundeffects/Hardstyle");
            WaveFont = Content.Load<SpriteFont>("Material/Fonts/WaveFont");
            shot = Content.Load<SoundEffect>("Material/Soundeffects/Shot");
            reload = Content.Load<SoundEffect>("Material/Soundeffects/Reload");
            CrosshairPos = new Vector2(Settings.ScreenWidth / 2, Settings.ScreenHeigth / 2);
            ThumbstickY = Settings.ScreenHeigth / 2;
            ThumbstickX = Settings.ScreenWidth / 2;
            ArmorCydazo = Content.Load<Texture2D>("Material/Graphics/ArmorCydazo");
            ArmorCydazoShotgun = Content.Load<Texture2D>("Material/Graphics/ArmorCydazoShotgun");
            RegularCydazo = Content.Load<Texture2D>("Material/Graphics/RegularCydazo");
            RegularCydazoShotgun = Content.Load<Texture2D>("Material/Graphics/RegularCydazoShotgun");
            CurrentWaveFont = Content.Load<SpriteFont>("Material/Fonts/CurrentWaveFont");
            HUD = Content.Load<Texture2D>("Material/Graphics/HUD");
            ArmorCydazoUpgradeRifle1 = Content.Load<Texture2D>("Material/Graphics/ArmorCydazoUpgradeRifle1");
            RegularCydazoUpgradeRifle1 = Content.Load<Texture2D>("Material/Graphics/RegularCydazoUpgradeRifle1");
            // Needs HUD, which is loaded a few lines above. The panel sits at x 0 with its top at
            // 620 minus a sixth of the HUD height; a 600-pixel-tall HUD would put it at y 520.
            HUDPos = new Vector2(0, 620 - HUD.Height / 6);
            InGameSong2 = Content.Load<Song>("Material/Soundeffects/EnV-Valiant");
            CrosshairXP2 = Content.Load<Texture2D>("Material/Graphics/crosshairxp");
            RifleX = Content.Load<Texture2D>("Material/Graphics/RifleX");
            RifleQ = Content.Load<Texture2D>("Material/Graphics/RifleQ");
            ShotgunX = Content.Load<Texture2D>("Material/Graphics/ShotgunX");
            ShotgunQ = Content.Load<Texture2D>("Material/Graphics/ShotgunQ");
            BossSong = Content.Load<Song>("Material/Soundeffects/Boss");
        }
        #region Update

        /// <summary>
        /// The order of steps matters. Input is read near the top, every edge check compares
        /// against snapshots saved at the bottom, and the auto-reload test runs before firing, so a
        /// magazine emptied this frame starts reloading on the next. The Direction set here is only
        /// used once base.Update runs last.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Steps the muzzle timer toward 1000 in two 500 steps, so a shot stays visible through
            // exactly one following Update.
            if (MuzzleTimer < 1000)
            {
                MuzzleTimer += 500;
            }
            // Animation step: timer accumulates real seconds, and once it reaches frameLength the
            // column advances and wraps at totalFrames.X. Draw sets that to 5 for the laser and 3
            // for the minigun, so minigun columns run 0, 1, 2, 0. The row is pinned to 0.
            currentFrame.Y = 0;
            timer += (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (timer >= frameLength)
            {
                timer = .0f;
                currentFrame.X = (currentFrame.X + 1) % totalFrames.X;
            }
            keyboard = Keyboard.GetState();
            // The gamepad is always read from the first player slot.
            gamepad = GamePad.GetState(PlayerIndex.One);


            // Both fractions are taken before the clamp below, from the values as they stand after
            // any damage since the last frame; Armor 50 of 100 gives 0.5.
            PercentageOfArmor = (Armor / MaxArmor);
            PercentageOfHealth = (Health / MaxHealth);
            Armor = MathHelper.Clamp(Armor, 0, MaxArmor);
            Health = MathHelper.Clamp(Health, 0, MaxHealth);
            // Hurt flash trace: 11 darkening frames take green and blue from 255 to 90. In that
            // same frame the phase flips and 15 is added back (105). Seven more frames reach 210,
            // which ends the flash and restores white, 18 Update calls in all. Red never changes,
            // which is why the sprite shades toward red.
            if (Hurt)
            {
                if (HurtDown)
                {
                    HurtColor.G -= 15;
                    HurtColor.B -= 15;
                    if (HurtColor.G <= 100)
                    {
                        HurtDown = false;
                        HurtUp = true;
                    }
                }
                if (HurtUp)
                {
                    HurtColor.G += 15;
                    HurtColor.B += 15;
                    if (HurtColor.G >= 200)
                    {
                        HurtDown = true;
                        HurtUp = false;
                        Hurt = false;
                        ResetHurtColor();
                    }
                }
            }

            // While the bonus is active, XPTime rises every 52 Update calls, as XPTimer has to
            // pass 51 and then restarts. After 15 ticks, about 780 calls, the bonus drops back to
            // 1 and both counters are zeroed.
            if (XPBonus == 2)
            {
                if (XPTimer > 51)
                {
                    XPTime++;
                    XPTimer = 0;
                }
                XPTimer++;
                if (XPTime >= 15)
                {
                    XPTime = 0;
                    XPTimer = 0;
                    XPBonus = 1;
                }
            }
            // Each notice updates itself. The i-- after RemoveAt keeps the loop from skipping the
            // element that slides into the freed index.
            for (int i = 0; i < Messages.Count; i++)
            {
                Messages[i].Update(gameTime);
                if(Messages[i].MessageColor.R <= 90)
                {
                    Messages.RemoveAt(i--);
                }
            }

            // Speed 5 above 20 health and 4 from just over 1 up to 20. At 1 or below neither
            // branch runs, so Speed keeps whatever value it had.
            if (Health <= 20 && Health > 1) //Slowing speed if Health is low
            {
                Speed = 4;
            }
            if (Health > 20)
                Speed = 5;

            // Weapon mirrors EquippedWeapon, and Damage is copied from that weapon's damage field
            // on every frame, so upgrades to those fields take effect on the next Update.
            if (EquippedWeapon == 1)
            {
                Weapon = 1;
                Damage = RifleDamage;
            }

            if (EquippedWeapon == 2)
            {
                Weapon = 2;
                Damage = ShotgunDamage;
            }
            if (EquippedWeapon == 3)
            {
                Weapon = 3;
                Damage = FlameDamage;
            }
            if (EquippedWeapon == 4)
            {
                Weapon = 4;
                Damage = GrenadeLauncherDamage;
            }
            if (EquippedWeapon == 5)
            {
                Weapon = 5;
                Damage = CannonDamage;
            }
            // Laser damage follows the charge: stage 1 gives LaserDamage (5 by default) and stage
            // 4 gives LaserDamage + 3 (8). At stage 0 Damage keeps its last value, so after a
            // release resets the charge, Damage still holds the value of the shot just fired.
            if (EquippedWeapon == 6)
            {
                Weapon = 6;
                if (laserstage == 1)
                    Damage = LaserDamage;
                if (laserstage == 2)
                    Damage = LaserDamage + 1;
                if (laserstage == 3)
                    Damage = LaserDamage + 2;
                if (laserstage == 4)
                    Damage = LaserDamage + 3;
            }
            if (EquippedWeapon == 7)
            {
                Weapon = 7;
                Damage = MiniDamage;
            }


            //############## Weapon selection event ########################
            
            if (CheckGamepad(Buttons.DPadLeft) || CheckGamepad(Buttons.DPadRight) && ChangedWeapon == false)
            {
                // Only shotgun, rifle and grenade launcher reloads block a D-pad switch. Setting
                // ChangedWeapon here makes both direction branches below skip this frame.
                if (ShotgunReloading || RifleReloading || GrenadeLauncherReloading)
                {
                    Messages.Add(new MessageBox("Unable to switch weapon while reloading!", true, "Dark", ""));
                    ChangedWeapon = true;
                }

                // Stepping left first moves down one slot, then the checks run from 7 down to 1,
                // so a run of locked slots is skipped in one press. With only Rifle and Shotgun
                // unlocked, going left from 4 gives 3, which is locked, and then 2. Left from 1
                // gives 0, which the clamp turns back into 1, so there is no wrap at the low end.
                if (CheckGamepad(Buttons.DPadLeft) && ChangedWeapon == false)
                {
                    SelectedWeapon--;
                    if (SelectedWeapon == 7 && !UnlockedWeapons.Contains("Minigun"))
                    {
                        SelectedWeapon--;
                    }
                    if (SelectedWeapon == 6 && !UnlockedWeapons.Contains("Lasercannon"))
                    {
                        SelectedWeapon--;
                    }
                    if (SelectedWeapon == 5 && !UnlockedWeapons.Contains("HandCannons"))
                    {
                        SelectedWeapon--;
                    }
                    if (SelectedWeapon == 4 && !UnlockedWeapons.Contains("GrenadeLauncher"))
                    {
                        SelectedWeapon--;
                    }
                    if (SelectedWeapon == 3 && !UnlockedWeapons.Contains("Flamethrower"))
                    {
                        SelectedWeapon--;
                    }
                    if (SelectedWeapon == 2 && !UnlockedWeapons.Contains("Shotgun"))
                    {
                        SelectedWeapon--;
                    }
                    if (SelectedWeapon == 1 && !UnlockedWeapons.Contains("Rifle"))
                    {
                        // Only reached when Rifle itself is locked; the constructor always unlocks
                        // it, so by default this branch does not run.
                        SelectedWeapon = 7;
                    }
                    if (SelectedWeapon < 1)
                        SelectedWeapon = 1;
                    if (SelectedWeapon > 7)
                        SelectedWeapon = 7;

                    EquippedWeapon = SelectedWeapon;
                    ChangedWeapon = true;
                }
                // Stepping right checks slots in rising order and skips locked ones. With only
                // Rifle and Shotgun unlocked, going right from 2 passes 3 through 7 and reaches
                // the Minigun check, which wraps to 1. From 7 with the minigun unlocked, 8 is
                // clamped back to 7.
                if (CheckGamepad(Buttons.DPadRight) && ChangedWeapon == false)
                {
                    SelectedWeapon++;
                    if (SelectedWeapon == 1 && !UnlockedWeapons.Contains("Rifle"))
                    {
                        SelectedWeapon++;
                    }
                    if (SelectedWeapon == 2 && !UnlockedWeapons.Contains("Shotgun"))
                    {
                        SelectedWeapon++;
                    }
                    if (SelectedWeapon == 3 && !UnlockedWeapons.Contains("Flamethrower"))
                    {
                        SelectedWeapon++;
                    }
                    if (SelectedWeapon == 4 && !UnlockedWeapons.Contains("GrenadeLauncher"))
                    {
                        SelectedWeapon++;
                    }
                    if (SelectedWeapon == 5 && !UnlockedWeapons.Contains("HandCannons"))
                    {
                        SelectedWeapon++;
                    }
                    if (SelectedWeapon == 6 && !UnlockedWeapons.Contains("Lasercannon"))
                    {
                        SelectedWeapon++;
                    }
                    if (SelectedWeapon == 7 && !UnlockedWeapons.Contains("Minigun"))
                    {
                        SelectedWeapon = 1;
                    }
                    if (SelectedWeapon < 1)
                        SelectedWeapon = 1;
                    if (SelectedWeapon > 7)
                        SelectedWeapon = 7;
                    EquippedWeapon = SelectedWeapon;
                    ChangedWeapon = true;
                }
                // Clears the guard so the next press in a later frame is accepted.
                ChangedWeapon = false;
            }

            // Number keys pick a slot directly, and SelectedWeapon is not changed. The inner
            // checks do not test ChangedWeapon against each other, so if two unlocked number keys
            // go down in the same frame the higher slot wins and both messages are added.
            if (CheckKeyboard(Keys.D1) || CheckKeyboard(Keys.D2) || CheckKeyboard(Keys.D3) || CheckKeyboard(Keys.D4) || CheckKeyboard(Keys.D5) || CheckKeyboard(Keys.D6) || CheckKeyboard(Keys.D7))
            {
                if (ShotgunReloading || RifleReloading || GrenadeLauncherReloading)
                {
                    Messages.Add(new MessageBox("Unable to switch weapon while reloading!", true, "Dark", ""));
                    ChangedWeapon = true;
                }
                if (!ChangedWeapon)
                {
                    if (UnlockedWeapons.Contains("Rifle") && CheckKeyboard(Keys.D1))
                    {
                        EquippedWeapon = 1;
                        ChangedWeapon = true;
                        Messages.Add(new MessageBox("Switched to rifle!", true, "Dark", ""));
                    }
                    if (UnlockedWeapons.Contains("Shotgun") && CheckKeyboard(Keys.D2))
                    {
                        EquippedWeapon = 2;
                        ChangedWeapon = true;
                        Messages.Add(new MessageBox("Switched to shotgun!", true, "Dark", ""));
                    }
                    if (UnlockedWeapons.Contains("Flamethrower") && CheckKeyboard(Keys.D3))
                    {
                        EquippedWeapon = 3;
                        ChangedWeapon = true;
                        Messages.Add(new MessageBox("Switched to P.E.B!", true, "Dark", ""));
                    }
                    if (UnlockedWeapons.Contains("GrenadeLauncher") && CheckKeyboard(Keys.D4))
                    {
                        EquippedWeapon = 4;
                        ChangedWeapon = true;
                        Messages.Add(new MessageBox("Switched to grenadelauncher!", true, "Dark", ""));
                    }
                    if (UnlockedWeapons.Contains("HandCannons") && CheckKeyboard(Keys.D5))
                    {
                        EquippedWeapon = 5;
                        ChangedWeapon = true;
                        Messages.Add(new MessageBox("Switched to handcannons!", true, "Dark", ""));
                    }
                    if (UnlockedWeapons.Contains("Lasercannon") && CheckKeyboard(Keys.D6))
                    {
                        EquippedWeapon = 6;
                        ChangedWeapon = true;
                        Messages.Add(new MessageBox("Switched to lasercannon!", true, "Dark", ""));
                    }
                    if (UnlockedWeapons.Contains("Minigun") && CheckKeyboard(Keys.D7))
                    {
                        EquippedWeapon = 7;
                        ChangedWeapon = true;
                        Messages.Add(new MessageBox("Switched to minigun!", true, "Dark", ""));
                    }
                }
                ChangedWeapon = false;
            }


            //################## Songs Event ####################
            if (MediaPlayer.State == MediaState.Stopped && newWave == false && PlaySong == true)
            {
                // Runs every frame, so when a track ends and the player reports Stopped, the right
                // song for the wave or boss fight starts again. Music stays off while the wave
                // banner shows, because newWave has to be false.
                if (!Core.instance.BossFight)
                {
                    if (Wave < 6)
                        MediaPlayer.Play(InGameSong);
                    if (Wave >= 6)
                        MediaPlayer.Play(InGameSong2);
                }
                if (Core.instance.BossFight)
                {
                    MediaPlayer.Play(BossSong);
                }
            }
            // Steps 0.0025 per frame up to 0.3; starting from the default 0.05 that takes about
            // 100 frames. The fade does not lower the volume first; it starts from wherever the
            // volume currently is.
            if (FadeInSong)
            {
                if (volume <= 0.3f)
                    volume += 0.0025f;
                MediaPlayer.Volume = volume;
                if (volume >= 0.3f)
                    FadeInSong = false;
            }
            // Steps 0.013 per frame, so from 0.3 it takes 23 frames to reach about 0.001, which
            // stops playback and disables songs. The volume stays that low, so the next fade-in
            // starts from near silence.
            if (FadeOutSong)
            {
                  volume -= 0.013f;
                  MediaPlayer.Volume = volume;
                  if (volume <= 0.0025f)
                  {
                      PlaySong = false;
                      MediaPlayer.Stop();
                      FadeOutSong = false;
                  }
            }
            //############## Controller Crosshair Movement Event ##############
            ms = Mouse.GetState();

            // Both signs come down to adding the stick X times 13 and subtracting the stick Y
            // times 13. Screen Y grows downward while stick Y is positive when pushed up, hence
            // the opposite signs. Full deflection moves the crosshair 13 pixels per frame and half
            // deflection 6.5.
            if (gamepad.ThumbSticks.Right.X > 0)
            {
                ThumbstickX += gamepad.ThumbSticks.Right.X * 13;

            }
            if (gamepad.ThumbSticks.Right.X < 0)
            {
                ThumbstickX -= gamepad.ThumbSticks.Right.X * -13;
            }
            if (gamepad.ThumbSticks.Right.Y > 0)
            {
                ThumbstickY -= gamepad.ThumbSticks.Right.Y * 13;
            }
            if (gamepad.ThumbSticks.Right.Y < 0)
            {
                ThumbstickY += gamepad.ThumbSticks.Right.Y * -13;
            }
            //######################################################################



            //############## Controller Check ##########################

            if (isControllerConnected == false) //Either mouse position or crosshaircontroller position
            {
                // isControllerConnected is refreshed only further down, so the aim here uses last
                // frame's connection state.
                SightX = ms.X;
                SightY = ms.Y;
            }
            if (isControllerConnected == true)
            {
                SightX = ThumbstickX;
                SightY = ThumbstickY;
            }

            // The same 23 is added to both deltas before atan2. Turning the result into degrees,
            // subtracting 90 and converting back amounts to atan2 minus a quarter turn. A sight
            // straight below (DeltaX 0, DeltaY 100) gives 90 degrees and a final Angle of 0; a
            // sight straight to the right gives -90 degrees.
            DeltaY = SightY - Position.Y + 23;
            DeltaX = SightX - Position.X + 23;
            Angle = (float)Math.Atan2(DeltaY, DeltaX);
            Angle = MathHelper.ToDegrees(Angle);
            Angle = Angle - 90;
            Angle = MathHelper.ToRadians(Angle);


            //############ Sight Clamp Event ###########

            DeltaX = MathHelper.Clamp(DeltaX, 492, 900);
            DeltaY = MathHelper.Clamp(DeltaY, 39, 720);

            SightX = MathHelper.Clamp(SightX, 492, 900);
            SightY = MathHelper.Clamp(SightY, 39, 720);

            // Keeps the stick crosshair inside x 492 to 900 and y 39 to 720, the same box the
            // player position is clamped to. The mouse crosshair has no such limit, since
            // CrosshairPos takes the mouse position directly.
            ThumbstickX = MathHelper.Clamp(ThumbstickX, 492, 900);
            ThumbstickY = MathHelper.Clamp(ThumbstickY, 39, 720);
            //##############################################


            //##### If Controller is connected event ########
            isControllerConnected = gamepad.IsConnected;
            //###############################################

            //############ Wave Indicator Event ###########
            WaveString = "Wave " + Wave + " is approaching";
            // Rebuilt every frame, so the banner always shows the current Wave and countdown.
            timeLeftString = "in " + timeleft;

            // While the banner shows, WaveInProgress is held false, which keeps every fire branch
            // closed. Alpha drops by 1 per frame, so a banner that starts at 255 lasts 255 Update
            // calls.
            if (newWave)
            {
                WaveInProgress = false;
                WaveColor.G -= 6;
                WaveColor.B -= 6;
                WaveColor.A -= 1;
            }
            // The subtraction happens in float and the cast to byte truncates: 255 - 1.5 = 253.5
            // becomes 253, then 251.5 becomes 251. Each channel therefore drops by 2 per frame and
            // reaches 1 after 127 frames.
            if (FadeOut)
            {
                FadeOutColor.R = (byte)(FadeOutColor.R - 1.5f);
                FadeOutColor.G = (byte)(FadeOutColor.G - 1.5f);
                FadeOutColor.B = (byte)(FadeOutColor.B - 1.5f);
            }


            // Fires as soon as any channel reaches 1 or less. The Lobby branch leaves FadeOutColor
            // dark, so this test stays true on every later Update until ResetFadeOutColor runs;
            // the GameOver branch resets it at once.
            if (FadeOutColor.R <= 1 || FadeOutColor.G <= 1 || FadeOutColor.B <= 1) // If Screen is black
            {
                if (AfterFadeOut == "Lobby") // What happens after the screen is black
                {
                    // Each lobby return advances the wave and lengthens Core's waiting time by
                    // 0.2. maxwaves grows by 0.25 only once it is already 5 or more.
                    Wave++;
                    Core.instance.waitingtime+=0.2f; 
                    if(Core.instance.maxwaves >= 5)
                        Core.instance.maxwaves += 0.25f;
                    WaveInProgress = false;
                    Core.gamestate = Core.GameState.Lobby;
                }
                if (AfterFadeOut == "GameOver")
                {
                    Core.gamestate = Core.GameState.GameOver;
                    ResetFadeOutColor();
                }
            }


            // The countdown ticks every 52 Update calls and runs whether or not the banner shows.
            // ResetWaveString sets timeleft back to 5 but does not touch this counter.
            if (timeleftTimer > 51)
            {
                timeleft--;
                timeleftTimer = 0;
            }
            timeleftTimer++;

            //##############################################

            //########### Console Event ####################
            if (CheckKeyboard(Keys.F1))
            {
                // F1 opens the debug list and F2 closes it. While it is open the list is cleared
                // and refilled each frame, so it always shows the current fade flags and volume.
                DebugConsole = true;
            }
            if (CheckKeyboard(Keys.F2))
            {
                DebugConsole = false;
            }

            if (DebugConsole == true)
            {
                Debug.Clear();
                Debug.Add("FadeInSong = " + FadeInSong.ToString());
                Debug.Add("FadeOutSong = " + FadeOutSong.ToString());
                Debug.Add("Volume = " + volume.ToString());
            }
            //#################################################

            if (WaveColor.A <= 0 && newWave == true)
            {
                // Alpha is tested in the same Update that lowered it, so the check catches 0
                // before the next decrement would wrap the byte. Ending the banner lets enemies
                // spawn, allows songs and starts the music fade-in.
                SpawnEnemiesBool = true;
                FadeInSong = true;
                newWave = false;
                PlaySong = true;
            }

            // An empty magazine on the equipped weapon starts its reload. Weapons that are not
            // equipped are not auto-reloaded here.
            if (ShotgunAmmo <= 0 && EquippedWeapon == 2) //Autoreload
            {
                ShotgunReloading = true;
            }
            if (RifleAmmo <= 0 && EquippedWeapon == 1) //Autoreload
            {
                RifleReloading = true;
            }
            if (GrenadeLauncherAmmo <= 0 && EquippedWeapon == 4) //Autoreload
            {
                GrenadeLauncherReloading = true;
            }
            if (FlameAmmo <= 0 && EquippedWeapon == 3) //Autoreload
            {
                FlameReloading = true;
            }
            if (CannonAmmo <= 0 && EquippedWeapon == 5) //Autoreload
            {
                CannonReloading = true;
            }
            if (LaserAmmo <= 0 && EquippedWeapon == 6) //Autoreload
            {
                LaserReloading = true;
            }
            if (MiniAmmo <= 0 && EquippedWeapon == 7) //Autoreload
            {
                MiniReloading = true;
            }
            //################# Small Ammo Hud notification ##################################
            if (ShotgunAmmo <= MaxShotgunAmmo / 2 && EquippedWeapon == 2 || RifleAmmo <= MaxRifleAmmo / 2 && EquippedWeapon == 1 || MiniAmmo <= MaxMiniAmmo / 2 && EquippedWeapon == 7 || FlameAmmo <= MaxFlameAmmo / 2 && EquippedWeapon == 3 || GrenadeLauncherAmmo <= MaxGrenadeAmmo / 2 && EquippedWeapon == 4 || CannonAmmo <= MaxCannonAmmo / 2 && EquippedWeapon == 5 || LaserAmmo <= MaxLaserAmmo / 2 && EquippedWeapon == 6)
            {
                // The prompt shows once the equipped weapon is at or below half capacity: rifle 10
                // at 5 or fewer, shotgun 6 at 3, minigun 100 at 50, laser 1 only at 0.
                HUDReload = true;
            }
            else
                HUDReload = false;
            if (HUDReload && !FadeOut)
            {
                // While the prompt shows, green, blue and alpha fall each frame, which shades and
                // fades its text color.
                HUDReloadColor.G -= 6;
                HUDReloadColor.B -= 6;
                HUDReloadColor.A -= 1;
            }
            if (ShotgunReloading || RifleReloading || MiniReloading || LaserReloading || CannonReloading || FlameReloading || GrenadeLauncherReloading)
            {
                // Any reload in progress, on any weapon, hides the prompt and restores its color;
                // this runs after the prompt test, so it wins in the same frame.
                HUDReload = false;
                ResetHUDReloadColor();
            }

            //################## Reload Event ####################
            if (MiniAmmo >= 1 && EquippedWeapon == 7)
            {
                // Shows "count/max" for the equipped weapon when it has at least 1 round; for
                // example, 7 rifle rounds read "7/10". At 0 the string keeps its previous text
                // until a reload block below overwrites it.
                Ammostring = MiniAmmo.ToString() + "/" + (int)MaxMiniAmmo;
            }
            if (LaserAmmo >= 1 && EquippedWeapon == 6)
            {
                Ammostring = LaserAmmo.ToString() + "/" + (int)MaxLaserAmmo;
            }
            if (CannonAmmo >= 1 && EquippedWeapon == 5)
            {
                Ammostring = CannonAmmo.ToString() + "/" + (int)MaxCannonAmmo;
            }
            if (GrenadeLauncherAmmo >= 1 && EquippedWeapon == 4)
            {
                Ammostring = GrenadeLauncherAmmo.ToString() + "/" + (int)MaxGrenadeAmmo;
            }
            if (FlameAmmo >= 1 && EquippedWeapon == 3)
            {
                Ammostring = FlameAmmo.ToString() + "/" + (int)MaxFlameAmmo;
            }
            if (ShotgunAmmo >= 1 && EquippedWeapon == 2)
            {
                Ammostring = ShotgunAmmo.ToString() + "/" + (int)MaxShotgunAmmo;
            }
            if (RifleAmmo >= 1 && EquippedWeapon == 1)
            {
                Ammostring = RifleAmmo.ToString() + "/" + (int)MaxRifleAmmo;
            }

            // These reload blocks run for every weapon whatever is equipped. A flamethrower,
            // cannon, laser or minigun reload, which does not block switching, keeps counting
            // after the player switches away, and "Rel.." replaces the ammo text meanwhile. Each
            // counter starts positive and falls by one per frame, so the == 0 test is reached.
            if (ShotgunReloading)
            {;
                Ammostring = "Rel..";
                ShotgunRelTimer--;
                if (ShotgunRelTimer == 0)
                {
                    ShotgunAmmo = (int)MaxShotgunAmmo;
                    if(WaveInProgress)
                        reload.Play(0.6f, 0, 0);
                    ShotgunReloading = false;
                    // Later shotgun reloads take 150 frames, where the first one after ResetDamage
                    // took 50.
                    ShotgunRelTimer = 150;
                }
            }
            if (RifleReloading)
            {
                Ammostring = "Rel..";
                RifleRelTimer--;
                if (RifleRelTimer == 0)
                {
                    RifleAmmo = (int)MaxRifleAmmo;
                    if (WaveInProgress)
                        reload.Play(0.6f, 0, 0);
                    RifleReloading = false;
                    // Later rifle reloads take 100 frames, where the first took 60.
                    RifleRelTimer = 100;
                }
            }
            if (GrenadeLauncherReloading)
            {
                Ammostring = "Rel..";
                GrenadeLauncherRelTimer--;
                if (GrenadeLauncherRelTimer == 0)
                {
                    GrenadeLauncherAmmo = (int)MaxGrenadeAmmo;
                    if (WaveInProgress)
                        reload.Play(0.6f, 0, 0);
                    GrenadeLauncherReloading = false;
                    GrenadeLauncherRelTimer = 60;
                }
            }
            if (FlameReloading)
            {
                Ammostring = "Rel..";
                FlameRelTimer--;
                if (FlameRelTimer == 0)
                {
                    FlameAmmo = (int)MaxFlameAmmo;
                    if (WaveInProgress)
                        reload.Play(0.6f, 0, 0);
                    FlameReloading = false;
                    // Later flamethrower reloads take 150 frames, where the first took 300.
                    FlameRelTimer = 150;
                }
            }
            if (CannonReloading)
            {
                Ammostring = "Rel..";
                CannonRelTimer--;
                if (CannonRelTimer == 0)
                {
                    CannonAmmo = (int)MaxCannonAmmo;
                    if (WaveInProgress)
                        reload.Play(0.6f, 0, 0);
                    CannonReloading = false;
                    // Later cannon reloads take 110 frames, where the first took 70.
                    CannonRelTimer = 110;
                }
            }
            if (LaserReloading)
            {
                Ammostring = "Rel..";
                LaserRelTimer--;
                if (LaserRelTimer == 0)
                {
                    LaserAmmo = (int)MaxLaserAmmo;
                    if (WaveInProgress)
                        reload.Play(0.6f, 0, 0);
                    LaserReloading = false;
                    // The laser counter goes from 1 to 0 in a single frame, so a laser reload
                    // completes on the Update that starts it.
                    LaserRelTimer = 1;
                }
            }
            if (MiniReloading)
            {
                Ammostring = "Rel..";
                MiniRelTimer--;
                if (MiniRelTimer == 0)
                {
                    MiniAmmo = (int)MaxMiniAmmo;
                    if (WaveInProgress)
                        reload.Play(0.6f, 0, 0);
                    MiniReloading = false;
                    // Later minigun reloads take 500 frames, where the first took 300.
                    MiniRelTimer = 500;
                }
            }
            //################## Shoot event ######################
         if ((CheckGamepadHeld(Buttons.LeftShoulder) && RifleAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 1)
                || (CheckGamepadHeld(Buttons.LeftTrigger) && RifleAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 1) 
                || (CheckGamepadHeld(Buttons.A) && RifleAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 1) 
                || (CheckGamepadHeld(Buttons.RightTrigger) && RifleAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 1) 
                || (CheckGamepadHeld(Buttons.RightShoulder) && RifleAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 1) 
                || (ms.LeftButton == ButtonState.Pressed && RifleAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 1))
            {
                // Held fire: any of five controller buttons or the held left mouse button drains
                // the shared FireTimer by 100 per frame, and a shot goes out each time it reaches
                // 0 or below.
                FireTimer -= 100;
                if (!RifleReloading && FireTimer <= 0)
                {
                    MuzzleTimer = 0;
                    RifleWeaponFired = true;
                    RifleAmmo--;
                    shot.Play(0.3f, 0, 0);
                    BulletStrenght = 500;
                    FireTimer = 1000;
                }

            }
            // A fresh left click fires at once without waiting on FireTimer and does not reset it.
            // That makes the first mouse shot immediate, while holding the button continues at the
            // held rate.
            if (ms.LeftButton == ButtonState.Pressed && PrevMs.LeftButton == ButtonState.Released && RifleAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 1) //Shoot
            {
                if (!RifleReloading)
                {
                    MuzzleTimer = 0;
                    RifleWeaponFired = true;
                    RifleAmmo--;
                    shot.Play(0.3f, 0, 0);
                    BulletStrenght = 500;
                }
            }
            if ((CheckGamepadHeld(Buttons.LeftShoulder) && ShotgunAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 2) 
                || (CheckGamepadHeld(Buttons.LeftTrigger) && ShotgunAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 2) 
                || (CheckGamepadHeld(Buttons.A) && ShotgunAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 2) 
                || (CheckGamepadHeld(Buttons.RightTrigger) && ShotgunAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 2) 
                || (CheckGamepadHeld(Buttons.RightShoulder) && ShotgunAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 2) 
                || (ms.LeftButton == ButtonState.Pressed && ShotgunAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 2))
            {
                // Same held-fire rate as the rifle: 100 per frame from the shared timer, so one
                // shotgun shot per 10 frames from a full timer.
                FireTimer -= 100;
                if (!ShotgunReloading && FireTimer <= 0)
                {
                    MuzzleTimer = 0;
                    ShotgunWeaponFired = true;
                    ShotgunAmmo--;
                    shot.Play(0.3f, 0, 0);
                    BulletStrenght = 500;
                    FireTimer = 1000;
                }
            }
            // A fresh click fires the shotgun at once, as with the rifle. An empty magazine is
            // already marked reloading by the auto-reload step earlier in this Update, so this
            // branch is skipped then.
            if (ms.LeftButton == ButtonState.Pressed && PrevMs.LeftButton == ButtonState.Released && WaveInProgress == true && EquippedWeapon == 2) //Shoot
            {
                if (!ShotgunReloading)
                {
                    MuzzleTimer = 0;
                    ShotgunWeaponFired = true;
                    ShotgunAmmo--;
                    shot.Play(0.3f, 0, 0);
                    BulletStrenght = 500;
                }
            }

            if ((CheckGamepadHeld(Buttons.LeftShoulder) && FlameAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 3) 
                || (CheckGamepadHeld(Buttons.LeftTrigger) && FlameAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 3) 
                || (CheckGamepadHeld(Buttons.A) && FlameAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 3) 
                || (CheckGamepadHeld(Buttons.RightTrigger) && FlameAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 3) 
                || (CheckGamepadHeld(Buttons.RightShoulder) && FlameAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 3) 
                || (ms.LeftButton == ButtonState.Pressed && FlameAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 3))
            {
                // The flamethrower has no rate limit. Each held frame with at least 1 unit spends
                // 7, so a full 500 lasts 72 frames (after 71 frames 3 remain, and the 72nd leaves
                // -4). The negative count then triggers auto-reload on the next Update.
                if (!FlameReloading)
                {
                    MuzzleTimer = 0;
                    FlameFired = true;
                    FlameAmmo -= 7;
                    BulletStrenght = 10;
                }
            }

            if ((CheckGamepadHeld(Buttons.LeftShoulder) && GrenadeLauncherAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 4) 
                || (CheckGamepadHeld(Buttons.LeftTrigger) && GrenadeLauncherAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 4) 
                || (CheckGamepadHeld(Buttons.A) && GrenadeLauncherAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 4) 
                || (CheckGamepadHeld(Buttons.RightTrigger) && GrenadeLauncherAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 4) 
                || (CheckGamepadHeld(Buttons.RightShoulder) && GrenadeLauncherAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 4) 
                || (ms.LeftButton == ButtonState.Pressed && GrenadeLauncherAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 4))
            {//Shoot
                // No rate limit applies here either: every held frame fires while any ammo
                // remains. With the starting capacity of 1, that means one grenade per reload.
                if (!GrenadeLauncherReloading)
                {
                    MuzzleTimer = 0;
                    GrenadeLauncherFired = true;
                    GrenadeLauncherAmmo--;
                    BulletStrenght = 500;
                }
            }

            if ((CheckGamepadHeld(Buttons.LeftShoulder) && CannonAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 5) 
                || (CheckGamepadHeld(Buttons.LeftTrigger) && CannonAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 5) 
                || (CheckGamepadHeld(Buttons.A) && CannonAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 5) 
                || (CheckGamepadHeld(Buttons.RightTrigger) && CannonAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 5) 
                || (CheckGamepadHeld(Buttons.RightShoulder) && CannonAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 5) 
                || (ms.LeftButton == ButtonState.Pressed && CannonAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 5)) //Shoot
            {
               // The cannon drains the shared timer by 150 per frame, so holding fires every 7th
               // frame from a full timer.
               FireTimer -= 150;
                if (!CannonReloading && FireTimer <= 0)
                {
                    MuzzleTimer = 0;
                    CannonFired = true;
                    CannonAmmo--;
                    BulletStrenght = 500;
                    FireTimer = 1000;
                }
            }
            // A fresh click fires a cannon shot at once, in the same way as the rifle and shotgun.
            if (ms.LeftButton == ButtonState.Pressed && PrevMs.LeftButton == ButtonState.Released && WaveInProgress == true && EquippedWeapon == 5) //Shoot
            {
                if (!CannonReloading)
                {
                    MuzzleTimer = 0;
                    CannonFired = true;
                    CannonAmmo--;
                    BulletStrenght = 500;
                }
            }

            // Computed once so the laser release test and the minigun spin-down treat a held
            // controller button the same as a held mouse button.
            bool gamepadFireHeld = CheckGamepadHeld(Buttons.LeftShoulder) || CheckGamepadHeld(Buttons.LeftTrigger) || CheckGamepadHeld(Buttons.A) || CheckGamepadHeld(Buttons.RightTrigger) || CheckGamepadHeld(Buttons.RightShoulder);
            if ((CheckGamepadHeld(Buttons.LeftShoulder) && LaserAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 6) 
                || (CheckGamepadHeld(Buttons.LeftTrigger) && LaserAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 6) 
                || (CheckGamepadHeld(Buttons.A) && LaserAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 6) 
                || (CheckGamepadHeld(Buttons.RightTrigger) && LaserAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 6) 
                || (CheckGamepadHeld(Buttons.RightShoulder) && LaserAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 6) 
                || (ms.LeftButton == ButtonState.Pressed && LaserAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 6))
            {//Shoot
                // Holding fire with at least 1 laser round during a wave starts or continues the
                // charge. It is released by letting go of every input.
                laserbuilding = true;
            }
            if (laserbuilding == true)
            {
                // Each time lasertimer reaches 50 (every 25 frames) the charge goes up one stage,
                // as long as the sprite column is below 4. The frame step at the top of Update
                // also moves the column, so the number of stages gained depends on both.
                lasertimer += 2;
                if (lasertimer >= 50)
                {
                    if (currentFrame.X < 4)
                    {
                        currentFrame.X++;
                        laserstage++;
                    }
                    lasertimer = 0;
                }
                // Letting go with at least one stage fires a shot. The damage Update picked at the
                // top of this frame used the stage before it was zeroed here.
                if (ms.LeftButton == ButtonState.Released && !gamepadFireHeld && laserstage >= 1)
                {
                    currentFrame.X = 0;
                    savelaserstage = laserstage;
                    MuzzleTimer = 0;
                    LaserFired = true;
                    LaserAmmo--;
                    BulletStrenght = 500;
                    laserbuilding = false;
                    laserstage = 0;
                }

                // Runs after any release, fired or not. Releasing before the first stage (under 25
                // frames) costs no ammo, and after a shot this is what zeroes lasertimer.
                if (ms.LeftButton == ButtonState.Released && !gamepadFireHeld) //Reset laser building if not finished
                {
                    currentFrame.X = 0;
                    lasertimer = 0;
                    laserbuilding = false;
                }
            }

            if ((CheckGamepadHeld(Buttons.LeftShoulder) && MiniAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 7) 
                || (CheckGamepadHeld(Buttons.LeftTrigger) && MiniAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 7) 
                || (CheckGamepadHeld(Buttons.A) && MiniAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 7) 
                || (CheckGamepadHeld(Buttons.RightTrigger) && MiniAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 7) 
                || (CheckGamepadHeld(Buttons.RightShoulder) && MiniAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 7) 
                || (ms.LeftButton == ButtonState.Pressed && MiniAmmo >= 1 && WaveInProgress == true && EquippedWeapon == 7))
            {
                // Minigun fire needs the spin-up value Fps to be at least 15; below that, this
                // frame only spins up.
                startmini = true;

                if (Fps >= 15)
                {
                   // Fire trace: the timer starts at 600, so the first spun-up frame gives 750 and
                   // fires. It then goes 150, 300, 450, 600 and fires again, one shot every 4
                   // frames.
                   miniguntimer += 150;
                   if (miniguntimer >= 600)
                   {
                       if (!MiniReloading)
                       {
                           MuzzleTimer = 0;
                           MiniFired = true;
                           MiniAmmo--;
                           BulletStrenght = 500;
                           miniguntimer = 0;
                       }
                   }
                }
                // Spin-up: from Fps 0 the first held frame only adds 20, and the next frame passes
                // the 15 check and fires. While the trigger stays held Fps stays above 15 and does
                // not change again.
                if (Fps <= 15 && (ms.LeftButton == ButtonState.Pressed || gamepadFireHeld)) //Shoot
                {
                    Fps += 20;

                }

            }

            // Spin-down happens whenever nothing is held, whatever the equipped weapon. From 20 it
            // takes 5 released frames to fall back to 15. A press at exactly 15 both goes through
            // the fire path and adds another 20.
            if (ms.LeftButton == ButtonState.Released && !gamepadFireHeld)
            {
                if (Fps > 0)
                {
                    Fps -= 1;
                }
            }

            if ((CheckKeyboard(Keys.R) || CheckGamepad(Buttons.X))) //Reload
            {
                // R or X starts a reload only when the equipped weapon is below capacity, so a
                // full magazine ignores the key.
                if (MiniAmmo < MaxMiniAmmo && (EquippedWeapon == 7))
                    MiniReloading = true;
                if (LaserAmmo < MaxLaserAmmo && (EquippedWeapon == 6))
                    LaserReloading = true;
                if (CannonAmmo < MaxCannonAmmo && (EquippedWeapon == 5))
                    CannonReloading = true;
                if (GrenadeLauncherAmmo < MaxGrenadeAmmo && (EquippedWeapon == 4))
                    GrenadeLauncherReloading = true;
                if (FlameAmmo < MaxFlameAmmo && (EquippedWeapon == 3))
                    FlameReloading = true;
                if (ShotgunAmmo < MaxShotgunAmmo && (EquippedWeapon == 2))
                    ShotgunReloading = true;
                if (RifleAmmo < MaxRifleAmmo && (EquippedWeapon == 1))
                    RifleReloading = true;
            }


            // Keeps the player inside x 492 to 900 and y 39 to 720. During a boss fight y is
            // limited further to 330 to 720. This acts on Position as it stands before base.Update
            // runs at the end of this method.
            Position.X = MathHelper.Clamp(Position.X, 492, 900);
            Position.Y = MathHelper.Clamp(Position.Y, 39, 720);
            if (Core.instance.BossFight)
            {
                Position.Y = MathHelper.Clamp(Position.Y, 330f, 720f);
            }
            Direction.Y = 0;
            Direction.X = 0;

            //################# Movement Event #################################
            if ((Keyboard.GetState().IsKeyDown(Keys.D) && !isControllerConnected) || gamepad.ThumbSticks.Left.X > 0)
            {
                // D or a rightward left stick takes priority over A or a leftward stick. Any stick
                // deflection gives a full unit, and the keyboard only counts when no controller is
                // connected.
                Direction.X = 1;
            }
            else if ((Keyboard.GetState().IsKeyDown(Keys.A) && !isControllerConnected) || gamepad.ThumbSticks.Left.X < 0)
            {
                Direction.X = -1;
            }
            if ((Keyboard.GetState().IsKeyDown(Keys.S) && !isControllerConnected) || gamepad.ThumbSticks.Left.Y < 0)
            {
                // S or a downward stick takes priority over W or an upward stick; the stick is
                // negative when pushed down.
                Direction.Y = 1;
            }
            else if ((Keyboard.GetState().IsKeyDown(Keys.W) && !isControllerConnected) || gamepad.ThumbSticks.Left.Y > 0)
            {
                Direction.Y = -1;
            }
            //#####################################################
            
          
            if (isControllerConnected) //Crosshairpos Controller
			{
                // This uses the connection state refreshed earlier in this frame, while the aim
                // above used the previous frame's state.
                CrosshairPos = new Vector2(ThumbstickX, ThumbstickY);
			}

            if (!isControllerConnected) //Crosshairpos Mouse
            {
                CrosshairPos = new Vector2(ms.X, ms.Y);
            }
            // Escape, Back or Start pauses the music, stops any fade-in in progress and switches
            // the game state to Pause.
            if ((CheckKeyboard(Keys.Escape) || CheckGamepad(Buttons.Back) || CheckGamepad(Buttons.Start))) //pause
            {
                MediaPlayer.Pause();
                FadeInSong = false;
                Core.gamestate = Core.GameState.Pause;
            }
            // Saving these last makes every edge check in the next Update compare against this
            // frame.
            PrevMs = ms; //Saving variables
            Oldkeyboard = keyboard; //Saving variables
            Oldgamepad = gamepad; //Saving variables
            prevKeyboard = keyboard; //Saving variables
            prevGamepad = gamepad; //Saving variables
            // Called last, so it sees the Direction and Speed chosen above.
            base.Update(gameTime); //Updating Gameobject
        }
        #endregion

        /// <summary>
        /// Full alpha lets the next banner run its whole 255-frame fade, and timeleft starts again
        /// at 5.
        /// </summary>
        public void ResetWaveString() //Resetting Wavestring color back to white
        {
            WaveColor.R = 255;
            WaveColor.G = 255;
            WaveColor.B = 255;
            WaveColor.A = 255;
            timeleft = 5;
        }
        /// <summary>
        /// Needed after a fade to the lobby, because the test in Update keeps firing while any
        /// channel is at 1 or below.
        /// </summary>
        public void ResetFadeOutColor() //Resetting Fadeout color back to white
        {
            FadeOutColor.R = 255;
            FadeOutColor.G = 255;
            FadeOutColor.B = 255;
            FadeOutColor.A = 255;
        }
        /// <summary>
        /// Update calls this when the flash ends; calling it elsewhere cuts a flash short without
        /// changing the phase flags.
        /// </summary>
        public void ResetHurtColor() //Resetting Hurt color back to white
        {
            HurtColor.R = 255;
            HurtColor.G = 255;
            HurtColor.B = 255;
            HurtColor.A = 255;
        }
        /// <summary>
        /// Update calls this whenever a reload is running, so the prompt starts again from white.
        /// </summary>
        public void ResetHUDReloadColor() //Resetting HUD reload color back to white
        {
            HUDReloadColor.R =255;
            HUDReloadColor.G = 255;
            HUDReloadColor.B = 255;
            HUDReloadColor.A =255;
        }
        #endregion

    #region Helpermethods to check states
        /// <summary>
        /// True only on the frame the key goes down; holding the key gives false from the second
        /// frame on.
        /// </summary>
        public bool CheckKeyboard(Keys key) 
        {
            return keyboard.IsKeyDown(key) && prevKeyboard.IsKeyUp(key);
        }
        
        /// <summary>
        /// Edge test for controller buttons, like CheckKeyboard: true once per press.
        /// </summary>
        public bool CheckGamepad(Buttons buttons) 
        {
            return gamepad.IsButtonDown(buttons) && prevGamepad.IsButtonUp(buttons);
        }

        /// <summary>
        /// Level test: true on every frame the button is down. The fire paths use it for held fire.
        /// </summary>
        public bool CheckGamepadHeld(Buttons buttons) 
        {
            return gamepad.IsButtonDown(buttons);
        }

        #endregion




        #region draw
        /// <summary>
        /// Draw
        /// </summary>        
        public override void Draw(SpriteBatch spriteBatch)//Draw Content
        {
            //Controller HUD drawing
            if (!isControllerConnected)
            {
                // The HUD panel image depends on both the input device and the slot, with seven
                // images for each device, all drawn at HUDPos.
                if (EquippedWeapon == 1)
                    spriteBatch.Draw(pc1, HUDPos, Color.White);
                if (EquippedWeapon == 2)
                    spriteBatch.Draw(pc2, HUDPos, Color.White);
                if (EquippedWeapon == 3)
                    spriteBatch.Draw(pc3, HUDPos, Color.White);
                if (EquippedWeapon == 4)
                    spriteBatch.Draw(pc4, HUDPos, Color.White);
                if (EquippedWeapon == 5)
                    spriteBatch.Draw(pc5, HUDPos, Color.White);
                if (EquippedWeapon == 6)
                    spriteBatch.Draw(pc6, HUDPos, Color.White);
                if (EquippedWeapon == 7)
                    spriteBatch.Draw(pc7, HUDPos, Color.White);
            }
            if (isControllerConnected)
            {
                if (EquippedWeapon == 1)
                    spriteBatch.Draw(Dpad1, HUDPos, Color.White);
                if (EquippedWeapon == 2)
                    spriteBatch.Draw(Dpad2, HUDPos, Color.White);
                if (EquippedWeapon == 3)
                    spriteBatch.Draw(Dpad3, HUDPos, Color.White);
                if (EquippedWeapon == 4)
                    spriteBatch.Draw(Dpad4, HUDPos, Color.White);
                if (EquippedWeapon == 5)
                    spriteBatch.Draw(Dpad5, HUDPos, Color.White);
                if (EquippedWeapon == 6)
                    spriteBatch.Draw(Dpad6, HUDPos, Color.White);
                if (EquippedWeapon == 7)
                    spriteBatch.Draw(Dpad7, HUDPos, Color.White);
            }

            //Normal HUD Drawing
            spriteBatch.DrawString(CurrentWaveFont, Wave.ToString(), new Vector2(HUD.Width / 2, HUDPos.Y + 25), Color.Black);
            // The HUD text rows sit 20 pixels apart, below the wave number and to the right of the
            // HUD's horizontal center. Health and armor print their raw float values with a
            // percent sign, so 87.5 shows as "87.5%".
            spriteBatch.DrawString(Core.HUDFont, Health.ToString() + "%", new Vector2(HUD.Width / 2 + 40, HUDPos.Y + 63), Color.Black);
            spriteBatch.DrawString(Core.HUDFont, Armor.ToString() + "%", new Vector2(HUD.Width / 2 + 40, HUDPos.Y + 83), Color.Black);
            spriteBatch.DrawString(Core.HUDFont, Ammostring, new Vector2(HUD.Width / 2 + 40, HUDPos.Y + 103), Color.Black);
            spriteBatch.DrawString(Core.HUDFont, Score.ToString(), new Vector2(HUD.Width / 2 + 25, HUDPos.Y + 123), Color.Black);
            spriteBatch.DrawString(Core.HUDFont, Coins.ToString(), new Vector2(HUD.Width / 2 + 40, HUDPos.Y + 143), Color.Black);

            //############ Many if cases about weapons and weaponlevel what to draw
            if (!FadeOut)
            {
                // Armor level 0 uses the regular body textures and level 1 or higher the armored
                // ones. Outside the fade-out the body is tinted with HurtColor and drawn centered
                // on Position at Angle.
                if(ArmorLevel == 0)
                {
                    if (EquippedWeapon == 1)
                    {
                        Texture = RegularCydazo;
                        spriteBatch.Draw(Texture, Position, null, HurtColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 2)
                    {
                        Texture = RegularCydazoShotgun;
                        spriteBatch.Draw(Texture, Position, null, HurtColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 3)
                    {
                        Texture = RegularCydazoFlame;
                        spriteBatch.Draw(Texture, Position, null, HurtColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 4)
                    {
                        Texture = RegularCydazoGrenade;
                        spriteBatch.Draw(Texture, Position, null, HurtColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 5)
                    {
                        Texture = RegularCydazoCannon;
                        spriteBatch.Draw(Texture, Position, null, HurtColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 6)
                    {
                        // The laser texture is a sprite sheet: 5 columns of 110 by 105 pixels. The
                        // source rectangle starts at frameSize.X times the column, so column 2
                        // starts at x 220. Setting totalFrames here is what the frame step at the
                        // start of the next Update wraps against.
                        frameSize = new Point(110, 105);
                        totalFrames = new Point(5, 1);
                        Texture = RegularCydazoLaser;
                        spriteBatch.Draw(Texture, Position, new Rectangle(frameSize.X * currentFrame.X, frameSize.Y * currentFrame.Y, frameSize.X, frameSize.Y), HurtColor, Angle,
                        new Vector2(frameSize.X / 2, frameSize.Y / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 7)
                    {
                        // The minigun sheet has 3 columns of the same frame size, so its columns
                        // cycle 0 to 2.
                        frameSize = new Point(110, 105);
                        totalFrames = new Point(3, 1);
                        Texture = RegularCydazoMini;
                        spriteBatch.Draw(Texture, Position, new Rectangle(frameSize.X * currentFrame.X, frameSize.Y * currentFrame.Y, frameSize.X, frameSize.Y), HurtColor, Angle,
                        new Vector2(frameSize.X / 2, frameSize.Y / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                }
                if (ArmorLevel >= 1)
                {
                    if (EquippedWeapon == 1)
                    {
                        Texture = ArmorCydazo;
                        spriteBatch.Draw(Texture, Position, null, HurtColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 2)
                    {
                        Texture = ArmorCydazoShotgun;
                        spriteBatch.Draw(Texture, Position, null, HurtColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 3)
                    {
                        Texture = ArmorCydazoFlame;
                        spriteBatch.Draw(Texture, Position, null, HurtColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 4)
                    {
                        Texture = ArmorCydazoGrenade;
                        spriteBatch.Draw(Texture, Position, null, HurtColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 5)
                    {
                        Texture = ArmorCydazoCannon;
                        spriteBatch.Draw(Texture, Position, null, HurtColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 6)
                    {
                        frameSize = new Point(110, 105);
                        totalFrames = new Point(5, 1);
                        Texture = ArmorCydazoLaser;
                        spriteBatch.Draw(Texture, Position, new Rectangle(frameSize.X * currentFrame.X, frameSize.Y * currentFrame.Y, frameSize.X, frameSize.Y), HurtColor, Angle,
                        new Vector2(frameSize.X / 2, frameSize.Y / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 7)
                    {
                        frameSize = new Point(110, 105);
                        totalFrames = new Point(3, 1);
                        Texture = ArmorCydazoMini;
                        spriteBatch.Draw(Texture, Position, new Rectangle(frameSize.X * currentFrame.X, frameSize.Y * currentFrame.Y, frameSize.X, frameSize.Y), HurtColor, Angle,
                        new Vector2(frameSize.X / 2, frameSize.Y / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                }
            }

            //################## Again for other stuff###### drawing....
            
            if (FadeOut)
            {
                // The same texture choices as above, but tinted with FadeOutColor, so the body
                // darkens in step with the fade to black.
                if(ArmorLevel == 0)
                {
                    if (EquippedWeapon == 1)
                    {
                        Texture = RegularCydazo;
                        spriteBatch.Draw(Texture, Position, null, FadeOutColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 2)
                    {
                        Texture = RegularCydazoShotgun;
                        spriteBatch.Draw(Texture, Position, null, FadeOutColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 3)
                    {
                        Texture = RegularCydazoFlame;
                        spriteBatch.Draw(Texture, Position, null, FadeOutColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 4)
                    {
                        Texture = RegularCydazoGrenade;
                        spriteBatch.Draw(Texture, Position, null, FadeOutColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 5)
                    {
                        Texture = RegularCydazoCannon;
                        spriteBatch.Draw(Texture, Position, null, FadeOutColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 6)
                    {
                        frameSize = new Point(110, 105);
                        totalFrames = new Point(5, 1);
                        Texture = RegularCydazoLaser;
                        spriteBatch.Draw(Texture, Position, new Rectangle(frameSize.X * currentFrame.X, frameSize.Y * currentFrame.Y, frameSize.X, frameSize.Y), FadeOutColor, Angle,
                        new Vector2(frameSize.X / 2, frameSize.Y / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 7)
                    {
                        frameSize = new Point(110, 105);
                        totalFrames = new Point(3, 1);
                        Texture = RegularCydazoMini;
                        spriteBatch.Draw(Texture, Position, new Rectangle(frameSize.X * currentFrame.X, frameSize.Y * currentFrame.Y, frameSize.X, frameSize.Y), FadeOutColor, Angle,
                        new Vector2(frameSize.X / 2, frameSize.Y / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                }
                if (ArmorLevel >= 1)
                {
                    if (EquippedWeapon == 1)
                    {
                        Texture = ArmorCydazo;
                        spriteBatch.Draw(Texture, Position, null, FadeOutColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 2)
                    {
                        Texture = ArmorCydazoShotgun;
                        spriteBatch.Draw(Texture, Position, null, FadeOutColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 3)
                    {
                        Texture = ArmorCydazoFlame;
                        spriteBatch.Draw(Texture, Position, null, FadeOutColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 4)
                    {
                        Texture = ArmorCydazoGrenade;
                        spriteBatch.Draw(Texture, Position, null, FadeOutColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 5)
                    {
                        Texture = ArmorCydazoCannon;
                        spriteBatch.Draw(Texture, Position, null, FadeOutColor, Angle,
                        new Vector2(Texture.Width / 2, Texture.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 6)
                    {
                        frameSize = new Point(110, 105);
                        totalFrames = new Point(5, 1);
                        Texture = ArmorCydazoLaser;
                        spriteBatch.Draw(Texture, Position, new Rectangle(frameSize.X * currentFrame.X, frameSize.Y * currentFrame.Y, frameSize.X, frameSize.Y), FadeOutColor, Angle,
                        new Vector2(frameSize.X / 2, frameSize.Y / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                    if (EquippedWeapon == 7)
                    {
                        frameSize = new Point(110, 105);
                        totalFrames = new Point(3, 1);
                        Texture = ArmorCydazoMini;
                        spriteBatch.Draw(Texture, Position, new Rectangle(frameSize.X * currentFrame.X, frameSize.Y * currentFrame.Y, frameSize.X, frameSize.Y), FadeOutColor, Angle,
                        new Vector2(frameSize.X / 2, frameSize.Y / 2), 1f, SpriteEffects.FlipHorizontally, 0);
                    }
                }
            }

            //Drawing for wavestring and fadeoutstring
            if(newWave)
            {
                // Both banner lines are centered horizontally. The wave line ends at a fifth of
                // the screen height, and the countdown line sits 100 pixels lower.
                spriteBatch.DrawString(WaveFont, WaveString, new Vector2(Settings.ScreenWidth / 2 - WaveFont.MeasureString(WaveString).X / 2, (Settings.ScreenHeigth / 5) - WaveFont.MeasureString(WaveString).Y), WaveColor);
                spriteBatch.DrawString(WaveFont, timeLeftString, new Vector2(Settings.ScreenWidth / 2 - WaveFont.MeasureString(timeLeftString).X / 2, (Settings.ScreenHeigth / 5) + 100 - WaveFont.MeasureString(timeLeftString).Y), WaveColor);
            }
            //drawing for string recommendation to reload
            if (HUDReload && isControllerConnected && !FadeOut)
            {
                // The prompt names the reload input for the active device: X for a controller, R
                // for the keyboard. It is centered horizontally with its text ending 65 pixels
                // above the screen bottom.
                spriteBatch.DrawString(Core.HUDBigFont, "Press X to reload!", new Vector2(Settings.ScreenWidth / 2 - Core.HUDBigFont.MeasureString("Press X to reload!").X / 2, (Settings.ScreenHeigth) - 65 - Core.HUDBigFont.MeasureString("Press X to reload!").Y), HUDReloadColor);
            }
            if (HUDReload && !isControllerConnected && !FadeOut)
            {
                spriteBatch.DrawString(Core.HUDBigFont, "Press R to reload!", new Vector2(Settings.ScreenWidth / 2 - Core.HUDBigFont.MeasureString("Press R to reload!").X / 2, (Settings.ScreenHeigth) - 65 - Core.HUDBigFont.MeasureString("Press X to reload!").Y), HUDReloadColor);
            }

            for (int i = 0; i < Messages.Count; i++)
            {
                // Each message is centered horizontally. Its y equals the screen height minus 20,
                // minus half its text height, plus (LineSpacing - 70) times its index. With a
                // LineSpacing of 30, each later message therefore sits 40 pixels above the
                // previous one.
                Messages[i].Draw(spriteBatch, new Vector2(Settings.ScreenWidth / 2 - Core.MessageFont.MeasureString(Messages[i].MessageText).X / 2, (Settings.ScreenHeigth) - 20 - ((Core.MessageFont.MeasureString(Messages[i].MessageText).Y / 2) - ((Core.MessageFont.LineSpacing - 70) * i))), Core.MessageFont);
            }
            #endregion
        }

    }
}
