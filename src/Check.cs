/*
 * Answers questions about the contacts buffered in Game1.ContactList by reading each body's
 * integer user data as digit fields: the hundreds digit (data % 1000 / 100), the last two digits
 * (data % 100) and everything from the hundreds up (data / 100). ContactCheck picks one test by
 * its mode argument, scans entries 0 to Game1.numContactList - 1, and returns a float that is 0
 * when nothing matched. Most modes only look at which body is Shape1 and which is Shape2, so a
 * pair recorded in the other order is not seen; mode 4 tests both orders. Mode 2 also writes the
 * shared spin_type field.
 */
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
    static class Check
    {
        /// <summary>
        /// Written only by mode 2 of ContactCheck when a contact ending in 16 to 23 matches;
        /// otherwise it keeps whatever value it last had, starting from the default 0.
        /// </summary>
        public static int spin_type;//0以下なら右回転、1なら左回転

        /// <summary>
        /// body_data1 is read only by mode 0 and as the gate of mode 4; body_data2 only by modes 0,
        /// 2 and 5. Any mode outside 0 to 7 skips every test and returns 0. A match never stops the
        /// scan, so where different entries would give different values, the last matching entry in
        /// the buffer decides the result.
        /// </summary>
        public static float ContactCheck(int body_data1, int body_data2,int mode)
        {
            float flag = 0;

            // A new myContactListener replaces the world's contact listener on every call,
            // whatever the mode.
            GlobalParam.b2dWorld.SetContactListener(new myContactListener());
            switch (mode)
            {
                // Compares hundreds digits only, so user data 12105 and 105 both count as 1. The
                // result is the Shape1 body's Y position rather than a 0/1 flag, so a matching
                // body at Y = 0 looks the same as no match.
                case 0:
                    for (int ct = 0; ct < Game1.numContactList; ct++)
                    {
                        if ((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 1000 / 100 == body_data1 && (int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() % 1000 / 100 == body_data2)
                        {
                            flag = Game1.ContactList[ct].Shape1.GetBody().GetPosition().Y;
                        }
                        else if (ct == Game1.numContactList - 1)
                        {
                            // A last entry that fails to match keeps an earlier entry's match.
                            // With an empty buffer the loop never runs and the result is 0.
                            return flag;
                        }
                    }
                    break;
                // Shape1's last two digits must be 44, 45, 46 or 48, and Shape2's data / 100 must
                // be exactly 1, which for non-negative data means 100 to 199; data 2025 gives 20
                // and fails. 48 yields 2, the other three yield 1.
                case 1:
                    for (int ct = 0; ct < Game1.numContactList; ct++)
                    {
                        if ((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 44 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 45 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 46 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 48)
                        {
                            if ((int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() / 100 == 1)
                            {
                                if ((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 48)
                                {
                                    flag = 2;
                                }
                                else
                                {
                                    flag = 1;
                                }
                            }
                        }
                    }
                    break;
                // Shape1 must end in 16 to 23 and be below 1000 (data / 1000 == 0), and Shape2's
                // data / 100 must equal body_data2. The inner branches cover the whole 16 to 23
                // range, so every match also sets spin_type: data 18 gives 0, data 21 gives 1.
                case 2:
                    for (int ct = 0; ct < Game1.numContactList; ct++)
                    {
                        if ((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 16 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 17 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 18 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 19 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 20 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 21 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 22 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 23)
                        {
                            if ((int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() / 100 == body_data2 && (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() / 1000 == 0)
                            {
                                flag = 1;

                                // マグネットに付けた合図で左右判定
                                if ((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 16 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 17 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 18 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 19)
                                {
                                    spin_type = 0;
                                }
                                else if ((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 20 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 21 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 22 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 23)
                                {
                                    spin_type = 1;
                                }
                            }
                        }
                    }
                    break;
                // Ignores both body arguments. It needs a contact between two bodies whose
                // hundreds digit is 1, with the normal sign chosen by Gravity_Rot_Type: 1 needs
                // Normal.Y > 0, 2 needs Normal.X > 0, 3 needs Normal.Y < 0, 4 needs Normal.X < 0.
                // Any other Gravity_Rot_Type leaves the result 0.
                case 3:
                    for (int ct = 0; ct < Game1.numContactList; ct++)
                    {
                        switch (GlobalParam.Gravity_Rot_Type)
                        {
                            case 1:
                                if (((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 && (int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[ct].Normal.Y > 0) || ((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 && (int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[ct].Normal.Y > 0))
                                {
                                    flag = 1;
                                }
                                break;
                            case 2:
                                if (((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 && (int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[ct].Normal.X > 0) || ((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 && (int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[ct].Normal.X > 0))
                                {
                                    flag = 1;
                                }
                                break;
                            case 3:
                                if (((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 && (int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[ct].Normal.Y < 0) || ((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 && (int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[ct].Normal.Y < 0))
                                {
                                    flag = 1;
                                }
                                break;
                            case 4:
                                if (((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 && (int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[ct].Normal.X < 0) || ((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 && (int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[ct].Normal.X < 0))
                                {
                                    flag = 1;
                                }
                                break;
                        }
                    }
                    break;
                // Does anything only when body_data1 is 4; any other value leaves every entry
                // untested and the result 0. The pair must be one body with hundreds digit 4 and
                // one with hundreds digit 1, in either shape order, under the same normal-sign
                // rule per Gravity_Rot_Type as mode 3.
                case 4:
                    for (int ct = 0; ct < Game1.numContactList; ct++)
                    {
                        if (body_data1 == 4)
                        {
                            switch (GlobalParam.Gravity_Rot_Type)
                            {
                                case 1:
                                    if (((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 1000 / 100 == 4 && (int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[ct].Normal.Y > 0) || ((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 && (int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() % 1000 / 100 == 4 && Game1.ContactList[ct].Normal.Y > 0))
                                    {
                                        flag = 1;
                                    }
                                    break;
                                case 2:
                                    if (((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 1000 / 100 == 4 && (int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[ct].Normal.X > 0) || ((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 && (int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() % 1000 / 100 == 4 && Game1.ContactList[ct].Normal.X > 0))
                                    {
                                        flag = 1;
                                    }
                                    break;
                                case 3:
                                    if (((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 1000 / 100 == 4 && (int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[ct].Normal.Y < 0) || ((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 && (int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() % 1000 / 100 == 4 && Game1.ContactList[ct].Normal.Y < 0))
                                    {
                                        flag = 1;
                                    }
                                    break;
                                case 4:
                                    if (((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 1000 / 100 == 4 && (int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[ct].Normal.X < 0) || ((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 && (int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() % 1000 / 100 == 4 && Game1.ContactList[ct].Normal.X < 0))
                                    {
                                        flag = 1;
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                // Matches a Shape1 ending in 80 against a Shape2 whose data / 100 equals
                // body_data2; with body_data2 = 1, data 150 passes but 1150 gives 11 and fails.
                case 5:
                    for (int ct = 0; ct < Game1.numContactList; ct++)
                    {
                        if ((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 80 && (int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() / 100 == body_data2)
                        {
                            flag = 1;
                        }
                    }
                    break;
                // Shape1 ending in 42 gives 1 and ending in 43 gives 2, provided Shape2's data /
                // 100 is exactly 1.
                case 6:
                    for (int ct = 0; ct < Game1.numContactList; ct++)
                    {
                        if ((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 42 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 43)
                        {
                            if ((int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() / 100 == 1)
                            {
                                if ((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 42)
                                {
                                    flag = 1;
                                }
                                else
                                {
                                    flag = 2;
                                }
                            }
                        }
                    }
                    break;
                // Runs the same test as mode 1, so modes 1 and 7 return the same value for the
                // same buffer.
                case 7:
                    for (int ct = 0; ct < Game1.numContactList; ct++)
                    {
                        if ((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 44 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 45 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 46 || (int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 48)
                        {
                            if ((int)Game1.ContactList[ct].Shape2.GetBody().GetUserData() / 100 == 1)
                            {
                                if ((int)Game1.ContactList[ct].Shape1.GetBody().GetUserData() % 100 == 48)
                                {
                                    flag = 2;
                                }
                                else
                                {
                                    flag = 1;
                                }
                            }
                        }
                    }
                    break;
            }
            // Float so that mode 0 can carry a Y coordinate; every other mode returns only 0, 1 or
            // 2.
            return flag;
        }
    }
}
