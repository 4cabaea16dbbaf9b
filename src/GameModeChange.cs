/*
 * Per-frame update logic for play, the result screen and goal or drop-out detection, with all
 * state kept in static GlobalParam fields that these methods and the drawing and effect code
 * share. During play, GameModeShift_Case1 advances the black fade, applies the retry or give-up
 * choice once Red_Flag reaches 3, turns zero life into a game over, reads the stick and A button
 * for the game-over menu, and runs the bar blink and help-frame timers. GameModeShift_Case2 fades
 * the score window through four phases that compute and add the stage bonus. It then waits for A
 * and either starts the next stage or plays a timed end roll that ends by returning to mode 0.
 * GameModeShift_Case3 latches the goal overlap and scans contacts for a drop-out, and both paths
 * stop the main music, change the sprite and pin the slime with a joint. Red_Flag goes 0, then 1
 * on a defeat, then 2 when a choice is made here, and 3 is read here but not set.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using Box2DX.Common;
using Box2DX.Collision;
using Box2DX.Dynamics;
using Box2DX.Controllers;
using Box2DX.Joints;



namespace slime
{
    /// <summary>
    /// Has no fields of its own; each method only reads and writes GlobalParam and calls Item,
    /// Effect, MapCreate and JointSet, so a caller must pick one method per frame by game mode.
    /// </summary>
    static class GameModeChange
    {
        /// <summary>
        /// Runs once per frame while playing; the order of the blocks matters, because a retry
        /// handled first restores Life_X before the zero-life test below reads it.
        /// </summary>
        public static void GameModeShift_Case1()
        //メインゲーム
        {
            //黒フラグがたっていたら黒移動
            if (GlobalParam.Black_Flag == 1)
            {
                // Black_Flag 1 keeps the fade going through Effect.BlackMove; at 2 the mode
                // changes to 2, and BlackAlpha and Black_Flag are cleared so the fade does not
                // restart there.
                Effect.BlackMove();
            }
            else if (GlobalParam.Black_Flag == 2)
            {
                GlobalParam.GameMode = 2;
                GlobalParam.BlackAlpha = 0;
                GlobalParam.Black_Flag = 0;
            }

            //リザルト画面の選択
            if (GlobalParam.Red_Flag == 3)
            {
                // Retry and give-up reset the same per-attempt fields; give-up also clears Score,
                // LastStage_Flag and Stage_Type and goes to mode 0, while retry keeps score and
                // stage and stays in mode 1.
                if (GlobalParam.Retry_Flag == true)
                {
                    //コンティニューの時
                    Item.ItemInit();
                    Effect.EffectInit();
                    // GameWaitTime 3.9 with GameWaitFlag 1 is the same pair that the next-stage
                    // and end-of-game resets in GameModeShift_Case2 write.
                    GlobalParam.GameWaitTime = 3.9f;
                    GlobalParam.GameWaitFlag = 1;
                    GlobalParam.RedAlpha = 0;
                    GlobalParam.Red_Flag = 0;
                    GlobalParam.GameOverAlpha = 0;
                    // Clearing Continue_Flag and Red_Flag here turns off the game-over menu block
                    // below.
                    GlobalParam.Continue_Flag = 0;
                    GlobalParam.Gravity_Rot = 0f;
                    GlobalParam.PlusAngle = 0f;
                    GlobalParam.SetDataFlag = false;
                    // Life_X 10000 is a full bar; the blink test below starts under 2444, about a
                    // quarter of that.
                    GlobalParam.Life_X = 10000f;
                    GlobalParam.Mp_X = 100f;
                    GlobalParam.TotalUse_MP = 0;
                    GlobalParam.CharGraph = 1;
                    GlobalParam.Fan_Count = 0;
                    MapCreate.InitWorld();
                    GlobalParam.GameMode = 1;

                }
                else if (GlobalParam.Give_Flag == true)
                {
                    //ギブアップの時
                    Item.ItemInit();
                    Effect.EffectInit();
                    GlobalParam.GameWaitTime = 3.9f;
                    GlobalParam.GameWaitFlag = 1;
                    GlobalParam.RedAlpha = 0;
                    GlobalParam.Red_Flag = 0;
                    GlobalParam.GameOverAlpha = 0;
                    GlobalParam.Continue_Flag = 0;
                    GlobalParam.Gravity_Rot = 0f;
                    GlobalParam.PlusAngle = 0f;
                    GlobalParam.SetDataFlag = false;
                    GlobalParam.Life_X = 10000f;
                    GlobalParam.Mp_X = 100f;
                    GlobalParam.TotalUse_MP = 0;
                    GlobalParam.CharGraph = 1;
                    GlobalParam.Score = 0;
                    GlobalParam.LastStage_Flag = false;
                    GlobalParam.Fan_Count = 0;
                    GlobalParam.Stage_Type = 0;//0に戻す
                    GlobalParam.GameMode = 0;//いったんタイトルへ
                    MapCreate.InitWorld();

                }
            }
            // Any value at or below zero starts the game-over sequence: the slime is pinned, the
            // sprite becomes frame row 4 and Red_Flag becomes 1.
            if (GlobalParam.Life_X <= 0)
            {
                //ゲームオーバー
                GlobalParam.b2dJoint_Wait=JointSet.WorldCenterJoint(GlobalParam.b2dSlime, GlobalParam.b2dSetBody);
                GlobalParam.CharGraph = 4;
                GlobalParam.Draw_X = 32;
                GlobalParam.Draw_Y = 64;

                // Stops the main music without checking its state, unlike GameModeShift_Case3,
                // which checks State first.
                GlobalParam.Player_MainBGM.Stop();
                GlobalParam.pSound_GameOver.Play();

                Effect.GameoverInit();
                GlobalParam.Red_Flag = 1;
                // Life_X is set just above zero, however far below zero it fell, so this block
                // runs once per defeat; without it, the sound and the joint would repeat every
                // frame.
                GlobalParam.Life_X = 1;
            }
            // Input is read only while Continue_Flag is 1 and Red_Flag is 1; once A sets Red_Flag
            // to 2 the block no longer runs, so each sound plays once per choice.
            if (GlobalParam.Continue_Flag == 1 && GlobalParam.Red_Flag == 1)
            {
                //ゲームオーバーでの選択
                if (GlobalParam.padState[GlobalParam.padNumber].ThumbSticks.Left.X < -0.5f)
                {
                    GlobalParam.Retry_Flag = true;
                    GlobalParam.Give_Flag = false;
                    GlobalParam.Cursor_X = 90;
                }
                else if (GlobalParam.padState[GlobalParam.padNumber].ThumbSticks.Left.X > 0.5f)
                {
                    GlobalParam.Give_Flag = true;
                    GlobalParam.Retry_Flag = false;
                    GlobalParam.Cursor_X = 390;
                }
                //選ぶと追加で文字点滅
                if (GlobalParam.Retry_Flag == true)
                {
                    if (GlobalParam.Red_Flag == 1)
                    {
                        // The option that is not chosen is held fully opaque, so only the chosen
                        // word blinks.
                        GlobalParam.GiveupAlpha = 255;
                    }
                    if (GlobalParam.RetryAlpha_Flag == 0)
                    {
                        // Triangle blink at 2.4 per frame: falling from 255, it takes 65 steps to
                        // drop under 100 (255 − 156 = 99), then it climbs back until above 250.
                        GlobalParam.RetryAlpha -= 2.4f;
                        if (GlobalParam.RetryAlpha < 100)
                        {
                            GlobalParam.RetryAlpha_Flag = 1;
                        }
                    }
                    else if (GlobalParam.RetryAlpha_Flag == 1)
                    {
                        GlobalParam.RetryAlpha += 2.4f;
                        if (GlobalParam.RetryAlpha > 250)
                        {
                            GlobalParam.RetryAlpha_Flag = 0;
                        }
                    }
                    // Red_Flag 2 marks the choice; the retry or give-up reset only runs once
                    // Red_Flag reaches 3.
                    if (GlobalParam.padState[GlobalParam.padNumber].Buttons.A == ButtonState.Pressed)
                    {
                        GlobalParam.Red_Flag = 2;

                        GlobalParam.pSound_GameStart.Play();
                    }
                }
                else if (GlobalParam.Give_Flag == true)
                {
                    if (GlobalParam.Red_Flag == 1)
                    {
                        // Mirrors the retry branch with the roles swapped: Retry is held opaque
                        // while Give Up blinks.
                        GlobalParam.RetryAlpha = 255;
                    }
                    if (GlobalParam.GiveupAlpha_Flag == 0)
                    {
                        GlobalParam.GiveupAlpha -= 2.4f;
                        if (GlobalParam.GiveupAlpha < 100)
                        {
                            GlobalParam.GiveupAlpha_Flag = 1;
                        }
                    }
                    else if (GlobalParam.GiveupAlpha_Flag == 1)
                    {
                        GlobalParam.GiveupAlpha += 2.4f;
                        if (GlobalParam.GiveupAlpha > 250)
                        {
                            GlobalParam.GiveupAlpha_Flag = 0;
                        }
                    }
                    if (GlobalParam.padState[GlobalParam.padNumber].Buttons.A == ButtonState.Pressed)
                    {
                        GlobalParam.Red_Flag = 2;

                        GlobalParam.pSound_SelectGiveUp.Play();
                    }
                }
            }
            // Below 2444 the bar alpha swings between 50 and 255 in steps of 16. From 255, 13
            // steps reach 47, which clamps to 50, and 13 steps up reach 258, which clamps to 255.
            if (GlobalParam.Life_X < 2444)
            {
                //ホワイトバーが少ないと点滅
                if (GlobalParam.BarAlpha_Flag == 0)
                {
                    GlobalParam.Bar_Alpha -= 16f;
                    if (GlobalParam.Bar_Alpha < 50f)
                    {
                        GlobalParam.Bar_Alpha = 50f;
                        GlobalParam.BarAlpha_Flag = 1;
                    }

                }
                else if (GlobalParam.BarAlpha_Flag == 1)
                {
                    GlobalParam.Bar_Alpha += 16f;
                    if (GlobalParam.Bar_Alpha > 255)
                    {
                        GlobalParam.Bar_Alpha = 255;
                        GlobalParam.BarAlpha_Flag = 0;
                    }
                }
            }
            else
            {
                // At or above the threshold the bar is opaque, and the flag resets so the next
                // blink starts by fading down.
                GlobalParam.Bar_Alpha = 255;
                GlobalParam.BarAlpha_Flag = 0;
            }
            // At 0.02 per frame the cycle is 100 frames: 1 after about 25, 2 after 50, 3 after 75
            // and 0 at 100. The tests run in rising order, so the last one that matches sets the
            // value.
            GlobalParam.Help_Wait += 0.02f;
            if (GlobalParam.Help_Wait > 0.5)
            {
                GlobalParam.HelpChange_X = 1;
            }
            if (GlobalParam.Help_Wait > 1.0)
            {
                GlobalParam.HelpChange_X = 2;
            }
            if (GlobalParam.Help_Wait > 1.5)
            {
                GlobalParam.HelpChange_X = 3;
            }
            if (GlobalParam.Help_Wait > 2.0)
            {
                GlobalParam.HelpChange_X = 0;
                GlobalParam.Help_Wait = 0f;
            }
            // Both counters advance on every call with no bound or reset here.
            GlobalParam.Warp_Ani+=0.02f;
            GlobalParam.Bumper_Count++;

        }
        /// <summary>
        /// Result screen with three exclusive states: the score window while Next_Flag is 0,
        /// waiting for A while Next_Flag is 1, and the end roll once End_flag is true.
        /// </summary>
        public static void GameModeShift_Case2()
        //リザルト画面
        {
            if (GlobalParam.Next_Flag == 0 && GlobalParam.End_flag == false)
            {
                //ウィンドウが上がってくる
                GlobalParam.Move_Window_Count++;
                if (GlobalParam.Move_Window_Count > 600)
                {
                    GlobalParam.Move_Window_Count = 0;
                    GlobalParam.Next_Flag = 1;

                    GlobalParam.ScoreAlpha_Flag = 0;

                    GlobalParam.Plus_Score = 0;
                }

                //スコアが減ったり足されたり
                if ((GlobalParam.ScoreAlpha_Flag == 0) || (GlobalParam.ScoreAlpha_Flag == 2))
                {
                    GlobalParam.ScoreAlpha -= 5;

                }
                else if ((GlobalParam.ScoreAlpha_Flag == 1) || (GlobalParam.ScoreAlpha_Flag == 3))
                {
                    GlobalParam.ScoreAlpha += 5;

                }
                if ((GlobalParam.ScoreAlpha < 5) && (GlobalParam.ScoreAlpha_Flag == 0))
                {
                    //フラグの切り替え
                    GlobalParam.ScoreAlpha_Flag = 1;

                    // Bonus = Life_X + 10000 − 20 × MP used. For example, with Life_X 6000 and 150
                    // MP used: 6000 + 10000 − 3000 = 13000. Using more than 500 MP makes the MP
                    // part negative. Convert.ToInt32 rounds the float to the nearest integer.
                    GlobalParam.Plus_Score = Convert.ToInt32(GlobalParam.Life_X + (10000- GlobalParam.TotalUse_MP * 20));
                    return;
                }
                else if ((GlobalParam.ScoreAlpha > 250) && (GlobalParam.ScoreAlpha_Flag == 1))
                {
                    //フラグの切り替え
                    GlobalParam.ScoreAlpha_Flag = 2;

                    GlobalParam.pSound_ScoreOpen.Play();
                    return;
                }
                else if ((GlobalParam.ScoreAlpha < 5) && (GlobalParam.ScoreAlpha_Flag == 2))
                {
                    //フラグの切り替え
                    GlobalParam.ScoreAlpha_Flag = 3;

                    // The bonus is added only on the change from phase 2 to 3, so the fade-in that
                    // follows shows the new total.
                    GlobalParam.Score += GlobalParam.Plus_Score;

                    return;

                }
                else if ((GlobalParam.ScoreAlpha > 250) && (GlobalParam.ScoreAlpha_Flag == 3))
                {
                    //フラグの切り替え
                    GlobalParam.ScoreAlpha_Flag = 4;

                    GlobalParam.pSound_ScoreOpen.Play();

                    return;
                }



            }
            else if (GlobalParam.Next_Flag == 1 && GlobalParam.End_flag == false)
            {
                //加算表示が表示された後の処理

                GlobalParam.Help_Wait += 0.02f;
                if (GlobalParam.Help_Wait > 0.5)
                {
                    GlobalParam.HelpChange_X = 1;
                }
                if (GlobalParam.Help_Wait > 1.0)
                {

                    GlobalParam.HelpChange_X = 2;
                }
                if (GlobalParam.Help_Wait > 1.5)
                {
                    GlobalParam.HelpChange_X = 1;
                }
                if (GlobalParam.Help_Wait > 2.0)
                {
                    GlobalParam.HelpChange_X = 0;
                    GlobalParam.Help_Wait = 0f;
                }

                //文字点滅
                if (GlobalParam.padState[GlobalParam.padNumber].Buttons.A == ButtonState.Pressed
                    && GlobalParam.Button_Flag == 0)
                {

                    GlobalParam.pSound_SelectContinue.Play();

                    GlobalParam.Button_Flag = 1;
                }
                if (GlobalParam.Button_Flag == 1)
                {
                    if (GlobalParam.ButtonAlpha_Flag == 0)
                    {
                        // Steps of 48 give 5 frames per half swing (255 down to 15, then 15 up to
                        // 255). Each turn adds to Button_Count, so passing 15 takes 16 turns,
                        // about 80 frames.
                        GlobalParam.ButtonAlpha -= 48.000004f;
                        if (GlobalParam.ButtonAlpha < 20f)
                        {
                            GlobalParam.ButtonAlpha_Flag = 1;
                            GlobalParam.Button_Count++;
                        }
                    }
                    else if (GlobalParam.ButtonAlpha_Flag == 1)
                    {
                        GlobalParam.ButtonAlpha += 48.000004f;
                        if (GlobalParam.ButtonAlpha > 250)
                        {
                            GlobalParam.ButtonAlpha_Flag = 0;
                            GlobalParam.Button_Count++;
                        }
                    }
                    if (GlobalParam.Button_Count > 15)
                    {
                        GlobalParam.Button_Flag = 2;
                    }
                }
                else if (GlobalParam.Button_Flag == 2)
                {
                    // Button_Count continues from where the blink left it, so the wait before
                    // moving on is the frames needed to pass 60.
                    GlobalParam.Button_Count++;
                    // Going to the next stage keeps Score, increments Stage_Type and clears
                    // intersect; if intersect stayed set, GameModeShift_Case3 would never detect
                    // the next goal.
                    if (GlobalParam.Button_Count > 60 && GlobalParam.LastStage_Flag == false)
                    {

                        //次の処理
                        GlobalParam.Gravity_Rot = 0f;
                        GlobalParam.PlusAngle = 0f;
                        GlobalParam.SetDataFlag = false;
                        GlobalParam.CharGraph = 1;
                        GlobalParam.Button_Flag = 0;
                        GlobalParam.ButtonAlpha_Flag = 0;
                        GlobalParam.ButtonAlpha = 255;
                        GlobalParam.Button_Count = 0;
                        GlobalParam.GameMode = 1;//ゲームモードを変更
                        GlobalParam.Stage_Type++;//ステージカウント増やす
                        GlobalParam.GameWaitTime = 3.9f;
                        GlobalParam.GameWaitFlag = 1;

                        GlobalParam.Life_X = 10000f;
                        GlobalParam.Mp_X = 100f;
                        GlobalParam.TotalUse_MP = 0;

                        GlobalParam.Next_Flag = 0;
                        GlobalParam.Fan_Count = 0;
                        GlobalParam.intersect = false;
                        GlobalParam.Slime_Scale = 1.5f;

                        Item.ItemInit();
                        Effect.EffectInit();
                        MapCreate.InitWorld();
                    }
                    else if (GlobalParam.Button_Count > 60 && GlobalParam.LastStage_Flag == true)
                    {
                        // After the last stage the end roll starts: Move_Window_Count is reused
                        // from zero as its frame timer, and the two backgrounds start 400 apart.
                        GlobalParam.End_flag = true;
                        GlobalParam.Move_Window_Count = 0;
                        GlobalParam.gPos_EndRollBack_1 = new Vector2(400, 0);
                        GlobalParam.gPos_EndRollBack_2 = new Vector2(0, 0);
                        if (GlobalParam.Player_EndRoll.IsLooped == false)
                        {
                            GlobalParam.Player_EndRoll.IsLooped = true;
                        }
                        GlobalParam.Player_EndRoll.Play();
                        Effect.CreditOn(0);
                    }
                }
            }
            else if (GlobalParam.End_flag == true)
            {
                // The end roll lasts 2800 frames; the WindowShift_Flag stages below run inside
                // that time.
                GlobalParam.Move_Window_Count++;
                if (GlobalParam.Move_Window_Count > 2800)
                {
                    //ゲーム終了
                    GlobalParam.LastStage_Flag = false;
                    GlobalParam.Move_Window_Count = 0;
                    GlobalParam.WindowShift_Flag = 0;
                    // HiScore is updated before Score is cleared a few lines down.
                    if (GlobalParam.HiScore < GlobalParam.Score)
                    {
                        GlobalParam.HiScore = GlobalParam.Score;
                    }
                    //次の処理
                    GlobalParam.Score = 0;
                    Item.ItemInit();
                    Effect.EffectInit();
                    GlobalParam.Stage_Type = 0;
                    GlobalParam.SetDataFlag = false;
                    GlobalParam.CharGraph = 1;
                    GlobalParam.Button_Flag = 0;
                    GlobalParam.ButtonAlpha_Flag = 0;
                    GlobalParam.ButtonAlpha = 255;
                    GlobalParam.Button_Count = 0;
                    GlobalParam.GameWaitTime = 3.9f;
                    GlobalParam.GameWaitFlag = 1;
                    GlobalParam.Gravity_Rot = 0f;
                    GlobalParam.PlusAngle = 0f;
                    GlobalParam.Life_X = 10000f;
                    GlobalParam.Mp_X = 100f;
                    GlobalParam.TotalUse_MP = 0;
                    GlobalParam.GameMode = 0;
                    GlobalParam.End_flag = false;
                    GlobalParam.Next_Flag = 0;
                    GlobalParam.EndStringAlpha_1 = 0;
                    GlobalParam.EndStringAlpha_2 = 0;
                    GlobalParam.EndStringAlpha_3 = 0;
                    GlobalParam.WhiteAlpha = 0;
                    GlobalParam.CreditOnPosition = 50;
                    GlobalParam.gPos_BlackBelt = new Vector2(0, 0);
                    GlobalParam.Fan_Count = 0;
                    GlobalParam.intersect = false;
                    GlobalParam.Slime_Scale = 1.5f;

                    //タイトル画面のスライムと石の初期化
                    GlobalParam.gPos_TitleSlime = new Vector2(-50, 514f);
                    GlobalParam.gPos_TitleRock = new Vector2(880, 490);
                    GlobalParam.Title_SlimeFlag = false;
                    GlobalParam.Title_SlimeCount = 0;
                    GlobalParam.Rock_Rotation = 0f;
                    GlobalParam.Title_WaitCount = 0;
                    GlobalParam.Player_EndRoll.Stop();

                    // The rest of this branch still runs in this frame after End_flag has been
                    // cleared.
                    MapCreate.InitWorld();
                }
                //画面スクロール動作
                GlobalParam.gPos_EndRollSlime.Y = 450;
                // The switch tests the value before the increment. The sprite X steps by 32 every
                // 5 counts through eight frames from 0 to 224, and resetting at 40 makes one cycle
                // 41 calls.
                switch (GlobalParam.EndDrawCount++)
                {
                    case 5:
                        GlobalParam.EndDraw_X = 0;
                        break;
                    case 10:
                        GlobalParam.EndDraw_X = 32;
                        break;
                    case 15:
                        GlobalParam.EndDraw_X = 64;
                        break;
                    case 20:
                        GlobalParam.EndDraw_X = 96;
                        break;
                    case 25:
                        GlobalParam.EndDraw_X = 128;
                        break;
                    case 30:
                        GlobalParam.EndDraw_X = 160;
                        break;
                    case 35:
                        GlobalParam.EndDraw_X = 192;
                        break;
                    case 40:
                        GlobalParam.EndDraw_X = 224;
                        GlobalParam.EndDrawCount = 0;
                        break;
                }
                switch (GlobalParam.WindowShift_Flag)//お光の動きと画面演出
                {
                    // Stage 0: both backgrounds move 1 px per frame and wrap from WindowMoveSet +
                    // 800 back to WindowMoveSet. From 400 and 0 they wrap in turn every 400
                    // frames, so they stay 400 apart. The else-if lets only one wrap per frame.
                    case 0:
                        GlobalParam.WindowMoveSet = 0;
                        GlobalParam.gPos_EndRollBack_1.X++;
                        GlobalParam.gPos_EndRollBack_2.X++;
                        GlobalParam.gPos_EndRollSlime.X = 640;
                        GlobalParam.gPos_EndRollOrbe = new Vector2(-800, 480);
                        if (GlobalParam.gPos_EndRollBack_1.X >= GlobalParam.WindowMoveSet + 800)
                        {
                            GlobalParam.gPos_EndRollBack_1.X = GlobalParam.WindowMoveSet;
                        }
                        else if (GlobalParam.gPos_EndRollBack_2.X >= GlobalParam.WindowMoveSet + 800)
                        {
                            GlobalParam.gPos_EndRollBack_2.X = GlobalParam.WindowMoveSet;
                        }
                        if (GlobalParam.Move_Window_Count > 800)
                        {
                            GlobalParam.WindowShift_Flag = 1;
                        }
                        break;
                    case 1:
                        // Stage 1: the black belt slides right while the slime moves left. Exact
                        // equality with 400 works because X moves in whole steps, and from the 0
                        // that the end reset leaves it takes 400 frames.
                        GlobalParam.gPos_BlackBelt.X++;
                        GlobalParam.gPos_EndRollSlime.X--;
                        if (GlobalParam.gPos_BlackBelt.X == 400)
                        {
                            GlobalParam.WindowShift_Flag = 2;
                            GlobalParam.gPos_EndRollBack_1.X = -400;
                            GlobalParam.gPos_EndRollBack_2.X = 0;

                        }
                        break;
                    case 2:
                        // Stage 2: the same wrap over −400 to 400 while the orb comes in from −800
                        // at 1 px per frame, until frame 2000 of the roll.
                        GlobalParam.WindowMoveSet = -400;
                        GlobalParam.gPos_EndRollBack_1.X++;
                        GlobalParam.gPos_EndRollBack_2.X++;
                        GlobalParam.gPos_EndRollOrbe.X++;
                        if (GlobalParam.gPos_EndRollBack_1.X >= GlobalParam.WindowMoveSet + 800)
                        {
                            GlobalParam.gPos_EndRollBack_1.X = GlobalParam.WindowMoveSet;
                        }
                        else if (GlobalParam.gPos_EndRollBack_2.X >= GlobalParam.WindowMoveSet + 800)
                        {
                            GlobalParam.gPos_EndRollBack_2.X = GlobalParam.WindowMoveSet;
                        }
                        if (GlobalParam.Move_Window_Count > 2000)
                        {
                            GlobalParam.WindowShift_Flag = 3;
                        }
                        break;
                    case 3:
                        // Stage 3: the white overlay rises 1 per frame, taking 255 frames, and the
                        // slime keeps moving left.
                        if (GlobalParam.WhiteAlpha < 255)
                        {
                            GlobalParam.WhiteAlpha++;
                        }
                        else
                        {
                            GlobalParam.WindowShift_Flag = 4;
                        }
                        GlobalParam.gPos_EndRollSlime.X--;
                        break;
                    case 4:
                        // Stage 4: three strings fade in one after another. Steps of 3 land
                        // exactly on 255 after 85 frames each, which the == 255 test for the next
                        // string needs.
                        if (GlobalParam.EndStringAlpha_1 < 255)
                        {
                            GlobalParam.EndStringAlpha_1 += 3;
                        }
                        if (GlobalParam.EndStringAlpha_1 == 255)
                        {
                            if (GlobalParam.EndStringAlpha_2 < 255)
                            {
                                GlobalParam.EndStringAlpha_2 += 3;
                            }
                        }
                        if (GlobalParam.EndStringAlpha_2 == 255)
                        {
                            if (GlobalParam.EndStringAlpha_3 < 255)
                            {
                                GlobalParam.EndStringAlpha_3 += 3;
                            }
                        }
                        break;
                }




            }
        }

        /// <summary>
        /// Runs the goal and drop-out checks; each match stops the main music, sets a new sprite
        /// frame, sets Dash_Count, pins the slime with a joint and stops vibration.
        /// </summary>
        public static void GameModeShift_Case3()
        {
            //ゴール判定

            Rectangle rcSlime = new Rectangle(
                (int)GlobalParam.b2dSlime.GetPosition().X - 16,
                (int)GlobalParam.b2dSlime.GetPosition().Y - 16,
                32,
                32);

            Rectangle rcMcircle = new Rectangle(
            (int)GlobalParam.b2dMcircle.GetPosition().X - 32,
            (int)GlobalParam.b2dMcircle.GetPosition().Y - 32,
            64,
            64);



            // intersect latches after the first overlap so the clear sequence runs once;
            // GameModeShift_Case2 clears it when the next stage starts or the end roll finishes.
            if (!GlobalParam.intersect)
            {
                if (rcSlime.Intersects(rcMcircle))
                {
                    GlobalParam.intersect = true;


                    if (GlobalParam.Player_MainBGM.State == SoundState.Playing)
                    {
                        GlobalParam.Player_MainBGM.Stop();
                    }
                    GlobalParam.pSound_Clear.Play();
                    GlobalParam.CharGraph = 5;
                    GlobalParam.Draw_X = 64;
                    GlobalParam.Draw_Y = 64;
                    GlobalParam.Dash_Count = 98;

                    Effect.ClearOn(0);
                    GlobalParam.b2dJoint_Wait = JointSet.WorldCenterJoint(GlobalParam.b2dSlime, GlobalParam.b2dSetBody);

                    // Casts padNumber to PlayerIndex, so it must be 0 to 3 for a valid pad; zero
                    // on both motors stops vibration.
                    GamePad.SetVibration((PlayerIndex)GlobalParam.padNumber, 0.0f, 0.0f);

                }
            }





            // A drop-out is a contact where the first body's user data ends in 99 and the second
            // body's user data divided by 100 is 1. The order matters: the same pair with the
            // shapes swapped does not match. It counts only while no game over is under way, so
            // a contact that persists does not fire it again on later frames.
            for (int i = 0; i < Game1.numContactList; ++i)
            {
                // For example, user data 199 on the first shape gives 199 % 100 = 99, and 150 on
                // the second gives 150 / 100 = 1. Each body checked must carry boxed int user data
                // for these casts to work.
                if ((int)Game1.ContactList[i].Shape1.GetBody().GetUserData() % 100 == 99
                && (int)Game1.ContactList[i].Shape2.GetBody().GetUserData() / 100 == 1
                && GlobalParam.Red_Flag == 0)
                {
                    //プレイヤーが脱落した瞬間の動作

                    if (GlobalParam.Player_MainBGM.State == SoundState.Playing)
                    {
                        GlobalParam.Player_MainBGM.Stop();
                    }

                    GlobalParam.pSound_GameOver.Play();
                    GlobalParam.CharGraph = 4;
                    GlobalParam.Draw_X = 32;
                    GlobalParam.Draw_Y = 64;
                    GlobalParam.Dash_Count = 98;//関係ないよ

                    // Setting Red_Flag to 1 without touching Life_X still opens the game-over menu
                    // in GameModeShift_Case1 once Continue_Flag is 1.
                    GlobalParam.Red_Flag = 1;
                    GlobalParam.b2dJoint_Wait = JointSet.WorldCenterJoint(GlobalParam.b2dSlime, GlobalParam.b2dSetBody);

                    Effect.GameoverInit();


                    //コントローラの振動ストップ
                    GamePad.SetVibration((PlayerIndex)GlobalParam.padNumber, 0.0f, 0.0f);

                    //タイトル画面のスライムと石の初期化
                    GlobalParam.gPos_TitleSlime = new Vector2(-50, 514f);
                    GlobalParam.gPos_TitleRock = new Vector2(880, 490);
                    GlobalParam.Title_SlimeFlag = false;
                    GlobalParam.Title_SlimeCount = 0;
                    GlobalParam.Rock_Rotation = 0f;
                    GlobalParam.Title_WaitCount = 0;

                }


            }

        }
    }
}
