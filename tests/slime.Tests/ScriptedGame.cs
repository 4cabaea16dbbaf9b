using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Box2DX.Common;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace slime.Tests
{
    /// <summary>
    /// The real Game1, started as Program starts it, on a thread of its own for the whole test
    /// run. Each test hands it a script: the game's static state is set back to how a fresh
    /// start leaves it, then before every frame the virtual pad is held as the script says, and
    /// after every Update the script runs until it returns true.
    /// </summary>
    public sealed class ScriptedGame : Game1
    {
        public Buttons Held;
        public Vector2 Stick;
        public float LeftTrigger, RightTrigger;
        public int Frame;
        /// <summary>Draws one frame in this many, to pass long waits quickly; 1 draws every frame.</summary>
        public int DrawEvery = 1;

        class Job
        {
            public Func<ScriptedGame, bool> Script;
            public int MaxFrames, Frame;
            public bool Done;
            public Exception Failure;
            public readonly ManualResetEventSlim Finished = new ManualResetEventSlim();
        }

        static readonly BlockingCollection<Job> jobs = new BlockingCollection<Job>();
        static Thread thread;
        static List<(FieldInfo, object)> snapshot;
        Job job;

        ScriptedGame()
        {
            IsFixedTimeStep = false;
            InactiveSleepTime = TimeSpan.Zero;
            graphics.SynchronizeWithVerticalRetrace = false;
            VirtualPad.Attach();
        }

        protected override void Update(GameTime gameTime)
        {
            if (job == null)
            {
                SuppressDraw();
                if (!jobs.TryTake(out job, 20)) return;
                Restart();
            }
            VirtualPad.Set(Held, Stick, LeftTrigger, RightTrigger);
            base.Update(gameTime);
            Frame++;
            try { job.Done = job.Script(this); }
            catch (Exception e) { job.Failure = e; }
            if (job.Done || job.Failure != null || Frame >= job.MaxFrames)
            {
                job.Frame = Frame;
                job.Finished.Set();
                job = null;
            }
            else if (Frame % DrawEvery != 0) SuppressDraw();
        }

        /// <summary>
        /// Every static field of the game as the game's start left it: taken before the first
        /// script, put back before each later one, with a new world for the first stage.
        /// </summary>
        void Restart()
        {
            if (snapshot == null)
            {
                snapshot = new List<(FieldInfo, object)>();
                foreach (Type t in typeof(Game1).Assembly.GetTypes())
                    if (t.Namespace == "slime")
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                            if (!f.IsLiteral && !f.IsInitOnly) snapshot.Add((f, Copy(f.GetValue(null))));
            }
            else
            {
                foreach (var (f, value) in snapshot) f.SetValue(null, Copy(value));
                GlobalParam.Vplayer_Demo.Stop();
                GlobalParam.Player_MainBGM.Stop();
                GlobalParam.Player_EndRoll.Stop();
                MapCreate.InitWorld();
            }
            Held = 0;
            Stick = Vector2.Zero;
            LeftTrigger = RightTrigger = 0;
            Frame = 0;
            DrawEvery = 1;
        }

        static object Copy(object value)
        {
            return value is Array array ? array.Clone() : value;
        }

        public static void Play(Func<ScriptedGame, bool> script, int maxFrames = 20000)
        {
            if (thread == null)
            {
                thread = new Thread(() => new ScriptedGame().Run()) { IsBackground = true };
                thread.Start();
            }
            Job job = new Job { Script = script, MaxFrames = maxFrames };
            jobs.Add(job);
            Assert.True(job.Finished.Wait(TimeSpan.FromMinutes(10)), "the game did not run the script");
            if (job.Failure != null) throw new Exception("script failed at frame " + job.Frame, job.Failure);
            Assert.True(job.Done, "script did not finish in " + maxFrames + " frames");
        }

        /// <summary>Steps of a script, one a frame: each returns true once its condition holds.</summary>
        public static Func<ScriptedGame, bool> Steps(params Func<ScriptedGame, bool>[] steps)
        {
            int i = 0;
            return g =>
            {
                if (steps[i](g)) i++;
                return i == steps.Length;
            };
        }

        /// <summary>Puts the game on a stage past its countdown, as the next-stage path builds it.</summary>
        public static bool OnStage(int stageType)
        {
            GlobalParam.Stage_Type = stageType;
            MapCreate.InitWorld();
            GlobalParam.GameMode = 1;
            GlobalParam.GameWaitFlag = 0;
            return true;
        }

        /// <summary>The first body in the world whose user data is this, or null.</summary>
        public static Box2DX.Dynamics.Body FindBody(int userData)
        {
            for (var b = GlobalParam.b2dWorld.GetBodyList(); b != null; b = b.GetNext())
                if ((int)b.GetUserData() == userData) return b;
            return null;
        }

        /// <summary>Places the slime at a map cell's centre plus an offset, at rest.</summary>
        public static void PutSlime(float x, float y)
        {
            GlobalParam.b2dSlime.SetXForm(new Vec2(x, y), 0);
            GlobalParam.b2dSlime.SetLinearVelocity(new Vec2(0, 0));
        }
    }
}
