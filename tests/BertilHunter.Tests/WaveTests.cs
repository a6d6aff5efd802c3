/*
 * Plays wave 1: the story and controls screens before it, the countdown and the enemies' approach,
 * moving, shooting, reloading, taking damage, pick-ups, the debug console and the fade to game
 * over. The tests start from GamePlay's StartNewGame or LoneMinion, reshape the wave by clearing
 * enemy lists or moving enemies, then check the result after a counted number of frames. Pointer
 * positions are screen pixels, set through xdotool.
 */
using System.Collections.Generic;
using System.Linq;
using BAH;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace BertilHunter.Tests
{
    public class WaveTests : GamePlay
    {
        [Fact]
        public void NewGamePlaysTheStoryThenTheControlsThenStartsWaveOne()
        {
            ToMainMenu();
            Press(Keys.Enter);
            Assert.Equal(Core.GameState.Story, Core.gamestate);
            float volume = MediaPlayer.Volume;
            Frames(5);
            // The music gets quieter within the story's first five frames.
            Assert.True(MediaPlayer.Volume < volume);
            Intro story = Field<Intro>(Game, "Story");
            Until(() => Field<int>(story, "level") == 2);
            // Once the story reaches level 2, the game stays on the controls screen with
            // ControlTimer running until Enter.
            Frames(30);
            Assert.Equal(Core.GameState.Story, Core.gamestate);
            Assert.True(story.ControlTimer > 0);
            Press(Keys.Enter);
            Assert.Equal(Core.GameState.Singleplayer, Core.gamestate);
            Assert.Equal(1, Bertil.Wave);
            Assert.Equal(100, Bertil.Health);
            Assert.Equal(100, Bertil.Armor);
            Assert.Equal(new List<string> { "Rifle" }, Bertil.UnlockedWeapons);
            Assert.Equal(1, Bertil.EquippedWeapon);
            Assert.Equal(0, Bertil.Score);
            Assert.Equal(0, Bertil.Coins);
        }

        [Fact]
        public void TheWaveCountsDownThenEnemiesSpawnAboveTheArenaAndComeForThePlayer()
        {
            StartNewGame();
            Frames(1);
            Assert.True(Bertil.newWave);
            Assert.Equal("Wave 1 is approaching", Bertil.WaveString);
            // During the countdown no minions exist yet.
            Assert.Empty(Game.Alien);
            StartWave();
            Assert.True(Bertil.WaveInProgress);
            // Every enemy spawns above the top edge, then the nearest one gets closer within 60
            // frames.
            Assert.All(Game.Alien, alien => Assert.True(alien.Position.Y < 0));
            float distance = Game.Alien.Min(alien => (alien.Position - Bertil.Position).Length());
            Frames(60);
            Assert.True(Game.Alien.Min(alien => (alien.Position - Bertil.Position).Length()) < distance);

            // the first rammer bounces off the first minion when it runs into it
            Game.Zombie.Clear();
            // One rammer and one minion are left, 10 pixels apart; one frame later they must be
            // more than 80 apart.
            Game.Retarded.RemoveRange(1, Game.Retarded.Count - 1);
            Game.Alien.RemoveRange(1, Game.Alien.Count - 1);
            Enemy rammer = Game.Retarded[0], minion = Game.Alien[0];
            rammer.Position = minion.Position + new Vector2(10, 0);
            Frames(1);
            Assert.True((rammer.Position - minion.Position).Length() > 80);
        }

        [Fact]
        public void WasdMoveThePlayerInsideTheArena()
        {
            StartNewGame();
            Vector2 start = Bertil.Position;
            Hold(Keys.W);
            Frames(10);
            // Ten frames of W move the player up 50, 5 pixels a frame, since each frame runs one
            // Update.
            Assert.Equal(start.Y - 50, Bertil.Position.Y);
            Hold(Keys.A);
            // Two hundred frames of A reach the left edge, where x stops at 492.
            Frames(200);
            Hold();
            Frames(1);
            Assert.Equal(492, Bertil.Position.X);
            Hold(Keys.D);
            Frames(200);
            Hold(Keys.S);
            Frames(200);
            Hold();
            Frames(1);
            // Likewise the right and bottom edges stop the player at (900, 720).
            Assert.Equal(new Vector2(900, 720), Bertil.Position);
        }

        [Fact]
        public void AClickFiresTheRifleAndBulletsKillAMinion()
        {
            Enemy minion = LoneMinion();
            minion.Position = new Vector2(683, 300);
            // The pointer sits 23 pixels up and left of the point aimed at, here the minion at
            // (683, 300).
            Mouse(683 - 23, 300 - 23);
            Frames(1);
            Mouse(660, 277, true);
            Frames(1);
            Mouse(660, 277);
            Frames(1);
            // One click uses one of the rifle's 10 rounds.
            Assert.Equal(9, Bertil.RifleAmmo);
            Assert.Equal("9/10", Bertil.Ammostring);
            Until(() => minion.Health < minion.MaxHealth, 60);
            // One rifle bullet takes 25 health.
            Assert.Equal(minion.MaxHealth - 25, minion.Health);

            for (int i = 0; i < 3; i++)
            {
                // Each click follows the minion's current height with the same 23-pixel offset;
                // three more hits kill it within 60 frames.
                Mouse(660, (int)minion.Position.Y - 23, true);
                Frames(1);
                Mouse(660, (int)minion.Position.Y - 23);
                Frames(1);
            }
            Until(() => !Game.Alien.Contains(minion), 60);
            Assert.True(Bertil.Score >= 155 && Bertil.Coins >= 50);
            Assert.Contains(Game.Messages, m => m.MessageText == "Minion killed! +155 Score, +50 Credits!");
            TheMessageAfterARemovedOneStillFades(Game.Messages);
        }

        [Fact]
        public void RReloadsAndAnEmptyMagazineReloadsByItself()
        {
            LoneMinion();
            // One shot first, so the magazine isn't full and R has something to reload.
            Mouse(660, 100, true);
            Frames(1);
            Mouse(660, 100);
            Frames(1);
            Press(Keys.R);
            Assert.True(Bertil.RifleReloading);
            Assert.Equal("Rel..", Bertil.Ammostring);
            Until(() => !Bertil.RifleReloading, 100);
            Frames(1);
            Assert.Equal("10/10", Bertil.Ammostring);
            Bertil.ShotgunAmmo = 2; // a low shotgun is not in hand: no prompt to reload the full rifle
            Frames(1);
            Assert.False(Bertil.HUDReload);

            // Ten clicks empty the magazine; reloading then starts without R, and the ammo is back
            // to 10 within 200 frames.
            for (int i = 0; i < 10; i++)
            {
                Mouse(660, 100, true);
                Frames(1);
                Mouse(660, 100);
                Frames(1);
            }
            Assert.True(Bertil.RifleReloading);
            Until(() => Bertil.RifleAmmo == 10, 200);
        }

        [Fact]
        public void EnemiesThatReachThePlayerHurtArmorFirstThenHealth()
        {
            Enemy minion = LoneMinion();
            // With damagetimer at 0 the minion hits on the next frame: at full armor one hit costs
            // 1 health and 4 armor, and the next frame in contact costs no more health.
            minion.damagetimer = 0;
            minion.Position = Bertil.Position;
            Frames(1);
            Assert.Equal(99, Bertil.Health);
            Assert.Equal(96, Bertil.Armor);
            Frames(1);
            Assert.Equal(99, Bertil.Health);

            // With no armor left the same hit costs 3 health.
            Bertil.Armor = 0;
            minion.damagetimer = 0;
            minion.Position = Bertil.Position;
            Frames(1);
            Assert.Equal(97, Bertil.Health);
        }

        [Fact]
        public void PickUpsWorkWhenWalkedOver()
        {
            LoneMinion();
            var health = new PowerUp { Texture = Game.HealthPick, Position = Bertil.Position, CollisionRadius = 32, frameSize = new Point(64, 64), totalFrames = new Point(8, 2) };
            Field<List<PowerUp>>(Game, "HealthItem").Add(health);
            // At full health the health pick-up stays on the ground; at 50 it is picked up and
            // gives 25.
            Frames(1);
            Assert.False(health.PickedUp);
            Bertil.Health = 50;
            Frames(1);
            Assert.True(health.PickedUp);
            Assert.Equal(75, Bertil.Health);

            Bertil.Armor = 10;
            Field<List<PowerUp>>(Game, "ArmorItem").Add(new PowerUp { Texture = Game.ArmorPick, Position = Bertil.Position, CollisionRadius = 32, frameSize = new Point(64, 64), totalFrames = new Point(15, 1) });
            Frames(1);
            // The armor pick-up raises armor from 10 to 30.
            Assert.Equal(30, Bertil.Armor);

            Field<List<PowerUp>>(Game, "XPItem").Add(new PowerUp { Texture = Game.XPPick, Position = Bertil.Position, CollisionRadius = 32, frameSize = new Point(64, 64), totalFrames = new Point(9, 2) });
            Frames(1);
            // The XP pick-up sets XPBonus to 2, and the next kill pays double: 155 and 50 become
            // 310 and 100.
            Assert.Equal(2, Bertil.XPBonus);
            Game.Alien[0].Health = 0;
            Frames(1);
            Assert.Contains(Game.Messages, m => m.MessageText == "Minion killed! +310 Score, +100 Credits!");
            // The picked-up health item leaves its list within 100 frames.
            Until(() => !Field<List<PowerUp>>(Game, "HealthItem").Contains(health), 100);
        }

        [Fact]
        public void F1ShowsTheDebugConsoleAndF2HidesIt()
        {
            StartNewGame();
            Press(Keys.F1);
            // The console stays on through five frames until F2.
            Assert.True(Bertil.DebugConsole);
            Frames(5);
            Press(Keys.F2);
            Assert.False(Bertil.DebugConsole);
        }

        [Fact]
        public void AtZeroHealthTheScreenFadesToTheGameOverScreenWithItsSongAndNameEntry()
        {
            Die();
            Assert.True(Game.TypeInName);
            // The game-over song, TwoSpooky, starts within 100 frames.
            Until(() => MediaPlayer.State == MediaState.Playing, 100);
            Assert.Equal("TwoSpooky", MediaPlayer.Queue.ActiveSong.Name);
        }
    }
}
