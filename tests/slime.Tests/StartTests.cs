/*
 * Drives the game from the title screen through the start countdown and checks that the slime
 * bounces on the first stage. Scripted steps hold Start, release it, and record the set body's
 * height. The slime is then kept near that height until the wait flag clears, and three rebounds
 * are counted, with 3000 passed to Play alongside the steps.
 */
using Box2DX.Dynamics;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static slime.Tests.ScriptedGame;

namespace slime.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartFromTitleRunsCountdownThenSlimeBouncesOnStageOne()
        {
            // setBodyY is recorded in the third step and checked in the fourth; lastVy carries the
            // previous vertical velocity between calls.
            float setBodyY = 0, lastVy = 0;
            int bounces = 0;
            Play(Steps(
                g => { g.Held = Buttons.Start; return GlobalParam.Button_Flag == 1; },
                g => { g.Held = 0; return GlobalParam.GameMode == 1; },
                g => { setBodyY = GlobalParam.b2dSetBody.GetPosition().Y; return GlobalParam.GameWaitFlag == 2; },
                g =>
                {
                    // The wait joint holds the slime at the set body through 3-2-1-GO.
                    Assert.InRange(GlobalParam.b2dSlime.GetPosition().Y, setBodyY - 8, setBodyY + 1);
                    return GlobalParam.GameWaitFlag == 0;
                },
                g =>
                {
                    // A bounce counts only on a sign flip from negative to positive, e.g. -150
                    // then 230.
                    float vy = GlobalParam.b2dSlime.GetLinearVelocity().Y;
                    // BallJump turns the fall into a rebound of Jump_Power.
                    if (lastVy < 0 && vy > 0) { Assert.InRange(vy, 200, 271); bounces++; }
                    lastVy = vy;
                    return bounces == 3;
                }), 3000);
            // After the third bounce, the stage type must still be 0 and the slime's Y must be
            // within 40–400.
            Assert.Equal(0, GlobalParam.Stage_Type);
            Assert.InRange(GlobalParam.b2dSlime.GetPosition().Y, 40, 400);
        }
    }
}
