using System;
using System.Diagnostics;
using Box2DX.Common;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace slime.Tests
{
    /// <summary>
    /// The real Game1, started as Program starts it, with the virtual pad held as the script
    /// says before each frame. The script runs after each Update and returns true when done.
    /// </summary>
    public sealed class ScriptedGame : Game1
    {
        public Buttons Held;
        public Vector2 Stick;
        public float LeftTrigger, RightTrigger;
        public int Frame;
        /// <summary>Draws one frame in this many, to pass long waits quickly; 1 draws every frame.</summary>
        public int DrawEvery = 1;
        readonly Func<ScriptedGame, bool> script;
        readonly int maxFrames;
        Exception failure;
        bool done;

        ScriptedGame(Func<ScriptedGame, bool> script, int maxFrames)
        {
            this.script = script;
            this.maxFrames = maxFrames;
            IsFixedTimeStep = false;
            InactiveSleepTime = System.TimeSpan.Zero;
            graphics.SynchronizeWithVerticalRetrace = false;
            VirtualPad.Attach();
        }

        protected override void Update(GameTime gameTime)
        {
            VirtualPad.Set(Held, Stick, LeftTrigger, RightTrigger);
            base.Update(gameTime);
            Frame++;
            try { done = script(this); }
            catch (Exception e) { failure = e; }
            if (done || failure != null || Frame >= maxFrames) Exit();
            else if (Frame % DrawEvery != 0) SuppressDraw();
        }

        /// <summary>Runs a fresh game (all of the game's static state as at start) through the script.</summary>
        public static void Play(Func<ScriptedGame, bool> script, int maxFrames = 20000)
        {
            foreach (Type t in typeof(Game1).Assembly.GetTypes())
                if (t.Namespace == "slime" && t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
            ScriptedGame game = new ScriptedGame(script, maxFrames);
            game.Run();
            game.Dispose();
            if (game.failure != null) throw new Exception("script failed at frame " + game.Frame, game.failure);
            Assert.True(game.done, "script did not finish in " + maxFrames + " frames");
        }

        /// <summary>Steps of a script: each returns true once its condition holds.</summary>
        public static Func<ScriptedGame, bool> Steps(params Func<ScriptedGame, bool>[] steps)
        {
            int i = 0;
            return g =>
            {
                while (i < steps.Length && steps[i](g)) i++;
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

        /// <summary>Places the slime at a map cell's centre plus an offset, at rest.</summary>
        public static void PutSlime(float x, float y)
        {
            GlobalParam.b2dSlime.SetXForm(new Vec2(x, y), 0);
            GlobalParam.b2dSlime.SetLinearVelocity(new Vec2(0, 0));
        }
    }
}
