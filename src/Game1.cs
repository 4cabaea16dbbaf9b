/*
 * Runs the game as a per-frame state machine on GlobalParam.GameMode: 0 is the title screen, 1 is
 * play, 2 is the result and ending screens, 3 is the demo video, and 4 does nothing. Initialize
 * builds the physics world and sets the title sprite positions. LoadContent then fills the shared
 * GlobalParam fields with every texture, sound, video and font. Each Update reads all four pads
 * into GlobalParam.padState, then advances the counters, physics, effects and mode checks of the
 * current mode. Draw reads the same static state to render that mode, so whatever Update writes in
 * a frame is what Draw shows next. SelectGamepad fixes GlobalParam.padNumber when Start is first
 * pressed on the title screen, and play mode and demo mode read input through that index.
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
using Box2DX.Common;
using Box2DX.Collision;
using Box2DX.Dynamics;

using Color = Microsoft.Xna.Framework.Color;

namespace slime
{
    /// <summary>
    /// XNA game subclass. The framework calls Initialize, which runs LoadContent inside
    /// base.Initialize, and then calls Update and Draw in a loop, so every GlobalParam asset is set
    /// before the first Update.
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
         /// <summary>
         /// Static buffer whose length comes from GlobalParam.CONTACTLIST_MAX. It is allocated once
         /// when the class is first used and never resized here. The companion counter
         /// numContactList is set back to 0 in every play-mode Update.
         /// </summary>
         public static ContactResult[] ContactList = new ContactResult[GlobalParam.CONTACTLIST_MAX];

        //↓Graphics関連
        public static GraphicsDeviceManager graphics;

        /// <summary>
        /// Static so other classes can reach it as Game1.spriteBatch. It is created in LoadContent
        /// and stays null until then.
        /// </summary>
        public static SpriteBatch spriteBatch;
        /// <summary>
        /// Used for the STAGE and HP text drawn during play.
        /// </summary>
        SpriteFont pFont_impact;    // 文字
        /// <summary>
        /// Used for the title hi-score line and for every line of the result screen.
        /// </summary>
        SpriteFont pFont_Arial;     // 文字

        //↓Game1内変数
        public static int numContactList;

        /// <summary>
        /// Copied from the device viewport in Initialize. Viewport is a struct, so later changes to
        /// the device viewport do not reach this copy. Draw places all HUD text and the title
        /// button relative to its TitleSafeArea.
        /// </summary>
        public static Viewport view;


        /// <summary>
        /// Only requests settings here; the graphics device itself is created later by the
        /// framework. The 800x640 back buffer is why Draw translates the play view by (400, 320),
        /// the centre of that size.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.IsFullScreen = true;
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 640;
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// The world is built before base.Initialize, so it already exists when LoadContent runs
        /// and before the first Update steps it.
        /// </summary>
        protected override void Initialize()
        {
            MapCreate.InitWorld();
            // These starting positions must match the ones mode 3 restores when the demo ends, so
            // that the title animation replays from the same place.
            GlobalParam.gPos_TitleSlime = new Vector2(-50, 514);
            GlobalParam.gPos_TitleRock = new Vector2(880, 490);
            // Read here because the device exists once the constructor has finished and the
            // framework has created it.
            view        = graphics.GraphicsDevice.Viewport;
            base.Initialize();
        }

        /// <summary>
        /// Each asset name is relative to Content.RootDirectory. ContentManager throws if an asset
        /// is missing, so a bad name stops the game at startup rather than in the middle of play.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            GlobalParam.pTexture_Slime_Rtype1   = Content.Load<Texture2D>("picture/Slime_Right");
            GlobalParam.pTexture_Slime_Rtype2   = Content.Load<Texture2D>("picture/Slime_Right2");
            GlobalParam.pTexture_Slime_Rtype3   = Content.Load<Texture2D>("picture/Slime_Right3");
            GlobalParam.pTexture_Slime_Ltype1   = Content.Load<Texture2D>("picture/Slime_Left");
            GlobalParam.pTexture_Slime_Ltype2   = Content.Load<Texture2D>("picture/Slime_Left2");
            GlobalParam.pTexture_Slime_Ltype3   = Content.Load<Texture2D>("picture/Slime_Left3");
            GlobalParam.pTexture_MapTip         = Content.Load<Texture2D>("picture/stage ver_ravi6");
            GlobalParam.pTexture_Wall           = Content.Load<Texture2D>("picture/Slide_Wall2");
            GlobalParam.pTexture_Cannon         = Content.Load<Texture2D>("picture/new canon");
            GlobalParam.pTexture_Bumper         = Content.Load<Texture2D>("picture/Bumper");
            GlobalParam.pTexture_Enemy          = Content.Load<Texture2D>("picture/enemy_ghost");
            GlobalParam.pTexture_King           = Content.Load<Texture2D>("picture/King");
            GlobalParam.pTexture_Orbe           = Content.Load<Texture2D>("picture/Aube");
            GlobalParam.pTexture_Fan            = Content.Load<Texture2D>("picture/Windmill");
            GlobalParam.pTexture_EndRollSlime   = Content.Load<Texture2D>("picture/Slime_StaffRoll");
            GlobalParam.pTexture_MapConstruct   = Content.Load<Texture2D>("picture/Construct");
            GlobalParam.pTexture_MagicCircle    = Content.Load<Texture2D>("picture/MagicSquare");
            GlobalParam.pTexture_WarpHole       = Content.Load<Texture2D>("picture/warp");

            GlobalParam.pTexture_HP_MP_Bar      = Content.Load<Texture2D>("picture/bar2");
            GlobalParam.pTexture_ItemBar        = Content.Load<Texture2D>("picture/ItemBar1");
            GlobalParam.pTexture_Help            = Content.Load<Texture2D>("picture/Help");
            GlobalParam.pTexture_ItemGetEffect  = Content.Load<Texture2D>("picture/flare");
            GlobalParam.pTexture_ItemGetMessage = Content.Load<Texture2D>("picture/Itemmes");
            GlobalParam.pTexture_Fire           = Content.Load<Texture2D>("picture/fire");
            GlobalParam.pTexture_Destroy        = Content.Load<Texture2D>("picture/destroy2");
            GlobalParam.pTexture_Jump           = Content.Load<Texture2D>("picture/shock");
            GlobalParam.pTexture_HiJump         = Content.Load<Texture2D>("picture/shock_b");
            GlobalParam.pTexture_Smoke          = Content.Load<Texture2D>("picture/smoke");
            GlobalParam.pTexture_Trace          = Content.Load<Texture2D>("picture/trace");
            GlobalParam.pTexture_Light          = Content.Load<Texture2D>("picture/sphre");
            GlobalParam.pTexture_StartCount     = Content.Load<Texture2D>("picture/321go");
            GlobalParam.pTexture_Orbit          = Content.Load<Texture2D>("picture/Point");
            GlobalParam.pTexture_Clear          = Content.Load<Texture2D>("picture/clear");
            GlobalParam.pTexture_GameOver       = Content.Load<Texture2D>("picture/game_over");

            GlobalParam.pTexture_Title_String   = Content.Load<Texture2D>("picture/Title");
            GlobalParam.pTexture_WhiteOut       = Content.Load<Texture2D>("picture/white_out");
            GlobalParam.pTexture_BlackOut       = Content.Load<Texture2D>("picture/blackout");
            GlobalParam.pTexture_Button         = Content.Load<Texture2D>("picture/botton");
            GlobalParam.pTexture_Shadow         = Content.Load<Texture2D>("picture/shadow");
            GlobalParam.pTexture_V_Effect       = Content.Load<Texture2D>("picture/Go");
            GlobalParam.pTexture_Continue       = Content.Load<Texture2D>("picture/continue");

            GlobalParam.pTexture_EndRollBack_1  = Content.Load<Texture2D>("picture/Back_Roll1");
            GlobalParam.pTexture_EndRollBack_2  = Content.Load<Texture2D>("picture/Back_Roll2");

            GlobalParam.pTexture_Title          = Content.Load<Texture2D>("picture/StartMenu");
            GlobalParam.pTexture_BackGround     = Content.Load<Texture2D>("picture/backdrop2");
            GlobalParam.pTexture_LithoGraphy    = Content.Load<Texture2D>("picture/Lithograph");

            GlobalParam.pTexture_Endroll_Message = Content.Load<Texture2D>("picture/EndRoll_Message");

            GlobalParam.pTexture_StaffRoll1         = Content.Load<Texture2D>("picture/StaffRoll1");
            GlobalParam.pTexture_StaffRoll2         = Content.Load<Texture2D>("picture/StaffRoll2");
            GlobalParam.pTexture_StaffRoll3         = Content.Load<Texture2D>("picture/StaffRoll3");

            GlobalParam.pTexture_WallDrop_LR        = Content.Load<Texture2D>("picture/wall_drop_LR");
            GlobalParam.pTexture_WallDrop_UD        = Content.Load<Texture2D>("picture/wall_drop_UD");

            //******************************************************************************
            // ↓SE、BGM 関係
            GlobalParam.pSound_MainBGM  = Content.Load<SoundEffect>("bgm/unluckyday");    //メインBGM
            GlobalParam.pSound_Clear    = Content.Load<SoundEffect>("bgm/BGM_StageClear");//クリアBGM
            GlobalParam.pSound_GameOver = Content.Load<SoundEffect>("bgm/BGM_GameOver");//ゲーオバBGM
            GlobalParam.pSound_EndRoll  = Content.Load<SoundEffect>("bgm/BGM_EndRoll");//エンドロールBGM

            // SoundEffectInstance objects can be stopped, paused or looped after they start,
            // unlike the one-shot SoundEffect.Play calls used for the sound effects below. They
            // can only be made after their SoundEffect has loaded.
            GlobalParam.Player_MainBGM  = GlobalParam.pSound_MainBGM.CreateInstance();
            GlobalParam.Player_EndRoll  = GlobalParam.pSound_EndRoll.CreateInstance();


            GlobalParam.pSound_Jump             = Content.Load<SoundEffect>("bgm/SE_Jump");//ジャンプガイド中SE
            GlobalParam.pSound_HiJump           = Content.Load<SoundEffect>("bgm/SE_HiJump");//最大ジャンプSE
            GlobalParam.pSound_StateUpItem      = Content.Load<SoundEffect>("bgm/SE_StateUp");//ビックル・SEライフ＋・SE赤鉛筆
            GlobalParam.pSound_StateDownItem    = Content.Load<SoundEffect>("bgm/SE_StateDown");//SEライフ－
            GlobalParam.pSound_HitWall          = Content.Load<SoundEffect>("bgm/SE_HitWall");//壁スイッチSE
            GlobalParam.pSound_HitSwitch        = Content.Load<SoundEffect>("bgm/SE_HitSwitch");//スイッチSE
            GlobalParam.pSound_SelectContinue   = Content.Load<SoundEffect>("bgm/SE_Select");//つづけるSE
            GlobalParam.pSound_SelectGiveUp     = Content.Load<SoundEffect>("bgm/SE_SelectGiveUp");//やめるSE
            GlobalParam.pSound_StartCountDown   = Content.Load<SoundEffect>("bgm/SE_Start1");//３２１SE
            GlobalParam.pSound_StartGO          = Content.Load<SoundEffect>("bgm/SE_Start2");//GOSE
            GlobalParam.pSound_GameStart        = Content.Load<SoundEffect>("bgm/SE_GameStart");//スタートSE
            GlobalParam.pSound_CannonShot       = Content.Load<SoundEffect>("bgm/SE_Cannon");//大砲SE
            GlobalParam.pSound_Vibration        = Content.Load<SoundEffect>("bgm/ExplosionD@11ST");//コンニャク・花火SE
            GlobalParam.pSound_Fall             = Content.Load<SoundEffect>("bgm/fall");//落下SE
            GlobalParam.pSound_ScoreOpen        = Content.Load<SoundEffect>("bgm/Score_open");//スコア表示SE
            GlobalParam.pSound_Hit_Bump         = Content.Load<SoundEffect>("bgm/Hit_Bummper");//バンパーSE
            GlobalParam.pSound_Quick            = Content.Load<SoundEffect>("bgm/Quick");//みぎかかえSE

            // The bumper sound also gets a controllable instance, separate from the plain
            // SoundEffect loaded above it.
            GlobalParam.Player_Hit_Bump = GlobalParam.pSound_Hit_Bump.CreateInstance();

            // The player has no video assigned until the title idle timer calls Play. Mode 3 only
            // starts after that call.
            GlobalParam.video_Demo      = Content.Load<Video>("Demo");
            GlobalParam.Vplayer_Demo      = new VideoPlayer();    

            // Fonts load last and are kept in instance fields, because only this class's Draw uses
            // them.
            pFont_impact    = Content.Load<SpriteFont>("SpriteFont1");         // 文字load
            pFont_Arial     = Content.Load<SpriteFont>("SpriteFont2");         // 文字load
        }

        /// <summary>
        /// Nothing is released by hand here; assets loaded through Content belong to the
        /// ContentManager.
        /// </summary>
        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Escape is checked before any mode logic, so it exits from every mode. The four pad
        /// states are captured once per frame, which gives all mode code one consistent snapshot
        /// that padNumber indexes.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            if (Keyboard.GetState().IsKeyDown(Keys.Escape))
                this.Exit();

            GlobalParam.padState[0] = GamePad.GetState(PlayerIndex.One);//パッドの数だけ初期化
            GlobalParam.padState[1] = GamePad.GetState(PlayerIndex.Two);
            GlobalParam.padState[2] = GamePad.GetState(PlayerIndex.Three);
            GlobalParam.padState[3] = GamePad.GetState(PlayerIndex.Four);


            // Only one case runs per frame. A GameMode change made inside a case takes effect in
            // the next Update and Draw.
            switch (GlobalParam.GameMode)
            {

                // Title screen. An idle timer leads to the demo, a Start press starts a
                // button-pulse sequence that ends in play, and the title slime and rock animation
                // runs alongside both.
                case 0:
                    // The idle timer only counts while no Start has been accepted. At XNA's
                    // default 60 updates per second, 1200 frames is about 20 seconds.
                    if (GlobalParam.Button_Flag == 0)//ボタン押してない時
                    {
                        GlobalParam.TitleFree_Count++;
                        // The check passes on the 1201st idle frame. The counter is reset so the
                        // timer starts from zero when the demo returns to the title.
                        if (GlobalParam.TitleFree_Count > 1200)
                        {
                            GlobalParam.TitleFree_Count = 0;
                            GlobalParam.Vplayer_Demo.Play(GlobalParam.video_Demo);
                            // The first texture is taken here so that Draw has a frame ready on
                            // the first mode 3 pass. Mode 3 refreshes it every frame after that.
                            GlobalParam.pTexture_Video = GlobalParam.Vplayer_Demo.GetTexture();
                            GlobalParam.GameMode = 3;
                        }
                    }// if (GlobalParam.Button_Flag == 0)

                    // Title_Count cycles through 0 to 24, one step per frame, only after Start is
                    // accepted. Draw maps each group of 5 values to one of five title strips, so
                    // the strip changes every 5 frames. It is not reset when the title is left, so
                    // it resumes from where it stopped.
                    if (GlobalParam.Button_Flag != 0)
                    {
                        GlobalParam.Title_Count++;
                        if (GlobalParam.Title_Count >= 25) GlobalParam.Title_Count = 0;
                    }


                    // Any pad's Start or the keyboard Space key is accepted. These reads go
                    // straight to GamePad rather than to the padState snapshot.
                    if(GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.Start)||
                        GamePad.GetState(PlayerIndex.Two).IsButtonDown(Buttons.Start)||
                      GamePad.GetState(PlayerIndex.Three).IsButtonDown(Buttons.Start)||
                       GamePad.GetState(PlayerIndex.Four).IsButtonDown(Buttons.Start)||Keyboard.GetState().IsKeyDown(Keys.Space))
                    {
                        // This acts as an edge guard. Holding the button, or pressing it again
                        // during the pulse, does nothing more until Button_Flag returns to 0. If
                        // only Space was pressed, SelectGamepad finds no Start and padNumber keeps
                        // its earlier value.
                        if (GlobalParam.Button_Flag == 0)
                        {
                            SelectGamepad();
                            GlobalParam.Button_Flag = 1;
                            GlobalParam.pSound_GameStart.Play();
                        }//if (BTitle_Flag==0)
                    }//if keyDown

                    // Phase 1 fades the button alpha down and up. ButtonAlpha_Flag 0 means fading
                    // down and 1 means fading up, and each turn counts in Button_Count.
                    if (GlobalParam.Button_Flag == 1)//拡大縮小
                    {
                        if (GlobalParam.ButtonAlpha_Flag == 0)
                        {
                            // Traced from 255, the value set when play begins: 255, 207, 159, 111,
                            // 63, 15. That is five steps to fall below 50. Rising from 15 also
                            // takes five steps to pass 250, reaching about 255, so the alpha turns
                            // every 5 frames and phase 1 lasts about 80 frames.
                            GlobalParam.ButtonAlpha -= 48.000004f;
                            if (GlobalParam.ButtonAlpha < 50)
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

                        // Each flip adds one to Button_Count. More than 15 means 16 half-fades, or
                        // 8 full pulses, before the fast blink phase.
                        if (GlobalParam.Button_Count > 15)
                        {
                            GlobalParam.Button_Flag = 2;
                        }
                    }
                    else if (GlobalParam.Button_Flag == 2)//たたみかけるように点滅
                    {
                        // Button_Count is not reset on entering phase 2. It goes on from 16, so
                        // play starts after about 45 more frames, when it passes 60.
                        GlobalParam.Button_Count++;

                        if (GlobalParam.Button_Count > 60)
                        {
                            // These resets put the pulse back to its start state for the next
                            // title visit. Title_Count and the title slime animation are left as
                            // they are.
                            GlobalParam.Button_Flag = 0;
                            GlobalParam.ButtonAlpha_Flag = 0;
                            GlobalParam.ButtonAlpha = 255;
                            GlobalParam.Button_Count = 0;
                            GlobalParam.GameMode = 1;
                            GlobalParam.TitleFree_Count = 0;
                        }
                    }

                    // During the pulse ButtonAlpha stays between about 15 and 255, so the byte
                    // cast does not wrap. In phase 2 the value is not changed and holds where
                    // phase 1 left it.
                    GlobalParam.ButtonColor.A = (byte)GlobalParam.ButtonAlpha;

                    // The title slime animation starts after 300 frames on the title. This counter
                    // is only reset when the demo returns to the title.
                    GlobalParam.Title_WaitCount++;

                    if (GlobalParam.Title_WaitCount > 300)
                    {
                        // The slime walks right 1 pixel per frame from -50. It first passes 240 at
                        // X = 241, after 291 frames, and from then on it waits and counts instead
                        // of moving.
                        if (GlobalParam.gPos_TitleSlime.X > 240 && GlobalParam.Title_SlimeFlag == false)
                        {
                            GlobalParam.Title_SlimeCount++;
                        }
                        else if (GlobalParam.Title_SlimeFlag == false)
                        {
                            // The move comes after the X > 240 test, so the frame that brings X to
                            // 241 is the last moving frame.
                            GlobalParam.gPos_TitleSlime.X += 1;
                        }

                        // The wait ends on the 121st counted frame. The counter is reset because
                        // the retreat below reuses it as an animation clock.
                        if (GlobalParam.Title_SlimeCount > 120 && GlobalParam.Title_SlimeFlag == false)
                        {
                            GlobalParam.Title_SlimeFlag = true;
                            GlobalParam.Title_SlimeCount = 0;
                        }
                        else if (GlobalParam.Title_SlimeFlag)
                        {
                            // The rock moves left 4 pixels per frame and turns 0.1 radian per
                            // frame. Nothing here stops it; only mode 3's reset puts it back at
                            // 880.
                            GlobalParam.gPos_TitleRock.X -= 4;
                            GlobalParam.Rock_Rotation -= 0.1f;

                            // Traced from 241, the slime retreats 3 pixels per frame and reaches
                            // exactly -50 after 97 frames, where this test fails and it stops.
                            // Draw uses Title_SlimeCount % 4 to choose between two frames.
                            if (GlobalParam.gPos_TitleSlime.X > -50)
                            {
                                GlobalParam.gPos_TitleSlime.X -= 3;

                                GlobalParam.Title_SlimeCount++;

                            }
                        }
                    }//if (Title_WaitCount>300)

                    break;

                // Play. The Box2D world is stepped first by 0.016 seconds with 25 velocity and 25
                // position iterations. Then come the wait and life logic, controls, end checks,
                // spin, fans, effects and mode checks. Gravity is recomputed last, so this frame's
                // rotation takes effect in the next step.
                case 1:
                    #region Box2D Physics Set
                    //**************************************************************************************
                    GlobalParam.b2dWorld.Step(0.016f, 25, 25);
                    #endregion//Physics

                    #region 操作関連
                    // While GameWaitFlag is above 0, the normal drain and MP gain are skipped.
                    if (GlobalParam.GameWaitFlag > 0)
                    {
                        // Runs once: the slime is tied to b2dSetBody with a joint, and the flag
                        // moves to 2. Later wait frames skip this block, so LifeDecrease stays 0
                        // and life does not drain while waiting.
                        if (GlobalParam.GameWaitFlag == 1)
                        {
                            GlobalParam.b2dJoint_Wait = JointSet.WorldCenterJoint(GlobalParam.b2dSlime, GlobalParam.b2dSetBody);
                            GlobalParam.GameWaitFlag++;
                            GlobalParam.LifeDecrease = 0;
                            BallControl.DashFlagInit();
                            Effect.StartOn(0);
                        }
                    }
                    else
                    {
                        // Life drains only when no black or red overlay flag is set and the stage
                        // is not cleared. Otherwise LifeDecrease is 0 and Life_X holds.
                        if (GlobalParam.Black_Flag == 0 && GlobalParam.Clear_Flag == false && GlobalParam.Red_Flag == 0)
                        {
                            #region 体力を減らす処理
                            GlobalParam.LifeDecrease = 1;

                            // MP rises 2 every 61 frames, because the counter must exceed 60 and
                            // then restarts at 0. From 97 it goes to 99 and then to 100; from 98
                            // it goes to 100. It never passes 100.
                            GlobalParam.Mp_Count++;
                            if (GlobalParam.Mp_Count > 60)
                            {
                                if (GlobalParam.Mp_X < 99) GlobalParam.Mp_X += 2;
                                else GlobalParam.Mp_X = 100;

                                GlobalParam.Mp_Count = 0;
                            }
                            #endregion
                        }//if (BlackAlpha <= 0 && BClear_Flag == false && RedAlpha <= 0)
                        else { GlobalParam.LifeDecrease = 0; }
                    }//if (GlobalParam.GameWaitFlag<=0)

                    // Applied in every play frame, waiting or not. The value chosen above decides
                    // whether this is 1 or 0.
                    GlobalParam.Life_X -= GlobalParam.LifeDecrease;

                    #region 回転が無いときの処理
                    // During a spin, controls, gimmicks and item pickup are all skipped. Effects,
                    // end checks and gravity below still run.
                    if (GlobalParam.SpinFlag == 0)
                    {
                        #region Trace
                        // The trace block runs every second frame, because the counter passes 1 at
                        // 2 and resets to 0. TraceMove keeps that same cadence whether or not a
                        // new trace is added.
                        GlobalParam.Trace_Count++;
                        if (GlobalParam.Trace_Count > 1)
                        {
                            Vec2 pos;
                            Vec2 vel;
                            pos = GlobalParam.b2dSlime.GetPosition();
                            vel = GlobalParam.b2dSlime.GetLinearVelocity();
                            // Both velocity parts are made non-negative. A trace is added where
                            // the slime is when either axis is faster than 100, for example a
                            // velocity of (-120, 5).
                            if (vel.X < 0) vel.X *= -1.0f;
                            if (vel.Y < 0) vel.Y *= -1.0f;
                            if (System.Math.Abs(vel.X) > 100 || System.Math.Abs(vel.Y) > 100)
                            {
                                Effect.TraceOn(pos);
                            }
                            Effect.TraceMove(GlobalParam.b2dWorld);

                            GlobalParam.Trace_Count = 0;
                        }//if (GlobalParam.Trace_Count > 1)
                        #endregion

                        //パッド入力
                        BallControl.PadInput();

                        //ダッシュ
                        BallControl.Dash();

                        //ジャンプ
                        BallControl.BallJump(GlobalParam.b2dSlime);

                        //動く床関連
                        BallControl.MoveControl(GlobalParam.b2dSlime);

                        //バンパー
                        Gimmick.Bumper();

                        //ブロック修正
                        Gimmick.block_delete();

                        //床崩れ処理
                        Gimmick.Deterioration();

                        //アイテム取得
                        Item.ItemGet(GlobalParam.b2dSlime);

                    }//if (GlobalParam.SpinFlag == 0)
                    #endregion

                    #region ゲームオーバー処理
                    //回転限界上
                    if (GlobalParam.Gravity_Rot < (-GlobalParam.Spin_Limit + GlobalParam.PlusAngle))
                    {
                        // Reached when Gravity_Rot is below PlusAngle minus Spin_Limit, the low
                        // edge of a window centred on PlusAngle.
                        Effect.GoMove2();
                    }//if (GlobalParam.Gravity_Rot < (-GlobalParam.Spin_Limit + GlobalParam.PlusAngle))
                    //回転限界下
                    if (GlobalParam.Gravity_Rot > (GlobalParam.Spin_Limit + GlobalParam.PlusAngle))
                    {
                        // The matching high edge is PlusAngle plus Spin_Limit. Both checks read
                        // the Gravity_Rot left by the previous frame's spin code.
                        Effect.GoMove2();
                    }//if (GlobalParam.Gravity_Rot > (GlobalParam.Spin_Limit + GlobalParam.PlusAngle))

                    //入力限界右
                    if (GlobalParam.padState[GlobalParam.padNumber].ThumbSticks.Left.X > 0.6)
                    {
                        // These stick checks read the selected pad's snapshot. Several of them can
                        // call GoMove2 in the same frame.
                        Effect.GoMove2();
                    }
                    //入力限界左
                    if (GlobalParam.padState[GlobalParam.padNumber].ThumbSticks.Left.X < -0.6)
                    {
                        // Left side of the same test. A stick X of -0.7 meets this check only,
                        // because it also fails the -0.5 to 0.5 range below.
                        Effect.GoMove2();
                    }

                    //入力安定度
                    if (GlobalParam.padState[GlobalParam.padNumber].ThumbSticks.Left.X < 0.5 &&
                        GlobalParam.padState[GlobalParam.padNumber].ThumbSticks.Left.X > -0.5)
                    {
                        // The stick X range is split into bands. Strictly between -0.5 and 0.5 it
                        // calls here; beyond ±0.6 it calls above. Values from 0.5 to 0.6 on either
                        // side, for example 0.55 or exactly 0.6, call none of the three.
                        Effect.GoMove2();
                    }

                    #endregion

                    #region 回転
                    // Runs before the spin switch, so it sees SpinFlag and Gravity_Rot_Type as
                    // they stand at this point in the frame.
                    if (GlobalParam.CharGraph <= 3)
                    {
                        TransitionDrawing.TransitionDrawing1(GlobalParam.b2dSlime, GlobalParam.Gravity_Rot_Type);
                    }
                    // The spin runs as a sequence of steps. Step 1 calls Spin1 and moves to 2, so
                    // Spin2 first runs on the next frame. In step 2, Spin2's return value decides
                    // whether it stays at 2 or moves on. Step 3 calls Spin3 and sets 0, which
                    // re-enables the control block on the next frame. Any other positive value
                    // matches no case and stays as it is.
                    if (GlobalParam.SpinFlag > 0)
                    {
                        switch (GlobalParam.SpinFlag)
                        {
                            case 1:
                                Spin.Spin1(GlobalParam.b2dWorld, GlobalParam.b2dSlime, GlobalParam.b2dSetBody, GlobalParam.SpinFlag);
                                GlobalParam.SpinFlag = 2;
                                break;
                            case 2:
                                GlobalParam.SpinFlag = Spin.Spin2(GlobalParam.b2dWorld, GlobalParam.b2dSlime, GlobalParam.b2dSetBody, GlobalParam.SpinFlag);
                                break;
                            case 3:
                                Spin.Spin3(GlobalParam.b2dWorld, GlobalParam.b2dSlime, GlobalParam.b2dSetBody, GlobalParam.SpinFlag);
                                GlobalParam.SpinFlag = 0;
                                break;
                        }//switch (GlobalParam.SpinFlag)
                    }//if (GlobalParam.SpinFlag > 0)
                    #endregion

                    #region Fan
                    // The same angular velocity is set again every frame while Fan_Flag is true,
                    // so the four fans keep turning at 0.35 radian per second.
                    if (GlobalParam.Fan_Flag)
                    {
                        GlobalParam.b2dFan1.SetAngularVelocity(0.35f);
                        GlobalParam.b2dFan2.SetAngularVelocity(0.35f);
                        GlobalParam.b2dFan3.SetAngularVelocity(0.35f);
                        GlobalParam.b2dFan4.SetAngularVelocity(0.35f);
                    }//ファン作動
                    #endregion

                    #region 効果を及ぼすItemBoxの制御
                    // The effect and item timers run in every play frame, including wait and spin
                    // frames, so effects keep moving while controls are paused.
                    Effect.FlareMove(GlobalParam.b2dWorld);
                    Effect.DestroyMove(GlobalParam.b2dWorld);
                    Effect.FireMove(GlobalParam.b2dWorld);
                    Effect.ShockMove(GlobalParam.b2dWorld);
                    Effect.Shock_bMove(GlobalParam.b2dWorld);
                    Effect.SmokeMove(GlobalParam.b2dWorld);
                    Effect.Flare_bMove(GlobalParam.b2dWorld);
                    Effect.StartMove();
                    Effect.LightMove();
                    Effect.ClearMove();
                    Effect.RedMove();
                    Effect.GoMove();
                    Effect.ItemMesMove();
                    Item.ItemCount();
                    #endregion
                    #endregion

                    #region ゲームモードシフト
                    // These checks run after the effects so they see this frame's values. Any
                    // GameMode change they make shows from the next Update; the gravity code below
                    // still runs this frame.
                    GameModeChange.GameModeShift_Case1();
                    GameModeChange.GameModeShift_Case3();
                    #endregion

                    #region ----回転による重力の角度変化
                    // Reset once per play frame, just before gravity is replaced.
                    numContactList = 0;

                    // Gravity_Moving is rotated about Z by Gravity_Rot, and TransformNormal
                    // ignores translation. For example, (0, 10) turned by π/2 becomes (-10, 0).
                    // Draw rotates the play view by the same angle.
                    Matrix rotationMatrix = Matrix.CreateRotationZ(GlobalParam.Gravity_Rot);//回転行列
                    Vector3 rotatedGravity = Vector3.TransformNormal(new Vector3(GlobalParam.Gravity_Moving.X, GlobalParam.Gravity_Moving.Y, 0.0f), rotationMatrix);//回転行列→ベクトルへの変換
                    GlobalParam.Gravity.X = rotatedGravity.X;//上記行列をX座標としてゲームに反映
                    GlobalParam.Gravity.Y = rotatedGravity.Y;//上記をY座標に反映

                    // A new Vec2 replaces the world gravity. The next frame's Step is the first to
                    // use it.
                    GlobalParam.b2dWorld.Gravity = new Vec2(GlobalParam.Gravity.X, GlobalParam.Gravity.Y);//重力更新
                    #endregion

                    break;//case 1

                // Result and ending. The alpha fields are copied into the colours before
                // GameModeShift_Case2 changes them, so Draw shows the alpha values from before
                // this frame's shift.
                case 2:
                    GlobalParam.ButtonColor.A = (byte)GlobalParam.ButtonAlpha;
                    GlobalParam.ScoreColor.A = (byte)GlobalParam.ScoreAlpha;
                    GlobalParam.WhiteOutColor.A = (byte)GlobalParam.WhiteAlpha;
                    GlobalParam.EndStringColor1.A = (byte)GlobalParam.EndStringAlpha_1;
                    GlobalParam.EndStringColor2.A = (byte)GlobalParam.EndStringAlpha_2;
                    GlobalParam.EndStringColor3.A = (byte)GlobalParam.EndStringAlpha_3;
                    GameModeChange.GameModeShift_Case2();
                    Effect.CreditMove();
                    break;

                // Demo video. The texture is refreshed every frame. The demo returns to the title
                // when playback ends or when A is pressed on the selected pad, and both paths
                // restore the title animation to its starting values.
                case 3:
                    GlobalParam.pTexture_Video = GlobalParam.Vplayer_Demo.GetTexture();
                    if (GlobalParam.Vplayer_Demo.State == MediaState.Stopped)
                    {
                        GlobalParam.Button_Count = 0;
                        GlobalParam.GameMode = 0;
                        GlobalParam.gPos_TitleSlime = new Vector2(-50, 514);
                        GlobalParam.gPos_TitleRock = new Vector2(880, 490);
                        GlobalParam.Title_SlimeFlag = false;
                        GlobalParam.Title_SlimeCount = 0;
                        GlobalParam.Rock_Rotation = 0;
                        GlobalParam.Title_WaitCount = 0;
                    }
                    // padNumber is the pad chosen on an earlier Start press. If it was never set,
                    // it keeps GlobalParam's initial value.
                    if (GlobalParam.padState[GlobalParam.padNumber].IsButtonDown(Buttons.A))
                    {
                        GlobalParam.Button_Count = 0;
                        GlobalParam.GameMode = 0;
                        GlobalParam.Vplayer_Demo.Stop();
                        GlobalParam.gPos_TitleSlime = new Vector2(-50, 514);
                        GlobalParam.gPos_TitleRock = new Vector2(880, 490);
                        GlobalParam.Title_SlimeFlag = false;
                        GlobalParam.Title_SlimeCount = 0;
                        GlobalParam.Rock_Rotation = 0;
                        GlobalParam.Title_WaitCount = 0;
                    }
                    // The blink runs over 121 frames. Counts 1 to 89 show the button. Counts 90 to
                    // 119 hide it. At 120 no branch matches, so it stays hidden. At 121 the count
                    // resets to 0, and the next frame shows it again. When the demo ends or A is
                    // pressed, the count is reset to 0 above and then incremented to 1 here.
                    GlobalParam.Button_Count++;
                    if (GlobalParam.Button_Count < 90)
                    {
                        GlobalParam.ButtonColor.A = 255;
                    }
                    else if (GlobalParam.Button_Count < 120)
                    {
                        GlobalParam.ButtonColor.A = 0;
                    }
                    else if (GlobalParam.Button_Count > 120)
                    {
                        GlobalParam.Button_Count = 0;
                    }
                    break;

                // Mode 4 has no update logic; Draw also draws nothing for it.
                case 4:

                    break;

            }//switch文

        }//Update


        /// <summary>
        /// Each Begin/End batch is drawn in call order, so later batches in a mode cover earlier
        /// ones. That order is how layering is done here.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);

            //↓Stage&Help選択メニュー要素

            Rectangle r_Button = new Rectangle(0, 64, 512, 64);
            // These help rectangles are only used in mode 2 with Next_Flag 1, where they are
            // rebuilt with 256- and 384-pixel widths. The 128-wide values here are only their
            // defaults.
            Rectangle r_Help1_1 = new Rectangle(128 * GlobalParam.HelpChange_X, 0, 128, 64);
            Rectangle r_Help1_2 = new Rectangle(128 * GlobalParam.HelpChange_X, 0, 128, 64);
            Rectangle r_Help2_1 = new Rectangle(128 * GlobalParam.HelpChange_X,0, 128, 64);

            switch (GlobalParam.GameMode)
            {
                #region タイトル
                // The title string texture is split into five 512x200 strips at y 0, 226, 460, 682
                // and 896. Title_Count 0–4 picks the first strip, 5–9 the second, and so on.
                // Outside 0–24 the rectangle stays empty.
                case 0:
                    Rectangle r_Title2 = new Rectangle(0, 0, 0, 0);
                    Rectangle r_Button2 = new Rectangle(0, 0, 512, 64);

                    if (GlobalParam.Title_Count < 5)
                    {
                        r_Title2 = new Rectangle(0, 0, 512, 200);
                    }
                    else if (GlobalParam.Title_Count < 10)
                    {
                        r_Title2 = new Rectangle(0, 226, 512, 200);
                    }
                    else if (GlobalParam.Title_Count < 15)
                    {
                        r_Title2 = new Rectangle(0, 460, 512, 200);

                    }
                    else if (GlobalParam.Title_Count < 20)
                    {
                        r_Title2 = new Rectangle(0, 682, 512, 200);

                    }
                    else if (GlobalParam.Title_Count < 25)
                    {
                        r_Title2 = new Rectangle(0, 896, 512, 200);
                    }

                    spriteBatch.Begin();
                    spriteBatch.Draw(GlobalParam.pTexture_Title, new Vector2(0, 0), null, Color.White);
                    spriteBatch.Draw(GlobalParam.pTexture_Title_String, new Vector2(140, 100), r_Title2, Color.White);
                    // The button is placed 200 pixels above the bottom of the title-safe area. Its
                    // alpha comes from ButtonColor, which the title pulse sets.
                    spriteBatch.Draw(GlobalParam.pTexture_Button, new Vector2(150, view.TitleSafeArea.Bottom - 200), r_Button2, GlobalParam.ButtonColor);

                    string hiscore_show;

                    // Shows GlobalParam.HiScore as it stands; nothing in this class changes it.
                    hiscore_show = "HI SCORE " + GlobalParam.HiScore;
                    spriteBatch.DrawString(pFont_Arial, hiscore_show,
                    new Vector2(view.TitleSafeArea.Right - 300, view.TitleSafeArea.Top + 10), new Color(255, 0, 0));

                    spriteBatch.End();


                    Matrix gposMatrix;
                    Matrix gposMatrix3;

                    // The slime is scaled 1.5 times and then moved to gPos_TitleSlime, so the
                    // sprite drawn at local (0, 0) lands at that position. Frames come from the y
                    // = 64 row of 32x32 cells.
                    gposMatrix = Matrix.CreateTranslation(new Vector3(GlobalParam.gPos_TitleSlime.X, GlobalParam.gPos_TitleSlime.Y, 0));
                    gposMatrix3 = Matrix.CreateScale(1.5f);
                    Matrix matRight = gposMatrix3 * gposMatrix;

                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend,
                SpriteSortMode.BackToFront, SaveStateMode.None, matRight);
                    // Frame selection follows the Update phases: x 0 while walking in, x 32 while
                    // waiting past 240, and during the retreat x 64 on counts divisible by 4 and x
                    // 96 otherwise.
                    if (GlobalParam.gPos_TitleSlime.X > 240 && GlobalParam.Title_SlimeFlag == false)
                    {
                        spriteBatch.Draw(GlobalParam.pTexture_EndRollSlime, new Vector2(0, 0),//テクスチャ、位置
                        new Rectangle(32, 64, 32, 32),//描画対象
                        Color.White);
                    }
                    else if (GlobalParam.Title_SlimeFlag == true)
                    {
                        if (GlobalParam.Title_SlimeCount % 4 == 0)
                        {
                            spriteBatch.Draw(GlobalParam.pTexture_EndRollSlime, new Vector2(0, 0),//テクスチャ、位置
                            new Rectangle(64, 64, 32, 32),//描画対象
                            Color.White);
                        }
                        else
                        {
                            spriteBatch.Draw(GlobalParam.pTexture_EndRollSlime, new Vector2(0, 0),//テクスチャ、位置
                            new Rectangle(96, 64, 32, 32),//描画対象
                            Color.White);
                        }
                    }
                    else
                    {
                        spriteBatch.Draw(GlobalParam.pTexture_EndRollSlime, new Vector2(0, 0),//テクスチャ、位置
                        new Rectangle(0, 64, 32, 32),//描画対象
                        Color.White);
                    }
                    spriteBatch.End();


                    Matrix gposMatrix2;
                    Matrix smooth_rMatrix2;

                    // Rotation comes before translation. With the origin at (48, 48), the 96x96
                    // cell taken at (0, 320) spins about its own centre while it moves.
                    gposMatrix2 = Matrix.CreateTranslation(new Vector3(GlobalParam.gPos_TitleRock.X, GlobalParam.gPos_TitleRock.Y, 0));
                    smooth_rMatrix2 = Matrix.CreateRotationZ(GlobalParam.Rock_Rotation);
                    Matrix matRock = smooth_rMatrix2 * gposMatrix2;

                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend,
                       SpriteSortMode.BackToFront, SaveStateMode.None, matRock);

                    spriteBatch.Draw(GlobalParam.pTexture_MapConstruct,
                      new Vector2(0, 0),
                      new Rectangle(0, 320, 96, 96),
                      Color.White,
                      0,
                      new Vector2(48, 48),
                      1.0f,
                      SpriteEffects.None,
                      0);

                    spriteBatch.End();

                    break;
                #endregion

                // The view matrix is identity scale, then rotation by Gravity_Rot, then
                // translation to (400, 320). The world therefore turns about the centre of the
                // 800x640 screen.
                case 1://★プレイ画面
                    #region 画面スクロール調整

                    #region 画面スクロール座標
                    
                    Matrix screen_rMatrix;
                    Matrix screen_posMatrix;
                    Matrix screen_scaleMatrix;
                    
                    screen_rMatrix = Matrix.CreateRotationZ(GlobalParam.Gravity_Rot);
                    screen_posMatrix = Matrix.CreateTranslation(400, 320, 0);
                    screen_scaleMatrix = Matrix.CreateScale(new Vector3(1.0f, 1.0f, 1.0f));
                    Matrix screen_matrix_slide = screen_scaleMatrix * screen_rMatrix * screen_posMatrix;
                    #endregion

                    #endregion

                    #region 背景描画
                    spriteBatch.Begin(SpriteBlendMode.AlphaBlend,
                       SpriteSortMode.BackToFront, SaveStateMode.None, screen_matrix_slide);
                    // The 1024x1024 background is centred on its origin (512, 512). It is tinted
                    // with grey 150, which darkens it, and it turns with the view.
                    spriteBatch.Draw(GlobalParam.pTexture_BackGround, new Vector2(0f, 0f),
                        new Rectangle(0, 0, 1024, 1024),
                     new Color(150, 150, 150), 0, new Vector2(512, 512), 1.0f, SpriteEffects.None, 0);

                    spriteBatch.End();
                    #endregion

                    #region マップ＆Trace描画

                    // Trace, orbit and blocks are drawn after the background batch has ended, so
                    // they appear over it.
                    Effect.TraceDraw(GlobalParam.b2dSlime, GlobalParam.ScrollPoint);
                    OrbitForecast.Orbit();
                    TransitionDrawing.BlockDraw();
                    #endregion

                    #region ---------*Space 文字表記
                    #region |-x-| Bar回りの描画
                    // Bar widths scale with their values. Life_X 9999 gives 256.97, which rounds
                    // to 257 pixels, and Mp_X 100 gives 131 pixels. Bar_Y chooses which row of the
                    // texture fills the HP bar.
                    Rectangle r_HP_BAR = new Rectangle(0, 9, 260, 44);
                    Rectangle r_1P_BAR = new Rectangle(0, GlobalParam.Bar_Y, Convert.ToInt32(GlobalParam.Life_X * 0.0257), 16);
                    Rectangle r_2P_BAR = new Rectangle(1, 161, Convert.ToInt32(GlobalParam.Mp_X * 1.31f), 30);

                    spriteBatch.Begin();
                    spriteBatch.Draw(GlobalParam.pTexture_HP_MP_Bar,//テクスチャ、位置
                        new Vector2(view.TitleSafeArea.Left + 10, view.TitleSafeArea.Top + 34),//位置　x/y座標
                        r_1P_BAR,//描画対象
                        Color.White);//通常色(=画像そのまま)

                    spriteBatch.Draw(GlobalParam.pTexture_HP_MP_Bar,//テクスチャ、位置
                        new Vector2(view.TitleSafeArea.Left + 10, view.TitleSafeArea.Top + 44),//位置　x/y座標
                        r_2P_BAR,//描画対象
                        Color.White);//通常色(=画像そのまま)

                    // The frame is drawn after the two fills in the same deferred batch, so it
                    // sits over them.
                    spriteBatch.Draw(GlobalParam.pTexture_HP_MP_Bar,//テクスチャ、位置
                     new Vector2(view.TitleSafeArea.Left + 9, view.TitleSafeArea.Top + 30) ,//位置　x/y座標
                     r_HP_BAR,//描画対象
                     Color.White);//通常色(=画像そのまま)

                    // Bar_Y is set after the fill has been drawn, so the new row shows from the
                    // next frame. At or below 2444 it uses row 128, up to 4999 row 95, and above
                    // that row 64.
                    if (GlobalParam.Life_X <= 2444)
                    {
                        GlobalParam.Bar_Y = 128;
                    }
                    else if (GlobalParam.Life_X <= 4999)
                    {
                        GlobalParam.Bar_Y = 95;
                    }
                    else
                    {
                        GlobalParam.Bar_Y = 64;
                    }

                    spriteBatch.End();
                    // Drawn between the HUD batches, so the HUD text below is drawn over the item
                    // message.
                    Effect.ItemMesDraw();
                    #endregion

                    #region |-x-|描画部分(HP & "TITLE" & MP)
                    string stage_show;
                    spriteBatch.Begin();

                    // Stage_Type counts from 0, so stage 0 shows as "STAGE 1".
                    stage_show = "STAGE " + Convert.ToString(GlobalParam.Stage_Type + 1);
                    spriteBatch.DrawString(pFont_impact, stage_show, new Vector2(view.TitleSafeArea.Left + 345, view.TitleSafeArea.Top + 12), new Color(255, 0, 0));//文字描画


                    string HP;
                    // Life_X is rounded to an int and 1 is subtracted, so Life_X 10000 shows "HP
                    // 9999" and 1 shows "HP 0".
                    HP = "HP " + Convert.ToString(Convert.ToInt32(GlobalParam.Life_X) - 1);
                    spriteBatch.DrawString(pFont_impact, HP, new Vector2(view.TitleSafeArea.Left + 20, view.TitleSafeArea.Top + 12), new Color(255, 0, 0));//文字描画

                    string HP_Max;
                    HP_Max = "/ 9999";
                    spriteBatch.DrawString(pFont_impact, HP_Max, new Vector2(view.TitleSafeArea.Left + 105, view.TitleSafeArea.Top + 12), new Color(255, 0, 0));//文字描画
                    spriteBatch.End();

                    Item.ItemDraw();
                    #endregion

                    #endregion//Space 文字表記

                    #region ★Effectの表示ゲームModeカウント
                    // These effect draws come after the HUD, so each is drawn over the bars and
                    // text.
                    Effect.FlareDraw(GlobalParam.b2dSlime, GlobalParam.ScrollPoint);
                    Effect.DestroyDraw(GlobalParam.b2dSlime, GlobalParam.ScrollPoint);
                    Effect.FireDraw(GlobalParam.b2dSlime, GlobalParam.ScrollPoint);
                    Effect.ShockDraw(GlobalParam.b2dSlime, GlobalParam.ScrollPoint);
                    Effect.Shock_bDraw(GlobalParam.b2dSlime, GlobalParam.ScrollPoint);
                    Effect.SmokeDraw(GlobalParam.b2dSlime, GlobalParam.ScrollPoint);
                    Effect.Flare_bDraw(GlobalParam.b2dSlime, GlobalParam.ScrollPoint);
                    Effect.StartDraw();
                    Effect.ClearDraw();
                    Effect.GoDraw();
                    Effect.BlackDraw();
                    Effect.RedDraw();
                    #endregion//Effect
                    break;



                // End_flag false shows the result or next-stage screen; true shows the ending
                // sequence. Credits are drawn after either one.
                case 2://★クリア、ゲームオーバー画面

                    if (GlobalParam.End_flag == false)
                    {
                        spriteBatch.Begin();
                        spriteBatch.Draw(GlobalParam.pTexture_Title, new Vector2(0, 0), null, Color.White);
                        spriteBatch.Draw(GlobalParam.pTexture_LithoGraphy, new Vector2(260, 14), null, Color.White);


                        spriteBatch.Draw(GlobalParam.pTexture_King, new Vector2(0, 290), null, Color.White);

                        string Score;

                        #region ●-新Enterはこちらから
                        // With Next_Flag 1, the help images are placed and their rectangles
                        // rebuilt. Help1 uses the 320 row for Stage_Type 0 and the 256 row for
                        // Stage_Type 1; other stage values draw no Help1. Help2's column is 384 ×
                        // Stage_Type, so stage 1 reads from x = 384.
                        if (GlobalParam.Next_Flag == 1)
                        {
                            spriteBatch.Draw(GlobalParam.pTexture_Button, new Vector2(250, 250), r_Button, GlobalParam.ButtonColor);

                            GlobalParam.gPos_Help1.X = 382; GlobalParam.gPos_Help1.Y = 320;
                            GlobalParam.gPos_Help2.X = 332; GlobalParam.gPos_Help2.Y = 390;

                            r_Help1_1 = new Rectangle(256 * GlobalParam.HelpChange_X, 320, 256, 64);
                            r_Help1_2 = new Rectangle(256 * GlobalParam.HelpChange_X, 256, 256, 64);
                            r_Help2_1 = new Rectangle(384 * GlobalParam.Stage_Type, 448, 384, 64);

                            if (GlobalParam.Stage_Type == 0)
                            {
                                spriteBatch.Draw(GlobalParam.pTexture_Help,GlobalParam.gPos_Help1 , r_Help1_1, Color.White);
                            }
                            if (GlobalParam.Stage_Type == 1)
                            {
                                spriteBatch.Draw(GlobalParam.pTexture_Help, GlobalParam.gPos_Help1, r_Help1_2, Color.White);
                            }

                            spriteBatch.Draw(GlobalParam.pTexture_Help, GlobalParam.gPos_Help2, r_Help2_1, Color.White);

                            
                        }
                        // The score lines appear in steps set by ScoreAlpha_Flag. At 0 and 1 the
                        // GET SCORE line is red, and at 1 the LIFE and MP lines fade in with
                        // ScoreColor. At 2 and 3 those lines are red and only the total fades. At
                        // 4 everything is red. Any other value draws no score text.
                        if (GlobalParam.Next_Flag == 0)
                        {

                            if (GlobalParam.ScoreAlpha_Flag == 0 || GlobalParam.ScoreAlpha_Flag == 1)
                            {
                                Score = "GET  SCORE : " + GlobalParam.Plus_Score;
                                spriteBatch.DrawString(pFont_Arial, Score, new Vector2(352, 160), Color.Red);//文字描画

                                if (GlobalParam.ScoreAlpha_Flag == 1)
                                {
                                    Score = "=   LIFE : " + (int)GlobalParam.Life_X;
                                    spriteBatch.DrawString(pFont_Arial, Score, new Vector2(430, 220), GlobalParam.ScoreColor);//文字描画

                                    Score = "+";
                                    spriteBatch.DrawString(pFont_Arial, Score, new Vector2(515, 260), GlobalParam.ScoreColor);//文字描画

                                    // The MP figure is 10000 minus 20 per unit of TotalUse_MP. For
                                    // example, 50 units used shows 9000.
                                    Score = " MP   : " + (int)(10000 - (GlobalParam.TotalUse_MP * 20));
                                    spriteBatch.DrawString(pFont_Arial, Score, new Vector2(470, 300), GlobalParam.ScoreColor);//文字描画

                                }
                                Score = " TOTAL  SCORE : " + GlobalParam.Score;
                                spriteBatch.DrawString(pFont_Arial, Score, new Vector2(300, 400), GlobalParam.ScoreColor);//文字描画


                            }
                            else if (GlobalParam.ScoreAlpha_Flag == 2 || GlobalParam.ScoreAlpha_Flag == 3)
                            {
                                Score = "GET  SCORE : " + GlobalParam.Plus_Score;
                                spriteBatch.DrawString(pFont_Arial, Score, new Vector2(352, 160), Color.Red);//文字描画

                                Score = "=   LIFE : " + (int)GlobalParam.Life_X;
                                spriteBatch.DrawString(pFont_Arial, Score, new Vector2(430, 220), Color.Red);//文字描画

                                Score = "+";
                                spriteBatch.DrawString(pFont_Arial, Score, new Vector2(515, 260), Color.Red);//文字描画

                                Score = " MP   : " + (int)(10000 - (GlobalParam.TotalUse_MP * 20));
                                spriteBatch.DrawString(pFont_Arial, Score, new Vector2(470, 300), Color.Red);//文字描画

                                Score = " TOTAL  SCORE : " + GlobalParam.Score;
                                spriteBatch.DrawString(pFont_Arial, Score, new Vector2(300, 400), GlobalParam.ScoreColor);//文字描画

                            }
                            else if (GlobalParam.ScoreAlpha_Flag == 4)
                            {
                                Score = "GET  SCORE : " + GlobalParam.Plus_Score;
                                spriteBatch.DrawString(pFont_Arial, Score, new Vector2(352, 160), Color.Red);//文字描画

                                Score = "=   LIFE : " + (int)GlobalParam.Life_X;
                                spriteBatch.DrawString(pFont_Arial, Score, new Vector2(430, 220), Color.Red);//文字描画

                                Score = "+";
                                spriteBatch.DrawString(pFont_Arial, Score, new Vector2(515, 260), Color.Red);//文字描画

                                Score = " MP   : " + (int)(10000 - (GlobalParam.TotalUse_MP * 20));
                                spriteBatch.DrawString(pFont_Arial, Score, new Vector2(470, 300), Color.Red);//文字描画

                                Score = " TOTAL  SCORE : " + GlobalParam.Score;
                                spriteBatch.DrawString(pFont_Arial, Score, new Vector2(300, 400), Color.Red);//文字描画

                            }


                        }//スコア表示
                        else if (GlobalParam.Next_Flag == 1 &&
                            GlobalParam.LastStage_Flag == false)
                        {
                            // Reached only when Next_Flag is 1, so this heading is drawn along
                            // with the button and help images placed above. LastStage_Flag chooses
                            // between the two headings.
                            Score = "NEXT STAGE";
                            spriteBatch.DrawString(pFont_Arial, Score, new Vector2(400, 160), GlobalParam.ScoreColor);//文字描画
                        }
                        else if (GlobalParam.Next_Flag == 1 &&
                            GlobalParam.LastStage_Flag == true)
                        {
                            Score = "GAME CLEAR!!";
                            spriteBatch.DrawString(pFont_Arial, Score, new Vector2(400, 160), GlobalParam.ScoreColor);//文字描画
                        }
                        #endregion

                        spriteBatch.End();

                    }//if (GlobalParam.End_flag==false)
                    else if (GlobalParam.End_flag == true)
                    {
                        // The three message strips and the closing line are taken from one texture
                        // at fixed offsets.
                        Rectangle r_Message1 = new Rectangle(0, 0, 400, 66);
                        Rectangle r_Message2 = new Rectangle(0, 66, 648, 66);
                        Rectangle r_Message3 = new Rectangle(0, 130, 715, 55);
                        Rectangle r_Thanks_For_Playing = new Rectangle(0, 190, 200, 64);

                        Rectangle r_EndRollRock = new Rectangle(0, 0, 400, 640);
                        Rectangle r_EndRollSlime;
                        // EndDraw_X picks the 32x64 animation cell for the ending slime.
                        r_EndRollSlime = new Rectangle(GlobalParam.EndDraw_X, 0, 32, 64);

                        spriteBatch.Begin();

                        // The two backdrops are drawn first at their own positions, so every later
                        // ending layer covers them.
                        spriteBatch.Draw(GlobalParam.pTexture_EndRollBack_1, GlobalParam.gPos_EndRollBack_1, null, Color.White);
                        spriteBatch.Draw(GlobalParam.pTexture_EndRollBack_2, GlobalParam.gPos_EndRollBack_2, null, Color.White);

                        spriteBatch.End();

                        #region EndRoll_Slime
                        Matrix m5;
                        Matrix gpos2Mat5;

                        gpos2Mat5 = Matrix.CreateScale(1.5f);
                        m5 = Matrix.CreateTranslation(GlobalParam.gPos_EndRollSlime.X, GlobalParam.gPos_EndRollSlime.Y, 0);
                        // Scale, then translate, so the ending slime is enlarged 1.5 times at
                        // gPos_EndRollSlime. EndDraw_X picks its 32-pixel animation column.
                        m5 = gpos2Mat5 * m5;

                        spriteBatch.Begin(SpriteBlendMode.AlphaBlend,
                           SpriteSortMode.FrontToBack, SaveStateMode.None, m5);
                        spriteBatch.Draw(GlobalParam.pTexture_EndRollSlime, new Vector2(0, 0),//テクスチャ、位置
                         r_EndRollSlime,//描画対象
                           Color.White,
                            0,
                                new Vector2(0, 0),
                                1.0f,
                                SpriteEffects.None,
                                0);
                        spriteBatch.End();
                        
                        #endregion

                        spriteBatch.Begin();
                        // The black belt is drawn after the slime in a separate batch, so it
                        // covers the slime wherever they overlap.
                        spriteBatch.Draw(GlobalParam.pTexture_BlackOut, GlobalParam.gPos_BlackBelt, r_EndRollRock, Color.White);
                        spriteBatch.End();

                        spriteBatch.Begin();
                        // The ending steps through WindowShift_Flag. At 2 the orb appears, at 3
                        // the white overlay is added with its copied alpha, and at 4 the three
                        // messages follow. Values below 2 show none of these.
                        if (GlobalParam.WindowShift_Flag == 2 ||
                            GlobalParam.WindowShift_Flag == 3 ||
                            GlobalParam.WindowShift_Flag == 4)//lights
                        {
                            spriteBatch.Draw(GlobalParam.pTexture_Orbe, GlobalParam.gPos_EndRollOrbe, null, Color.White);
                            if (GlobalParam.WindowShift_Flag == 3 ||
                                GlobalParam.WindowShift_Flag == 4)
                            {
                                spriteBatch.Draw(GlobalParam.pTexture_WhiteOut, new Vector2(0, 0), null, GlobalParam.WhiteOutColor);
                            }

                        }

                        if (GlobalParam.WindowShift_Flag == 4)//out
                        {

                            //***************************************結末描画！！！


                            spriteBatch.Draw(GlobalParam.pTexture_Endroll_Message, new Vector2(60, 120), r_Message1, GlobalParam.EndStringColor1);
                            // Each message line has its own colour, and its alpha is copied from
                            // EndStringAlpha_1 to EndStringAlpha_3 in Update. This lets the lines
                            // fade in separately.
                            spriteBatch.Draw(GlobalParam.pTexture_Endroll_Message, new Vector2(60, 200), r_Message2, GlobalParam.EndStringColor2);
                            spriteBatch.Draw(GlobalParam.pTexture_Endroll_Message, new Vector2(60, 280), r_Message3, GlobalParam.EndStringColor3);
                        }

                        // The closing line only appears on frames where EndStringAlpha_3 equals
                        // 255 exactly.
                        if (GlobalParam.EndStringAlpha_3 == 255)
                        {
                            spriteBatch.Draw(GlobalParam.pTexture_Endroll_Message, new Vector2(600, 500), r_Thanks_For_Playing, Color.White);
                        }
                        spriteBatch.End();
                    }//if (GlobalParam.End_flag==true)


                    Effect.CreditDraw();
                    break;

                // A black fill is drawn first. The video frame is drawn over it only while the
                // player reports Playing, and the button blink from Update is drawn over both.
                case 3:
                    spriteBatch.Begin();
                    spriteBatch.Draw(GlobalParam.pTexture_BlackOut, new Vector2(0, 0), null,Color.Black);

                    if (GlobalParam.Vplayer_Demo.State == MediaState.Playing)
                    {
                        spriteBatch.Draw(GlobalParam.pTexture_Video, new Vector2(40, 60), Color.White);
                        
                    }
                    spriteBatch.Draw(GlobalParam.pTexture_Button, new Vector2(150, 540), r_Button, GlobalParam.ButtonColor);
                    spriteBatch.End();
                    break;

                case 4:

                    break;

            }//switch (GlobalParam.GameMode)

            // Called last so any game components draw after this frame's sprites.
            base.Draw(gameTime);

        }//draw


        //*******************************************************************************************
        //********************************************************************************************
        //***************************************メソッド系******************************************
        //*********************************************************************************************
        //*********************************************************************************************


        #region SelectGamepad()
        private static void SelectGamepad()
        {
            // 1P目から4P目の順に調べ、最初にStartを押しているパッドを使う
            GamePadState gamepadState = GamePad.GetState(PlayerIndex.One);
            // Fresh states are read here instead of the padState snapshot, so the pad found is the
            // one holding Start when the press was accepted.
            GamePadButtons gamepadButton = gamepadState.Buttons;
            if (gamepadButton.Start == ButtonState.Pressed)
            {
                GlobalParam.padNumber = 0;
                return;
            }

            gamepadState = GamePad.GetState(PlayerIndex.Two);
            gamepadButton = gamepadState.Buttons;
            if (gamepadButton.Start == ButtonState.Pressed)
            {
                GlobalParam.padNumber = 1;
                return;
            }

            gamepadState = GamePad.GetState(PlayerIndex.Three);
            gamepadButton = gamepadState.Buttons;
            if (gamepadButton.Start == ButtonState.Pressed)
            {
                GlobalParam.padNumber = 2;
                return;
            }

            gamepadState = GamePad.GetState(PlayerIndex.Four);
            gamepadButton = gamepadState.Buttons;
            // If no pad has Start pressed, for example when only Space was used, padNumber keeps
            // its previous value.
            if (gamepadButton.Start == ButtonState.Pressed)
                GlobalParam.padNumber = 3;

        }//SelectGamepad()
        #endregion


    }//class Game1
       
}//namespace slime
