/*
 * Checks the main menu: Left and Right move a selection held between items 0 and 4, Enter opens
 * Help or About or exits, and F3 toggles full screen. The selection is read from the menu's field
 * by reflection.
 */
using BAH;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BertilHunter.Tests
{
    public class MainMenuTests : GamePlay
    {
        private int Selected => Field<MainMenu>(Game, "Main").selected;

        [Fact]
        public void LeftAndRightMoveTheSelectionWithinTheFiveItems()
        {
            ToMainMenu();
            // Left at 0 stays at 0; six Rights stop at 4 without wrapping.
            Press(Keys.Left);
            Assert.Equal(0, Selected);
            for (int i = 0; i < 6; i++)
                Press(Keys.Right);
            Assert.Equal(4, Selected);
            Press(Keys.Left);
            Assert.Equal(3, Selected);
        }

        [Fact]
        public void HelpAndAboutShowUntilEsc()
        {
            ToMainMenu();
            Press(Keys.Right);
            Press(Keys.Enter);
            Assert.Equal(Core.GameState.Help, Core.gamestate);
            Frames(10);
            Assert.Equal(Core.GameState.Help, Core.gamestate);
            Press(Keys.Escape);
            Assert.Equal(Core.GameState.Main, Core.gamestate);

            // The selection is still on Help, item 1, after Escape, so two Rights reach About,
            // item 3.
            Press(Keys.Right);
            Press(Keys.Right);
            Press(Keys.Enter);
            Assert.Equal(Core.GameState.About, Core.gamestate);
            Frames(10);
            Press(Keys.Escape);
            Assert.Equal(Core.GameState.Main, Core.gamestate);
        }

        [Fact]
        public void ExitEndsTheProgram()
        {
            ToMainMenu();
            // Four Rights from 0 reach the last item, which exits.
            for (int i = 0; i < 4; i++)
                Press(Keys.Right);
            bool exiting = false;
            // The handler records that Enter raised Exiting.
            Game.Exiting += (sender, args) => exiting = true;
            Press(Keys.Enter);
            Assert.True(exiting);
        }

        [Fact]
        public void F3TogglesFullScreen()
        {
            ToMainMenu();
            var graphics = Field<GraphicsDeviceManager>(Game, "graphics");
            Press(Keys.F3);
            Assert.True(graphics.IsFullScreen);
            Press(Keys.F3);
            Assert.False(graphics.IsFullScreen);
        }
    }
}
