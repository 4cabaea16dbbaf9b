/*
 * Turns a Box2D body around a second body in phases driven by shared state in GlobalParam. Spin1
 * installs a fresh contact listener, halts the body and pins it to the other body with a revolute
 * joint. It also starts pad vibration and relabels matching contact bodies. Spin2 rotates the body
 * by 0.01 rad per call and sets SpinFlag to 3 at the target angle. Spin3 then destroys the joint,
 * sets the body's velocity to (-100, 0) and moves PlusAngle to the next turn's start. Calls must
 * go Spin1, Spin2 until done, then Spin3, since Joint2 is made in the first and destroyed in the
 * last.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Box2DX;
using Box2DX.Dynamics;
using Box2DX.Collision;
using Box2DX.Common;

namespace slime
{
    internal static class Spin
 {

     public static int spinAround = 0;

     /// <summary>
     /// Holds just one spin joint: a second Spin1 before Spin3 overwrites this reference.
     /// </summary>
     public static RevoluteJoint Joint2;

     /// <summary>
     /// User data is split by this divisor: the remainder is the code Spin1 tests and the quotient
     /// a separate number, e.g. 116 gives code 16 with quotient 1.
     /// </summary>
     public const int TYPE_CHANGE = 100;
     public static int get_data = 0;

     /// <summary>
     /// 回転を開始
     /// </summary>
     public static void Spin1(World world, Body Box, Body Box_S,int spinflag)
     {
         GlobalParam.b2dWorld.SetContactListener(new myContactListener());

         

         // Both velocities are zeroed before the joint is made, so the body enters the spin at
         // rest.
         Box.SetLinearVelocity(new Vec2(0, 0));
         Box.SetAngularVelocity(0);
         
           Joint2 = SpinJoint(Box, Box_S,world);

          GlobalParam.pSound_Vibration.Play();
          // Vibration starts at full strength on both motors; vibration_flag and the two levels
          // stay in shared state for code elsewhere to read.
          GlobalParam.vibration_flag = true;
          GlobalParam.vibration_L = 1f;
          GlobalParam.vibration_R = 1f;
          GamePad.SetVibration(PlayerIndex.One, GlobalParam.vibration_L,
            GlobalParam.vibration_R);
             


         for (int i = 0; i < Game1.numContactList; i++)
         {
             // && binds tighter than ||, so remainders 16 to 19 match on Shape1 alone, while 20 to
             // 23 match only when Shape2's user data divided by 100 is 1.
             if (((int)Game1.ContactList[i].Shape1.GetBody().GetUserData() % TYPE_CHANGE) == 16 ||
              17 == ((int)Game1.ContactList[i].Shape1.GetBody().GetUserData() % TYPE_CHANGE) ||
              ((int)Game1.ContactList[i].Shape1.GetBody().GetUserData() % TYPE_CHANGE) == 18 ||
              ((int)Game1.ContactList[i].Shape1.GetBody().GetUserData() % TYPE_CHANGE) == 19 ||

              (((int)Game1.ContactList[i].Shape1.GetBody().GetUserData() % TYPE_CHANGE) == 20 ||
              ((int)Game1.ContactList[i].Shape1.GetBody().GetUserData() % TYPE_CHANGE) == 21 ||
              ((int)Game1.ContactList[i].Shape1.GetBody().GetUserData() % TYPE_CHANGE) == 22 ||
              ((int)Game1.ContactList[i].Shape1.GetBody().GetUserData() % TYPE_CHANGE) == 23) &&
             1 == ((int)Game1.ContactList[i].Shape2.GetBody().GetUserData() / TYPE_CHANGE))
             {
                 // Only the matching contact's first body, the magnet, is relabelled, once for
                 // each match.
                 get_data = (int)Game1.ContactList[i].Shape1.GetBody().GetUserData();
                 // Shifting left then right by 6 keeps the low 26 bits and sign-extends bit 25, so
                 // values from 0 to 2^25-1 pass unchanged. Adding 1000 raises the quotient by 10
                 // and keeps the remainder: 116 becomes 1116, still code 16, now quotient 11.
                 get_data = get_data << 6 >> 6;
                 get_data += 1000;
                 Game1.ContactList[i].Shape1.GetBody().SetUserData(get_data);
             }
         }
              
     }


     /// <summary>
     /// 回転中
     /// </summary>
     public static int Spin2(World world, Body Box, Body Box_S,int spinflag)
     {
         switch (GlobalParam.SpinType)
         {
             case 0:
                 
                 // The assignment both updates the shared Gravity_Rot and passes the new angle;
                 // starting from 0 with PlusAngle 0, a quarter turn takes about 156 calls.
                 Box.SetXForm(Box.GetPosition(), GlobalParam.Gravity_Rot += 0.01f);
                 if (GlobalParam.Stage_Type != 1 && GlobalParam.Stage_Type != 5)
                 {

                     if (GlobalParam.Gravity_Rot >= 1.56 + GlobalParam.PlusAngle)
                     {
                         GlobalParam.ScrollPoint.X = Box.GetPosition().X;
                         GlobalParam.ScrollPoint.Y = Box.GetPosition().Y;
                         GlobalParam.SpinFlag = 3;
                     }
                 }else if (GlobalParam.Gravity_Rot >= 3.14 + GlobalParam.PlusAngle)
                 {
                     GlobalParam.ScrollPoint.X = Box.GetPosition().X;
                     GlobalParam.ScrollPoint.Y = Box.GetPosition().Y;
                     if (GlobalParam.Stage_Type == 1)
                     {
                         GlobalParam.ScrollPoint.X *= -1;
                         GlobalParam.gPos_EffectScroll.X = 4096 - GlobalParam.ScrollLimit.X;
                     }
                    
                     GlobalParam.SpinFlag = 3;
                 }
               
                 break;

         }

         return GlobalParam.SpinFlag;
     }

     /// <summary>
     /// 回転後ジョイント削除
     /// </summary>
     public static void Spin3(World world, Body Box, Body Box_S,int spinflag)
     {

         // Spin3 must run once for each Spin1, since Joint2 still refers to the joint after it is
         // destroyed here.
         world.DestroyJoint(Joint2);
         Box.SetLinearVelocity(new Vec2(-100, 0));

         switch (GlobalParam.SpinType)
         {
             case 0:
                 
                 if (GlobalParam.Stage_Type != 1 && GlobalParam.Stage_Type != 5 )
                 {
                     // PlusAngle follows Gravity_Rot's growth. The two turn lengths here must
                     // match the targets in Spin2 so the next turn's threshold lines up.
                     GlobalParam.PlusAngle += 1.57f;
                 }
                 else
                 {
                     // Example: on stage type 1, a first half turn ends near 3.14 and PlusAngle
                     // becomes 3.14, so the next turn ends at 6.28.
                     GlobalParam.PlusAngle += 3.14f;
                 }
                 
                 break;
             case 1:
                 // Spin2 has no branch for SpinType 1, so for this type the angle target moves
                 // back a quarter turn without any rotation being done in Spin2.
                 GlobalParam.PlusAngle -= 1.57f;
                 
                 break;
         }
     }

     /// <summary>
     /// ジョイントを回転
     /// </summary>
     public static RevoluteJoint SpinJoint(Body body1, Body body2,World world)
     {
         RevoluteJointDef rjd = new RevoluteJointDef();
         rjd.Body1 = body1;
         rjd.Body2 = body2;

         // The body2 anchor is body1's world position converted into body2's local frame, so the
         // pivot starts where body1's origin lies in the world.
         Vec2 pos = body1.GetPosition();
         rjd.LocalAnchor1 = body1.GetLocalCenter();//元ジョイント位置　重心
         rjd.LocalAnchor2 = body2.GetLocalPoint(pos);//回転ジョイント位置　ワールド位置からローカルへ変換
        
         RevoluteJoint joint = (RevoluteJoint)world.CreateJoint(rjd);

         return joint;
     }

    }
}
