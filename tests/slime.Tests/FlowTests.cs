/*
 * Drives the real game through whole runs of play: clearing a stage and its score tally, a game
 * over with retry and give-up, the ending after the sixth stage, and clearing each stage by
 * tilting alone. Each script is a chain of Steps, one checked per frame, that sets pad input or
 * game state, waits on the game's flags and asserts as it goes. Play fails the test if the chain
 * does not end within its frame limit. The last test builds each stage's world directly, with no
 * script.
 */
using System;
using System.Linq;
using Box2DX.Common;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static slime.Tests.ScriptedGame;

namespace slime.Tests
{
    public class FlowTests
    {
        static void ToGoal()
        {
            // Moves the slime straight onto the magic circle, and the clear tests then wait on
            // Clear_Flag.
            Vec2 goal = GlobalParam.b2dMcircle.GetPosition();
            PutSlime(goal.X, goal.Y);
        }

        /// <summary>Waits out the tally, then presses A until the next screen's button blinks.</summary>
        static Func<ScriptedGame, bool>[] TallyThenA(Action<int> checkScore)
        {
            // Four steps: wait for the tally screen (GameMode 2), draw one frame in five until
            // Next_Flag, hold A until Button_Flag, then let go. checkScore runs on every frame of
            // the third step, so the score must already be final once Next_Flag is set.
            return new Func<ScriptedGame, bool>[]
            {
                g => GlobalParam.GameMode == 2,
                g => { g.DrawEvery = 5; return GlobalParam.Next_Flag == 1; },
                g => { checkScore(GlobalParam.Score); g.Held = Buttons.A; return GlobalParam.Button_Flag == 1; },
                g => { g.Held = 0; return true; },
            };
        }

        [Fact]
        public void ClearingAStageTalliesLifeAndMpThenAGoesToTheNextStage()
        {
            // These are captured by the lambdas, so the tally check, which runs later, sees the
            // life and used MP read on the frame after the clear.
            float life = 0, usedMp = 0;
            // The expected score is the preset 1000, plus the life, plus 10000, minus 20 per MP
            // used. With TotalUse_MP set to 60, that is 1000 + life + 8800. After the tally, A
            // must lead to stage 1 with life back at 10000 and the countdown wait running.
            Play(Steps(new Func<ScriptedGame, bool>[]
            {
                g => OnStage(0),
                g => { GlobalParam.Score = 1000; GlobalParam.TotalUse_MP = 60; ToGoal(); return GlobalParam.Clear_Flag; },
                g => { life = GlobalParam.Life_X; usedMp = GlobalParam.TotalUse_MP; return true; },
            }.Concat(TallyThenA(score => Assert.Equal(1000 + (int)(life + 10000 - usedMp * 20), score))).Concat(new Func<ScriptedGame, bool>[]
            {
                g => GlobalParam.GameMode == 1,
                g =>
                {
                    Assert.Equal(1, GlobalParam.Stage_Type);
                    Assert.Equal(10000, GlobalParam.Life_X);
                    Assert.True(GlobalParam.GameWaitFlag > 0);
                    return true;
                },
            }).ToArray()), 3000);
        }

        [Fact]
        public void GameOverRetriesTheStageOrGivesUpToTheTitle()
        {
            // Onto the spikes of the pit, with its crumbling rocks already fallen, to stay there.
            Func<ScriptedGame, bool> restOnSpikes = g =>
            {
                // FindBody returns only the first match, so the loop searches again after each
                // destroy until no rock is left.
                for (var rock = FindBody(244); rock != null; rock = FindBody(244)) GlobalParam.b2dWorld.DestroyBody(rock);
                PutSlime(688, 55);
                return true;
            };
            // Retry is the stick left with A, and give-up is the stick right with A. Each choice
            // holds the pad until Red_Flag drops.
            Play(Steps(
                g => OnStage(2),
                restOnSpikes,
                g => GlobalParam.Red_Flag == 1,
                // The contact goes on, but the game over is set up once: one wait joint.
                g =>
                {
                    // At least six frames of contact pass first. The slime's joint list must then
                    // hold exactly one edge, since a null list would throw on Next.
                    if (g.Frame < 6) return false;
                    Assert.Null(GlobalParam.b2dSlime.GetJointList().Next);
                    return true;
                },
                g => { GlobalParam.Score = 500; g.DrawEvery = 5; return GlobalParam.Continue_Flag == 1; },
                g => { g.Stick = new Vector2(-1, 0); g.Held = Buttons.A; return GlobalParam.Red_Flag != 1; },
                g => { g.Stick = Vector2.Zero; g.Held = 0; return GlobalParam.GameWaitFlag == 1; },
                g =>
                {
                    // Retry: the same stage again, with the score kept.
                    Assert.Equal(1, GlobalParam.GameMode);
                    Assert.Equal(2, GlobalParam.Stage_Type);
                    Assert.Equal(500, GlobalParam.Score);
                    Assert.Equal(10000, GlobalParam.Life_X);
                    return true;
                },
                g => GlobalParam.GameWaitFlag == 0,
                g =>
                {
                    // Life run down is a game over too, however far below zero it goes.
                    GlobalParam.Life_X = -5;
                    // The next step asserts Red_Flag on the very next frame, so one Update must
                    // turn negative life into a game over. Life_X is expected back above zero
                    // while the continue prompt waits.
                    return true;
                },
                g => { Assert.Equal(1, GlobalParam.Red_Flag); Assert.True(GlobalParam.Life_X > 0); return GlobalParam.Continue_Flag == 1; },
                g => { g.Stick = new Vector2(1, 0); return GlobalParam.Give_Flag; },
                g => { g.Held = Buttons.A; return GlobalParam.Red_Flag != 1; },
                g => { g.Stick = Vector2.Zero; g.Held = 0; return GlobalParam.GameMode == 0; },
                g =>
                {
                    // Give up: the title, with the score and stage reset.
                    Assert.Equal(0, GlobalParam.Score);
                    Assert.Equal(0, GlobalParam.Stage_Type);
                    return true;
                }), 5000);
        }

        [Fact]
        public void LastStageClearPlaysTheEndingAndRaisesHiScore()
        {
            int score = 0;
            // HiScore is lowered to 10 so that the tallied score, captured into score, must
            // replace it. The ending then runs with one frame drawn in twenty.
            Play(Steps(new Func<ScriptedGame, bool>[]
            {
                g => OnStage(5),
                g => { Assert.True(GlobalParam.LastStage_Flag); GlobalParam.HiScore = 10; ToGoal(); return GlobalParam.Clear_Flag; },
            }.Concat(TallyThenA(s => score = s)).Concat(new Func<ScriptedGame, bool>[]
            {
                g => GlobalParam.End_flag,
                g => { g.DrawEvery = 20; return GlobalParam.GameMode == 0; },
                g =>
                {
                    Assert.Equal(score, GlobalParam.HiScore);
                    Assert.Equal(0, GlobalParam.Score);
                    Assert.False(GlobalParam.End_flag);
                    return true;
                },
            }).ToArray()), 8000);
        }

        /// <summary>
        /// Plays a stage with the triggers alone: tilts so that gravity leans toward the unused
        /// magnet, if any, then toward the magic circle, until the stage is cleared.
        /// </summary>
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        [InlineData(5)]
        public void EveryStageCanBeClearedByTilting(int stage)
        {
            // Each frame, the target is a magnet with user data 216 or 220 while one is found, and
            // then the magic circle. A used magnet is relabelled, so FindBody stops finding it and
            // the target switches. Red_Flag must stay 0 throughout.
            Play(Steps(
                g => OnStage(stage),
                g =>
                {
                    g.DrawEvery = 4;
                    Assert.Equal(0, GlobalParam.Red_Flag);
                    Box2DX.Dynamics.Body magnet = FindBody(216) ?? FindBody(220);
                    Vec2 toTarget = (magnet ?? GlobalParam.b2dMcircle).GetPosition() - GlobalParam.b2dSlime.GetPosition();
                    // How gravity changes as Gravity_Rot grows.
                    double turn = GlobalParam.Gravity_Rot;
                    // lean is toTarget projected onto (cos turn, sin turn). A positive value holds
                    // the right trigger, a negative value the left, and zero holds neither. At
                    // turn 0 it is just the X distance.
                    double lean = Math.Cos(turn) * toTarget.X + Math.Sin(turn) * toTarget.Y;
                    g.RightTrigger = lean > 0 ? 1 : 0;
                    g.LeftTrigger = lean < 0 ? 1 : 0;
                    return GlobalParam.Clear_Flag;
                }), 9000);
        }

        [Fact]
        public void OnlyTheSixthStageIsTheLastAndEveryStageHasItsBodies()
        {
            // Builds each world directly with InitWorld, outside the game loop. It checks the
            // codes the other tests rely on: 100 for the slime, 700 for the magic circle, and
            // LastStage_Flag set only for stage 5.
            for (int stage = 0; stage < 6; stage++)
            {
                GlobalParam.Stage_Type = stage;
                MapCreate.InitWorld();
                Assert.Equal(stage == 5, GlobalParam.LastStage_Flag);
                Assert.Equal(100, (int)GlobalParam.b2dSlime.GetUserData());
                Assert.Equal(GlobalParam.b2dSetBody.GetPosition(), GlobalParam.b2dSlime.GetPosition());
                Assert.Equal(700, (int)GlobalParam.b2dMcircle.GetUserData());
                // The slime starts inside the camera band, so the camera follows it from the start.
                Assert.InRange(GlobalParam.b2dSlime.GetPosition().X, GlobalParam.ScrollPoint.X, GlobalParam.ScrollLimit.X);
            }
        }
    }
}
