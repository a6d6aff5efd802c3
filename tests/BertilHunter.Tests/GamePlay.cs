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
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Address = "http://127.0.0.1:" + port + "/score/";
            server = Process.Start(new ProcessStartInfo("dotnet", new[] { Path.Combine(AppContext.BaseDirectory, "HighscoreServer.dll"), Address, ScoreFile }) { RedirectStandardOutput = true });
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
    /// The real Core, started as Program starts it, driven frame by frame. Keys and the mouse are fed
    /// to MonoGame's own input state, since Game.RunOneFrame does not pump the window's events.
    /// </summary>
    [Collection("Game")]
    public abstract class GamePlay : IDisposable
    {
        protected readonly Core Game;
        private readonly List<Keys> keys;

        protected GamePlay()
        {
            Core.gamestate = Core.GameState.Intro;
            Game = new Core();
            keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Frames(1);
        }

        public void Dispose()
        {
            MediaPlayer.Stop();
            Game.Dispose();
        }

        protected Player Bertil => Game.GetBertil();

        protected void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Game.RunOneFrame();
        }

        /// <summary>Runs frames until the condition holds; fails after the given number of frames.</summary>
        protected void Until(Func<bool> condition, int maxFrames = 2000)
        {
            for (int i = 0; !condition(); i++)
            {
                Assert.True(i < maxFrames, "condition not reached in " + maxFrames + " frames");
                Frames(1);
            }
        }

        protected void Hold(params Keys[] held)
        {
            keys.Clear();
            keys.AddRange(held);
        }

        /// <summary>Presses and releases a key, a frame each, as a player taps it.</summary>
        protected void Press(Keys key, bool shift = false)
        {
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

        protected void Mouse(int x, int y, bool pressed = false)
        {
            typeof(GameWindow).GetField("MouseState", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Game.Window,
                new MouseState(x, y, 0, pressed ? ButtonState.Pressed : ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released));
        }

        protected static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        protected bool ExitRequested()
        {
            object platform = typeof(Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
            return Field<bool>(Game, "_shouldExit") || Field<int>(platform, "_isExiting") > 0;
        }

        /// <summary>From the start through the intro to the main menu.</summary>
        protected void ToMainMenu()
        {
            Until(() => Core.gamestate == Core.GameState.Main);
            Frames(2);
        }
    }
}
