/*
 * Runs per-frame stage effects by scanning Game1's contact list and reading each Box2D body's
 * integer user data as a digit-coded tag. Deterioration adds 1000 to a matching tag, which sets
 * its thousands digit to 1. block_delete skips tags with that digit and otherwise destroys a
 * touched body's first joint so it falls. Bumper launches the slime from Check.ContactCheck's
 * result and advances a shared GlobalParam counter.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Dynamics;
using Box2DX.Common;

namespace slime //全ギミック統合
{
    static class Gimmick
    {
        /// <summary>
        /// 岩踏み
        /// </summary>
        public static void Deterioration()
        {
            int num = 0;

            //body同士で当たっていたら足場が劣化する
            for (int i = 0; i < Game1.numContactList; ++i)
            {
                // Matches when Shape1's tag ends in 44 with thousands digit 0 and Shape2's tag is
                // 100 to 199. For example, 44 qualifies but 1044 does not, so each body is raised
                // only once.
                if (((int)Game1.ContactList[i].Shape1.GetBody().GetUserData() % 100 == 44) && (((int)Game1.ContactList[i].Shape1.GetBody().GetUserData() % 10000) / 1000 == 0) && ((int)Game1.ContactList[i].Shape2.GetBody().GetUserData() / 100 == 1))
                {
                    num = (int)Game1.ContactList[i].Shape1.GetBody().GetUserData();
                    num += 1000;//岩オブジェクトナンバーを1000動かす
                    Game1.ContactList[i].Shape1.GetBody().SetUserData(num);
                }
            }
        }
        /// <summary>
        /// ブロック消す
        /// </summary>
        public static void block_delete()
        {
            for (int i = 0; i < Game1.numContactList; ++i)
            {
                // Since % 1000 % 100 equals % 100, this matches any tag ending in 44, 45 or 46.
                if (((int)Game1.ContactList[i].Shape1.GetBody().GetUserData() % 1000 % 100 == 44) || ((int)Game1.ContactList[i].Shape1.GetBody().GetUserData() % 1000 % 100 == 45) || ((int)Game1.ContactList[i].Shape1.GetBody().GetUserData() % 1000 % 100 == 46))
                {
                    // A tag of 1044, as left by Deterioration, gives 1 here and is skipped, while
                    // 44 or 2044 give 0 and 2 and go on.
                    if (((int)Game1.ContactList[i].Shape1.GetBody().GetUserData() % 10000) / 1000 != 1)
                    {
                        if ((int)Game1.ContactList[i].Shape2.GetBody().GetUserData() % 1000 / 100 == 1 && Game1.ContactList[i].Shape1.GetBody().GetJointList() != null)
                        {
                            // Destroys only the first joint in the rock's list; a rock that has
                            // already dropped has none left and is passed over.
                            GlobalParam.b2dWorld.DestroyJoint(Game1.ContactList[i].Shape1.GetBody().GetJointList().Joint);

                            //効果音(落下)
                            GlobalParam.pSound_Fall.Play();
                        }

                    }
                }
            }
        }
        /// <summary>
        /// バンパー
        /// </summary>
        public static void Bumper()
        {
            // Any result other than 1 or 2 leaves the slime's velocity untouched.
            switch (Convert.ToInt32(Check.ContactCheck(0, 1, 6)))
            {
                case 1:    //左にジャンプ
                    //効果音(バウンド)
                    if (GlobalParam.Player_Hit_Bump.State == Microsoft.Xna.Framework.Audio.SoundState.Stopped)
                    {
                        GlobalParam.Player_Hit_Bump.Play();
                    }
                    // Replaces the whole velocity, so earlier motion is discarded; case 2 only
                    // flips x to -300.
                    GlobalParam.b2dSlime.SetLinearVelocity(new Vec2(300, 300));
                    break;
                case 2:    //右にジャンプ
                    //効果音(バウンド)
                    if (GlobalParam.Player_Hit_Bump.State == Microsoft.Xna.Framework.Audio.SoundState.Stopped)
                    {
                        GlobalParam.Player_Hit_Bump.Play();
                    }
                    GlobalParam.b2dSlime.SetLinearVelocity(new Vec2(-300, 300));
                    break;
            }
            if (GlobalParam.Bumper_Flag == true)
            {
                // Counts 1 to 121: 120 becomes 121, then 121 resets to 0 and increments to 1.
                if (GlobalParam.Bumper_Count > 120)
                {
                    GlobalParam.Bumper_Count = 0;
                }

                GlobalParam.Bumper_Count++;
            }
        }
    }
}
