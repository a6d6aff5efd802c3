/*
 * Runs an upgrade shop with two pages of weapon and gear purchases. The player slides between the
 * pages with left and right, and moves between rows with up and down, on the keyboard or player
 * one's gamepad. Update reads input, slides the background and every page-dependent position 15
 * pixels per frame during a page switch, rebuilds the price texts from the next-level counters,
 * and calls MainChoice. MainChoice spends Coins on the object returned by
 * Core.instance.GetBertil(), scales that object's stats, multiplies the next price by 1.6 and
 * queues a MessageBox, which Update later ages and removes. Draw renders both pages every frame at
 * their current offsets, plus coins, messages and control hints.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Collections.Generic;

namespace BAH
{
    /// <summary>
    /// LoadContent must run before Update or Draw, because both play the sounds and use the fonts
    /// and texture it loads; the constructor only fills the menu labels.
    /// </summary>
    public class Upgrades
    {
        /// <summary>
        /// BackgroundPos.X is the slide offset: 0 on page one and -630 on page two. Update derives
        /// Page from it, and both slide checks compare against it.
        /// </summary>
        public Vector2 MessagePos, BackgroundPos;
        public SoundEffect NoPurchase, Purchase;

        /// <summary>
        /// These are the price lines drawn under each menu row. LoadContent gives them
        /// placeholders, and every Update call overwrites all nine from the next-level counters.
        /// </summary>
        public string MiniText, CannonText, FlameText, LaserText,
            GrenadeText, TurretText, ShotgunText, RifleText, ArmorText;

        /// <summary>
        /// Page1XPos, Page2XPos, XBasePos and CoinsBasePos move by the same 15 pixels per frame as
        /// the background. On page two they sit 630 pixels further left, so Page1XPos goes from 150
        /// to -480 and Page2XPos from 1350 to 720.
        /// </summary>
        public int Page = 1, Page1XPos = 150, Page2XPos = 1350,
            XBasePos = Settings.ScreenWidth - 300,
            CoinsBasePos = Settings.ScreenWidth - 335;

        /// <summary>
        /// SwitchPage is true while a slide is running. SwitchToFirst and SwitchToSecond pick its
        /// direction, and all three are cleared when the slide reaches its end position.
        /// </summary>
        public bool SwitchToFirst = false, SwitchPage = false,
            SwitchToSecond = false;

        private SpriteFont InfoFont, UpgradeFont;
        private Settings settings;
        private Intro intro;
        private Song MenuSong;
        /// <summary>
        /// The previous states are saved at the end of Update, so CheckKeyboard and CheckGamepad
        /// can compare two consecutive frames.
        /// </summary>
        private KeyboardState keyboard, prevKeyboard;
        private GamePadState gamepad1, prevGamepad1, gamepad2, prevGamepad2;
        private SoundEffect MenuNav, MenuChoose;
        public static SpriteFont MenuFont;
        private Texture2D Background;
        /// <summary>
        /// Set from player one's pad each Update; Draw uses it to choose between keyboard and
        /// gamepad hint images.
        /// </summary>
        private bool isControllerConnected = false;

        /// <summary>
        /// Holds purchase feedback. Each entry is updated in Update and removed once its colour's
        /// green channel reaches 178 while FadeDown is set.
        /// </summary>
        public List<MessageBox> Messages = new List<MessageBox>();

        /// <summary>
        /// Each pair holds the level the next purchase grants and its price in Credits. Level 1
        /// means the item is not owned yet, so its text says Buy; the rifle starts at 2. Costs are
        /// floats multiplied by 1.6 per purchase, so the minigun costs 20000, then 32000, then
        /// 51200.
        /// </summary>
        public int nextLevelMini = 1;
        public float nextLevelMiniCost = 20000;
        public int nextLevelCannon = 1;
        public float nextLevelCannonCost = 7500;
        public int nextLevelLaser = 1;
        public float nextLevelLaserCost = 8000;
        public int nextLevelFlame = 1;
        public float nextLevelFlameCost = 15000;
        public int nextLevelGrenade = 1;
        public float nextLevelGrenadeCost = 8000;
        public int nextLevelRifle = 2;
        public float nextLevelRifleCost = 3000;
        public int nextLevelShotgun = 1;
        public float nextLevelShotgunCost = 7000;
        public int nextLevelArmor = 1;
        public float nextLevelArmorCost = 9000;
        public int nextLevelTurret = 1;
        public float nextLevelTurretCost = 6000;

        string Menu = "Main";
        /// <summary>
        /// This is the index of the highlighted row, and both pages share it. Page one has rows 0
        /// to 3 and page two has rows 0 to 4, so a slide back to page one pulls 4 down to 3.
        /// </summary>
        int selected = 0;

        /// <summary>
        /// These are the row labels for each page, and a label changes from Buy to Upgrade after
        /// the first purchase. MainChoice and Draw address entries by fixed index, so the order
        /// must match the constructor and ResetUpgrades.
        /// </summary>
        List<string> buttonList = new List<string>();
        List<string> buttonList2 = new List<string>();

        /// <summary>
        /// Fills both label lists in the same order ResetUpgrades uses.
        /// </summary>
        public Upgrades()
        {
            intro = new Intro("");
            settings = new Settings();
            buttonList.Add("Upgrade rifle");
            buttonList.Add("Buy shotgun");
            buttonList.Add("Buy armor");
            buttonList.Add("Buy turret");

            buttonList2.Add("Buy P.E.B");
            buttonList2.Add("Buy grenadelauncher");
            buttonList2.Add("Buy handcannons");
            buttonList2.Add("Buy lasercannon");
            buttonList2.Add("Buy minigun");

        }

        public void LoadContent(ContentManager Content)
        {
            

            // Both positions start at the origin, which shows the shop on page one.
            MessagePos = new Vector2(0, 0);
            BackgroundPos = new Vector2(0, 0);

            // These are placeholders only; Update replaces all nine texts.
            RifleText = "UNDEFINED SHIT";
            ShotgunText = "UNDEFINED SHIT!";
            ArmorText = "UNDEFINED SHIT BRO!;";
            TurretText = "UNDEFINED SHIT BRO!";
            GrenadeText = "UNDEFINED";
            FlameText = "";
            LaserText = "";
            CannonText = "";
            MiniText = "";

            // MenuFont is static, so loading it here sets it for every Upgrades instance.
            MenuFont = Content.Load<SpriteFont>("Material/Fonts/MenuFont");
            MenuNav = Content.Load<SoundEffect>("Material/Soundeffects/Nav");
            MenuSong = Content.Load<Song>("Material/Soundeffects/Untitled");
            MenuChoose = Content.Load<SoundEffect>("Material/Soundeffects/Click");
            UpgradeFont = Content.Load<SpriteFont>("Material/Fonts/UpgradeFont");
            InfoFont = Content.Load<SpriteFont>("Material/Fonts/InfoFont");
            Purchase = Content.Load<SoundEffect>("Material/Soundeffects/SuccessfulPurchase");
            NoPurchase = Content.Load<SoundEffect>("Material/Soundeffects/UnsuccessfulPurchase");

            Background = Content.Load<Texture2D>("Material/Graphics/Upgrade");
        }

        /// <summary>
        /// Returns true only on the frame a button is released, meaning it is up now and was down
        /// in prevGamepad1, so holding a button acts once. The result depends on Update having
        /// stored prevGamepad1 at the end of the previous frame.
        /// </summary>
        public bool CheckGamepad(Buttons buttons)
        {
            return (gamepad1.IsButtonUp(buttons) &&
                        prevGamepad1.IsButtonDown(buttons));
        }

        /// <summary>
        /// Restores every counter and cost to its field initializer value and rebuilds both label
        /// lists, so these numbers must be kept equal to the initializers. Page, selected,
        /// BackgroundPos and the player's already scaled stats are left as they are.
        /// </summary>
        public void ResetUpgrades()
        {
            nextLevelRifle = 2;
            nextLevelRifleCost = 3000;
            nextLevelShotgun = 1;
            nextLevelShotgunCost = 7000;
            nextLevelArmor = 1;
            nextLevelArmorCost = 9000;
            nextLevelTurret = 1;
            nextLevelTurretCost = 6000;
            nextLevelGrenade = 1;
            nextLevelGrenadeCost = 8000;
            nextLevelFlame = 1;
            nextLevelFlameCost = 15000;
            nextLevelCannon = 1;
            nextLevelCannonCost = 7500;
            nextLevelLaser = 1;
            nextLevelLaserCost = 8000;
            nextLevelMini = 1;
            nextLevelMiniCost = 20000;
            // Clearing first keeps the lists at four and five entries. Without it, each reset
            // would append more labels, and the fixed indexes used by Draw would still show the
            // old Upgrade labels.
            buttonList.Clear();
            buttonList2.Clear();
            buttonList.Add("Upgrade rifle");
            buttonList.Add("Buy shotgun");
            buttonList.Add("Buy armor");
            buttonList.Add("Buy turret");

            buttonList2.Add("Buy P.E.B");
            buttonList2.Add("Buy grenadelauncher");
            buttonList2.Add("Buy handcannons");
            buttonList2.Add("Buy lasercannon");
            buttonList2.Add("Buy minigun");
        }

        public void Update(GameTime gameTime)
        {
            // Uses the same formula as Draw: the message is centred on XBasePos, and for message i
            // the vertical offset is (LineSpacing - 70) * i. With a LineSpacing of 30 that term is
            // -40 * i, so each later message sits 40 pixels higher. After the loop, MessagePos
            // holds the last message's position.
            for (int i = 0; i < Messages.Count; i++)
            {
                MessagePos = new Vector2(XBasePos - Core.MessageFont.MeasureString(Messages[i].MessageText).X / 2,
                    Settings.ScreenHeigth - 185 - (Core.MessageFont.MeasureString(Messages[i].MessageText).Y / 2 - ((Core.MessageFont.LineSpacing - 70) * i)));
            }

            // Fresh states must be read before any CheckKeyboard or CheckGamepad call this frame,
            // since those compare them with the states saved at the end of the last Update.
            keyboard = Keyboard.GetState();
            gamepad1 = GamePad.GetState(PlayerIndex.One);
            gamepad2 = GamePad.GetState(PlayerIndex.Two);

            // Page follows the background. On a slide toward page two, Page becomes 2 on the first
            // 15-pixel step; on the way back it stays 2 until X is exactly 0 again.
            if (BackgroundPos.X == 0) Page = 1;
            if (BackgroundPos.X < 0) Page = 2;

            // A slide can start only while none is running and only from the resting position of
            // the other page: Left needs X below 0, and Right needs X at 0.
            if (CheckKeyboard(Keys.Left) && BackgroundPos.X < 0)
                if (!SwitchPage)
                {
                    SwitchPage = true;
                    SwitchToFirst = true;
                    SwitchToSecond = false;
                }

            if (CheckKeyboard(Keys.Right) && BackgroundPos.X == 0)
                if (!SwitchPage)
                {
                    SwitchPage = true;
                    SwitchToFirst = false;
                    SwitchToSecond = true;
                }

            // Player one's D-pad starts slides under the same conditions as the arrow keys.
            if (CheckGamepad(Buttons.DPadLeft) && BackgroundPos.X < 0)
                if (!SwitchPage)
                {
                    SwitchPage = true;
                    SwitchToFirst = true;
                    SwitchToSecond = false;
                }

            if (CheckGamepad(Buttons.DPadRight) && BackgroundPos.X == 0)
                if (!SwitchPage)
                {
                    SwitchPage = true;
                    SwitchToFirst = false;
                    SwitchToSecond = true;
                }

            // While no slide is running, the direction flags are preset toward the other page.
            // They move nothing on their own, because the slide block below also requires
            // SwitchPage.
            if (BackgroundPos.X < 0 && !SwitchPage)
            {
                SwitchToFirst = true;
                SwitchToSecond = false;
            }

            if (BackgroundPos.X >= 0 && !SwitchPage)
            {
                SwitchToFirst = false;
                SwitchToSecond = true;
            }

            // A slide to page two starts at 0 and takes 42 frames, since 630 / 15 = 42, and stops
            // exactly at -630. The return slide adds 15 per frame and stops once X is back at 0.
            if (SwitchPage)
            {
                if (SwitchToSecond)
                {
                    BackgroundPos.X -= 15;
                    XBasePos -= 15;
                    CoinsBasePos -= 15;
                    Page1XPos -= 15;
                    Page2XPos -= 15;

                    if (BackgroundPos.X <= -630)
                    {
                        SwitchToSecond = false;
                        SwitchToFirst = false;
                        SwitchPage = false;
                    }
                }
                if (SwitchToFirst)
                {
                    BackgroundPos.X += 15;
                    XBasePos += 15;
                    CoinsBasePos += 15;
                    Page1XPos += 15;
                    Page2XPos += 15;
                    // Page one has no row 4, so a selection on page two's last row is moved to 3
                    // while sliding back. This keeps it inside buttonList by the time Page becomes
                    // 1.
                    if (selected == 4) selected--;

                    if (BackgroundPos.X >= 0)
                    {
                        SwitchToFirst = false;
                        SwitchToSecond = false;
                        SwitchPage = false;
                    }
                }
            }

            isControllerConnected = gamepad1.IsConnected;
            // Messages are updated and then checked for removal. RemoveAt(i--) steps the index
            // back so the element shifted into slot i is not skipped.
            for (int i = 0; i < Messages.Count; i++)
            {
                Messages[i].Update(gameTime);
                if (Messages[i].MessageColor.G >= 178 && Messages[i].FadeDown)
                {
                    Messages.RemoveAt(i--);
                }
            }

            // The rifle text always uses the Upgrade wording because its counter starts at 2. The
            // other items show Buy at level 1 and Upgrade above it.
            RifleText = "Upgrade plasma rifle to level " + nextLevelRifle + " for " + nextLevelRifleCost + " Credits";

            if (nextLevelShotgun == 1) ShotgunText = "Buy plasma shotgun for " + nextLevelShotgunCost + " Credits";
            if (nextLevelShotgun > 1) ShotgunText = "Upgrade plasma shotgun to level " + nextLevelShotgun + " for " + nextLevelShotgunCost + " Credits";

            if (nextLevelArmor == 1) ArmorText = "Buy tesla armor for " + nextLevelArmorCost + " Credits";
            if (nextLevelArmor > 1) ArmorText = "Upgrade tesla armor to level " + nextLevelArmor + " for " + nextLevelArmorCost + " Credits";

            if (nextLevelTurret == 1) TurretText = "Buy automated turret for " + nextLevelTurretCost + " Credits";
            if (nextLevelTurret > 1) TurretText = "Upgrade automated turret to level " + nextLevelTurret + " for " + nextLevelTurretCost + " Credits";

            if (nextLevelGrenade == 1) GrenadeText = "Buy grenadelauncher for " + nextLevelGrenadeCost + " Credits";
            if (nextLevelGrenade > 1) GrenadeText = "Upgrade grenadelauncher to level " + nextLevelGrenade + " for " + nextLevelGrenadeCost + " Credits";

            if (nextLevelFlame == 1) FlameText = "Buy P.E.B for " + nextLevelFlameCost + " Credits";
            if (nextLevelFlame > 1) FlameText = "Upgrade P.E.B to level " + nextLevelFlame + " for " + nextLevelFlameCost + " Credits";

            if (nextLevelCannon == 1) CannonText = "Buy handcannons for " + nextLevelCannonCost + " Credits";
            if (nextLevelCannon > 1) CannonText = "Upgrade handcannons to level " + nextLevelCannon + " for " + nextLevelCannonCost + " Credits";

            if (nextLevelLaser == 1) LaserText = "Buy lasercannon for " + nextLevelLaserCost + " Credits";
            if (nextLevelLaser > 1) LaserText = "Upgrade lasercannon to level " + nextLevelLaser + " for " + nextLevelLaserCost + " Credits";

            if (nextLevelMini == 1) MiniText = "Buy minigun for " + nextLevelMiniCost + " Credits";
            if (nextLevelMini > 1) MiniText = "Upgrade minigun to level " + nextLevelMini + " for " + nextLevelMiniCost + " Credits";

            // Releasing Escape, or Back or B on player one's pad, sets the state to the lobby.
            // MainChoice still runs later in this same Update.
            if (CheckKeyboard(Keys.Escape) || CheckGamepad(Buttons.Back) || CheckGamepad(Buttons.B))
                Core.gamestate = Core.GameState.Lobby;

            // Up and Down move selected within the current page's list and play MenuNav only when
            // the index actually changes. On page one the upper bound is buttonList.Count - 1,
            // which is 3.
            if (Page == 1)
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
                // Because && binds tighter than ||, this fires on a D-pad release, or on the frame
                // the left stick leaves exactly zero upward. Holding the stick does not repeat the
                // move until it returns to zero.
                if (CheckGamepad(Buttons.DPadUp) || gamepad1.ThumbSticks.Left.Y > 0 && prevGamepad1.ThumbSticks.Left.Y == 0)
                {

                    if (selected > 0)
                    {
                        selected--;
                        MenuNav.Play();
                    }

                }
                if (CheckGamepad(Buttons.DPadDown) || gamepad1.ThumbSticks.Left.Y < 0 && prevGamepad1.ThumbSticks.Left.Y == 0)
                {

                    if (selected < buttonList.Count - 1)
                    {
                        selected++;
                        MenuNav.Play();
                    }

                }
            }
            // Page two uses the same navigation, bounded by buttonList2.Count - 1, which is 4.
            if (Page == 2)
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
                    if (selected < buttonList2.Count - 1)
                    {
                        selected++;
                        MenuNav.Play();
                    }
                }
                if (CheckGamepad(Buttons.DPadUp) || gamepad1.ThumbSticks.Left.Y > 0 && prevGamepad1.ThumbSticks.Left.Y == 0)
                {

                    if (selected > 0)
                    {
                        selected--;
                        MenuNav.Play();
                    }

                }
                if (CheckGamepad(Buttons.DPadDown) || gamepad1.ThumbSticks.Left.Y < 0 && prevGamepad1.ThumbSticks.Left.Y == 0)
                {

                    if (selected < buttonList2.Count - 1)
                    {
                        selected++;
                        MenuNav.Play();
                    }

                }
            }

            // MainChoice runs before the states are saved below, so its edge checks compare this
            // frame's input with the previous frame's.
            MainChoice();

            // Saving the states here is what lets the next Update detect releases.
            prevKeyboard = keyboard;
            prevGamepad1 = gamepad1;
            prevGamepad2 = gamepad2;

        }

        /// <summary>
        /// Like CheckGamepad, this is true only on the frame the key is released.
        /// </summary>
        public bool CheckKeyboard(Keys key)
        {
            return (keyboard.IsKeyUp(key) &&
                        prevKeyboard.IsKeyDown(key));
        }

        /// <summary>
        /// On a released Enter or A, buys the item at selected on the current Page. For each item
        /// exactly one of its two branches runs, because the first branch only plays a sound and
        /// adds a message, leaving Coins unchanged before the second test.
        /// </summary>
        public void MainChoice()
        {
            if (CheckKeyboard(Keys.Enter) || CheckGamepad(Buttons.A))
            {
                if (Page == 1)
                {
                    if (selected == 0)
                    {
                        // A player holding exactly the cost passes the second test and is left
                        // with 0 Coins.
                        if (Core.instance.GetBertil().Coins < nextLevelRifleCost)
                        {
                            NoPurchase.Play();
                            Messages.Add(new MessageBox("Need more money!", true, "Light", ""));
                        }

                        if (Core.instance.GetBertil().Coins >= nextLevelRifleCost)
                        {
                            // The counter is raised before the message, so nextLevelRifle - 1 is
                            // the level just bought. Buying at 3000 with the counter at 2 leaves
                            // it at 3, reports level 2 and sets the next cost to 4800. The counter
                            // is at least 3 after the increment, so the 1.25 scaling always
                            // applies.
                            nextLevelRifle++;
                            Core.instance.GetBertil().RifleLevel++;
                            Core.instance.GetBertil().Coins -= nextLevelRifleCost;
                            if (nextLevelRifle > 1)
                            {
                                Core.instance.GetBertil().MaxRifleAmmo *= 1.25f;
                                Core.instance.GetBertil().RifleDamage *= 1.25f;
                            }
                            nextLevelRifleCost *= 1.6f;
                            Purchase.Play();
                            Messages.Add(new MessageBox("Upgraded rifle to level " + (nextLevelRifle - 1), true, "Light", ""));
                        }
                    }

                    

                    // The first shotgun purchase reports an unlock and adds "Shotgun" to
                    // UnlockedWeapons when the counter becomes 2. The level check follows the
                    // increment, so ammo ×1.1 and damage ×1.3 also apply on the unlocking
                    // purchase. Prices run 7000, 11200, 17920.
                    if (selected == 1)
                    {
                        if (Core.instance.GetBertil().Coins < nextLevelShotgunCost)
                        {
                            NoPurchase.Play();
                            Messages.Add(new MessageBox("Need more money!", true, "Light", ""));
                        }

                        if (Core.instance.GetBertil().Coins >= nextLevelShotgunCost)
                        {
                            if (nextLevelShotgun > 1) Messages.Add(new MessageBox("Upgraded shotgun to level " + (nextLevelShotgun), true, "Light", ""));
                            if (nextLevelShotgun == 1) Messages.Add(new MessageBox("Shotgun unlocked", true, "Light", ""));
                            nextLevelShotgun++;
                            Core.instance.GetBertil().ShotgunLevel++;
                            if(nextLevelShotgun == 2) Core.instance.GetBertil().UnlockedWeapons.Add("Shotgun");
                            Core.instance.GetBertil().Coins -= nextLevelShotgunCost;
                            nextLevelShotgunCost *= 1.6f;
                            if (nextLevelShotgun > 1)
                            {
                                Core.instance.GetBertil().MaxShotgunAmmo *= 1.1f;
                                Core.instance.GetBertil().ShotgunDamage *= 1.3f;
                            }
                            Purchase.Play();
                            // The loop body runs once with i fixed at 1, relabelling the shotgun
                            // row. The other purchases use the same pattern with their own row
                            // index.
                            for (int i = 1; i == 1; i++) buttonList[i] = "Upgrade shotgun";
                        }
                    }

                    // After MaxArmor is multiplied by 1.45, Armor is set to the new maximum, so
                    // each armor purchase also fully refills it.
                    if (selected == 2)
                    {
                        if (Core.instance.GetBertil().Coins < nextLevelArmorCost)
                        {
                            NoPurchase.Play();
                            Messages.Add(new MessageBox("Need more money!", true, "Light", ""));
                        }
                        if (Core.instance.GetBertil().Coins >= nextLevelArmorCost)
                        {
                            Purchase.Play();
                            if (nextLevelArmor > 1) Messages.Add(new MessageBox("Upgraded armor to level " + (nextLevelArmor), true, "Light", ""));
                            if (nextLevelArmor == 1) Messages.Add(new MessageBox("Armor unlocked!", true, "Light", ""));
                            nextLevelArmor++;
                            Core.instance.GetBertil().ArmorLevel++;
                            Core.instance.GetBertil().Coins -= nextLevelArmorCost;
                            if (nextLevelArmor > 1)
                            {
                                Core.instance.GetBertil().MaxArmor *= 1.45f;
                            }
                            nextLevelArmorCost *= 1.6f;
                            Core.instance.GetBertil().Armor = Core.instance.GetBertil().MaxArmor;
                            for (int i = 2; i == 2; i++) buttonList[i] = "Upgrade armor";
                        }
                    }

                    // Turret stats change only when Core.instance.TurretExist is true, but the
                    // level and cost advance either way. Both timers are multiplied by 0.85, so a
                    // timer of 1.0 becomes 0.85 and then 0.7225.
                    if (selected == 3)
                    {
                        if (Core.instance.GetBertil().Coins < nextLevelTurretCost)
                        {
                            NoPurchase.Play();
                            Messages.Add(new MessageBox("Need more money!", true, "Light", ""));
                        }
                        if (Core.instance.GetBertil().Coins >= nextLevelTurretCost)
                        {
                            Purchase.Play();
                            if (nextLevelTurret > 1) Messages.Add(new MessageBox("Upgraded turret to level " + (nextLevelTurret), true, "Light", ""));
                            if (nextLevelTurret == 1) Messages.Add(new MessageBox("Turret unlocked!", true, "Light", ""));
                            nextLevelTurret++;
                            Core.instance.GetBertil().TurretLevel++;
                            Core.instance.GetBertil().Coins -= nextLevelTurretCost;
                            nextLevelTurretCost *= 1.6f;
                            if (Core.instance.TurretExist && nextLevelTurret > 1)
                            {
                                Core.instance.GetBertilsTurret().Damage *= 1.1f;
                                Core.instance.GetBertilsTurret().resettimer *= 0.85f;
                                Core.instance.GetBertilsTurret().damagetimer *= 0.85f;
                            }
                            for (int i = 3; i == 3; i++) buttonList[i] = "Upgrade turret";
                        }
                    }
                    if (CheckGamepad(Buttons.B)) Core.gamestate = Core.GameState.Main;
                }
                if (Page == 2)
                {
                    // Page two maps rows 0 to 4 to P.E.B, grenade launcher, handcannons,
                    // lasercannon and minigun. Each first purchase adds the name in its Add call
                    // to UnlockedWeapons, inside the level-1 branch.
                    if (selected == 0)
                    {
                        if (Core.instance.GetBertil().Coins < nextLevelFlameCost)
                        {
                            NoPurchase.Play();
                            Messages.Add(new MessageBox("Need more money!", true, "Light", ""));
                        }
                        if (Core.instance.GetBertil().Coins >= nextLevelFlameCost)
                        {
                            if (nextLevelFlame > 1) Messages.Add(new MessageBox("Upgraded P.E.B to level " + (nextLevelFlame), true, "Light", ""));
                            if (nextLevelFlame == 1)
                            {
                                Messages.Add(new MessageBox("P.E.B unlocked", true, "Light", ""));
                                Core.instance.GetBertil().UnlockedWeapons.Add("Flamethrower");
                            }
                            nextLevelFlame++;
                            Core.instance.GetBertil().FlameLevel++;
                            Core.instance.GetBertil().Coins -= nextLevelFlameCost;
                            // The counter is already at least 2 here, so ammo and damage are
                            // multiplied by 1.25 on the unlocking purchase too.
                            if (nextLevelFlame > 1)
                            {
                                Core.instance.GetBertil().MaxFlameAmmo *= 1.25f;
                                Core.instance.GetBertil().FlameDamage *= 1.25f;
                            }
                            nextLevelFlameCost *= 1.6f;
                            Purchase.Play();
                            for (int i = 0; i == 0; i++) buttonList2[i] = "Upgrade P.E.B";
                        }
                    }

                    if (selected == 1)
                    {
                        if (Core.instance.GetBertil().Coins < nextLevelGrenadeCost)
                        {
                            NoPurchase.Play();
                            Messages.Add(new MessageBox("Need more money!", true, "Light", ""));
                        }
                        if (Core.instance.GetBertil().Coins >= nextLevelGrenadeCost)
                        {
                            if (nextLevelGrenade > 1) Messages.Add(new MessageBox("Upgraded grenadelauncher to level " + (nextLevelGrenade), true, "Light", ""));
                            if (nextLevelGrenade == 1)
                            {
                                Messages.Add(new MessageBox("Grenadelauncher unlocked", true, "Light", ""));
                                Core.instance.GetBertil().UnlockedWeapons.Add("GrenadeLauncher");
                            }
                            nextLevelGrenade++;
                            Core.instance.GetBertil().GrenadeLauncherLevel++;
                            Core.instance.GetBertil().Coins -= nextLevelGrenadeCost;
                            // Grenade damage is multiplied by 1.25 on every purchase, with no ammo
                            // change. The launcher unlocks at 8000, then costs 12800.
                            Core.instance.GetBertil().GrenadeLauncherDamage *= 1.25f;
                            nextLevelGrenadeCost *= 1.6f;
                            Purchase.Play();
                            for (int i = 1; i == 1; i++) buttonList2[i] = "Upgrade grenadelauncher";
                        }
                    }

                    if (selected == 2)
                    {
                        if (Core.instance.GetBertil().Coins < nextLevelCannonCost)
                        {
                            NoPurchase.Play();
                            Messages.Add(new MessageBox("Need more money!", true, "Light", ""));
                        }
                        if (Core.instance.GetBertil().Coins >= nextLevelCannonCost)
                        {
                            if (nextLevelCannon > 1) Messages.Add(new MessageBox("Upgraded handcannons to level " + (nextLevelCannon), true, "Light", ""));
                            if (nextLevelCannon == 1)
                            {
                                Messages.Add(new MessageBox("Handcannons unlocked", true, "Light", ""));
                                Core.instance.GetBertil().UnlockedWeapons.Add("HandCannons");
                            }
                            nextLevelCannon++;
                            Core.instance.GetBertil().CannonLevel++;
                            Core.instance.GetBertil().Coins -= nextLevelCannonCost;
                            if (nextLevelCannon > 1)
                            {
                                Core.instance.GetBertil().MaxCannonAmmo *= 1.25f;
                                Core.instance.GetBertil().CannonDamage *= 1.25f;
                            }
                            nextLevelCannonCost *= 1.6f;
                            Purchase.Play();
                            for (int i = 2; i == 2; i++) buttonList2[i] = "Upgrade handcannons";
                        }
                    }

                    if (selected == 3)
                    {
                        if (Core.instance.GetBertil().Coins < nextLevelLaserCost)
                        {
                            NoPurchase.Play();
                            Messages.Add(new MessageBox("Need more money!", true, "Light", ""));
                        }
                        if (Core.instance.GetBertil().Coins >= nextLevelLaserCost)
                        {
                            if (nextLevelLaser > 1) Messages.Add(new MessageBox("Upgraded lasercannon to level " + (nextLevelLaser), true, "Light", ""));
                            if (nextLevelLaser == 1)
                            {
                                Messages.Add(new MessageBox("Lasercannon unlocked", true, "Light", ""));
                                Core.instance.GetBertil().UnlockedWeapons.Add("Lasercannon");
                            }
                            nextLevelLaser++;
                            Core.instance.GetBertil().LaserLevel++;
                            Core.instance.GetBertil().Coins -= nextLevelLaserCost;
                            if (nextLevelLaser > 1)
                            {
                                Core.instance.GetBertil().MaxLaserAmmo *= 1.25f;
                                Core.instance.GetBertil().LaserDamage *= 1.25f;
                            }
                            nextLevelLaserCost *= 1.6f;
                            Purchase.Play();
                            for (int i = 3; i == 3; i++) buttonList2[i] = "Upgrade lasercannon";
                        }
                    }

                    // Only page two can reach index 4. The minigun costs 20000 to unlock, then
                    // 32000 and 51200.
                    if (selected == 4)
                    {
                        if (Core.instance.GetBertil().Coins < nextLevelMiniCost)
                        {
                            NoPurchase.Play();
                            Messages.Add(new MessageBox("Need more money!", true, "Light", ""));
                        }
                        if (Core.instance.GetBertil().Coins >= nextLevelMiniCost)
                        {
                            if (nextLevelMini > 1) Messages.Add(new MessageBox("Upgraded minigun to level " + (nextLevelMini), true, "Light", ""));
                            if (nextLevelMini == 1)
                            {
                                Messages.Add(new MessageBox("Minigun unlocked", true, "Light", ""));
                                Core.instance.GetBertil().UnlockedWeapons.Add("Minigun");
                            }
                            nextLevelMini++;
                            Core.instance.GetBertil().MiniLevel++;
                            Core.instance.GetBertil().Coins -= nextLevelMiniCost;
                            if (nextLevelMini > 1)
                            {
                                Core.instance.GetBertil().MaxMiniAmmo *= 1.25f;
                                Core.instance.GetBertil().MiniDamage *= 1.25f;
                            }
                            nextLevelMiniCost *= 1.6f;
                            Purchase.Play();
                            for (int i = 4; i == 4; i++) buttonList2[i] = "Upgrade minigun";
                        }
                    }
                    if (CheckGamepad(Buttons.B)) Core.gamestate = Core.GameState.Main;
                }
            }
        }

        /// <summary>
        /// Both pages are drawn every frame, placed by Page1XPos and Page2XPos, so during a slide
        /// one moves out of view as the other moves in. The highlight compares each row's index
        /// with the shared selected, so the same index is orange on both pages.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch)
        {
            // space is the extra gap added between rows on top of the font's LineSpacing.
            int space = 30;
            spriteBatch.Draw(Background, BackgroundPos, Color.White);
            
            for (int i = 0; i == 0; i++)
            {
                Color newColor;
                if (i == selected)
                    newColor = Color.DarkOrange;
                else { newColor = Color.White; }
                // Row y is base - LineSpacing * Count / 2 + (LineSpacing + space) * i, evaluated
                // in integer math from left to right. With a LineSpacing of 40 and four labels,
                // row 0 sits at 120 - 80 + 0 = 40, and its two text lines sit at 130 - 80 + 40 =
                // 90 and 115.
                spriteBatch.DrawString(UpgradeFont, buttonList[0], new Vector2(Page1XPos, 120 - UpgradeFont.LineSpacing * buttonList.Count / 2 + (UpgradeFont.LineSpacing + space) * i), newColor);
            }
            spriteBatch.DrawString(InfoFont, RifleText, new Vector2(Page1XPos, 130 - UpgradeFont.LineSpacing * buttonList.Count / 2 + 40), Color.White);
            spriteBatch.DrawString(InfoFont, "25 % more damage, 25 % more plasma capacity", new Vector2(Page1XPos, 130 - UpgradeFont.LineSpacing * buttonList.Count / 2 + 65), Color.White);

            for (int i = 1; i == 1; i++)
            {
                Color newColor;
                if (i == selected)
                    newColor = Color.DarkOrange;
                else { newColor = Color.White; }
                spriteBatch.DrawString(UpgradeFont, buttonList[1], new Vector2(Page1XPos, 220 - UpgradeFont.LineSpacing * buttonList.Count / 2 + (UpgradeFont.LineSpacing + space) * i), newColor);
            }
            spriteBatch.DrawString(InfoFont, ShotgunText, new Vector2(Page1XPos, 300 - UpgradeFont.LineSpacing * buttonList.Count / 2 + 40), Color.White);
            spriteBatch.DrawString(InfoFont, "30 % more damage, 10 % more plasma capacity", new Vector2(Page1XPos, 300 - UpgradeFont.LineSpacing * buttonList.Count / 2 + 65), Color.White);

            for (int i = 2; i == 2; i++)
            {
                Color newColor;
                if (i == selected)
                    newColor = Color.DarkOrange;
                else { newColor = Color.White; }
                spriteBatch.DrawString(UpgradeFont, buttonList[2], new Vector2(Page1XPos, 300 - UpgradeFont.LineSpacing * buttonList.Count / 2 + (UpgradeFont.LineSpacing + space) * i), newColor);
            }
            spriteBatch.DrawString(InfoFont, ArmorText, new Vector2(Page1XPos, 440 - UpgradeFont.LineSpacing * buttonList.Count / 2 + 40), Color.White);
            spriteBatch.DrawString(InfoFont, "25 % more armor", new Vector2(Page1XPos, 440 - UpgradeFont.LineSpacing * buttonList.Count / 2 + 65), Color.White);

            for (int i = 3; i == 3; i++)
            {
                Color newColor;
                if (i == selected)
                    newColor = Color.DarkOrange;
                else { newColor = Color.White; }
                spriteBatch.DrawString(UpgradeFont, buttonList[3], new Vector2(Page1XPos, 380 - UpgradeFont.LineSpacing * buttonList.Count / 2 + (UpgradeFont.LineSpacing + space) * i), newColor);
            }
            spriteBatch.DrawString(InfoFont, TurretText, new Vector2(Page1XPos, 590 - UpgradeFont.LineSpacing * buttonList.Count / 2 + 40), Color.White);
            spriteBatch.DrawString(InfoFont, "15 % attack speed increase, 10 % more damage", new Vector2(Page1XPos, 590 - UpgradeFont.LineSpacing * buttonList.Count / 2 + 65), Color.White);

            for (int i = 0; i == 0; i++)
            {
                Color newColor;
                if (i == selected)
                    newColor = Color.DarkOrange;
                else { newColor = Color.White; }
                // Page two divides by buttonList2.Count, which is 5. With a LineSpacing of 40 its
                // rows therefore start 20 pixels higher than page one's for the same base.
                spriteBatch.DrawString(UpgradeFont, buttonList2[0], new Vector2(Page2XPos, 120 - UpgradeFont.LineSpacing * buttonList2.Count / 2 + (UpgradeFont.LineSpacing + space) * i), newColor);
            }
            spriteBatch.DrawString(InfoFont, FlameText, new Vector2(Page2XPos, 130 - UpgradeFont.LineSpacing * buttonList2.Count / 2 + 40), Color.White);
            spriteBatch.DrawString(InfoFont, "Plasmoid Electric Boomerang.\n 25 % more damage, 25 % more plasma capacity", new Vector2(Page2XPos, 130 - UpgradeFont.LineSpacing * buttonList2.Count / 2 + 65), Color.White);

            for (int i = 1; i == 1; i++)
            {
                Color newColor;
                if (i == selected)
                    newColor = Color.DarkOrange;
                else { newColor = Color.White; }
                spriteBatch.DrawString(UpgradeFont, buttonList2[1], new Vector2(Page2XPos, 220 - UpgradeFont.LineSpacing * buttonList2.Count / 2 + (UpgradeFont.LineSpacing + space) * i), newColor);
            }
            spriteBatch.DrawString(InfoFont, GrenadeText, new Vector2(Page2XPos, 300 - UpgradeFont.LineSpacing * buttonList2.Count / 2 + 40), Color.White);
            spriteBatch.DrawString(InfoFont, "30 % more damage, 10 % more plasma capacity", new Vector2(Page2XPos, 300 - UpgradeFont.LineSpacing * buttonList2.Count / 2 + 65), Color.White);

            for (int i = 2; i == 2; i++)
            {
                Color newColor;
                if (i == selected)
                    newColor = Color.DarkOrange;
                else { newColor = Color.White; }
                spriteBatch.DrawString(UpgradeFont, buttonList2[2], new Vector2(Page2XPos, 300 - UpgradeFont.LineSpacing * buttonList2.Count / 2 + (UpgradeFont.LineSpacing + space) * i), newColor);
            }
            spriteBatch.DrawString(InfoFont, CannonText, new Vector2(Page2XPos, 440 - UpgradeFont.LineSpacing * buttonList2.Count / 2 + 40), Color.White);
            spriteBatch.DrawString(InfoFont, "25 % more damage, 25 % more ammo", new Vector2(Page2XPos, 440 - UpgradeFont.LineSpacing * buttonList2.Count / 2 + 65), Color.White);

            for (int i = 3; i == 3; i++)
            {
                Color newColor;
                if (i == selected)
                    newColor = Color.DarkOrange;
                else { newColor = Color.White; }
                spriteBatch.DrawString(UpgradeFont, buttonList2[3], new Vector2(Page2XPos, 380 - UpgradeFont.LineSpacing * buttonList2.Count / 2 + (UpgradeFont.LineSpacing + space) * i), newColor);
            }
            spriteBatch.DrawString(InfoFont, LaserText, new Vector2(Page2XPos, 590 - UpgradeFont.LineSpacing * buttonList2.Count / 2 + 40), Color.White);
            spriteBatch.DrawString(InfoFont, "25 % more damage", new Vector2(Page2XPos, 590 - UpgradeFont.LineSpacing * buttonList2.Count / 2 + 65), Color.White);

            for (int i = 4; i == 4; i++)
            {
                Color newColor;
                if (i == selected)
                    newColor = Color.DarkOrange;
                else { newColor = Color.White; }
                spriteBatch.DrawString(UpgradeFont, buttonList2[4], new Vector2(Page2XPos, 460 - UpgradeFont.LineSpacing * buttonList2.Count / 2 + (UpgradeFont.LineSpacing + space) * i), newColor);
            }
            spriteBatch.DrawString(InfoFont, MiniText, new Vector2(Page2XPos, 740 - UpgradeFont.LineSpacing * buttonList2.Count / 2 + 40), Color.White);
            spriteBatch.DrawString(InfoFont, "25 % more damage, 25 % more ammo", new Vector2(Page2XPos, 740 - UpgradeFont.LineSpacing * buttonList2.Count / 2 + 65), Color.White);

            // The coin count is drawn at CoinsBasePos, so it slides with the pages. Its height
            // uses buttonList.Count + 1, which is five lines of UpgradeFont.
            spriteBatch.DrawString(InfoFont, Core.instance.GetBertil().Coins.ToString(), new Vector2(CoinsBasePos, 120 - UpgradeFont.LineSpacing * (buttonList.Count + 1) / 2 + 65), Color.White);

            for (int i = 0; i < Messages.Count; i++)
            {
                // Messages use the same position formula as Update and are centred on XBasePos, so
                // they slide along with the pages.
                Messages[i].Draw(spriteBatch, new Vector2(XBasePos - Core.MessageFont.MeasureString(Messages[i].MessageText).X / 2,
                    Settings.ScreenHeigth - 185 - (Core.MessageFont.MeasureString(Messages[i].MessageText).Y / 2 - ((Core.MessageFont.LineSpacing - 70) * i))), Core.MessageFont);
            }

            // The hint images depend on whether player one's pad was connected at the last Update.
            if (!isControllerConnected)
            {
                spriteBatch.Draw(Core.instance.ESC, new Vector2(5, 670), Color.White);
                spriteBatch.Draw(Core.instance.Arrows, new Vector2(130, 715), Color.White);
            }

            if (isControllerConnected)
            {
                spriteBatch.Draw(Core.instance.B, new Vector2(5, 670), Color.White);
                spriteBatch.Draw(Core.instance.DPAD,new Vector2(130, 700), Color.White);
            }
        }
    }
}
