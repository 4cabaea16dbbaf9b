/*
 * Checks the behaviour driven through the virtual pad: the title's idle demo and ending it with A,
 * tilting gravity with a trigger, dashing with a shoulder button, and the high jump's MP cost.
 */
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;
using static slime.Tests.ScriptedGame;

namespace slime.Tests
{
    public class PadTests
    {
        [Fact]
        public void IdleTitlePlaysTheDemoUntilTheVideoEnds()
        {
            Stopwatch demo = new Stopwatch();
            Play(Steps(
                g => { g.DrawEvery = 10; return GlobalParam.GameMode == 3; },
                g =>
                {
                    // A fresh start must reach the demo after about 1200 idle frames, the same
                    // count that AEndsTheDemoAtOnce presets in TitleFree_Count.
                    Assert.InRange(g.Frame, 1200, 1210);
                    Assert.Equal(MediaState.Playing, GlobalParam.Vplayer_Demo.State);
                    demo.Start();
                    return true;
                },
                g => GlobalParam.GameMode == 0));
            // The placeholder video lasts 5 seconds.
            Assert.InRange(demo.Elapsed.TotalSeconds, 4.9, 10);
        }

        [Fact]
        public void AEndsTheDemoAtOnce()
        {
            // TitleFree_Count is set on every frame until the demo starts. On the frame after A is
            // held, the demo must be over and its player stopped.
            Play(Steps(
                g => { GlobalParam.TitleFree_Count = 1200; return GlobalParam.GameMode == 3; },
                g => { g.Held = Buttons.A; return true; },
                g =>
                {
                    Assert.Equal(0, GlobalParam.GameMode);
                    Assert.Equal(MediaState.Stopped, GlobalParam.Vplayer_Demo.State);
                    return true;
                }));
        }

        [Fact]
        public void TriggerTiltsGravityAndShoulderDashes()
        {
            float mpBefore = 0;
            Play(Steps(
                g => OnStage(0),
                g => { mpBefore = GlobalParam.Mp_X; g.RightTrigger = 1; return g.Frame >= 42; },
                g =>
                {
                    g.RightTrigger = 0;
                    // Holding the right trigger for 42 frames must lean gravity by about 0.38
                    // radians and cost some MP.
                    Assert.InRange(GlobalParam.Gravity_Rot, 0.35f, 0.41f);
                    Assert.True(GlobalParam.Mp_X < 95);
                    Assert.True(GlobalParam.b2dWorld.Gravity.X > 60);
                    // This is read after the tilt, so the last step waits for exactly 40 MP to be
                    // spent on the dash.
                    mpBefore = GlobalParam.Mp_X;
                    g.Held = Buttons.RightShoulder;
                    return true;
                },
                g =>
                {
                    // The dash sets 1000 across gravity; MoveControl then damps it a little.
                    Assert.InRange(GlobalParam.b2dSlime.GetLinearVelocity().X, 990, 1000);
                    return true;
                },
                g => { g.Held = 0; return GlobalParam.Mp_X == mpBefore - 40; }), 300);
        }

        [Fact]
        public void AOnABounceIsAHighJumpCostingTwentyMp()
        {
            float lastVy = 0;
            Play(Steps(
                g => OnStage(0),
                g =>
                {
                    g.Held = Buttons.A;
                    float vy = GlobalParam.b2dSlime.GetLinearVelocity().Y;
                    // A bounce is the frame on which vertical velocity turns from negative to
                    // positive while A is held. At that frame, the jump must have spent exactly 20
                    // MP.
                    bool bounced = lastVy < 0 && vy > 0;
                    lastVy = vy;
                    if (!bounced) return false;
                    Assert.InRange(vy, 330, 371);
                    Assert.Equal(80, GlobalParam.Mp_X);
                    Assert.Equal(20, GlobalParam.TotalUse_MP);
                    return true;
                }), 600);
        }
    }
}
