/*
 * Holds the game's shared state as public static fields. These cover user-data type codes for
 * Box2D bodies, loaded textures and sounds, and tuning values such as gravity and jump power. They
 * also hold screen positions, fade alphas and flags, the physics world with its bodies and joints,
 * gamepad state and demo-video playback. There are no methods, so all code reads and writes the
 * same single copy for the life of the process, and the order in which other code sets and reads
 * these fields links the game's phases. Spin, for example, advances Gravity_Rot and PlusAngle here
 * and reports a finished turn through SpinFlag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;


using Box2DX.Collision;
using Box2DX.Common;
using Box2DX.Dynamics;

namespace slime
{
    /// <summary>
 /// スリム君　２Dアクションゲーム
 /// </summary>
     public static class GlobalParam                                  
    {
         /// <summary>
         /// Distinct codes 1 to 8 for kinds of Box2D body, kept as body user data; Spin reads user
         /// data by remainder and quotient with TYPE_CHANGE, so a stored value can carry a code
         /// plus a further number.
         /// </summary>
         public const int USERDATA_BOX_SLIME = 1;
         public const int USERDATA_BOX_MAP = 2;
         public const int USERDATA_BOX_SETBODY = 3;
         public const int USERDATA_BOX_WALL = 4;
         public const int USERDATA_BOX_FAN = 5;
         public const int USERDATA_BOX_PENDULUM = 6;
         public const int USERDATA_BOX_M_CIRCLE = 7;
         public const int USERDATA_BOX_BRIDGE = 8;//(Number) % TYPE_CHANGE　ジャンプ管理用UserData

         /// <summary>
         /// Four distinct codes, 0 to 3; being const, they are inlined into every place that uses
         /// them, so changing one needs a rebuild of all code that reads it.
         /// </summary>
         public const int FREE = 0;
         public const int HOLD = 1;
         public const int PUSH = 2;
         public const int PULL = 3;

         /// <summary>
         /// CONTACTLIST_MAX is 100, the same number as Spin.TYPE_CHANGE, but the two are separate
         /// constants and changing one leaves the other as it is.
         /// </summary>
         public const int CREDIT_MAX = 10;
         public const int CONTACTLIST_MAX = 100;

        //Slime_Rtype1
        public static Texture2D pTexture_Slime_Rtype1;
        /// <summary>
        /// The slime textures come in R and L sets of three types each; like every texture and
        /// sound reference in this class, they stay null until assigned.
        /// </summary>
        public static Texture2D pTexture_Slime_Rtype2;
        public static Texture2D pTexture_Slime_Rtype3;
        public static Texture2D pTexture_Slime_Ltype1;
        public static Texture2D pTexture_Slime_Ltype2;
        public static Texture2D pTexture_Slime_Ltype3;
        public static Texture2D pTexture_MapTip;
        public static Texture2D pTexture_torch;
        public static Texture2D pTexture_Wall;
        public static Texture2D pTexture_Cannon;
        public static Texture2D pTexture_Bumper;
        public static Texture2D pTexture_Enemy;
        public static Texture2D pTexture_King;
        public static Texture2D pTexture_Orbe;
        public static Texture2D pTexture_Fan;
        public static Texture2D pTexture_EndRollSlime;
        public static Texture2D pTexture_MapConstruct;
        public static Texture2D pTexture_MagicCircle;
        public static Texture2D pTexture_WarpHole;
        public static Texture2D pTexture_HP_MP_Bar;
        public static Texture2D pTexture_ItemBar;
        public static Texture2D pTexture_CannonGage;
        public static Texture2D pTexture_Help;
        public static Texture2D pTexture_Score;
        public static Texture2D pTexture_V_Effect;
        public static Texture2D pTexture_ItemGetEffect;
        public static Texture2D pTexture_ItemGetMessage;
        public static Texture2D pTexture_Fire;
        public static Texture2D pTexture_Destroy;
        public static Texture2D pTexture_Jump;
        public static Texture2D pTexture_HiJump;
        public static Texture2D pTexture_Smoke;
        public static Texture2D pTexture_Trace;
        public static Texture2D pTexture_Light;
        public static Texture2D pTexture_StartCount;
        public static Texture2D pTexture_Orbit;
        public static Texture2D pTexture_Clear;
        public static Texture2D pTexture_GameOver;
        public static Texture2D pTexture_Title_String;
        public static Texture2D pTexture_WhiteOut;
        public static Texture2D pTexture_BlackOut;
        public static Texture2D pTexture_Button;
        public static Texture2D pTexture_Shadow;
        public static Texture2D pTexture_Continue;
        public static Texture2D pTexture_EndRollBack_1;
        public static Texture2D pTexture_EndRollBack_2;
        public static Texture2D pTexture_Title;
        public static Texture2D pTexture_BackGround;
        public static Texture2D pTexture_LithoGraphy;
        public static Texture2D pTexture_Endroll_Message;
        public static Texture2D pTexture_StaffRoll1;
        public static Texture2D pTexture_StaffRoll2;
        public static Texture2D pTexture_StaffRoll3;
        public static Texture2D pTexture_WallDrop_LR;
        public static Texture2D pTexture_WallDrop_UD;

        public static SoundEffect pSound_MainBGM;
        public static SoundEffect pSound_Clear;
        public static SoundEffect pSound_GameOver;
        public static SoundEffect pSound_EndRoll;

        /// <summary>
        /// SoundEffectInstance is kept apart from the SoundEffect fields because a single instance
        /// can be stopped, paused or looped later, which a plain SoundEffect.Play call does not
        /// give back a handle for.
        /// </summary>
        public static SoundEffectInstance Player_MainBGM;
        public static SoundEffectInstance Player_EndRoll;

        public static SoundEffect pSound_Jump;
        public static SoundEffect pSound_HiJump;
        public static SoundEffect pSound_StateUpItem;
        public static SoundEffect pSound_StateDownItem;
        public static SoundEffect pSound_HitSwitch;
        public static SoundEffect pSound_HitWall;
        public static SoundEffect pSound_SelectContinue;
        public static SoundEffect pSound_SelectGiveUp;
        public static SoundEffect pSound_StartCountDown;
        public static SoundEffect pSound_StartGO;
        public static SoundEffect pSound_GameStart;
        public static SoundEffect pSound_CannonShot;
        public static SoundEffect pSound_Vibration;
        public static SoundEffect pSound_Fall;
        public static SoundEffect pSound_ScoreOpen;
        public static SoundEffect pSound_Hit_Bump;
        public static SoundEffect pSound_Quick;
        public static SoundEffectInstance Player_Hit_Bump;




        /// <summary>
        /// Gravity points along negative Y; Gravity_Moving starts with the same (0, -200) but is
        /// its own Vector2 struct, so changing one leaves the other unchanged.
        /// </summary>
        public static Vector2 Gravity = new Vector2(0,-200);
        public static Vector2 Gravity_Moving = new Vector2(0, -200);
        /// <summary>
        /// Initializers in a static class run once per process, so any value here that must restart
        /// for a new stage or game has to be reassigned by the code that starts it.
        /// </summary>
        public static int GameMode = 0;
        public static float LifeDecrease = 0;
        public static float Life_X = 10000;
        public static Vector2 gPos_Box;
        public static int Bar_Y = 64;
        public static Vector2 gPos_MP_HP_Bar;
        public static float Mp_X = 100;
        public static float Mp_Count = 0;
        public static int GameWaitFlag = 1;
        public static float GameWaitTime = 3.9f;
        public static bool Clear_Flag = false;
        public static bool Retry_Flag = false;
        public static bool Give_Flag = false;
        public static int Next_Flag = 0;
        public static bool LastStage_Flag = false;
        public static int TitleFree_Count = 0;
        /// <summary>
        /// Current rotation in radians; Spin.Spin2 adds 0.01 to it on each call and passes the
        /// result straight to SetXForm, so it grows across turns and is compared against PlusAngle
        /// plus the turn length.
        /// </summary>
        public static float Gravity_Rot= 0;
        public static float Rot_Power = 1;
        public static float Spin_Limit = 0.4f;
        public static int Gravity_Rot_Type = 1;
        public static int Score = 0;
        public static int Plus_Score = 0;
        public static Vector2 gPos_EndRollBack_1;
        public static Vector2 gPos_EndRollBack_2;
        public static int Move_Window_Count = 0;
        public static int HiScore = 0;
        public static Vector2 gPos_BlackBelt;
        public static Vector2 gPos_TitleSlime;
        public static Vector2 gPos_TitleRock;
        public static float TotalUse_MP = 0;
        /// <summary>
        /// Stage_Type 1 and 5 make Spin turn half a circle (3.14) instead of a quarter (1.56 /
        /// 1.57); type 1 also negates the saved scroll X.
        /// </summary>
        public static int Stage_Type = 0;
        public static int Start_Y = 0;
        public static int Jump_Power= 270;
        public static int HiJump_Count = 0;
        public static int Trigger_Count = 0;
        public static bool SetDataFlag = false;
        public static bool Dash_Flag = false;
        public static int OperationType = 0;
        public static int Dash_Count = 200;
        public static int Rand_Interval = 2;
        public static Vector2 gPos_EndRollSlime;
        public static Vector2 gPos_EndRollOrbe;
        public static float LightAlpha = 0;
        public static float LightScaling = 0;
        public static float RedAlpha = 0;
        public static float BlackAlpha = 0;
        public static float GameOverAlpha = 0;
        public static float RetryAlpha = 0;
        public static float GiveupAlpha = 0;
        public static int RetryAlpha_Flag = 0;
        public static int GiveupAlpha_Flag = 0;
        public static int Black_Flag = 0;
        public static int Red_Flag = 0;
        public static int Continue_Flag = 0;
        public static int Trace_Count = 0;
        public static int Rand_Count=0;
        public static float ButtonAlpha = 255;
        public static int Button_Flag = 0;
        public static int ButtonAlpha_Flag = 0;
        public static int Button_Count = 0;
        public static Color ButtonColor = new Color(255, 255, 255, 255);
        public static float Bar_Alpha = 255;
        public static int BarAlpha_Flag = 0;
        /// <summary>
        /// XNA Color takes red, green, blue, alpha in that order: ButtonColor is opaque white,
        /// while ScoreColor, WhiteOutColor and the three EndString colors start with alpha 0, fully
        /// transparent.
        /// </summary>
        public static Color ScoreColor = new Color(255,0,0,0);
        public static int ScoreAlpha = 255;
        public static int ScoreAlpha_Flag = 0;
        public static Color WhiteOutColor = new Color(255,255,255,0);
        public static int WhiteAlpha = 0;
        public static int EndStringAlpha_1 = 0;
        public static int EndStringAlpha_2 = 0;
        public static int EndStringAlpha_3 = 0;
        public static Color EndStringColor1 = new Color(255, 255, 255, 0);
        public static Color EndStringColor2 = new Color(255, 255, 255, 0);
        public static Color EndStringColor3 = new Color(255, 255, 255, 0);
        public static Vector2 gPos_Center;
        public static Vector2 gPos_EffectScroll;
        public static Vector2 gPos_Help1;
        public static Vector2 gPos_Help2;
        /// <summary>
        /// Spin.Spin2 copies the spun body's position into ScrollPoint when a turn ends; on
        /// Stage_Type 1 it negates X and sets gPos_EffectScroll.X to 4096 minus ScrollLimit.X.
        /// </summary>
        public static Vector2 ScrollPoint;
        public static Vector2 ScrollLimit;
        public static Vector2 Velocity;
        /// <summary>
        /// The three-argument Color constructor sets alpha to 255, so Point_SetColor starts opaque
        /// white.
        /// </summary>
        public static Color Point_SetColor = new Color(255,255,255);
        /// <summary>
        /// Spin2 returns SpinFlag and sets it to 3 once the target angle is reached. SpinType picks
        /// the branch: only 0 rotates in Spin2, while Spin3 adds a turn to PlusAngle for 0 and
        /// subtracts 1.57 for 1. PlusAngle is the angle the current turn started from.
        /// </summary>
        public static int SpinFlag = 0;
        public static float PlusAngle = 0;
        public static int SpinType = 0;
        public static float Power = 0;
        public static float Shot_Angle = 0;
        public static int Flag_Shot = 0;
        public static bool Bumper_Flag= false;
        public static bool Torch_Flag = false;
        public static bool Fan_Flag = false;
        public static int Fan_Count = 0;
        public static bool intersect = false;
        public static bool Bridge_flag = false;
        public static int CharGraph = 1;
        public static int DirectGraph = 1;
        public static int Title_Count = 0;
        public static int Cursor_X = 90;
        public static int HelpChange_X = 0;
        public static float Help_Wait = 0;
        public static int WindowShift_Flag = 0;
        public static int EndDrawCount = 0;
        public static int CreditOnPosition = 50;
        public static bool End_flag = false;
        public static float Slime_Scale = 1.5f;
        public static float Warp_Ani = 0f;

        /// <summary>
        /// Spin.Spin1 replaces this world's contact listener with a new myContactListener at each
        /// spin start; the body and joint references below start null until created.
        /// </summary>
        public static World b2dWorld;
        //Body
        public static Body b2dSlime;
        public static Body b2dMap;
        public static Body b2dSetBody;
        public static Body b2dWall;
        public static Body b2dPendulum;
        public static Body b2dFan1;
        public static Body b2dFan2;
        public static Body b2dFan3;
        public static Body b2dFan4;
        public static Body b2dOrbitBody;
        public static Body b2dGetBody;
        public static Body b2dMcircle;
        public static Body b2dBridge;
        public static Joint b2dJoint_Map;
        public static Joint b2dJoint_Wait;
        /// <summary>
        /// One GamePadState slot per XNA PlayerIndex, four in all, so index i lines up with
        /// PlayerIndex value i.
        /// </summary>
        public static GamePadState[] padState = new GamePadState[4];     
        public static int RX;
        public static int RY;
        public static float Plus_Velocity;
        public static int RF;
        public static int Rand_Go;
        /// <summary>
        /// Spin.Spin1 sets vibration_flag and both motor levels to 1, full strength;
        /// GamePad.SetVibration takes levels from 0 to 1.
        /// </summary>
        public static bool vibration_flag = false;
        public static int vibration_count = 0;
        public static float vibration_L = 0;
        public static float vibration_R = 0;
        public static int Bumper_Count;
        public static int Torch_Count;
        public static float Rock_Rotation;

        public static int Draw_X;
        public static int Draw_Y;
        public static int WindowMoveSet;
        public static int EndDraw_X;

        public static int Title_SlimeCount;
        public static bool Title_SlimeFlag;
        public static int Title_WaitCount;
        public static int padNumber;

        //Video
        public static Video video_Demo;
        public static VideoPlayer Vplayer_Demo;
        public static Texture2D pTexture_Video;
        /// <summary>
        /// Until assigned, BlockDraw_mat is the all-zero default of the Matrix struct, not
        /// identity, so transforming by it would collapse every point to the origin.
        /// </summary>
        public static Matrix BlockDraw_mat;
    }
}
