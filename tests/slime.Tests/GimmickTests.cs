/*
 * Exercises the stage gimmicks one at a time: magnets that turn the stage and its gravity,
 * bumpers, crumbling rocks, fans and items. Each test puts the game on a stage with OnStage, sets
 * the slime against the body under test with Touch, and waits frame by frame for the effect. It
 * asserts on body user data, velocities and the world's gravity. A body marked as used is read
 * through the thousands digit of its user data modulo 10000.
 */
using Box2DX.Common;
using Box2DX.Dynamics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static slime.Tests.ScriptedGame;

namespace slime.Tests
{
    public class GimmickTests
    {
        /// <summary>Puts the slime just touching a body's side: dx, dy of -1, 0 or 1.</summary>
        static void Touch(Body body, float dx, float dy, float reach = 16)
        {
            // The slime is placed reach + 23 out from the body's centre on the dx, dy side and
            // sent back toward it at 60. For example, Touch(magnet, -1, 0) with the default reach
            // places it 39 left of the magnet, moving right at 60.
            Vec2 p = body.GetPosition();
            PutSlime(p.X + dx * (reach + 23), p.Y + dy * (reach + 23));
            GlobalParam.b2dSlime.SetLinearVelocity(new Vec2(-dx * 60, -dy * 60));
        }

        [Fact]
        public void MagnetTurnsTheStageAQuarterAndIsUsedUp()
        {
            Body magnet = null;
            float slimeY = 0;
            Play(Steps(
                g => OnStage(2),
                g => { magnet = FindBody(216); Touch(magnet, -1, 0); return true; },
                g => GlobalParam.SpinFlag != 0,
                g => GlobalParam.SpinFlag == 0,
                g =>
                {
                    // A quarter turn is π/2, about 1.5708, hence the narrow band around 1.57.
                    Assert.InRange(GlobalParam.Gravity_Rot, 1.56f, 1.58f);
                    Assert.Equal(1.57f, GlobalParam.PlusAngle, 3);
                    // The magnet is relabelled so it is drawn as used and never turns the stage again.
                    Assert.Equal(1216, (int)magnet.GetUserData() % 10000);
                    // Gravity now pulls toward the old right wall.
                    Assert.True(GlobalParam.b2dWorld.Gravity.X > 190);
                    // Only the magnet is marked; the floor tile the slime touched keeps its tag.
                    int marked = 0;
                    // Counts the bodies whose thousands digit is set. For example, 1216 % 10000 /
                    // 1000 gives 1, while a plain 216 gives 0.
                    for (Body b = GlobalParam.b2dWorld.GetBodyList(); b != null; b = b.GetNext())
                        if ((int)b.GetUserData() % 10000 / 1000 != 0) marked++;
                    Assert.Equal(1, marked);
                    // The checks above repeat on every frame until frame 201, so the turned state
                    // must hold and not merely appear once.
                    return g.Frame > 200;
                },
                g =>
                {
                    Assert.Equal(0, GlobalParam.SpinFlag);
                    Assert.Equal(4, GlobalParam.Gravity_Rot_Type);
                    g.Held = Buttons.RightShoulder;
                    return true;
                },
                g =>
                {
                    // In this band a dash to the right is along world Y.
                    Assert.InRange(GlobalParam.b2dSlime.GetLinearVelocity().Y, 990, 1000);
                    // The view centre is checked on the following frame against this Y.
                    slimeY = GlobalParam.b2dSlime.GetPosition().Y;
                    return true;
                },
                g =>
                {
                    // The view follows the slime across the turned stage.
                    Assert.Equal(GlobalParam.ScrollPoint.X, GlobalParam.gPos_Center.X);
                    Assert.Equal(640 - slimeY, GlobalParam.gPos_Center.Y, 1);
                    g.Held = 0;
                    return true;
                }), 2000);
        }

        [Fact]
        public void MagnetTurnsStageTypeOneHalfWay()
        {
            Play(Steps(
                g => OnStage(1),
                g => { Touch(FindBody(216), 0, 1); return true; },
                g => GlobalParam.SpinFlag != 0,
                g => GlobalParam.SpinFlag == 0,
                g =>
                {
                    // A half turn is π, about 3.1416, and gravity must then point along positive
                    // Y.
                    Assert.InRange(GlobalParam.Gravity_Rot, 3.13f, 3.16f);
                    Assert.Equal(3.14f, GlobalParam.PlusAngle, 3);
                    Assert.True(GlobalParam.b2dWorld.Gravity.Y > 190);
                    return true;
                }), 2000);
        }

        [Fact]
        public void BumpersFlingTheSlimeEachItsOwnWay()
        {
            // Each bumper must set the velocity exactly rather than add to it, since the checks
            // use ==. Body 242 must give (300, 300), and body 243 must give -300 in X.
            Play(Steps(
                g => OnStage(1),
                g => { Touch(FindBody(242), 0, 1); return true; },
                g => GlobalParam.b2dSlime.GetLinearVelocity().X == 300,
                g => { Assert.Equal(300, GlobalParam.b2dSlime.GetLinearVelocity().Y); Touch(FindBody(243), 0, 1); return true; },
                g => GlobalParam.b2dSlime.GetLinearVelocity().X == -300), 300);
        }

        [Fact]
        public void CrumblingRockDropsOnceTouched()
        {
            Body rock = null;
            // The rock starts held by a joint. After the touch, the joint must go, the rock must
            // be marked as used, and the rock must fall below Y 0 within 600 frames.
            Play(Steps(
                g => OnStage(2),
                g => { rock = FindBody(244); Assert.NotNull(rock.GetJointList()); Touch(rock, 0, 1); return true; },
                g => rock.GetJointList() == null,
                g =>
                {
                    Assert.Equal(1, (int)rock.GetUserData() % 10000 / 1000);
                    return rock.GetPosition().Y < 0;
                }), 600);
        }

        [Fact]
        public void FansTurn()
        {
            Play(Steps(
                g => OnStage(3),
                g => g.Frame > 120,
                g =>
                {
                    // After 120 frames, each of the four fans must spin at 0.35 and have turned to
                    // an angle between 0.3 and 1.
                    foreach (Body fan in new[] { GlobalParam.b2dFan1, GlobalParam.b2dFan2, GlobalParam.b2dFan3, GlobalParam.b2dFan4 })
                    {
                        Assert.Equal(0.35f, fan.GetAngularVelocity(), 2);
                        Assert.InRange(fan.GetAngle(), 0.3f, 1f);
                    }
                    return true;
                }), 300);
        }

        [Fact]
        public void ItemsGiveTheirEffects()
        {
            int bodies = 0;
            Play(Steps(
                g => OnStage(0),
                g =>
                {
                    GlobalParam.Life_X = 5000;
                    bodies = GlobalParam.b2dWorld.GetBodyCount();
                    // Life is lowered to 5000 first, so that the gain from item 250 shows as
                    // Life_X above 7000. The item's body must then be gone.
                    Touch(FindBody(250), 0, 1);
                    return true;
                },
                g => GlobalParam.Life_X > 7000,
                g =>
                {
                    Assert.Null(FindBody(250));
                    // OnStage in this same step moves on to stage 5, where item 253 is expected to
                    // set Jump_Power to 300.
                    return OnStage(5);
                },
                g => { Touch(FindBody(253), 0, 1); return true; },
                g => GlobalParam.Jump_Power == 300,
                g =>
                {
                    // A gravity item changes the gravity the play frame gives the world.
                    Item.ItemAdd(6);
                    return true;
                },
                g => { Assert.Equal(-250, GlobalParam.b2dWorld.Gravity.Y, 1); return true; }), 600);
        }
    }
}
