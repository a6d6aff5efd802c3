/*
 * Covers pausing a wave and the Pipebeard boss fight. The pause test checks that enemies stand
 * still while paused, and each pause menu item. The boss test forces a boss wave from the Lobby,
 * then drives the fight by setting private fields such as Attackchain and Health by reflection and
 * by clicking through xdotool.
 */
using System.Reflection;
using BAH;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BertilHunter.Tests
{
    public class PauseAndBossTests : GamePlay
    {
        [Fact]
        public void EscPausesTheWaveAndThePauseMenuContinuesOrExits()
        {
            Enemy minion = LoneMinion();
            Press(Keys.Escape);
            Assert.Equal(Core.GameState.Pause, Core.gamestate);
            Vector2 where = minion.Position;
            // Thirty paused frames must not move the minion.
            Frames(30);
            Assert.Equal(where, minion.Position);
            Press(Keys.Enter);
            Assert.Equal(Core.GameState.Singleplayer, Core.gamestate);
            // Continuing keeps the same minion in place until the next frames move it again.
            Assert.Equal(where, minion.Position);
            Assert.Same(minion, Game.Alien[0]);
            Frames(5);
            Assert.NotEqual(where, minion.Position);

            Press(Keys.Escape);
            Press(Keys.Down);
            Press(Keys.Enter);
            Assert.Equal(Core.GameState.Main, Core.gamestate);
            Press(Keys.Enter);
            Until(() => Core.gamestate == Core.GameState.Singleplayer);
            Frames(2);
            Press(Keys.Escape);
            Assert.Equal(Core.GameState.Pause, Core.gamestate);
            bool exiting = false;
            Game.Exiting += (sender, args) => exiting = true;
            // The pause menu kept its selection on the second item, so one Down reaches the third,
            // which exits.
            Press(Keys.Down);
            Press(Keys.Enter);
            Assert.True(exiting);
        }

        [Fact]
        public void PipebeardEntersFiresLosesHealthToShotsAndLeavesBeaten()
        {
            CompleteWave();
            // With WaveIsBoss at 10, the wave started next from the Lobby is a boss fight.
            Game.WaveIsBoss = 10;
            Press(Keys.Enter);
            Frames(1);
            Assert.True(Game.BossFight);
            object pipebeard = Field<object>(Game, "PipeBeard");
            // Pipebeard starts above the screen and slides in until it stops at y 200.
            Assert.True(Field<Vector2>(pipebeard, "Position").Y < 0);
            Rectangle hitbox = (Rectangle)pipebeard.GetType().GetMethod("Hitbox").Invoke(pipebeard, null);
            Assert.Equal(Field<Vector2>(pipebeard, "Position").ToPoint(), hitbox.Center); // around the sprite, drawn centred
            Until(() => !Game.PipeBeardEntering, 300);
            Assert.Equal(200, Field<Vector2>(pipebeard, "Position").Y);

            Until(() => Game.BossBombs.Count > 0 && Game.BossGrenades.Count > 0, 400);
            Shot bomb = Game.BossBombs[0];
            float bombY = bomb.Position.Y;
            Frames(5);
            // Bombs fall: their y grows from frame to frame.
            Assert.True(bomb.Position.Y > bombY);

            // both volleys at 540; the first volley again after the attack chain wraps
            FieldInfo attackchain = pipebeard.GetType().GetField("Attackchain", BindingFlags.NonPublic | BindingFlags.Instance);
            // The values are floats because the field is one; SetValue would throw on a boxed int.
            attackchain.SetValue(pipebeard, 541f);
            Frames(1);
            Assert.True(Field<bool>(pipebeard, "RightBigGun") && Field<bool>(pipebeard, "RightSmallGun2"));
            attackchain.SetValue(pipebeard, 1f);
            Frames(2);
            Assert.True(Field<bool>(pipebeard, "LeftSmallGun1") && Field<bool>(pipebeard, "RightSmallGun3"));

            // a big gun's grenade hurts a player whose armor is used up
            Bertil.Armor = 0;
            float playerHealth = Bertil.Health;
            Game.BossGrenades[0].Position = Bertil.Position;
            // Clearing the bombs each frame leaves the grenade as the only thing that can hurt the
            // player.
            Until(() => { Game.BossBombs.Clear(); return Bertil.Health < playerHealth; }, 100);

            float health = Field<float>(pipebeard, "Health");
            // The click uses WaveTests' 23-pixel pointer offset, aiming at y 200, where Pipebeard
            // stopped; one rifle bullet takes 25.
            Mouse(660, 177, true);
            Frames(1);
            Mouse(660, 177);
            Until(() => Field<float>(pipebeard, "Health") < health, 60);
            Assert.Equal(health - 25, Field<float>(pipebeard, "Health"));

            // With Health lowered to 35, the fight must end in the Lobby within 400 frames of one
            // more click.
            pipebeard.GetType().GetField("Health").SetValue(pipebeard, 35f);
            int score = Bertil.Score;
            Mouse(660, 177, true);
            Frames(1);
            Mouse(660, 177);
            Until(() => Core.gamestate == Core.GameState.Lobby, 400);
            Assert.Contains(Game.AchievementMessages, m => m.MessageText == "Faught back Pipebeard!\n+ 200 Score!\n+ 1020 Credits!");
            Assert.Equal(score + 2000, Bertil.Score);
            Assert.False(Game.BossFight);
        }
    }
}
