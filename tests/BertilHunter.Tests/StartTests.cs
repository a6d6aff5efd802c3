/*
 * Checks that a fresh Core starts in Intro and reaches the main menu with the song named Untitled
 * playing.
 */
using BAH;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace BertilHunter.Tests
{
    public class StartTests : GamePlay
    {
        [Fact]
        public void IntroPlaysThroughToTheMainMenuWithItsSong()
        {
            Assert.Equal(Core.GameState.Intro, Core.gamestate);
            ToMainMenu();
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
            Assert.Equal("Untitled", MediaPlayer.Queue.ActiveSong.Name);
        }
    }
}
