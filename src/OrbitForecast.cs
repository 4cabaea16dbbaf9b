/*
 * Draws a dotted predicted path for the slime by running the real Box2D world forward and then
 * rewinding it. Orbit snapshots selected bodies by their position in the world's body list, marks
 * the slime with user data 2025 and puts every other body to sleep. It then steps the world ten
 * times, drawing one fading dot per step, restores the snapshot and sets the slime's user data to
 * 100. The snapshot arrays are indexed by list position, so the body list must keep its order from
 * snapshot to restore. ResetParameter reads the list index that Orbit adds to some bodies' user
 * data in steps of 10000.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;
using Box2DX.Common;
using Box2DX.Collision;
using Box2DX.Dynamics;

namespace slime
{
    static class OrbitForecast
    {
        //slime軌道予測
        public static void Orbit()
        {
            // Prediction runs only when Flag_Shot is not 1, Black_Flag, Red_Flag and GameWaitFlag
            // are 0 and Clear_Flag is false; otherwise only the contact-count reset at the end
            // happens.
            if (GlobalParam.Flag_Shot != 1 && GlobalParam.Black_Flag== 0 && !(GlobalParam.Clear_Flag) && GlobalParam.Red_Flag == 0 && GlobalParam.GameWaitFlag == 0)
            {
                Body BodyList = GlobalParam.b2dWorld.GetBodyList();
                // Starts as the list head, so if no body has hundreds digit 1 the head is the body
                // that gets drawn and finally given user data 100.
                Body Body_Slime_orbit = BodyList;

                // Each slot matches a body's position in the body list, not a count of saved
                // bodies, so slots of bodies that are not saved keep their default values.
                Vec2[] vel = new Vec2[1024 * 2];//速度代入用
                Vec2[] pos = new Vec2[1024 * 2];//位置代入用
                float[] rot = new float[1024 * 2];//角度代入用
                float[] rot_vel = new float[1024 * 2];//角速度用

                int i = 0;

                for (int k = 0; k < GlobalParam.b2dWorld.GetBodyCount(); k++)
                {
                    // Saves bodies with hundreds digit 1, 4, 5, 6 or 8, or ending in 44, since %
                    // 1000 % 100 equals % 100.
                    if (Convert.ToInt32(BodyList.GetUserData()) % 1000 / 100 == 1 || Convert.ToInt32(BodyList.GetUserData()) % 1000 / 100 == 6 || Convert.ToInt32(BodyList.GetUserData()) % 1000 / 100 == 4 || Convert.ToInt32(BodyList.GetUserData()) % 1000 / 100 == 5 || Convert.ToInt32(BodyList.GetUserData()) % 1000%100==44 || Convert.ToInt32(BodyList.GetUserData()) % 1000 / 100 == 8)
                    {
                        rot_vel[i] = BodyList.GetAngularVelocity();
                        rot[i] = BodyList.GetAngle();
                        pos[i] = BodyList.GetPosition();
                        vel[i] = BodyList.GetLinearVelocity();
                    }

                    //それ以外の物体を眠らせる
                    if (Convert.ToInt32(BodyList.GetUserData()) % 1000 / 100 != 1)
                    {
                        // Encodes the list index once into bodies ending in 44 or with hundreds
                        // digit 4 or 8 that carry no index yet. Adding i * 10000 leaves the lower
                        // digits intact: a body at index 3 with data 412 becomes 30412, still
                        // hundreds digit 4, and reads back as 30412 / 10000 = 3. Index 0 adds
                        // nothing, so that body stays without an index.
                        if ((Convert.ToInt32(BodyList.GetUserData()) % 100 == 44 || Convert.ToInt32(BodyList.GetUserData()) % 1000 / 100 == 4 || Convert.ToInt32(BodyList.GetUserData()) % 1000 / 100 == 8) && Convert.ToInt32(BodyList.GetUserData()) / 10000 == 0 && GlobalParam.SetDataFlag == false)
                        {
                            int set_data = Convert.ToInt32(BodyList.GetUserData());
                            set_data = set_data + (i * 10000);
                            BodyList.SetUserData(set_data);
                            if (k == GlobalParam.b2dWorld.GetBodyCount())
                            {
                                GlobalParam.SetDataFlag = true;
                            }
                        }
                       
                        // Every non-slime body sleeps during the prediction; the restore loop
                        // below wakes all of them.
                        BodyList.PutToSleep();
                    }
                    else
                    {
                        Body_Slime_orbit = BodyList;
                        // 2025 has hundreds digit 0, so during prediction the slime no longer
                        // matches hundreds-digit-1 tests; the restore loop and ResetParameter find
                        // it by this exact value.
                        Body_Slime_orbit.SetUserData(2025);
                    }
                    i++;

                    BodyList = BodyList.GetNext();
                }

                //軌道をシュミレートして予測線を出す
                BodyList = GlobalParam.b2dWorld.GetBodyList();
                int color = 100;
                // Ten steps of 0.1 each cover one second of simulated time. The alpha starts at
                // 100 and drops by 5 before each dot, so the dots fade from 95 to 50.
                for (int k = 0; k < 10; k++)
                {
                    GlobalParam.b2dWorld.Step(0.1f, 10, 10);
                    color -= 5;

                    // Stays the identity unless Gravity_Rot_Type is 1 to 4, in which case the
                    // switch below replaces it.
                    Matrix Rotation_mat = Matrix.CreateRotationZ(0);

                    Vec2 localposition = Body_Slime_orbit.GetPosition();//軌道予測と実際の画像との座標系の違い
                    // Converts world Y to screen Y: with a 480-pixel back buffer, a body at Y =
                    // 100 is drawn at 380.
                    localposition.Y = Game1.graphics.PreferredBackBufferHeight - localposition.Y;

                    // gPos_Box is shared and keeps the last predicted position after Orbit
                    // returns.
                    GlobalParam.gPos_Box.X = localposition.X;
                    GlobalParam.gPos_Box.Y = localposition.Y;

                    // Origin at the centre of the 32 by 32 source rectangle, so each dot is
                    // centred on, and rotated about, the predicted position.
                    Vec2 gBasePoint = new Vec2(16, 16);

                    // Places the dot relative to gPos_Center, then the shared BlockDraw_mat is
                    // applied on top.
                    Matrix OrbitPosition_mat = Matrix.CreateTranslation(
                            -GlobalParam.gPos_Center.X + GlobalParam.gPos_Box.X,
                            -GlobalParam.gPos_Center.Y + GlobalParam.gPos_Box.Y, 0);

                    Matrix Draw_mat = OrbitPosition_mat * GlobalParam.BlockDraw_mat;

                    //進行方向に合わせて回転
                    float angle;
                    // Rotates the dot to face the slime's velocity. Each gravity orientation swaps
                    // or negates the arguments to Atan2, for BallJump's bands 1 to 4.
                    switch (GlobalParam.Gravity_Rot_Type)
                    {
                        case 4:
                            angle = Convert.ToSingle(System.Math.Atan2(Body_Slime_orbit.GetLinearVelocity().X, Body_Slime_orbit.GetLinearVelocity().Y));
                            Rotation_mat = Matrix.CreateRotationZ(angle);
                            break;
                        case 1:
                            angle = Convert.ToSingle(System.Math.Atan2(Body_Slime_orbit.GetLinearVelocity().Y, Body_Slime_orbit.GetLinearVelocity().X));
                            Rotation_mat = Matrix.CreateRotationZ(-angle);
                            break;
                        case 2:
                            angle = Convert.ToSingle(System.Math.Atan2(Body_Slime_orbit.GetLinearVelocity().X, -Body_Slime_orbit.GetLinearVelocity().Y));
                            Rotation_mat = Matrix.CreateRotationZ(-angle);
                            break;
                        case 3:
                            angle = Convert.ToSingle(System.Math.Atan2(Body_Slime_orbit.GetLinearVelocity().Y, -Body_Slime_orbit.GetLinearVelocity().X));
                            Rotation_mat = Matrix.CreateRotationZ(angle);
                            break;
                    }

                    Matrix PlusAngle_mat = Matrix.CreateRotationZ(-GlobalParam.PlusAngle);
                    // XNA matrices multiply row vectors, so the dot is first turned to the
                    // velocity direction, then by -PlusAngle, then translated and transformed by
                    // BlockDraw_mat.
                    Draw_mat = Rotation_mat * PlusAngle_mat * Draw_mat;

                    GlobalParam.Point_SetColor.A = Convert.ToByte(color);
                    // Each dot gets its own Begin/End with this step's matrix; additive blending
                    // brightens where dots overlap.
                    Game1.spriteBatch.Begin(SpriteBlendMode.Additive,
                           SpriteSortMode.FrontToBack,
                           SaveStateMode.None,
                           Draw_mat);

                    Game1.spriteBatch.Draw(GlobalParam.pTexture_Orbit, new Vector2(0,
                        0),
                        new Rectangle(0, 0, 32, 32),
                    GlobalParam.Point_SetColor,
                                0,
                                new Vector2(gBasePoint.X, gBasePoint.Y),
                                1,
                                SpriteEffects.None,
                                0);
                    Game1.spriteBatch.End();
                }

                i = 0;
                BodyList = GlobalParam.b2dWorld.GetBodyList();

                //速度等の値を初期状態に戻す
                for (int k = 0; k < GlobalParam.b2dWorld.GetBodyCount(); k++)
                {
                    // Every body is woken, including any that were already asleep before Orbit
                    // ran.
                    BodyList.WakeUp();
                    // The slime is matched by 2025 here because its entry was saved while its
                    // hundreds digit was still 1; bodies carrying a list index still match, since
                    // the index sits above the hundreds digit.
                    if (Convert.ToInt32(BodyList.GetUserData())==2025 || Convert.ToInt32(BodyList.GetUserData()) % 1000 / 100 == 6 || Convert.ToInt32(BodyList.GetUserData()) % 1000 / 100 == 4 || Convert.ToInt32(BodyList.GetUserData()) % 1000 / 100 == 5 || Convert.ToInt32(BodyList.GetUserData()) % 1000 % 100 == 44 || Convert.ToInt32(BodyList.GetUserData()) % 1000 / 100 == 8)
                    {
                        BodyList.SetLinearVelocity(vel[i]);
                        BodyList.SetAngularVelocity(rot_vel[i]);
                        BodyList.SetXForm(pos[i], rot[i]);
                    }
                    i++;
                    BodyList = BodyList.GetNext();
                }
                // Whatever user data the slime had before, it leaves with exactly 100.
                Body_Slime_orbit.SetUserData(100);
            }

            // Clears the contact count on every call, whether or not the prediction ran, so
            // ContactCheck sees an empty buffer until new contacts are recorded.
            Game1.numContactList = 0;

        }

        //接触した物体を戻す
        public static void ResetParameter(Vec2[] vel,Vec2[] pos,float[]rot,float[]rot_vel)
        {
            int num;

            // Restores each Shape1 body that ends in 43 or has hundreds digit 4 and touches the
            // slime marked 2025, from the slot given by its user data / 10000. Data 30412 restores
            // from slot 3; data below 10000 restores from slot 0. The arrays must be indexed by
            // body list position, as Orbit's snapshot is.
            for (int ct = 0; ct < Game1.numContactList; ct++)
            {
                if ((Convert.ToInt32(Game1.ContactList[ct].Shape1.GetBody().GetUserData()) % 100 == 43) || (Convert.ToInt32(Game1.ContactList[ct].Shape1.GetBody().GetUserData()) % 1000 / 100 == 4))
                {
                    if ((Convert.ToInt32(Game1.ContactList[ct].Shape2.GetBody().GetUserData()) == 2025))
                    {
                        num = Convert.ToInt32(Game1.ContactList[ct].Shape1.GetBody().GetUserData()) / 10000;

                        Game1.ContactList[ct].Shape1.GetBody().SetAngularVelocity(rot_vel[num]);
                        Game1.ContactList[ct].Shape1.GetBody().SetLinearVelocity(vel[num]);
                        Game1.ContactList[ct].Shape1.GetBody().SetXForm(pos[num], rot[num]);
                    }                     
                }
            }
        }
    }
}
