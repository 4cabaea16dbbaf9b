/*
 * Manages pickup items: finds player-versus-item contacts in the frame's contact list, turns each
 * into an item effect, keeps timed effects applied to shared game parameters, and draws a
 * shrinking gauge for each running effect. ItemGet and ItemAdd mark an effect active and reset its
 * counter in ITEMADD, indexed by item type. ItemCount then applies the effect to GlobalParam on
 * each call and ends it when its counter passes its limit. ItemDraw reads the same counters to
 * shrink the gauge bars, and ItemInit puts every timed effect's parameter back to neutral.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

using Box2DX;
using Box2DX.Collision;
using Box2DX.Common;
using Box2DX.Dynamics;
using Box2DX.Joints;

namespace slime
{
    static class Item
    {
        /// <summary>
        /// Picks the type given by the random item (tag 255); it is created once, when the class is
        /// first used.
        /// </summary>
        static Random Rand = new Random();
        /// <summary>
        /// State of one item type: active means its effect is pending or running, and count is how
        /// many ItemCount calls it has run since pickup.
        /// </summary>
        struct _Item { public bool active; public int count; };

        /// <summary>
        /// Indexed directly by item type 1 to 8; every loop starts at 1 or 2, so slot 0 is never
        /// used.
        /// </summary>
        static _Item[] ITEMADD = new _Item[ITEM_MAX];

        /// <summary>
        /// Holds the most recently picked type; ItemAdd takes the type as a parameter, so this
        /// field only carries it between steps inside ItemGet.
        /// </summary>
        private static int item_type = 0; //get item type
        /// <summary>
        /// Source row of the gauge fill in the item bar texture; the empty frame sits in the
        /// 16-pixel row above it.
        /// </summary>
        private static int itembar_y = 16; //progress bar Y
        /// <summary>
        /// Visible fill widths in pixels: x1 for the rotation pair (types 2 and 3), x2 for the jump
        /// pair (4 and 5), x3 for the gravity pair (6 and 7). Each pair shares one width because
        /// ItemAdd lets only one of a pair run at a time.
        /// </summary>
        private static int itembar_x1 = 32, itembar_x2 = 32, itembar_x3 = 32; //progress bar X

        private const int ITEM_MAX = 100;
        /// <summary>
        /// Duration in ItemCount calls used only by the gravity items; 900 is 15 seconds if
        /// ItemCount runs 60 times a second.
        /// </summary>
        private const int ITEM_COUNT = 900; //item count

        /* item */
        public static void ItemGet(Body body)
        {
            //アイテムと主人公の接触判定
            for (int i = 0; i < Game1.numContactList; i++)
            {
                // Read from Shape1 whichever role it has, so the flares appear at Shape1's body,
                // which may be the player rather than the item.
                Vec2 ItemPos = Game1.ContactList[i].Shape1.GetBody().GetPosition();
                // The item is whichever body of the pair is not the player's. Its tag is cleared
                // when it is taken, so a second contact with it in this list matches nothing.
                Body ItemBody = (int)Game1.ContactList[i].Shape1.GetBody().GetUserData() % 1000 / 100 == 1 ? Game1.ContactList[i].Shape2.GetBody() : Game1.ContactList[i].Shape1.GetBody();

                // A tag whose hundreds digit is 1 marks the player, e.g. 1123 % 1000 = 123 and 123
                // / 100 = 1. An item matches on its last three digits, so a tag of 250 or 1250
                // both give 250. Both orders of the pair are tested because either shape can be
                // the player.
                if ((((int)(Game1.ContactList[i].Shape1.GetBody().GetUserData()) % 1000 / 100 == 1) && (int)Game1.ContactList[i].Shape2.GetBody().GetUserData() % 1000 == 250) ||
                    (((int)(Game1.ContactList[i].Shape1.GetBody().GetUserData()) % 1000 == 250) && (int)Game1.ContactList[i].Shape2.GetBody().GetUserData() % 1000 / 100 == 1))
                {
                    // Life is not added here; ItemCount applies it on its next call and then
                    // clears the flag.
                    item_type = 1; //Life
                    //アイテムの取得メソッド
                    ItemAdd(item_type);
                    // Shows the message for the type that was picked, so for the random item it
                    // names the rolled effect.
                    Effect.ItemMesOn(item_type);

                    // Twenty flare effects are started at the same point each time an item is
                    // taken.
                    for (int j = 0; j < 20; j++)
                        Effect.FlareOn(ItemPos);

                    //衝突したボディを物理エンジンから消す
                    GlobalParam.b2dWorld.DestroyBody(ItemBody);
                    ItemBody.SetUserData(0);
                }
                else if ((((int)(Game1.ContactList[i].Shape1.GetBody().GetUserData()) % 1000 / 100 == 1) && (int)Game1.ContactList[i].Shape2.GetBody().GetUserData() % 1000 == 251) ||
                    (((int)(Game1.ContactList[i].Shape1.GetBody().GetUserData()) % 1000 == 251) && (int)Game1.ContactList[i].Shape2.GetBody().GetUserData() % 1000 / 100 == 1))
                {
                    item_type = 2; //Rot1a
                    //アイテムの取得メソッド
                    ItemAdd(item_type);
                    Effect.ItemMesOn(item_type);

                    for (int j = 0; j < 20; j++)
                        Effect.FlareOn(ItemPos);

                    //衝突したボディを物理エンジンから消す
                    GlobalParam.b2dWorld.DestroyBody(ItemBody);
                    ItemBody.SetUserData(0);
                }
                else if ((((int)(Game1.ContactList[i].Shape1.GetBody().GetUserData()) % 1000 / 100 == 1) && (int)Game1.ContactList[i].Shape2.GetBody().GetUserData() % 1000 == 252) ||
                    (((int)(Game1.ContactList[i].Shape1.GetBody().GetUserData()) % 1000 == 252) && (int)Game1.ContactList[i].Shape2.GetBody().GetUserData() % 1000 / 100 == 1))
                {
                    item_type = 3; //Rot1b
                    //アイテムの取得メソッド
                    ItemAdd(item_type);
                    Effect.ItemMesOn(item_type);

                    for (int j = 0; j < 20; j++)
                        Effect.FlareOn(ItemPos);

                    //衝突したボディを物理エンジンから消す
                    GlobalParam.b2dWorld.DestroyBody(ItemBody);
                    ItemBody.SetUserData(0);
                }
                else if ((((int)(Game1.ContactList[i].Shape1.GetBody().GetUserData()) % 1000 / 100 == 1) && (int)Game1.ContactList[i].Shape2.GetBody().GetUserData() % 1000 == 253) ||
                    (((int)(Game1.ContactList[i].Shape1.GetBody().GetUserData()) % 1000 == 253) && (int)Game1.ContactList[i].Shape2.GetBody().GetUserData() % 1000 / 100 == 1))
                {
                    item_type = 4; //Jump1a
                    //アイテムの取得メソッド
                    ItemAdd(item_type);
                    Effect.ItemMesOn(item_type);

                    for (int j = 0; j < 20; j++)
                        Effect.FlareOn(ItemPos);

                    //衝突したボディを物理エンジンから消す
                    GlobalParam.b2dWorld.DestroyBody(ItemBody);
                    ItemBody.SetUserData(0);
                }
                else if ((((int)(Game1.ContactList[i].Shape1.GetBody().GetUserData()) % 1000 / 100 == 1) && (int)Game1.ContactList[i].Shape2.GetBody().GetUserData() % 1000 == 254) ||
                    (((int)(Game1.ContactList[i].Shape1.GetBody().GetUserData()) % 1000 == 254) && (int)Game1.ContactList[i].Shape2.GetBody().GetUserData() % 1000 / 100 == 1))
                {
                    item_type = 5; //Jump1b
                    //アイテムの取得メソッド
                    ItemAdd(item_type);
                    Effect.ItemMesOn(item_type);

                    for (int j = 0; j < 20; j++)
                        Effect.FlareOn(ItemPos);

                    //衝突したボディを物理エンジンから消す
                    GlobalParam.b2dWorld.DestroyBody(ItemBody);
                    ItemBody.SetUserData(0);
                }
                else if ((((int)(Game1.ContactList[i].Shape1.GetBody().GetUserData()) % 1000 / 100 == 1) && (int)Game1.ContactList[i].Shape2.GetBody().GetUserData() % 1000 == 255) ||
                    (((int)(Game1.ContactList[i].Shape1.GetBody().GetUserData()) % 1000 == 255) && (int)Game1.ContactList[i].Shape2.GetBody().GetUserData() % 1000 / 100 == 1))
                {
                    // Rand.Next() is never negative, so % 8 gives 0 to 7 and +1 gives 1 to 8. This
                    // is the only tag that can give gravity up or down (6, 7) or MP recovery (8).
                    item_type = (Rand.Next() % 8) + 1; //Random
                    //アイテムの取得メソッド
                    ItemAdd(item_type);
                    Effect.ItemMesOn(item_type);

                    for (int j = 0; j < 20; j++)
                        Effect.FlareOn(ItemPos);

                    //衝突したボディを物理エンジンから消す
                    GlobalParam.b2dWorld.DestroyBody(ItemBody);
                    ItemBody.SetUserData(0);
                }
            }
        }

        /* 取得したアイテムの効果判別と残り時間制限 */
        public static void ItemAdd(int item_type)
        {
            // Scanning for the slot equal to item_type means a type outside 1 to 99 matches
            // nothing, and the call then has no effect.
            for (int i = 1; i < ITEM_MAX; ++i)
            {
                if (item_type == i)
                {
                    ITEMADD[i].active = true;
                    // Resetting the counter lets picking up the same item again restart its full
                    // duration and, through the bar width reset below, a full gauge.
                    ITEMADD[i].count = 0;
                    switch (i)
                    {
                        // Rotation up and down both write Rot_Power, so taking one cancels the
                        // other. Rot_Power keeps the old item's value until the next ItemCount
                        // call writes the new one.
                        case 2:
                            itembar_x1 = 32;
                            if (ITEMADD[3].active == true)
                                ITEMADD[3].active = false;
                            break;

                        case 3:
                            // Same gauge reset as case 2, because both rotation items draw from
                            // itembar_x1.
                            itembar_x1 = 32;
                            if (ITEMADD[2].active == true)
                                ITEMADD[2].active = false;
                            break;

                        // Jump up and down both write Jump_Power and share itembar_x2, so taking
                        // one cancels the other and refills the shared bar.
                        case 4:
                            itembar_x2 = 32;
                            if (ITEMADD[5].active == true)
                                ITEMADD[5].active = false;
                            break;

                        case 5:
                            itembar_x2 = 32;
                            if (ITEMADD[4].active == true)
                                ITEMADD[4].active = false;
                            break;

                        case 6:
                            // Gravity pair: both write Gravity_Moving.Y, so only one may run.
                            itembar_x3 = 32;
                            if (ITEMADD[7].active == true)
                                ITEMADD[7].active = false;
                            break;

                        case 7:
                            itembar_x3 = 32;
                            if (ITEMADD[6].active == true)
                                ITEMADD[6].active = false;
                            break;
                    }
                }
            }
        }

        /* 制限時間ごとの効果を解除 */
        public static void ItemCount()
        {
            // Must run once per update for durations to hold, because each active timed item
            // rewrites its parameter and advances its counter on every call.
            for (int i = 1; i < ITEM_MAX; ++i)
            {
                if (ITEMADD[i].active == true)
                {
                    switch (i)
                    {
                        case 1: /* 体力 */
                            // Adds 3000 up to a cap of 10000: 6500 becomes 9500, while 8000 would
                            // pass the cap and is set to 10000.
                            if (GlobalParam.Life_X <= 7000.0f)
                                GlobalParam.Life_X += 3000.0f;
                            else
                                GlobalParam.Life_X = 10000.0f;

                            // Life is one-shot: it is applied on the first call after pickup and
                            // switched off in the same call.
                            ITEMADD[i].active = false;
                            break;

                        case 2: /* 回転率UP */
                            // Written on every call while active, so the effect holds for the
                            // whole duration and ends only when the neutral 1.0 is written back
                            // below.
                            GlobalParam.Rot_Power = 2.0f;
                            ITEMADD[i].count++;
                            // The check comes after the increment, so the effect ends on the
                            // 1801st call after pickup, which is 30 seconds at 60 calls a second.
                            if (ITEMADD[i].count > 30 * 60)
                            {
                                GlobalParam.Rot_Power = 1.0f;
                                ITEMADD[i].active = false;
                            }
                            break;

                        case 3: /* 回転率DOWN */
                            GlobalParam.Rot_Power = 0.5f;
                            ITEMADD[i].count++;
                            // Rotation down lasts 600 calls, a third of rotation up.
                            if (ITEMADD[i].count > 10 * 60)
                            {
                                GlobalParam.Rot_Power = 1.0f;
                                ITEMADD[i].active = false;
                            }
                            break;

                        case 4: /* ジャンプ力UP */
                            // 300 is the boosted jump power and 270 the neutral value restored
                            // when the effect ends; jump down below uses 220.
                            GlobalParam.Jump_Power = 300;
                            ITEMADD[i].count++;
                            if (ITEMADD[i].count > 30 * 60)
                            {
                                GlobalParam.Jump_Power = 270;
                                ITEMADD[i].active = false;
                            }
                            break;

                        case 5: /* ジャンプ力DOWN */
                            GlobalParam.Jump_Power = 220;
                            ITEMADD[i].count++;
                            if (ITEMADD[i].count > 10 * 60)
                            {
                                GlobalParam.Jump_Power = 270;
                                ITEMADD[i].active = false;
                            }
                            break;

                        case 6: /* 重力UP */
                            // Gravity_Moving.Y is negative, so -250 pulls harder than the neutral
                            // -200 and -150 pulls less. The play frame turns it into the world's
                            // gravity.
                            GlobalParam.Gravity_Moving.Y = -250;
                            ITEMADD[i].count++;
                            // Both gravity items last ITEM_COUNT calls and end by restoring the
                            // neutral -200.
                            if (ITEMADD[i].count > ITEM_COUNT)
                            {
                                GlobalParam.Gravity_Moving.Y = -200;
                                ITEMADD[i].active = false;
                            }
                            break;

                        case 7: /* 重力DOWN */
                            GlobalParam.Gravity_Moving.Y = -150;
                            ITEMADD[i].count++;
                            if (ITEMADD[i].count > ITEM_COUNT)
                            {
                                GlobalParam.Gravity_Moving.Y = -200;
                                ITEMADD[i].active = false;
                            }
                            break;

                        case 8: /* MP回復 */
                            // Adds 50 up to a cap of 100: 30 becomes 80, while 70 would pass the
                            // cap and is set to 100.
                            if (GlobalParam.Mp_X <= 50.0f)
                                GlobalParam.Mp_X += 50.0f;
                            else
                                GlobalParam.Mp_X = 100.0f;

                            ITEMADD[i].active = false;
                            break;
                    }
                }
            }
        }

        /* 取得したアイテムの効果ゲージ表示 */
        public static void ItemDraw()
        {
            // Reads the counters that ItemCount advances but never changes them. Types 1 and 8
            // have no case here, so one-shot items draw no gauge.
            for (int i = 1; i < ITEM_MAX; ++i)
            {
                if (ITEMADD[i].active == true)
                {
                    // Source rectangles for the effect icons, all cut from the map tip texture.
                    Rectangle rIcon1 = new Rectangle(96, 192, 32, 32);/* Rot1a */
                    Rectangle rIcon2 = new Rectangle(128, 192, 32, 32);/* Rot1b */
                    Rectangle rIcon3 = new Rectangle(160, 192, 32, 32);/* Jump1a */
                    Rectangle rIcon4 = new Rectangle(192, 192, 32, 32);/* Jump1b */
                    Rectangle rIcon5 = new Rectangle(64, 32, 32, 32);/* Gravity1 */
                    Rectangle rIcon6 = new Rectangle(64, 0, 32, 32);/* Gravity2 */
                    // The empty gauge frame; the fill drawn over it at the same position comes
                    // from the row below.
                    Rectangle rIcon7 = new Rectangle(0, 0, 32, 16);/* ゲージ表示 */
                    // The fill's source width is the shared bar width, so the bar shrinks from the
                    // right as the width drops.
                    Rectangle rBar1 = new Rectangle(0, itembar_y, itembar_x1, 16);/* ゲージ変動1 */
                    Rectangle rBar2 = new Rectangle(0, itembar_y, itembar_x2, 16);/* ゲージ変動2 */
                    Rectangle rBar3 = new Rectangle(0, itembar_y, itembar_x3, 16);/* ゲージ変動3 */

                    switch (i)
                    {
                        case 2:
                            // The divisors make about 31 steps across a duration. Multiples of 58
                            // from 58 to 1798 give 31 decrements, taking the 32-pixel bar to 1
                            // just before the 1800-count limit, provided the count is drawn once
                            // per value.
                            if (ITEMADD[i].count % 58 == 0)
                                itembar_x1--;
                            // Each active item opens and closes its own sprite batch, so several
                            // running effects give several batches per frame.
                            Game1.spriteBatch.Begin();
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, new Vector2(600, 45), rIcon1, Color.White);
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemBar, new Vector2(600, 80), rIcon7, Color.White);
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemBar, new Vector2(600, 80), rBar1, Color.White);
                            Game1.spriteBatch.End();
                            break;

                        case 3:
                            // 19 × 31 = 589 fits inside the 600-count rotation-down duration, so
                            // this bar also drops about 31 pixels.
                            if (ITEMADD[i].count % 19 == 0)
                                itembar_x1--;
                            Game1.spriteBatch.Begin();
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, new Vector2(600, 45), rIcon2, Color.White);
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemBar, new Vector2(600, 80), rIcon7, Color.White);
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemBar, new Vector2(600, 80), rBar1, Color.White);
                            Game1.spriteBatch.End();
                            break;

                        case 4:
                            if (ITEMADD[i].count % 58 == 0)
                                itembar_x2--;
                            Game1.spriteBatch.Begin();
                            // Jump gauges sit 50 pixels to the right of the rotation gauges, and
                            // gravity gauges 50 further at x = 700.
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, new Vector2(650, 45), rIcon3, Color.White);
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemBar, new Vector2(650, 80), rIcon7, Color.White);
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemBar, new Vector2(650, 80), rBar2, Color.White);
                            Game1.spriteBatch.End();
                            break;

                        case 5:
                            if (ITEMADD[i].count % 19 == 0)
                                itembar_x2--;
                            Game1.spriteBatch.Begin();
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, new Vector2(650, 45), rIcon4, Color.White);
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemBar, new Vector2(650, 80), rIcon7, Color.White);
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemBar, new Vector2(650, 80), rBar2, Color.White);
                            Game1.spriteBatch.End();
                            break;

                        case 6:
                            // 29 × 31 = 899 fits the 900-count gravity duration, giving the same
                            // 31 steps.
                            if (ITEMADD[i].count % 29 == 0)
                                itembar_x3--;
                            Game1.spriteBatch.Begin();
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, new Vector2(700, 45), rIcon5, Color.White);
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemBar, new Vector2(700, 80), rIcon7, Color.White);
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemBar, new Vector2(700, 80), rBar3, Color.White);
                            Game1.spriteBatch.End();
                            break;

                        case 7:
                            if (ITEMADD[i].count % 29 == 0)
                                itembar_x3--;
                            Game1.spriteBatch.Begin();
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, new Vector2(700, 45), rIcon6, Color.White);
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemBar, new Vector2(700, 80), rIcon7, Color.White);
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemBar, new Vector2(700, 80), rBar3, Color.White);
                            Game1.spriteBatch.End();
                            break;
                    }
                }
            }
        }

        /* 取得したアイテムの初期化 */
        public static void ItemInit()
        {
            // Starts at 2, so a Life or MP pickup still waiting for ItemCount stays active and is
            // applied later. Counters and bar widths are left as they are, since ItemAdd resets
            // both on the next pickup.
            for (int i = 2; i < ITEM_MAX; ++i)
            {
                if (ITEMADD[i].active == true)
                {
                    switch (i)
                    {
                        case 2:
                            // Writes the same neutral values ItemCount restores at the end of a
                            // normal duration, so a cut-short effect leaves the parameters as a
                            // completed one would.
                            GlobalParam.Rot_Power = 1.0f;
                            ITEMADD[i].active = false;
                            break;

                        case 3:
                            GlobalParam.Rot_Power = 1.0f;
                            ITEMADD[i].active = false;
                            break;

                        case 4:
                            GlobalParam.Jump_Power = 270;
                            ITEMADD[i].active = false;
                            break;

                        case 5:
                            GlobalParam.Jump_Power = 270;
                            ITEMADD[i].active = false;
                            break;

                        case 6:
                            GlobalParam.Gravity_Moving.Y = -200;
                            ITEMADD[i].active = false;
                            break;

                        case 7:
                            GlobalParam.Gravity_Moving.Y = -200;
                            ITEMADD[i].active = false;
                            break;
                    }
                }
            }
        }
    }
}
