using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using BAH;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BertilHunter.Tests
{
    /// <summary>Runs stubs/HighscoreServer on a free local port for the whole test run and points the game at it.</summary>
    public class HighscoreServerFixture : IDisposable
    {
        public readonly string Address;
        public readonly string ScoreFile = Path.GetTempFileName();
        private readonly Process server;

        public HighscoreServerFixture()
        {
            // Port 0 lets the system pick a free loopback port; the probe is stopped so the server
            // process can bind that same port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Address = "http://127.0.0.1:" + port + "/score/";
            server = Process.Start(new ProcessStartInfo("dotnet", new[] { Path.Combine(AppContext.BaseDirectory, "HighscoreServer.dll"), Address, ScoreFile }) { RedirectStandardOutput = true });
            // Waits for the line the server prints after its listener has started, so no test
            // posts before the server accepts requests.
            server.StandardOutput.ReadLine();
            Environment.SetEnvironmentVariable("BAH_HIGHSCORE_SERVER", Address);
        }

        public void Dispose()
        {
            server.Kill();
            File.Delete(ScoreFile);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<HighscoreServerFixture> { }

    /// <summary>
    /// The real Core, started as Program starts it, driven frame by frame. Keys are fed to MonoGame's own
    /// keyboard state; the mouse goes through the X server (xdotool) and the window's events.
    /// </summary>
    [Collection("Game")]
    public abstract class GamePlay : IDisposable
    {
        protected readonly Core Game;
        private readonly List<Keys> keys;
        /// <summary>
        /// SdlRunLoop is private to MonoGame's SDL platform. GetMethod gives null if it is renamed,
        /// and then every frame fails in Invoke.
        /// </summary>
        private static readonly MethodInfo pumpEvents = typeof(Game).Assembly.GetType("Microsoft.Xna.Framework.SdlGamePlatform").GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance);

        protected GamePlay()
        {
            // gamestate is static and outlives the previous test's Core, so each test must start
            // it at Intro again.
            Core.gamestate = Core.GameState.Intro;
            BAH.Video.RegisterReader(); // as at the program's start: a disposed Game clears the content type creators
            Game = new Core();
            Game.IsFixedTimeStep = false; // one Update and one Draw a frame, as the game counts frames
            // Keyboard keeps this list in a static field that GetState reads, so the keys held
            // here are what every Core sees until Hold changes them.
            keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Frames(1);
        }

        public void Dispose()
        {
            // The pointer and button state live in the X server and outlive the Game. Releasing
            // the button here keeps a test that left it down from clicking in the next one.
            Mouse(683, 384);
            // MediaPlayer is static, so music left playing would carry into the next test's Core.
            MediaPlayer.Stop();
            Game.Dispose();
        }

        protected Player Bertil => Game.GetBertil();

        /// <summary>
        /// Runs frames as Game.Run does: the window's events, then one Update and one Draw. Drawing is slow
        /// under Xvfb, so a run of frames draws every tenth one and the last.
        /// </summary>
        protected void Frames(int count)
        {
            // For example, 25 frames draw frames 9, 19 and 24.
            for (int i = 0; i < count; i++)
                Frame(i % 10 == 9 || i == count - 1);
        }

        private void Frame(bool draw)
        {
            // SuppressDraw skips the Draw of the next RunOneFrame only.
            if (!draw)
                Game.SuppressDraw();
            pumpEvents.Invoke(typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game), null);
            Game.RunOneFrame();
        }

        /// <summary>Runs frames until the condition holds; fails after the given number of frames.</summary>
        protected void Until(Func<bool> condition, int maxFrames = 2000)
        {
            // The condition is tested before each frame, so no frame runs if it already holds.
            // Unlike Frames, the last frame here is not always drawn.
            for (int i = 0; !condition(); i++)
            {
                Assert.True(i < maxFrames, "condition not reached in " + maxFrames + " frames");
                Frame(i % 10 == 9);
            }
        }

        protected void Hold(params Keys[] held)
        {
            // Replaces the whole set, so Hold() with no keys releases everything.
            keys.Clear();
            keys.AddRange(held);
        }

        /// <summary>Presses and releases a key, a frame each, as a player taps it.</summary>
        protected void Press(Keys key, bool shift = false)
        {
            // On the release frame Shift is still held, so a capital does not lose Shift before
            // its key goes up. Type's final Hold() releases it.
            Hold(shift ? new[] { key, Keys.LeftShift } : new[] { key });
            Frames(1);
            Hold(shift ? new[] { Keys.LeftShift } : new Keys[0]);
            Frames(1);
        }

        protected void Type(string text)
        {
            foreach (char c in text)
                Press(c == ' ' ? Keys.Space : char.IsDigit(c) ? Keys.D0 + (c - '0') : Keys.A + (char.ToUpper(c) - 'A'), char.IsUpper(c));
            Hold();
        }

        /// <summary>Moves the pointer to (x, y) and presses or releases the left button, through the X server.</summary>
        protected void Mouse(int x, int y, bool pressed = false)
        {
            // WaitForExit ensures the pointer has moved before the next frame reads it.
            Process.Start("xdotool", "mousemove " + x + " " + y + (pressed ? " mousedown 1" : " mouseup 1")).WaitForExit();
        }

        protected static T Field<T>(object owner, string name)
        {
            // Finds public and non-public instance fields. A name that matches none makes GetField
            // give null, and the call throws.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>A message that goes at its next update, then a new one after it: the new one must fade on that frame too.</summary>
        protected void TheMessageAfterARemovedOneStillFades(List<BAH.MessageBox> messages)
        {
            var next = new BAH.MessageBox("next", true, "Dark", "");
            messages.Add(new BAH.MessageBox("", false, "Dark", "") { MessageColor = new Color(0, 255, 0), FadeDown = true });
            messages.Add(next);
            Frames(1);
            // 196 is reached only if next was updated on the same frame the first message was
            // removed.
            Assert.Equal(196, next.MessageColor.G);
        }

        /// <summary>From the start through the intro to the main menu.</summary>
        protected void ToMainMenu()
        {
            Until(() => Core.gamestate == Core.GameState.Main);
            Frames(2);
        }

        /// <summary>Main menu, Singleplayer: the story, then Enter on the controls screen starts wave 1.</summary>
        protected void StartNewGame()
        {
            ToMainMenu();
            Press(Keys.Enter);
            Until(() => Field<int>(Field<Intro>(Game, "Story"), "level") == 2);
            Press(Keys.Enter);
            Assert.Equal(Core.GameState.Singleplayer, Core.gamestate);
        }

        /// <summary>Waits out the "Wave N is approaching" countdown until the enemies are there.</summary>
        protected void StartWave()
        {
            Until(() => Game.Alien.Count > 0);
        }

        /// <summary>Wave 1 with a single minion left in it, the last of the wave's groups.</summary>
        protected Enemy LoneMinion()
        {
            StartNewGame();
            StartWave();
            // Only one alien is left, and MoreWaves at maxwaves marks no group left to come, so
            // this minion's death ends the wave.
            Game.Zombie.Clear();
            Game.Retarded.Clear();
            Game.Alien.RemoveRange(1, Game.Alien.Count - 1);
            Game.MoreWaves = (int)Game.maxwaves;
            return Game.Alien[0];
        }

        /// <summary>Kills the wave's enemies and waits for the fade to the Lobby.</summary>
        protected void CompleteWave()
        {
            LoneMinion().Health = 0;
            Until(() => Core.gamestate == Core.GameState.Lobby);
            Frames(2);
        }

        /// <summary>Health reaches 0 in wave 1; waits for the fade to the game-over screen.</summary>
        protected void Die()
        {
            StartNewGame();
            StartWave();
            Bertil.Health = 0;
            Until(() => Core.gamestate == Core.GameState.GameOver);
            Frames(2);
        }
    }
}
