// Stand-in for XNA's video playback, a renderer that MonoGame DesktopGL does not implement
// (its Video and VideoPlayer throw there). A Video is read from a small .xnb that holds the
// frame size and the duration; the player keeps time and hands out one blank frame.
using System;
using System.Diagnostics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Media
{
    public class Video
    {
        public int Width { get; internal set; }
        public int Height { get; internal set; }
        public TimeSpan Duration { get; internal set; }
        internal Texture2D Frame;
    }

    public class VideoPlayer
    {
        Video video;
        readonly Stopwatch clock = new Stopwatch();

        public MediaState State
        {
            get
            {
                if (video != null && clock.IsRunning && clock.Elapsed >= video.Duration) Stop();
                return clock.IsRunning ? MediaState.Playing : MediaState.Stopped;
            }
        }

        public void Play(Video video)
        {
            this.video = video;
            clock.Restart();
        }

        public void Stop()
        {
            clock.Reset();
        }

        public Texture2D GetTexture()
        {
            return video.Frame;
        }
    }

    /// <summary>Reads the stand-in video .xnb: width, height and duration in milliseconds.</summary>
    public class VideoStandInReader : ContentTypeReader<Video>
    {
        protected override Video Read(ContentReader input, Video existingInstance)
        {
            Video video = new Video { Width = input.ReadInt32(), Height = input.ReadInt32() };
            video.Duration = TimeSpan.FromMilliseconds(input.ReadInt32());
            var graphics = (IGraphicsDeviceService)input.ContentManager.ServiceProvider.GetService(typeof(IGraphicsDeviceService));
            video.Frame = new Texture2D(graphics.GraphicsDevice, video.Width, video.Height);
            Color[] blank = new Color[video.Width * video.Height];
            Array.Fill(blank, new Color(24, 24, 24));
            video.Frame.SetData(blank);
            return video;
        }
    }
}
