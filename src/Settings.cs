/*
 * Holds game-wide statics (screen size, fullscreen flag, a shared Random, the highscore address
 * from an environment variable) plus per-instance volume levels.
 */
using System;

namespace BAH
{
    class Settings
    {
        public static int ScreenWidth = 1366;
        public static int ScreenHeigth = 768;
        public static bool Fullscreen = false;
        public static Random Randomizer = new Random();
        public static string HighscoreServer = Environment.GetEnvironmentVariable("BAH_HIGHSCORE_SERVER") ?? "http://scores.example/score/";
        public float music_volume = 0.5f;
        public float sound_volume = 1f;

        public Settings()
        {

        }

    }
}
