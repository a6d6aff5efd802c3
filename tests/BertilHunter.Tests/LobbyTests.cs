/*
 * Plays through the end of a wave and the Lobby after it: the wave bonus and the start of the next
 * wave, the Lobby's items, buying upgrades with credits, switching to a bought weapon, and a
 * bought turret that shoots the nearest enemy. The tests reach the Lobby through GamePlay's
 * LoneMinion or CompleteWave and read the game's fields directly.
 */
using BAH;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace BertilHunter.Tests
{
    public class LobbyTests : GamePlay
    {
        [Fact]
        public void ClearingTheWaveAddsItsBonusThenTheLobbysFirstItemStartsTheNextWave()
        {
            LoneMinion().Health = 0;
            // The bonus message must appear within five frames of the last minion's death.
            Until(() => Game.AchievementMessages.Count > 0, 5);
            Assert.Contains(Game.AchievementMessages, m => m.MessageText == "Completed wave!\n+ 500 Score!\n+ 255 Credits!");
            TheMessageAfterARemovedOneStillFades(Game.AchievementMessages);
            // 155 and 50 are a minion's kill reward, as in WaveTests' kill message; 500 and 255
            // are the wave bonus.
            Assert.Equal(155 + 500, Bertil.Score);
            Assert.Equal(50 + 255, Bertil.Coins);
            Assert.True(Bertil.FadeOut);
            Until(() => Core.gamestate == Core.GameState.Lobby);
            // The wave counter is already 2 when the Lobby appears.
            Assert.Equal(2, Bertil.Wave);
            Frames(2);
            Press(Keys.Enter);
            Assert.Equal(Core.GameState.Singleplayer, Core.gamestate);
            Frames(1);
            Assert.True(Bertil.newWave);
            Assert.Equal("Wave 2 is approaching", Bertil.WaveString);
            StartWave();
        }

        [Fact]
        public void TheLobbysSecondItemOpensUpgradesAndTheThirdReturnsToTheMainMenu()
        {
            CompleteWave();
            // Escape from Upgrades keeps the Lobby's selection on the second item, so one more
            // Down reaches the third, the main menu.
            Press(Keys.Down);
            Press(Keys.Enter);
            Assert.Equal(Core.GameState.Upgrades, Core.gamestate);
            Press(Keys.Escape);
            Assert.Equal(Core.GameState.Lobby, Core.gamestate);
            Press(Keys.Down);
            Press(Keys.Enter);
            Assert.Equal(Core.GameState.Main, Core.gamestate);
            Frames(2);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
        }

        [Fact]
        public void UpgradesBuyWithEnoughCreditsAndUnlockedWeaponsSwitchInTheWave()
        {
            CompleteWave();
            Press(Keys.Down);
            Press(Keys.Enter);
            Upgrades upgrades = Game.upgrades;
            // After one wave the player has 50 + 255 = 305 credits, short of the rifle's 3000, so
            // nothing changes.
            float credits = Bertil.Coins;
            Press(Keys.Enter);
            Assert.Contains(upgrades.Messages, m => m.MessageText == "Need more money!");
            Assert.Equal(1, Bertil.RifleLevel);
            Assert.Equal(credits, Bertil.Coins);
            Assert.Equal(3000, upgrades.nextLevelRifleCost);
            TheMessageAfterARemovedOneStillFades(upgrades.Messages);

            Bertil.Coins = 10000;
            // With 10000 credits: rifle level 2, 10000 - 3000 = 7000 left, and the next rifle
            // level costs 4800.
            Press(Keys.Enter);
            Assert.Equal(2, Bertil.RifleLevel);
            Assert.Equal(7000, Bertil.Coins);
            Assert.Equal(4800, upgrades.nextLevelRifleCost);
            Press(Keys.Down);
            // The shotgun costs exactly the 7000 left, leaving 0; its next level costs 11200, the
            // same 1.6 step as 3000 to 4800.
            Press(Keys.Enter);
            Assert.Contains("Shotgun", Bertil.UnlockedWeapons);
            Assert.Equal(0, Bertil.Coins);
            Assert.Equal(11200, upgrades.nextLevelShotgunCost);

            Press(Keys.Right);
            // Right slides the page background; page 2 holds once it has moved at least 630 pixels
            // left.
            Until(() => upgrades.BackgroundPos.X <= -630, 100);
            Assert.Equal(2, upgrades.Page);
            // With 0 credits, Enter on page 2 unlocks nothing.
            Press(Keys.Enter);
            Assert.DoesNotContain("Flamethrower", Bertil.UnlockedWeapons);
            Press(Keys.Left);
            Until(() => upgrades.BackgroundPos.X >= 0, 100);
            Frames(1);
            Assert.Equal(1, upgrades.Page);

            Press(Keys.Escape);
            Assert.Equal(Core.GameState.Lobby, Core.gamestate);
            Press(Keys.Up);
            Press(Keys.Enter);
            StartWave();
            // D3 leaves the rifle, weapon 1, in hand; D2 picks the bought shotgun.
            Press(Keys.D3);
            Assert.Equal(1, Bertil.EquippedWeapon);
            Press(Keys.D2);
            Assert.Equal(2, Bertil.EquippedWeapon);
            Assert.Contains(Bertil.Messages, m => m.MessageText == "Switched to shotgun!");
            TheMessageAfterARemovedOneStillFades(Bertil.Messages);
        }

        [Fact]
        public void ABoughtTurretStandsInTheArenaAndFiresMissilesAtTheNearestEnemy()
        {
            CompleteWave();
            Bertil.Coins = 6000;
            Press(Keys.Down);
            Press(Keys.Enter);
            // Three Downs from the first item reach the fourth, the turret, bought with the 6000
            // credits.
            for (int i = 0; i < 3; i++)
                Press(Keys.Down);
            Press(Keys.Enter);
            Assert.Equal(1, Bertil.TurretLevel);
            Frames(1);
            Assert.True(Game.TurretExist);
            Turret turret = Game.GetBertilsTurret();
            Assert.Equal(new Vector2(500, 550), turret.Position);
            Assert.Equal(turret.Position.ToPoint(), turret.Hitbox().Center); // around the sprite, drawn centred

            Press(Keys.Escape);
            Press(Keys.Up);
            Press(Keys.Enter);
            StartWave();
            Game.Zombie.Clear();
            Game.Retarded.Clear();
            Game.Alien.RemoveRange(2, Game.Alien.Count - 2);
            Game.MoreWaves = (int)Game.maxwaves;
            Enemy near = Game.Alien[0], far = Game.Alien[1];
            // The near enemy is straight above the turret, 200 pixels up; the far one is off the
            // top of the arena at the right.
            near.Position = new Vector2(500, 350);
            far.Position = new Vector2(900, -100);
            Frames(2);
            Assert.Same(near, turret.target);
            // For that straight-up target the turret's angle must be between -3.5 and -2.5.
            Assert.True(turret.Angle < -2.5f && turret.Angle > -3.5f);
            // Within 200 frames a missile takes 30 from the near enemy and leaves the far one
            // whole.
            Until(() => near.Health < near.MaxHealth, 200);
            Assert.Equal(near.MaxHealth - 30, near.Health);
            Assert.Equal(far.MaxHealth, far.Health);
        }
    }
}
