/*
 * Checks the highscore path end to end against the local score server that the collection fixture
 * starts. The game-over name entry sends a score and the highscore screen reads it back. Starting
 * over after the name entry resets the run. The highscore screen copes with a server that can't be
 * reached or answers wrongly. The server checks hashes, ranks rows best first and keeps tables and
 * modes apart. Both classes share one server and one score file for the whole run, so rows sent in
 * one test stay in the table for later tests.
 */
using System;
using System.Net.Http;
using BAH;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace BertilHunter.Tests
{
    public class HighscoreTests : GamePlay
    {
        /// <summary>
        /// These are private fields of the score screen, read by reflection; the tests read one
        /// index across the three arrays as one row.
        /// </summary>
        private string[] Names => Field<string[]>(Game.scoreclass, "name");
        private int[] Points => Field<int[]>(Game.scoreclass, "points");
        private string[] Waves => Field<string[]>(Game.scoreclass, "wave");

        [Fact]
        public void AtGameOverTheTypedNameSendsTheScoreToTheTableThenViewHighscoresShowsIt()
        {
            // Ace at 20000 and Rookie at 100 bracket the 12345 set below, so the final order check
            // can place Zed between them even if other tests left rows in the table.
            var server = new HighscoreDB();
            server.sendScore("BertilTable", "1", "Ace", "9", 20000);
            server.sendScore("BertilTable", "1", "Rookie", "1", 100);
            Die();
            Assert.True(Game.TypeInName);
            // The score is set after death and before Enter, so the value sent is this one, not
            // what the wave earned.
            Bertil.Score = 12345;
            // Enter with no name typed keeps the name entry open, and the server's table must come
            // back unchanged, so an empty name sends nothing.
            string[] table = server.getScores("BertilTable", "1", 15).GetNames();
            Press(Keys.Enter);
            Assert.True(Game.TypeInName);
            Assert.Equal(Core.GameState.GameOver, Core.gamestate);
            Assert.Equal(table, server.getScores("BertilTable", "1", 15).GetNames());

            // Type holds Shift with the capital Z, and Game.text must keep that case.
            Type("Zed");
            Assert.Equal("Zed", Game.text);
            Press(Keys.Enter);
            Assert.False(Game.TypeInName);
            // The screen's arrays are filled from the server, so finding Zed there shows the score
            // went out and came back.
            int place = Array.IndexOf(Names, "Zed");
            Assert.Equal(12345, Points[place]);
            Assert.Equal("1", Waves[place]);
            Assert.True(Array.IndexOf(Names, "Ace") < place && place < Array.IndexOf(Names, "Rookie"));

            // Down then Enter on the game-over screen opens the highscore screen; Escape there
            // leads to the main menu.
            Press(Keys.Down);
            Press(Keys.Enter);
            Assert.Equal(Core.GameState.Highscore, Core.gamestate);
            Frames(2);
            Press(Keys.Escape);
            Assert.Equal(Core.GameState.Main, Core.gamestate);
        }

        [Fact]
        public void StartOverAfterTheNameEntryBeginsWaveOneWithScoreAndCreditsZero()
        {
            Die();
            Bertil.Score = 500;
            Bertil.Coins = 300;
            Game.BossGrenades.Add(new Shot { frameSize = new Point(100, 99), totalFrames = new Point(9, 1) }); // still in flight from a boss fight
            Upgrades upgrades = Game.upgrades;
            // These upgrade levels and the cost are raised so that their reset to 1 and to 20000
            // shows.
            upgrades.nextLevelFlame = upgrades.nextLevelCannon = upgrades.nextLevelLaser = upgrades.nextLevelMini = 2;
            upgrades.nextLevelMiniCost = 32000;
            Type("Bo");
            // The first Enter sends "Bo" and closes the name entry; the second starts over.
            Press(Keys.Enter);
            Press(Keys.Enter);
            Assert.Equal(Core.GameState.Singleplayer, Core.gamestate);
            Frames(2);
            Assert.Equal(1, Bertil.Wave);
            Assert.Equal(0, Bertil.Score);
            Assert.Equal(0, Bertil.Coins);
            Assert.Equal(100, Bertil.Health);
            Assert.True(Bertil.newWave);
            Assert.False(Game.TypeInName);
            Assert.Empty(Game.BossGrenades);
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { upgrades.nextLevelFlame, upgrades.nextLevelCannon, upgrades.nextLevelLaser, upgrades.nextLevelMini });
            Assert.Equal(20000, upgrades.nextLevelMiniCost);
        }

        [Fact]
        public void TheHighscoreScreenShowsTheServersTableBestFirstUntilEsc()
        {
            var server = new HighscoreDB();
            // 999999 and 888888 are higher than any score sent elsewhere here, so these two rows
            // head the table whatever else the shared file holds.
            server.sendScore("BertilTable", "1", "Top", "7", 999999);
            server.sendScore("BertilTable", "1", "Second", "6", 888888);
            ToMainMenu();
            Press(Keys.Right);
            Press(Keys.Right);
            Press(Keys.Enter);
            Assert.Equal(Core.GameState.Highscore, Core.gamestate);
            Frames(2);
            // Only the first two slots are checked; slots past the server's rows hold "" and 0, as
            // the server test shows.
            Assert.Equal(new[] { "Top", "Second" }, Names[..2]);
            Assert.Equal(new[] { 999999, 888888 }, Points[..2]);
            Assert.Equal(new[] { "7", "6" }, Waves[..2]);
            Press(Keys.Escape);
            Assert.Equal(Core.GameState.Main, Core.gamestate);
        }

        [Fact]
        public void AnUnreachableOrWrongAnsweringServerShowsAnEmptyTableAndTheTableReturnsWithTheServer()
        {
            // Settings.HighscoreServer is swapped by reflection and put back in finally, so later
            // tests still reach the real server.
            var setting = typeof(Core).Assembly.GetType("BAH.Settings").GetField("HighscoreServer");
            string address = (string)setting.GetValue(null);
            // Sent while the real address is still set, so Back can be found once it is restored.
            new HighscoreDB().sendScore("BertilTable", "1", "Back", "2", 777777);
            ToMainMenu();
            Press(Keys.Right);
            Press(Keys.Right);
            try
            {
                // no server at all, then a page that answers without the table's SERVER_ prefix
                foreach (string server in new[] { "http://127.0.0.1:1/score/", address + "newscore.php?" })
                {
                    // Nothing listens on port 1 of this machine. With the second address, the
                    // trailing "?" turns the page name appended to it into a query, so the request
                    // reaches newscore.php, which answers with an ERROR text.
                    setting.SetValue(null, server);
                    Press(Keys.Enter);
                    Frames(2);
                    Assert.Equal(Core.GameState.Highscore, Core.gamestate);
                    // In both cases every name and wave slot stays empty.
                    Assert.All(Names, name => Assert.Equal("", name));
                    Assert.All(Waves, wave => Assert.Equal("", wave));
                    Press(Keys.Escape);
                }
            }
            finally
            {
                setting.SetValue(null, address);
            }
            // With the real address back, the same screen shows the table again, so a failed load
            // doesn't stick.
            Press(Keys.Enter);
            Frames(2);
            Assert.Contains("Back", Names);
        }
    }

    [Collection("Game")]
    public class HighscoreServerTests
    {
        private readonly HighscoreServerFixture server;

        public HighscoreServerTests(HighscoreServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void TheServerRefusesAWrongHashRanksBestFirstWithinFormatAndKeepsTablesAndModesApart()
        {
            var db = new HighscoreDB();
            // A hand-built form with a made-up hash goes to newscore.php directly, since
            // HighscoreDB would compute a correct hash.
            var wrong = new StringContent("TableName=Rules&ModeID=1&Name=Cheat&Info=1&Score=5000&Hash=0123", System.Text.Encoding.UTF8, "application/x-www-form-urlencoded");
            Assert.StartsWith("ERROR", new HttpClient().PostAsync(server.Address + "newscore.php", wrong).Result.Content.ReadAsStringAsync().Result);

            // Rules mode 1 gets A 10, B 30 and C 20 out of order; Rules mode 2 and table Other get
            // one row each.
            Assert.Equal("OK", db.sendScore("Rules", "1", "A", "1", 10));
            db.sendScore("Rules", "1", "B", "3", 30);
            db.sendScore("Rules", "1", "C", "2", 20);
            db.sendScore("Rules", "2", "Mode two", "1", 99);
            db.sendScore("Other", "1", "Other table", "1", 77);

            // Format 2 caps the answer: B 30 rank 1 and C 20 rank 2, and the third slot stays ""
            // with 0 although A exists.
            HighscoreTable two = db.getScores("Rules", "1", 2);
            Assert.Equal(new[] { "B", "C", "" }, two.GetNames()[..3]);
            Assert.Equal(new[] { 30, 20, 0 }, two.GetScores()[..3]);
            Assert.Equal(new[] { "1", "2" }, two.GetRanks()[..2]);
            // With room for 15 rows, all three come back best first: B, C, A; the rows of mode 2
            // and of Other stay out.
            Assert.Equal(new[] { "B", "C", "A", "" }, db.getScores("Rules", "1", 15).GetNames()[..4]);
            Assert.Equal(new[] { "Mode two", "" }, db.getScores("Rules", "2", 15).GetNames()[..2]);

            // A name with & and + checks the form encoding: sent unescaped, & would split the
            // field and + would decode as a space.
            Assert.Equal("OK", db.sendScore("Rules", "3", "Tom & Jerry+1", "1", 5));
            Assert.Equal("Tom & Jerry+1", db.getScores("Rules", "3", 15).GetNames()[0]);
        }
    }
}
