// Stand-in for XNA's Video and VideoPlayer: MonoGame DesktopGL cannot play videos (its Video and
// VideoPlayer throw NotImplementedException). These types in namespace BAH take the place of
// Microsoft.Xna.Framework.Media's in Intro.cs. A video "plays" for the duration its .xnb records,
// then is Stopped; its frames are a blank texture.
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace BAH
{
    public class Video
    {
        public TimeSpan Duration;
        public int Width;
        public int Height;
        public GraphicsDevice GraphicsDevice;

        [ModuleInitializer]
        public static void RegisterReader()
        {
            ContentTypeReaderManager.AddTypeCreator("Microsoft.Xna.Framework.Content.VideoReader", () => new VideoReader());
        }
    }

    class VideoReader : ContentTypeReader<Video>
    {
        protected override Video Read(ContentReader input, Video existingInstance)
        {
            input.ReadObject<string>();
            var video = new Video { Duration = TimeSpan.FromMilliseconds(input.ReadObject<int>()) };
            video.Width = Math.Max(input.ReadObject<int>(), 1);
            video.Height = Math.Max(input.ReadObject<int>(), 1);
            input.ReadObject<float>();
            input.ReadObject<int>();
            video.GraphicsDevice = ((IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService))).GraphicsDevice;
            return video;
        }
    }

    public class VideoPlayer
    {
        private Video video;
        private bool playing;
        private Texture2D texture;
        private readonly Stopwatch clock = new Stopwatch();

        public MediaState State
        {
            get
            {
                // Playback ends only when State is read, and it never loops, unlike XNA's player
                // with IsLooped.
                if (playing && clock.Elapsed >= video.Duration)
                    Stop();
                return playing ? MediaState.Playing : MediaState.Stopped;
            }
        }

        public void Play(Video video)
        {
            this.video = video;
            playing = true;
            clock.Restart();
        }

        public void Stop()
        {
            clock.Reset();
            playing = false;
        }

        public Texture2D GetTexture()
        {
            if (texture == null && video != null)
            {
                texture = new Texture2D(video.GraphicsDevice, video.Width, video.Height);
                // Default Color fills it with transparent black, and it is reused for every frame
                // instead of XNA's decoded current frame.
                texture.SetData(new Color[video.Width * video.Height]);
            }
            return texture;
        }
    }
}
