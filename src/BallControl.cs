/*
 * Drives the player's ball body from the shared GlobalParam state and the gamepad. PadInput turns
 * Gravity_Rot with the triggers or the left stick, and the next BallJump call sorts that angle
 * into one of four bands stored in Gravity_Rot_Type. MoveControl and Dash read that stored band to
 * pick which velocity axis they work on, so they act on the band from the latest BallJump call.
 * BallJump also turns contacts from Game1.ContactList into jumps or wall hits. Dash runs a
 * shoulder-button burst over later calls using two private fields. BallJump and Dash both start
 * and stop gamepad rumble.
 */
using System;
using Box2DX.Dynamics;
using Box2DX.Common;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace slime
{
    /// <summary>
    /// Holds no state of its own except Flag and DashGetVelocity. Everything else it reads and
    /// writes is in GlobalParam, so the order in which callers run these methods decides which
    /// values each one sees.
    /// </summary>
    static class BallControl
    {
        /// <summary>
        /// Dash speed.
        /// </summary>
        private const int PLUSVELOCITY = 1000;

        /// <summary>
        /// For each current contact, scales the body's velocity component across gravity to a jump
        /// speed when the ball touches ground on the side gravity points to. Contact with the same
        /// kind of body but a different normal gives a wall-hit effect instead. Before that, it
        /// counts down any running rumble and stores the gravity band in Gravity_Rot_Type for
        /// MoveControl and Dash.
        /// </summary>
        public static void BallJump(Body body)
        {
            int jump_velocity;
            // Used only to pick CharGraph 1 or 2 on a normal jump.
            Random rand = new Random();

            // A local copy. Each contact in the loop below may rescale one component of it, and
            // the next contact starts from the rescaled value.
            Vec2 vel = body.GetLinearVelocity();

            // Counts calls while rumble is on and turns both motors off once the count passes 20.
            // A hi-jump while rumble is already running sets the flag again but does not reset
            // vibration_count, so the countdown already under way still ends it.
            if (GlobalParam.vibration_flag)
            {
                GlobalParam.vibration_count++;
                if (GlobalParam.vibration_count > 20)
                {
                    GlobalParam.vibration_L = 0.0f;      /* 左モーター */
                    GlobalParam.vibration_R = 0.0f;      /* 右モーター */
                    GamePad.SetVibration((PlayerIndex)GlobalParam.padNumber, GlobalParam.vibration_L, GlobalParam.vibration_R);
                    GlobalParam.vibration_count = 0;
                    GlobalParam.vibration_flag = false;

                }
            }

            // Sorts Gravity_Rot into quarter-turn bands, with edges at 0.785, 2.355, 3.925 and
            // 5.485. Both clauses of each test are shifted by -6.28 per spinAround, so a whole
            // turn keeps the same band. For example, with spinAround 0, -1.0 falls in (-2.355,
            // -0.785] and gives band 2, and 1.0 falls in [0.785, 2.355) and gives band 4. With
            // spinAround 1, band 1's second clause becomes [-0.795, 0.785), so 0.3 is still band
            // 1. If no clause matches, Gravity_Rot_Type keeps the value from an earlier call.
            if ((GlobalParam.Gravity_Rot > -0.785 - 6.28 * Spin.spinAround && GlobalParam.Gravity_Rot < 0.785 - 6.28 * Spin.spinAround) ||
                (GlobalParam.Gravity_Rot >= 5.485 + 6.28 * Spin.spinAround * -1 && GlobalParam.Gravity_Rot < 7.065 + 6.28 * Spin.spinAround * -1))
            {
                GlobalParam.Gravity_Rot_Type = 1;
            }
            else if ((GlobalParam.Gravity_Rot <= -0.785 - 6.28 * Spin.spinAround && GlobalParam.Gravity_Rot > -2.355 - 6.28 * Spin.spinAround) ||
                (GlobalParam.Gravity_Rot >= 3.925 + 6.28 * Spin.spinAround * -1 && GlobalParam.Gravity_Rot < 5.485 + 6.28 * Spin.spinAround * -1))
            {
                GlobalParam.Gravity_Rot_Type = 2;
            }
            else if ((GlobalParam.Gravity_Rot <= -2.355 - 6.28 * Spin.spinAround && GlobalParam.Gravity_Rot >= -3.14 - 6.28 * Spin.spinAround) ||
                (GlobalParam.Gravity_Rot >= 2.355 + 6.28 * Spin.spinAround * -1 && GlobalParam.Gravity_Rot < 3.925 + 6.28 * Spin.spinAround * -1))
            {
                GlobalParam.Gravity_Rot_Type = 3;
            }
            else if ((GlobalParam.Gravity_Rot <= -3.925 - 6.28 * Spin.spinAround && GlobalParam.Gravity_Rot >= -5.485 - 6.28 * Spin.spinAround) ||
                (GlobalParam.Gravity_Rot >= 0.785 + 6.28 * Spin.spinAround * -1 && GlobalParam.Gravity_Rot < 2.355 + 6.28 * Spin.spinAround * -1))
            {
                GlobalParam.Gravity_Rot_Type = 4;
            }

            // Runs once per entry in Game1.ContactList up to numContactList. With no contacts, the
            // velocity is left untouched and SpinFlag is not checked.
            for (int Count = 0; Count < Game1.numContactList; Count++)
            {
                float Velocity,Ratio;

                // Recomputed for every contact from vel as the previous contact left it, so two
                // ground contacts in one call scale the already scaled vector again.
                Velocity = vel.Length();

                // The band chooses which normal component counts as ground: band 1 needs Normal.Y
                // > 0, band 2 Normal.X > 0, band 3 Normal.Y < 0 and band 4 Normal.X < 0. It also
                // chooses which velocity component is scaled.
                switch (GlobalParam.Gravity_Rot_Type)
                {
                    case 1:
                        // Tests the hundreds digit of either body's integer user data. For
                        // example, 2135 % 1000 is 135 and 135 / 100 is 1, so it matches, while 240
                        // gives 2 and does not. Either shape of the pair can carry the match, so
                        // this works whichever order the pair is stored in.
                        if (((int)Game1.ContactList[Count].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[Count].Normal.Y > 0) ||
                            ((int)Game1.ContactList[Count].Shape2.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[Count].Normal.Y > 0))
                        {
                            Vec2 pos;
                            pos = body.GetPosition();
                            // Smoke is shown on every ground contact, before the hi-jump or
                            // normal-jump choice.
                            Effect.SmokeOn(pos);
                            // Mp_X of exactly 20 is enough and leaves 0. The A button is read from
                            // the stored pad state, not polled here.
                            if (GlobalParam.padState[GlobalParam.padNumber].IsButtonDown(Buttons.A) && GlobalParam.Mp_X >= 20)
                            {
                                GlobalParam.CharGraph = 3;
                                // A fixed hi-jump speed that does not depend on Jump_Power.
                                jump_velocity = 370;
                                GlobalParam.pSound_HiJump.Play();
                                Effect.Shock_bOn(pos);
                                GlobalParam.Mp_X -= 20;
                                GlobalParam.TotalUse_MP += 20;

                                // Only bands 1 and 3 change Point_SetColor. Jumps in bands 2 and 4
                                // leave it at whatever an earlier jump set.
                                GlobalParam.Point_SetColor.G = 140;
                                GlobalParam.Point_SetColor.B = 80;
                                // Starts rumble at half strength. The vibration_flag counter at the
                                // top of this method stops it again after 21 calls.
                                GlobalParam.vibration_flag = true;
                                GlobalParam.vibration_L = 0.5f;      /* 左モーター */
                                GlobalParam.vibration_R = 0.5f;      /* 右モーター */
                                GamePad.SetVibration((PlayerIndex)GlobalParam.padNumber, GlobalParam.vibration_L, GlobalParam.vibration_R);
                            }
                            else
                            {
                                // Random.Next() never returns a negative value, so this is always
                                // 1 or 2. CharGraph 3 is used only for the hi-jump.
                                GlobalParam.CharGraph = rand.Next() % 2 + 1;
                                jump_velocity = GlobalParam.Jump_Power;
                                Effect.ShockOn(pos);
                                GlobalParam.pSound_Jump.Play();

                                GlobalParam.Point_SetColor.G = 255;
                                GlobalParam.Point_SetColor.B = 255;
                            }


                            // int divided by float gives a float ratio. For example, vel (30, -40)
                            // has length 50; with a hi-jump of 370 the ratio is 7.4, and vel.Y
                            // becomes -296 while X stays 30. The scaled component therefore does
                            // not reach jump_velocity unless the motion was already along this
                            // axis.
                            Ratio = jump_velocity / Velocity;
                            // Only the component along the band's ground normal is rescaled, and
                            // its sign is kept, so the jump keeps the direction the ball was
                            // already moving on this axis.
                            vel.Y = vel.Y * Ratio;
                        }
                        else if ((int)Game1.ContactList[Count].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 ||
                            (int)Game1.ContactList[Count].Shape2.GetBody().GetUserData() % 1000 / 100 == 1)
                        {
                            // Reached when the contact body has the same hundreds digit but its
                            // normal does not point the way ground does for this band, for example
                            // a side wall in band 1. This path plays only an effect and a sound
                            // and does not change velocity.
                            Vec2 pos = body.GetPosition();
                            Effect.Flare_bOn(pos, 0);
                            GlobalParam.pSound_HitWall.Play();
                        }
                        break;
                    // Band 2 mirrors band 1 on the X axis. Its hi-jump and normal jump paths do
                    // not set Point_SetColor.
                    case 2:
                        if (((int)Game1.ContactList[Count].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[Count].Normal.X > 0) ||
                            ((int)Game1.ContactList[Count].Shape2.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[Count].Normal.X > 0))
                        {
                            Vec2 pos;
                            pos = body.GetPosition();
                            Effect.SmokeOn(pos);
                            if (GlobalParam.padState[GlobalParam.padNumber].IsButtonDown(Buttons.A) && GlobalParam.Mp_X >= 20)
                            {
                                GlobalParam.CharGraph = 3;
                                jump_velocity = 370;
                                GlobalParam.pSound_HiJump.Play();
                                Effect.Shock_bOn(pos);
                                GlobalParam.Mp_X -= 20;
                                GlobalParam.TotalUse_MP += 20;
                                GlobalParam.vibration_flag = true;
                                GlobalParam.vibration_L = 0.5f;      /* 左モーター */
                                GlobalParam.vibration_R = 0.5f;      /* 右モーター */
                                GamePad.SetVibration((PlayerIndex)GlobalParam.padNumber, GlobalParam.vibration_L, GlobalParam.vibration_R);
                            }
                            else
                            {
                                GlobalParam.CharGraph = rand.Next() % 2 + 1;
                                jump_velocity = GlobalParam.Jump_Power;
                                Effect.ShockOn(pos);
                                GlobalParam.pSound_Jump.Play();
                            }


                            Ratio = jump_velocity / Velocity;
                            // Band 2 scales the X component, using the same ratio rule as band 1.
                            vel.X = vel.X * Ratio;
                        }
                        else if ((int)Game1.ContactList[Count].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 ||
                            (int)Game1.ContactList[Count].Shape2.GetBody().GetUserData() % 1000 / 100 == 1)
                        {
                            Vec2 pos = body.GetPosition();
                            Effect.Flare_bOn(pos, 0);
                            GlobalParam.pSound_HitWall.Play();
                        }
                        break;
                    // Band 3 is band 1 with the ground normal reversed, Normal.Y < 0, and the same
                    // color changes.
                    case 3:
                        if (((int)Game1.ContactList[Count].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[Count].Normal.Y < 0) ||
                            ((int)Game1.ContactList[Count].Shape2.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[Count].Normal.Y < 0))
                        {
                            Vec2 pos;
                            pos = body.GetPosition();
                            Effect.SmokeOn(pos);
                            if (GlobalParam.padState[GlobalParam.padNumber].IsButtonDown(Buttons.A) && GlobalParam.Mp_X >= 20)
                            {
                                GlobalParam.CharGraph = 3;
                                jump_velocity = 370;
                                GlobalParam.pSound_HiJump.Play();
                                Effect.Shock_bOn(pos);
                                GlobalParam.Mp_X -= 20;
                                GlobalParam.TotalUse_MP += 20;

                                GlobalParam.Point_SetColor.G = 140;
                                GlobalParam.Point_SetColor.B = 80;
                                GlobalParam.vibration_flag = true;
                                GlobalParam.vibration_L = 0.5f;      /* 左モーター */
                                GlobalParam.vibration_R = 0.5f;      /* 右モーター */
                                GamePad.SetVibration((PlayerIndex)GlobalParam.padNumber, GlobalParam.vibration_L, GlobalParam.vibration_R);
                            }
                            else
                            {
                                GlobalParam.CharGraph = rand.Next() % 2 + 1;
                                jump_velocity = GlobalParam.Jump_Power;
                                Effect.ShockOn(pos);
                                GlobalParam.pSound_Jump.Play();

                                GlobalParam.Point_SetColor.G = 255;
                                GlobalParam.Point_SetColor.B = 255;
                            }


                            Ratio = jump_velocity / Velocity;
                            vel.Y = vel.Y * Ratio;
                        }
                        else if ((int)Game1.ContactList[Count].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 ||
                            (int)Game1.ContactList[Count].Shape2.GetBody().GetUserData() % 1000 / 100 == 1)
                        {
                            Vec2 pos = body.GetPosition();
                            Effect.Flare_bOn(pos, 0);
                            GlobalParam.pSound_HitWall.Play();
                        }
                        break;
                    // Band 4 uses Normal.X < 0 and, like band 2, leaves Point_SetColor unchanged.
                    case 4:
                        if (((int)Game1.ContactList[Count].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[Count].Normal.X < 0) ||
                            ((int)Game1.ContactList[Count].Shape2.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[Count].Normal.X < 0))
                        {
                            Vec2 pos;
                            pos = body.GetPosition();
                            Effect.SmokeOn(pos);
                            if (GlobalParam.padState[GlobalParam.padNumber].IsButtonDown(Buttons.A) && GlobalParam.Mp_X >= 20)
                            {
                                GlobalParam.CharGraph = 3;
                                jump_velocity = 370;
                                GlobalParam.pSound_HiJump.Play();
                                Effect.Shock_bOn(pos);
                                GlobalParam.Mp_X -= 20;
                                GlobalParam.TotalUse_MP += 20;
                                GlobalParam.vibration_flag = true;
                                GlobalParam.vibration_L = 0.5f;      /* 左モーター */
                                GlobalParam.vibration_R = 0.5f;      /* 右モーター */
                                GamePad.SetVibration((PlayerIndex)GlobalParam.padNumber, GlobalParam.vibration_L, GlobalParam.vibration_R);
                            }
                            else
                            {
                                GlobalParam.CharGraph = rand.Next() % 2 + 1;
                                jump_velocity = GlobalParam.Jump_Power;
                                Effect.ShockOn(pos);
                                GlobalParam.pSound_Jump.Play();
                            }


                            Ratio = jump_velocity / Velocity;
                            vel.X = vel.X * Ratio;
                        }
                        else if ((int)Game1.ContactList[Count].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 ||
                            (int)Game1.ContactList[Count].Shape2.GetBody().GetUserData() % 1000 / 100 == 1)
                        {
                            Vec2 pos = body.GetPosition();
                            Effect.Flare_bOn(pos, 0);
                            GlobalParam.pSound_HitWall.Play();
                        }
                        break;
                }

                // The velocity is written back once per contact, even for contacts that matched no
                // branch, so the body always ends with the last scaled vel.
                body.SetLinearVelocity(vel);

                // SpinFlag is only raised here, never cleared, and it is tested once per contact.
                // The check stops calling ContactCheck after the first time it sets the flag,
                // because SpinFlag is then no longer 0.
                if (GlobalParam.SpinFlag == 0 && Check.ContactCheck(2, 1, 2) == 1.0f)
                {
                    GlobalParam.SpinFlag = 1;
                }
            }
        }

        /// <summary>
        /// Damps the ball's velocity across gravity with stepped impulses. The band comes from the
        /// Gravity_Rot_Type stored by the latest BallJump call. Speeds within 50 of zero on that
        /// axis get no impulse, and the component along gravity is never pushed.
        /// </summary>
        public static void MoveControl(Body body)
        {
            Vec2 vel;
            Vec2 impulse = new Vec2(0.0f, 0.0f);

            vel = body.GetLinearVelocity();

            // No case matches a Gravity_Rot_Type other than 1 to 4, so no impulse is applied then.
            switch (GlobalParam.Gravity_Rot_Type)
            {
                case 1:

                    // The two chains below test opposite signs of vel.X, so at most one of them
                    // sets impulse.X.
                    impulse.Y = 0;

                    // For example, vel.X of 120 fails the 200 and 150 tests, passes 100 and gets
                    // -350. A vel.X of 40 sets nothing, and the impulse stays zero.
                    if (vel.X > 200.0f)
                    {
                        impulse.X = -1000.0f;
                    }
                    else if (vel.X > 150.0f)
                    {
                        impulse.X = -500.0f;
                    }
                    else if (vel.X > 100.0f)
                    {
                        impulse.X = -350.0f;
                    }
                    else if (vel.X > 50.0f)
                    {
                        impulse.X = -200.0f;
                    }

                    // Only band 1 has the extra tier below -600. For example, -700 gets 2000,
                    // while band 3 gives it 1000.
                    if (vel.X < -600.0f)
                    {
                        impulse.X = 2000.0f;
                    }
                    else if (vel.X < -200.0f)
                    {
                        impulse.X = 1000.0f;
                    }
                    else if (vel.X < -150.0f)
                    {
                        impulse.X = 500.0f;
                    }
                    else if (vel.X < -100.0f)
                    {
                        impulse.X = 350.0f;
                    }
                    else if (vel.X < -50.0f)
                    {
                        impulse.X = 200.0f;
                    }

                    // The impulse is applied at the body's position every call, even when it is
                    // zero.
                    body.ApplyImpulse(impulse, body.GetPosition());

                    break;
                case 2:

                    // Band 2 pushes back harder against negative Y speed, up to 1000, than against
                    // positive, up to 500. For example, -120 gets 350 but +120 gets -150.
                    impulse.X = 0;

                    if (vel.Y < -200.0f)
                    {
                        impulse.Y = 1000.0f;
                    }
                    else if (vel.Y < -150.0f)
                    {
                        impulse.Y = 500.0f;
                    }
                    else if (vel.Y < -100.0f)
                    {
                        impulse.Y = 350.0f;
                    }
                    else if (vel.Y < -50.0f)
                    {
                        impulse.Y = 200.0f;
                    }

                    if (vel.Y > 200.0f)
                    {
                        impulse.Y = -500.0f;
                    }
                    else if (vel.Y > 150.0f)
                    {
                        impulse.Y = -200.0f;
                    }
                    else if (vel.Y > 100.0f)
                    {
                        impulse.Y = -150.0f;
                    }
                    else if (vel.Y > 50.0f)
                    {
                        impulse.Y = -70.0f;
                    }

                    body.ApplyImpulse(impulse, body.GetPosition());

                    break;
                case 3:

                    // Band 3 uses the same tiers as band 1 on X, without the -600 tier.
                    impulse.Y = 0;

                    if (vel.X < -200.0f)
                    {
                        impulse.X = 1000.0f;
                    }
                    else if (vel.X < -150.0f)
                    {
                        impulse.X = 500.0f;
                    }
                    else if (vel.X < -100.0f)
                    {
                        impulse.X = 350.0f;
                    }
                    else if (vel.X < -50.0f)
                    {
                        impulse.X = 200.0f;
                    }

                    if (vel.X > 200.0f)
                    {
                        impulse.X = -1000.0f;
                    }
                    else if (vel.X > 150.0f)
                    {
                        impulse.X = -500.0f;
                    }
                    else if (vel.X > 100.0f)
                    {
                        impulse.X = -350.0f;
                    }
                    else if (vel.X > 50.0f)
                    {
                        impulse.X = -200.0f;
                    }

                    body.ApplyImpulse(impulse, body.GetPosition());

                    break;
                case 4:

                    // Band 4 uses symmetric tiers on Y, 200 to 1000 each way.
                    impulse.X = 0;

                    if (vel.Y > 200.0f)
                    {
                        impulse.Y = -1000.0f;
                    }
                    else if (vel.Y > 150.0f)
                    {
                        impulse.Y = -500.0f;
                    }
                    else if (vel.Y > 100.0f)
                    {
                        impulse.Y = -350.0f;
                    }
                    else if (vel.Y > 50.0f)
                    {
                        impulse.Y = -200.0f;
                    }

                    if (vel.Y < -200.0f)
                    {
                        impulse.Y = 1000.0f;
                    }
                    else if (vel.Y < -150.0f)
                    {
                        impulse.Y = 500.0f;
                    }
                    else if (vel.Y < -100.0f)
                    {
                        impulse.Y = 350.0f;
                    }
                    else if (vel.Y < -50.0f)
                    {
                        impulse.Y = 200.0f;
                    }

                    body.ApplyImpulse(impulse, body.GetPosition());

                    break;
            }
        }

        /// <summary>
        /// Turns the world. A trigger turns by 0.01 * value * Rot_Power per call and drains MP. The
        /// stick turns by half that step and costs nothing. For example, a full trigger with
        /// Rot_Power 5 gives 0.05 rad per call. Turning is allowed only while Gravity_Rot stays
        /// inside PlusAngle ± Spin_Limit.
        /// </summary>
        public static void PadInput()
        {
            // Local to this call and used for the effect rolls below.
            Random rnd;

            // A new generator with its own seed on every call, as BallJump makes, so the rolls
            // differ from call to call.
            rnd = new Random();

            // No turning happens while any of these blocking flags is set. The same guard opens
            // Dash.
            if (GlobalParam.Black_Flag == 0 && !GlobalParam.Clear_Flag && GlobalParam.Red_Flag == 0 && GlobalParam.GameWaitFlag == 0)
            {

                // A left-trigger press past 0.4 turns only while above the lower limit and with MP
                // left. If this outer test passes but the inner one fails, the stick branch below
                // is skipped as well.
                if (GlobalParam.padState[GlobalParam.padNumber].Triggers.Left > 0.4f && GlobalParam.Gravity_Rot > GlobalParam.PlusAngle - GlobalParam.Spin_Limit && GlobalParam.Mp_X > 0)
                {
                    // With both triggers held and Gravity_Rot inside both limits, neither side
                    // turns, so the two triggers cancel. Once the angle sits at the upper limit,
                    // the left trigger works alone again. Mp_X <= 0 cannot be true here because
                    // the outer test needs Mp_X > 0.
                    if (GlobalParam.padState[GlobalParam.padNumber].Triggers.Right <= 0.4 || GlobalParam.Gravity_Rot >= GlobalParam.PlusAngle + GlobalParam.Spin_Limit || GlobalParam.Mp_X <= 0)
                    {
                        // Costs 1 MP on every fourth turning call. Trigger_Count is shared with
                        // the right trigger, so mixing the two still charges every fourth call.
                        GlobalParam.Trigger_Count++;
                        if (GlobalParam.Trigger_Count > 3)
                        {
                            GlobalParam.Mp_X -= 1;
                            GlobalParam.TotalUse_MP++;
                            GlobalParam.Trigger_Count = 0;
                        }

                        // Every fourth turning call rolls 0 to 99 and fires GoOn when the roll is
                        // even or divisible by 3, which is 67 of the 100 values. Rand_Count is
                        // shared by all four turning branches.
                        GlobalParam.Rand_Count++;
                        if (GlobalParam.Rand_Count > 3)
                        {
                            GlobalParam.Rand_Go = rnd.Next(100);

                            if (GlobalParam.Rand_Go % 2 == 0 || GlobalParam.Rand_Go % 3 == 0)
                            {
                                Effect.GoOn();
                            }
                            GlobalParam.Rand_Count = 0;
                        }

                        // The counter is reset to 0 whenever it is even, so it alternates between
                        // 1 and 2, and a new roll happens every second turning call.
                        GlobalParam.Rand_Interval++;

                        if (GlobalParam.Rand_Interval % 2 == 0)
                        {

                            // RX and RY are each 0 to 2. They share one sign, so both are positive
                            // or both negative, giving values from -2 to 2.
                            GlobalParam.RF = rnd.Next(2);
                            GlobalParam.RX = rnd.Next(3);
                            GlobalParam.RY = rnd.Next(3);
                            GlobalParam.Rand_Interval = 0;
                            if (GlobalParam.RF == 1)
                            {
                                GlobalParam.RX *= -1;
                                GlobalParam.RY *= -1;
                            }
                        }

                        // For example, a trigger at 0.5 with Rot_Power 4 removes 0.02 rad per
                        // call.
                        GlobalParam.Gravity_Rot -= GlobalParam.padState[GlobalParam.padNumber].Triggers.Left * 0.01f * GlobalParam.Rot_Power;

                        // PlusAngle moves by the same 6.28, so Gravity_Rot - PlusAngle, and with
                        // it the Spin_Limit window, is unchanged by the wrap.
                        if (GlobalParam.Gravity_Rot < -3.14f)
                        {
                            GlobalParam.PlusAngle += 6.28f;
                            GlobalParam.Gravity_Rot += 6.28f;
                        }
                    }

                }
                else if (GlobalParam.padState[GlobalParam.padNumber].ThumbSticks.Left.X < -0.6f && GlobalParam.Gravity_Rot > GlobalParam.PlusAngle - GlobalParam.Spin_Limit && GlobalParam.Black_Flag == 0 && GlobalParam.Red_Flag == 0)
                {
                    // Stick turning runs only when the left-trigger outer test failed. It shares
                    // the effect counters with the triggers but never touches Trigger_Count or MP.
                    GlobalParam.Rand_Count++;
                    if (GlobalParam.Rand_Count > 3)
                    {
                        GlobalParam.Rand_Go = rnd.Next(100);

                        if (GlobalParam.Rand_Go % 2 == 0 || GlobalParam.Rand_Go % 3 == 0)
                        {
                            Effect.GoOn();
                        }
                        GlobalParam.Rand_Count = 0;
                    }

                    GlobalParam.Rand_Interval++;

                    if (GlobalParam.Rand_Interval % 2 == 0)
                    {

                        GlobalParam.RF = rnd.Next(2);
                        GlobalParam.RX = rnd.Next(3);
                        GlobalParam.RY = rnd.Next(3);
                        GlobalParam.Rand_Interval = 0;
                        if (GlobalParam.RF == 1)
                        {
                            GlobalParam.RX *= -1;
                            GlobalParam.RY *= -1;
                        }
                    }

                    // X is below -0.6 here, so this lowers Gravity_Rot. For example, X of -0.8
                    // with Rot_Power 5 gives -0.02 rad.
                    GlobalParam.Gravity_Rot += GlobalParam.padState[GlobalParam.padNumber].ThumbSticks.Left.X * 0.005f * GlobalParam.Rot_Power;

                    if (GlobalParam.Gravity_Rot < -3.14f)
                    {
                        GlobalParam.PlusAngle += 6.28f;
                        GlobalParam.Gravity_Rot += 6.28f;
                    }
                }
                // This is a separate if from the left block above, so it tests the Gravity_Rot the
                // left branch may just have changed in the same call.
                if (GlobalParam.padState[GlobalParam.padNumber].Triggers.Right > 0.4 && GlobalParam.Gravity_Rot < GlobalParam.PlusAngle + GlobalParam.Spin_Limit && GlobalParam.Mp_X > 0)
                {
                    // Mirrors the left-trigger rule: with both triggers held, the right trigger
                    // acts only once the angle has reached the lower limit.
                    if (GlobalParam.padState[GlobalParam.padNumber].Triggers.Left <= 0.4f || GlobalParam.Gravity_Rot <= GlobalParam.PlusAngle - GlobalParam.Spin_Limit || GlobalParam.Mp_X <= 0)
                    {
                        GlobalParam.Trigger_Count++;
                        if (GlobalParam.Trigger_Count > 3)
                        {
                            GlobalParam.Mp_X -= 1;
                            GlobalParam.TotalUse_MP++;
                            GlobalParam.Trigger_Count = 0;
                        }


                        GlobalParam.Rand_Count++;
                        if (GlobalParam.Rand_Count > 3)
                        {
                            GlobalParam.Rand_Go = rnd.Next(100);

                            if (GlobalParam.Rand_Go % 2 == 0 || GlobalParam.Rand_Go % 3 == 0)
                            {
                                Effect.GoOn();
                            }
                            GlobalParam.Rand_Count = 0;
                        }

                        GlobalParam.Rand_Interval++;

                        if (GlobalParam.Rand_Interval % 2 == 0)
                        {

                            GlobalParam.RF = rnd.Next(2);
                            GlobalParam.RX = rnd.Next(3);
                            GlobalParam.RY = rnd.Next(3);
                            GlobalParam.Rand_Interval = 0;
                            if (GlobalParam.RF == 1)
                            {
                                GlobalParam.RX *= -1;
                                GlobalParam.RY *= -1;
                            }
                        }


                        // Adds Triggers.Right × 0.01 × Rot_Power. A trigger at 0.5 with Rot_Power
                        // 4 adds 0.02 rad.
                        GlobalParam.Gravity_Rot += GlobalParam.padState[GlobalParam.padNumber].Triggers.Right * 0.01f * GlobalParam.Rot_Power;

                        // Wraps back by one turn while keeping the offset from PlusAngle. The
                        // return only ends the method early, since nothing else would run after
                        // this branch.
                        if (GlobalParam.Gravity_Rot > 3.14f)
                        {
                            GlobalParam.PlusAngle -= 6.28f;
                            GlobalParam.Gravity_Rot -= 6.28f;
                            return;
                        }
                    }
                }
                else if (GlobalParam.padState[GlobalParam.padNumber].ThumbSticks.Left.X > 0.6f && GlobalParam.Gravity_Rot < GlobalParam.PlusAngle + GlobalParam.Spin_Limit && GlobalParam.Black_Flag == 0 && GlobalParam.Red_Flag == 0)
                {
                    GlobalParam.Rand_Count++;
                    if (GlobalParam.Rand_Count > 3)
                    {
                        GlobalParam.Rand_Go = rnd.Next(100);

                        if (GlobalParam.Rand_Go % 2 == 0 || GlobalParam.Rand_Go % 3 == 0)
                        {
                            Effect.GoOn();
                        }
                        GlobalParam.Rand_Count = 0;
                    }

                    GlobalParam.Rand_Interval++;

                    if (GlobalParam.Rand_Interval % 2 == 0)
                    {

                        GlobalParam.RF = rnd.Next(2);
                        GlobalParam.RX = rnd.Next(3);
                        GlobalParam.RY = rnd.Next(3);
                        GlobalParam.Rand_Interval = 0;
                        if (GlobalParam.RF == 1)
                        {
                            GlobalParam.RX *= -1;
                            GlobalParam.RY *= -1;
                        }
                    }

                    // X is above 0.6 here, so this raises Gravity_Rot at half the trigger rate.
                    GlobalParam.Gravity_Rot += GlobalParam.padState[GlobalParam.padNumber].ThumbSticks.Left.X * 0.005f * GlobalParam.Rot_Power;

                    if (GlobalParam.Gravity_Rot > 3.14f)
                    {
                        GlobalParam.PlusAngle -= 6.28f;
                        GlobalParam.Gravity_Rot -= 6.28f;
                    }
                }
            }
        }
        /// <summary>
        /// Shoulder-button dash as a state machine. OperationType 0 is idle, 1 and 2 mean left or
        /// right was requested, and 3 means a dash is running or the button is still held. Flag is
        /// true while Dash_Count steps through the dash schedule.
        /// </summary>
        public static void Dash()
        {
            // Pressing, launching and advancing the dash all stop while any blocking flag is set,
            // so a running dash pauses its schedule there.
            if (GlobalParam.Black_Flag == 0 && !GlobalParam.Clear_Flag && GlobalParam.Red_Flag == 0 && GlobalParam.GameWaitFlag == 0)
            {
                // If both shoulders are pressed in one call, left wins, because the right-shoulder
                // test needs OperationType to still be 0. MP is only checked here and is spent at
                // step 1.
                if (GlobalParam.padState[GlobalParam.padNumber].IsButtonDown(Buttons.LeftShoulder) && GlobalParam.OperationType == 0 && GlobalParam.Mp_X >= 40 && !Flag)
                {
                    GlobalParam.OperationType = 1;
                    GlobalParam.Dash_Count = 0;

                }
                if (GlobalParam.padState[GlobalParam.padNumber].IsButtonDown(Buttons.RightShoulder) && GlobalParam.OperationType == 0 && GlobalParam.Mp_X >= 40 && !Flag)
                {
                    GlobalParam.OperationType = 2;
                    GlobalParam.Dash_Count = 0;

                }

                // After a dash ends, both shoulders must be released before OperationType returns
                // to 0 and a new press is accepted. Holding a shoulder does not repeat the dash.
                if (GlobalParam.OperationType == 3 && !Flag && !GlobalParam.padState[GlobalParam.padNumber].IsButtonDown(Buttons.LeftShoulder) && !GlobalParam.padState[GlobalParam.padNumber].IsButtonDown(Buttons.RightShoulder))
                {
                    GlobalParam.OperationType = 0;
                }


                // The schedule runs before the launch code, so on the launch call itself Flag is
                // still false and step 0 is not reached until the next call.
                if (GlobalParam.OperationType != 0)
                {
                    if (Flag)
                    {
                        // Dash_Count is post-incremented. It is reset to 0 on the press and the
                        // dash starts in that same call, so step 1 is the second call after
                        // launch. Step 4 restores the saved velocity. Step 5 kicks again with full
                        // rumble. Step 6 sets the saved speed back with the dash's sign. Step 14
                        // ends the dash and stops the rumble.
                        switch (GlobalParam.Dash_Count++)
                        {
                            case 1:
                                // MP spent since the press may leave less than 40; MP stops at 0.
                                GlobalParam.Mp_X = System.Math.Max(GlobalParam.Mp_X - 40, 0);
                                GlobalParam.TotalUse_MP += 40;
                                break;
                            case 4:
                                // Puts back the velocity saved at launch and ends the first launch
                                // burst.
                                GlobalParam.b2dSlime.SetLinearVelocity(DashGetVelocity);
                                break;

                            case 5:
                                GlobalParam.vibration_L = 1.0f;      /* 左モーター */
                                GlobalParam.vibration_R = 1.0f;      /* 右モーター */
                                GamePad.SetVibration((PlayerIndex)GlobalParam.padNumber, GlobalParam.vibration_L, GlobalParam.vibration_R);
                                // Always changes X, whatever the band: saved X minus the signed
                                // Plus_Velocity, with saved Y kept.
                                GlobalParam.b2dSlime.SetLinearVelocity(new Vec2(DashGetVelocity.X - GlobalParam.Plus_Velocity, DashGetVelocity.Y));
                                break;

                            case 6:

                                // Sets the across-gravity component back to the saved speed,
                                // signed by Plus_Velocity. For example, in band 1 with
                                // Plus_Velocity -1000 and saved velocity (100, 50), it sets (-100,
                                // 50). DashGetVelocity is overwritten with the absolute value.
                                if (GlobalParam.Gravity_Rot_Type == 1 || GlobalParam.Gravity_Rot_Type == 3)
                                {
                                    DashGetVelocity.X = System.Math.Abs(DashGetVelocity.X);

                                    // When Plus_Velocity is 0, neither branch sets a velocity, and
                                    // the step only changes DashGetVelocity.
                                    if (GlobalParam.Plus_Velocity < 0)
                                    {
                                        GlobalParam.b2dSlime.SetLinearVelocity(new Vec2(-DashGetVelocity.X, DashGetVelocity.Y));
                                    }
                                    else if (GlobalParam.Plus_Velocity > 0)
                                    {
                                        GlobalParam.b2dSlime.SetLinearVelocity(new Vec2(DashGetVelocity.X, DashGetVelocity.Y));
                                    }
                                }
                                else if (GlobalParam.Gravity_Rot_Type == 4 || GlobalParam.Gravity_Rot_Type == 2)
                                {
                                    DashGetVelocity.Y = System.Math.Abs(DashGetVelocity.Y);

                                    if (GlobalParam.Plus_Velocity < 0)
                                    {
                                        GlobalParam.b2dSlime.SetLinearVelocity(new Vec2(DashGetVelocity.X, DashGetVelocity.Y));
                                    }
                                    else if (GlobalParam.Plus_Velocity > 0)
                                    {
                                        GlobalParam.b2dSlime.SetLinearVelocity(new Vec2(DashGetVelocity.X, -DashGetVelocity.Y));
                                    }
                                }
                                break;

                            case 14:
                                // Clears the direction and Flag. OperationType stays 3 until the
                                // shoulders are released.
                                GlobalParam.Plus_Velocity = 0.0f;
                                Flag = false;

                                GlobalParam.vibration_L = 0.0f;      /* 左モーター */
                                GlobalParam.vibration_R = 0.0f;      /* 右モーター */
                                GamePad.SetVibration((PlayerIndex)GlobalParam.padNumber, GlobalParam.vibration_L, GlobalParam.vibration_R);
                                break;
                        }
                    }

                    // Launches on the first call after the press. It needs Flag false, so a dash
                    // cannot be relaunched while its schedule runs.
                    if (GlobalParam.OperationType == 1 && !Flag)
                    {
                        // The sign of Plus_Velocity gives the dash direction. For bands 4 and 3 it
                        // is flipped after the launch velocity is set, so the later schedule steps
                        // use the sign that matches the screen direction in those bands.
                        GlobalParam.Plus_Velocity = -PLUSVELOCITY;

                        // Saved for steps 4 to 6, which restore or re-sign it.
                        DashGetVelocity = GlobalParam.b2dSlime.GetLinearVelocity();
                        Flag = true;
                        GlobalParam.OperationType = 3;
                        GlobalParam.pSound_Quick.Play();

                        // Each of BallJump's bands 1 to 4 sets only the component across gravity
                        // and keeps the component along gravity.
                        switch (GlobalParam.Gravity_Rot_Type)
                        {
                            case 4:
                                // In band 4, a left dash sets Y to -1000 and then stores +1000. In
                                // band 2, it sets Y to +1000 and keeps -1000.
                                GlobalParam.b2dSlime.SetLinearVelocity(new Vec2(DashGetVelocity.X, GlobalParam.Plus_Velocity));
                                GlobalParam.Plus_Velocity = PLUSVELOCITY;
                                break;
                            case 1:
                                GlobalParam.b2dSlime.SetLinearVelocity(new Vec2(GlobalParam.Plus_Velocity, DashGetVelocity.Y));
                                break;
                            case 2:
                                GlobalParam.b2dSlime.SetLinearVelocity(new Vec2(DashGetVelocity.X, -GlobalParam.Plus_Velocity));
                                break;
                            case 3:
                                GlobalParam.b2dSlime.SetLinearVelocity(new Vec2(-GlobalParam.Plus_Velocity, DashGetVelocity.Y));
                                GlobalParam.Plus_Velocity = PLUSVELOCITY;
                                break;
                        }
                    }

                    // The right dash mirrors the left one with the opposite signs. A band other
                    // than 1 to 4 plays the sound and sets Flag but changes no velocity.
                    if (GlobalParam.OperationType == 2 && !Flag)
                    {
                        GlobalParam.Plus_Velocity = PLUSVELOCITY;
                        DashGetVelocity = GlobalParam.b2dSlime.GetLinearVelocity();
                        Flag = true;
                        GlobalParam.OperationType = 3;
                        GlobalParam.pSound_Quick.Play();
                        switch (GlobalParam.Gravity_Rot_Type)
                        {
                            case 4:
                                GlobalParam.b2dSlime.SetLinearVelocity(new Vec2(DashGetVelocity.X, GlobalParam.Plus_Velocity));
                                GlobalParam.Plus_Velocity = -PLUSVELOCITY;
                                break;
                            case 1:
                                GlobalParam.b2dSlime.SetLinearVelocity(new Vec2(GlobalParam.Plus_Velocity, DashGetVelocity.Y));
                                break;
                            case 2:
                                GlobalParam.b2dSlime.SetLinearVelocity(new Vec2(DashGetVelocity.X, -GlobalParam.Plus_Velocity));
                                break;
                            case 3:
                                GlobalParam.b2dSlime.SetLinearVelocity(new Vec2(-GlobalParam.Plus_Velocity, DashGetVelocity.Y));
                                GlobalParam.Plus_Velocity = -PLUSVELOCITY;
                                break;
                        }
                    }


                }
            }
        }

        /// <summary>
        /// Returns the dash to idle and clears Flag. It leaves Dash_Count, Plus_Velocity and any
        /// rumble as they are.
        /// </summary>
        public static void DashFlagInit()
        {
            GlobalParam.OperationType = 0;
            Flag = false;

        }

        /// <summary>
        /// Set at launch and cleared at schedule step 14. It blocks new presses and launches while
        /// true.
        /// </summary>
        private static bool Flag = false;
        /// <summary>
        /// The ball's velocity when the dash launched. Step 6 replaces one of its components with
        /// its absolute value.
        /// </summary>
        private static Vec2 DashGetVelocity = new Vec2(0.0f, 0.0f);

    }
}
