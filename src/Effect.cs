/*
 * Runs the game's visual effects and full-screen overlays from fixed-size pools of structs. For
 * most effects an On method claims the first inactive slot, and for world-space effects it creates
 * a Box2D body through MapCreate. A per-frame Move fades alpha, grows scale or steps a
 * sprite-sheet cell, then frees the slot and destroys any body through the passed World. A Draw
 * renders each active slot in its own SpriteBatch Begin/End, using a matrix built from that body,
 * the Box body, the scroll point and rotation values in GlobalParam. The countdown, clear pieces,
 * credits and Flare_b rings chain by calling their own On with the next index.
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
using Box2DX.Collision;
using Box2DX.Common;
using Box2DX.Dynamics;

namespace slime
{
    /// <summary>
    /// Every pool is static state, so all callers share one set of slots. A slot is in use exactly
    /// while its active flag is true. Every Draw and Move skips inactive slots, so a Draw that runs
    /// after the Move that freed a slot does not read that slot's destroyed body.
    /// </summary>
    static class Effect
    {
        #region フィールド


        //----------------------                                                                                                                                        
        //  エフェクト処理　                                             
        //----------------------

        static System.Random Rand = new System.Random();
        /// <summary>
        /// The overlay tints start white with alpha 0, and only their A byte is rewritten later:
        /// BlackDraw rewrites BlackColor, and RedMove rewrites the other four. The RGB stays white,
        /// so the textures keep their own colours and only their opacity changes.
        /// </summary>
        static Color BlackColor = new Color(255, 255, 255, 0);
        static Color RedColor = new Color(255, 255, 255, 0);
        static Color GameOverColor = new Color(255, 255, 255, 0);
        static Color RetryColor = new Color(255, 255, 255, 0);
        static Color GiveColor = new Color(255, 255, 255, 0);
        static Color CursorColor = new Color(255, 255, 255, 255);

        /// <summary>
        /// Pool sizes cap how many of each effect can be alive at once. An On call that finds every
        /// slot active does nothing, so a burst beyond the pool size is dropped. Every Draw and
        /// Move also walks the whole array, so the 10000-slot flare pool costs a full scan per call
        /// even when few flares are alive.
        /// </summary>
        const int FLARE_MAX = 10000;
        const int FLARE_B_MAX = 10;
        const int ITEMMES_MAX = 10;
        const int FIRE_MAX = 10;
        const int DESTROY_MAX = 10;
        const int SHOCK_MAX = 100;
        const int SHOCK_B_MAX = 100; 
        const int SMOKE_MAX = 10;                         
        const int TRACE_MAX = 1500;       
        const int GO_MAX = 10;            
        const int CREDIT_MAX = 3;

        /// <summary>
        /// There is one array per effect kind, sized by the constants above. START and CLEAR use
        /// the literal sizes 4 and 6, which their On, Draw, Move and Init loops repeat, so resizing
        /// them means changing those loop bounds too.
        /// </summary>
        static _flare[] Flare = new _flare[FLARE_MAX];
        static _flare_b[] Flare_b = new _flare_b[FLARE_B_MAX];
        static _itemmes[] ItemMes = new _itemmes[ITEMMES_MAX];
        static _fire[] FIRE = new _fire[FIRE_MAX];
        static _destroy[] DESTROY = new _destroy[DESTROY_MAX];
        /// <summary>
        /// StartDraw picks the image by slot index: slots 0 to 2 draw the three 128x128 count
        /// cells, and slot 3 draws the wide final image.
        /// </summary>
        static _start[] START = new _start[4];
        /// <summary>
        /// Slots 0 to 4 are the five pieces placed left to right from x 300 to 432. Slot 5 is a
        /// single whole-texture image shown last.
        /// </summary>
        static _clear[] CLEAR = new _clear[6];
        static _shock[] SHOCK = new _shock[SHOCK_MAX];
        static _shock_b[] SHOCK_B = new _shock_b[SHOCK_B_MAX];
        static _smoke[] SMOKE = new _smoke[SMOKE_MAX];                
        static _trace[] TRACE = new _trace[TRACE_MAX];            
        static _go[] GO = new _go[GO_MAX];                      
        static _credit[] CREDIT = new _credit[CREDIT_MAX];       

        /// <summary>
        /// This counter is shared by every active GO slot in GoMove and is bumped once per active
        /// slot per call. The jitter in rx and ry is therefore re-rolled on every second slot
        /// visit, not strictly every second frame.
        /// </summary>
        static int rand_interval = 0;                           

        #region Flareクラス
        //Flareクラス
        struct _flare
        {
            /// <summary>
            /// FlareOn sets this flag. FlareMove clears it when the alpha runs out, and FlareInit
            /// clears it when the pool is reset.
            /// </summary>
            public bool active;
            public float scaling;        //拡大率
            public Color color;          //色
            /// <summary>
            /// FlareDraw reads its position from this body. FlareOn creates the body and FlareMove
            /// destroys it when the slot expires. The reference stays in the field until FlareOn
            /// reuses the slot and overwrites it.
            /// </summary>
            public Body body;            //世界オブジェクト
        }
        #endregion

        #region Flare_bクラス
        //Flare_bクラス
        struct _flare_b
        {
            public bool active;
            /// <summary>
            /// Set once this ring has spawned its follow-up ring, so Flare_bMove launches at most
            /// one follow-up per ring.
            /// </summary>
            public bool flg;
            /// <summary>
            /// The spawn point, passed on unchanged to the follow-up ring.
            /// </summary>
            public Vec2 pos;             //座標
            public float scaling;        //拡大率
            public Color color;          //色
            /// <summary>
            /// Generation number. Flare_bMove spawns a follow-up only while count is below 1. A
            /// ring started with 0 therefore produces one more ring with count 1, and a ring
            /// started at 1 or higher produces none.
            /// </summary>
            public int count;                 //カウント
            public Body body;            //世界オブジェクト
        }
        #endregion

        #region Itemクラス
        //Itemクラス
        struct _itemmes
        {
            public bool active;
            /// <summary>
            /// The phase flag: false while the message fades in and holds, true while it rises and
            /// fades out.
            /// </summary>
            public bool active2;         //フラグ
            public Vector3 pos;           //座標
            public float scaling;        //拡大率
            public Color color;          //色
            public int count;
            /// <summary>
            /// Selects a 256x32 strip of the message texture. Types 1 to 8 map to rows y 0 to 224
            /// in steps of 32; any other value draws nothing.
            /// </summary>
            public int type;
        }
        #endregion

        #region FIREクラス
        //FIREクラス
        struct _fire
        {
            public bool active;         //フラグ
            public float scaling;        //拡大率
            public Color color;          //色
            public int count;
            /// <summary>
            /// Top-left corner of the current 64x64 cell in the fire sprite sheet, advanced by
            /// FireMove.
            /// </summary>
            public int fire_x;
            public int fire_y;
            public Body body;            //世界オブジェクト
        }
        #endregion

        #region DESTROYクラス
        //DESTROYクラス
        struct _destroy
        {
            public bool active;         //フラグ
            public float scaling;        //拡大率
            public Color color;          //色
            public int count;
            /// <summary>
            /// Top-left corner of the current 128x128 cell in the destroy sprite sheet, advanced by
            /// DestroyMove.
            /// </summary>
            public int destroy_x;
            public int destroy_y;
            public Body body;            //世界オブジェクト
        }
        #endregion

        #region STARTクラス
        //STARTクラス
        struct _start
        {
            public bool active;           //フラグ
            public Vector3 pos;           //座標
            public float scaling;        //拡大率
            public Color color;          //色
            /// <summary>
            /// Counts calls spent at full size. StartMove moves on to the next slot once this
            /// passes 30.
            /// </summary>
            public int count;
        }
        #endregion

        #region CLEARクラス
        //CLEARクラス
        struct _clear
        {
            public bool active;             //フラグ
            public Vector3 pos;              //座標
            public float scaling;            //拡大率
            public Color color;              //色
            /// <summary>
            /// Counts calls spent at or below scale 1.0 in ClearMove, which uses it to decide when
            /// to move on.
            /// </summary>
            public int count;
        }
        #endregion

        #region SHOCKクラス
        //SHOCKクラス
        struct _shock
        {
            public bool active;          //フラグ
            public float scaling;        //拡大率
            public Color color;          //色

            /// <summary>
            /// Top-left corner of the current 64x64 cell in the jump sprite sheet, advanced by
            /// ShockMove.
            /// </summary>
            public int shock_x;
            public int shock_y;
            public int count;
            public Body body;
        }
        #endregion

        #region SHOCK_Bクラス
        //SHOCK_Bクラス
        struct _shock_b
        {
            public bool active;          //フラグ
            public float scaling;        //拡大率
            public Color color;          //色

            /// <summary>
            /// Top-left corner of the current 64x64 cell in the high-jump sprite sheet, advanced by
            /// Shock_bMove.
            /// </summary>
            public int shock_b_x;
            public int shock_b_y;
            public int count;
            public Body body;
        }
        #endregion

        #region SMOKEクラス
        //SMOKEクラス
        struct _smoke
        {
            public bool active;          //フラグ
            public float scaling;        //拡大率
            public Color color;          //色
            public Body body;
        }
        #endregion

        #region TRACEクラス
        //TRACEクラス
        struct _trace
        {
            public bool active;          //フラグ
            public float scaling;        //拡大率
            public Color color;          //色
            public Body body;
        }
        #endregion

        #region GOクラス
        //GOクラス
        struct _go
        {
            /// <summary>
            /// GO slots have no body. pos is a screen position chosen at random in GoOn.
            /// </summary>
            public bool active;          //フラグ                    
            public Vector3 pos;           //座標  
            public float scaling;        //拡大率
            public Color color;          //色
        }
        #endregion

        #region CREDITクラス
        //CREDITクラス
        struct _credit
        {
            public bool active;          //フラグ
            public Vector2 pos;           //座標
            /// <summary>
            /// Set once this credit panel has scrolled past the top and started the next panel, so
            /// CreditMove calls CreditOn only once per panel.
            /// </summary>
            public bool flg;
        }
        #endregion
        #endregion

        #region Flare関係

        //----------------------                                                                                                                                        
        //  Flare                                      
        //----------------------

        #region Flare描画
        public static void FlareOn(Vec2 p)
        {
            
            // Linear search for the first free slot. The break after filling a slot means each
            // call starts at most one flare. When all 10000 slots are busy, nothing happens.
            for (int i = 0; i < FLARE_MAX; i++)
            {
                if (Flare[i].active == false)
                {
                    Flare[i].active = true;
                    Flare[i].scaling = 0.5f;
                    Flare[i].color = new Color(255, 255, 255, 255);
                    // The body is created at the truncated integer coordinates of p, with 0.1f
                    // passed as an extra argument. The impulse below is applied at the body's own
                    // position.
                    Flare[i].body = MapCreate.CreateFlare((int)p.X, (int)p.Y, 0.1f);                                //Bodyの作成

                    // Gravity_Rot_Type selects the impulse direction. Rand.Next() % 50000 - 10000
                    // gives one component from -10000 to 39999, and Rand.Next() % 20000 gives the
                    // other from 0 to 19999, negated for type 3. Types 2 and 4 build the same
                    // vector. Any other value applies no impulse at all.
                    switch (GlobalParam.Gravity_Rot_Type)                         //上下左右の重力に応じてベクトル調整
                    {
                        case 1:
                            //上向き
                            Flare[i].body.ApplyImpulse(new Vec2(Rand.Next() % 50000 - 10000, Rand.Next() % 20000), Flare[i].body.GetPosition());
                            break;
                        case 2:
                            //左向き
                            Flare[i].body.ApplyImpulse(new Vec2(Rand.Next() % 20000, Rand.Next() % 50000 - 10000), Flare[i].body.GetPosition());
                            break;
                        case 3:
                            //右向き
                            Flare[i].body.ApplyImpulse(new Vec2(Rand.Next() % 50000 - 10000, -(Rand.Next() % 20000)), Flare[i].body.GetPosition());
                            break;
                        case 4:
                            //下向き
                            Flare[i].body.ApplyImpulse(new Vec2(Rand.Next() % 20000, Rand.Next() % 50000 - 10000), Flare[i].body.GetPosition());
                            break;
                    }

                    // Stops the search after one slot is claimed.
                    break;
                }
            }
        }

        /// <summary>
        /// Draws every active flare as an additive 64x64 sprite. Each flare gets its own
        /// SpriteBatch Begin/End so it can use its own transform. The Box body and scrollpoint
        /// together supply the offset that places the effect relative to the view under each
        /// gravity rotation.
        /// </summary>
        public static void FlareDraw(Body Box,Vector2 scrollpoint)
        {
            for (int i = 0; i < FLARE_MAX; i++)
            {
                if (Flare[i].active)
                {
                    //座標調整
                    Body body = Flare[i].body;
                    Vec2 pos = body.GetPosition();
                    Vector3 offset_pos = new Vector3(0, 0, 0);
                    // Gravity_Rot is a radian angle, since it feeds CreateRotationZ. The four
                    // bands each span about 0.41 either side of 0, +π/2, -π/2 and π. The upright
                    // and upside-down bands take X from Box and Y from the scroll point; the two
                    // side bands do the reverse. An angle in a gap between bands, such as 0.8,
                    // leaves offset_pos at zero for that frame.
                    if (GlobalParam.Gravity_Rot >= -0.41f && GlobalParam.Gravity_Rot <= 0.41f)
                    {
                        //通常
                        offset_pos = new Vector3(Box.GetPosition().X,640- scrollpoint.Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot >= 1.16f && GlobalParam.Gravity_Rot <= 1.98f)
                    {
                        //左回転
                        offset_pos = new Vector3(scrollpoint.X, 640 - Box.GetPosition().Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot <= -1.16f && GlobalParam.Gravity_Rot >= -1.98f)
                    {
                        //右回転
                        offset_pos = new Vector3(scrollpoint.X, 640 - Box.GetPosition().Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot >= 2.73f || GlobalParam.Gravity_Rot <= -2.73f)
                    {
                        //逆さ
                        offset_pos = new Vector3(Box.GetPosition().X,640- scrollpoint.Y, 0);
                    }
                    pos = body.GetPosition();
                    // Mirrors the body's Y about 640, the same reference the offsets use. A body
                    // at y 100 becomes 540.
                    pos.Y = 640 - pos.Y;

                    // Writes the effect position into the shared GlobalParam.gPos_Box. After this
                    // loop, that field holds the flipped position of the last flare drawn.
                    GlobalParam.gPos_Box.X = pos.X;
                    GlobalParam.gPos_Box.Y = pos.Y;

                    Matrix mat;
                    Matrix mat6 = Matrix.CreateTranslation(400, 300, 0f);          //画面の中央に表示させる
                    Matrix mat2 = Matrix.CreateRotationZ(GlobalParam.Gravity_Rot);      //回転
                    // Rotates about the origin and then moves to (400,300), so the gravity
                    // rotation pivots around that screen point.
                    mat = mat2 * mat6;
                    
                    // The translation runs from the offset to the effect: effect position minus
                    // offset_pos, with gPos_EffectScroll subtracted on X and added on Y. For
                    // example, in the upright band with Box X 500, flare X 520 and no effect
                    // scroll, the X translation is 20 before rotation.
                    mat6 = Matrix.CreateTranslation(-offset_pos.X + GlobalParam.gPos_Box.X - GlobalParam.gPos_EffectScroll.X, -offset_pos.Y + GlobalParam.gPos_Box.Y + GlobalParam.gPos_EffectScroll.Y, 0);

                    Matrix mat3 = Matrix.CreateScale(Flare[i].scaling);
                    // XNA matrices act on row vectors, so this product applies left to right. The
                    // sprite is scaled, moved by the world offset, rotated by Gravity_Rot, then
                    // shifted to the screen centre.
                    mat = mat3 * mat6 * mat;

                    Rectangle image = new Rectangle(0, 0, 64, 64);
                    Rectangle image2 = new Rectangle(64, 0, 64, 64);
                    Rectangle image3 = new Rectangle(128, 0, 64, 64);
                    Rectangle image4 = new Rectangle(192, 0, 64, 64);
                    Rectangle image5 = new Rectangle(0, 64, 64, 64);
                    Rectangle image6 = new Rectangle(64, 64, 64, 64);
                    Rectangle image7 = new Rectangle(128, 64, 64, 64);
                    Rectangle image8 = new Rectangle(192, 64, 64, 64);
                    Rectangle image9 = new Rectangle(0, 128, 64, 64);
                    Rectangle image10 = new Rectangle(128, 64, 64, 64);

                    Vector2 imageCenter = new Vector2(32.0f, 32.0f);
                    //高速化axioに始まるバッチ処理を変更
                    Game1.spriteBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.FrontToBack, SaveStateMode.None, mat);           

                    // The slot index modulo 10 picks one of ten cells from the item-get texture,
                    // so neighbouring flares show different cells; slot 13, for example, draws the
                    // cell at (192,0). The origin (32,32) centres each 64x64 cell on the
                    // transformed point.
                    switch (i % 10)
                    {
                        case 0:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemGetEffect, new Vector2(0, 0),
                                   image, Flare[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 1:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemGetEffect, new Vector2(0, 0),
                                image2, Flare[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 2:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemGetEffect, new Vector2(0, 0),
                                image3, Flare[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 3:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemGetEffect, new Vector2(0, 0),
                                image4, Flare[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 4:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemGetEffect, new Vector2(0, 0),
                                image5, Flare[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 5:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemGetEffect, new Vector2(0, 0),
                                image6, Flare[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 6:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemGetEffect, new Vector2(0, 0),
                                image7, Flare[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 7:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemGetEffect, new Vector2(0, 0),
                                image8, Flare[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 8:    
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemGetEffect, new Vector2(0, 0),
                                image9, Flare[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 9:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemGetEffect, new Vector2(0, 0),
                                image10, Flare[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                           break;
                    }

                    // End flushes this one sprite before the next flare begins a batch with a
                    // different matrix.
                    Game1.spriteBatch.End();
                }
            }
        }
        #endregion

        #region Flare移動
        /// <summary>
        /// Advances every active flare by one frame and retires it once its alpha runs out.
        /// </summary>
        public static void FlareMove(World world)
        {

            for (int i = 0; i < FLARE_MAX; i++)
            {
                // Flareが表示されていたら
                if (Flare[i].active)
                {
                    // Alpha値を減らす
                    if (Flare[i].color.A >= 2)
                    {
                        // Alpha drops 2 per call from 255. After 127 calls it is 1, so the 128th
                        // call takes the else branch.
                        Flare[i].color.A -= 2;
                    }
                    else
                    {
                        Flare[i].color.A = 0;
                        Flare[i].active = false;
                        // The body is destroyed in the same step that clears active, so FlareDraw
                        // never reaches a flare whose body has been removed.
                        world.DestroyBody(Flare[i].body);                   //Body削除
                    }
                    // Scale grows on every call, including the last one, so a flare ends at 0.5 +
                    // 128 × 0.0016 ≈ 0.70.
                    Flare[i].scaling += 0.0016f;
                }
            }
        }
        #endregion
        #endregion
          
        #region Flare_b関係

        //----------------------                                                                                                                                        
        //  Flare_b                                    
        //----------------------

        #region Flare_b描画
        public static void Flare_bOn(Vec2 p,int count)
        {
            // Claims the first free slot out of 10. When all are busy, the ring is dropped, along
            // with any follow-up it would have spawned.
            for (int i = 0; i < FLARE_B_MAX; i++)
            {
                if (Flare_b[i].active == false)
                {
                    Flare_b[i].active = true;
                    Flare_b[i].pos = p;
                    // Starts at scale 0, so the ring grows from a point.
                    Flare_b[i].scaling = 0.0f;
                    Flare_b[i].color = new Color(255, 255, 255, 255);
                    Flare_b[i].count = count;
                    Flare_b[i].flg = false;
                    Flare_b[i].body = MapCreate.CreateFlare_b((int)p.X, (int)p.Y);                                //Bodyの作成
                    break;
                }
            }
        }

        /// <summary>
        /// Builds the offset and matrix exactly as FlareDraw does. The differences are that every
        /// ring uses the fixed cell at (64,0) and the scale starts from 0.
        /// </summary>
        public static void Flare_bDraw(Body Box, Vector2 scrollpoint)
        {
            for (int i = 0; i < FLARE_B_MAX; i++)
            {
                if (Flare_b[i].active)
                {
                    //座標調整
                    Body body = Flare_b[i].body;
                    Vec2 pos = body.GetPosition();
                    Vector3 offset_pos = new Vector3(0, 0, 0);
                    if (GlobalParam.Gravity_Rot >= -0.41f && GlobalParam.Gravity_Rot <= 0.41f)
                    {
                        //通常
                        offset_pos = new Vector3(Box.GetPosition().X,640- scrollpoint.Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot >= 1.16f && GlobalParam.Gravity_Rot <= 1.98f)
                    {
                        //左回転
                        offset_pos = new Vector3(scrollpoint.X, 640 - Box.GetPosition().Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot <= -1.16f && GlobalParam.Gravity_Rot >= -1.98f)
                    {
                        //右回転
                        offset_pos = new Vector3(scrollpoint.X, 640 - Box.GetPosition().Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot >= 2.73f || GlobalParam.Gravity_Rot <= -2.73f)
                    {
                        //逆さ
                        offset_pos = new Vector3(Box.GetPosition().X,640- scrollpoint.Y, 0);
                    }
                    pos = body.GetPosition();
                    pos.Y = 640 - pos.Y;

                    GlobalParam.gPos_Box.X = pos.X;
                    GlobalParam.gPos_Box.Y = pos.Y;

                    Matrix mat;
                    Matrix mat6 = Matrix.CreateTranslation(400, 300, 0f);          //画面の中央に表示させる
                    Matrix mat2 = Matrix.CreateRotationZ(GlobalParam.Gravity_Rot);      //回転
                    mat = mat2 * mat6;
                    
                    mat6 = Matrix.CreateTranslation(-offset_pos.X + GlobalParam.gPos_Box.X-GlobalParam.gPos_EffectScroll.X, -offset_pos.Y + GlobalParam.gPos_Box.Y + GlobalParam.gPos_EffectScroll.Y, 0);

                    Matrix mat3 = Matrix.CreateScale(Flare_b[i].scaling);
                    mat = mat3 * mat6 * mat;


                    Rectangle image2 = new Rectangle(64, 0, 64, 64);

                    Vector2 imageCenter = new Vector2(64.0f / 2, 64.0f / 2);
                    //高速化axioに始まるバッチ処理を変更
                    Game1.spriteBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.FrontToBack, SaveStateMode.None, mat);           

                    Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemGetEffect, new Vector2(0, 0),
                        image2, Flare_b[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                    Game1.spriteBatch.End();
                }
            }
        }
        #endregion

        #region Flare_b移動
        /// <summary>
        /// Fades and grows each ring, and starts the follow-up ring once this one is half grown.
        /// </summary>
        public static void Flare_bMove(World world)
        {

            for (int i = 0; i < FLARE_B_MAX; i++)
            {
                // Flare_bが表示されていたら
                if (Flare_b[i].active)
                {
                    // Alpha値を減らす
                    if (Flare_b[i].color.A >= 16)
                    {
                        // Alpha drops 16 per call. 255 reaches 15 after 15 calls, and the 16th
                        // call frees the slot and destroys its body.
                        Flare_b[i].color.A -= 16;
                    }
                    else
                    {
                        Flare_b[i].color.A = 0;
                        Flare_b[i].active = false;
                        world.DestroyBody(Flare_b[i].body);                   //Body削除
                    }
                    // Scale rises 0.08 per call and passes 0.5 on the 7th call (0.56), well before
                    // the slot expires.
                    Flare_b[i].scaling += 0.08f;

                    // On that 7th call, a ring with count 0 spawns a new ring at the same pos with
                    // count 1, and flg stops it from spawning again on later calls. The new ring
                    // takes the first free slot. If that slot is above i, the new ring is also
                    // advanced in this same pass.
                    if (!Flare_b[i].flg && Flare_b[i].scaling > 0.5f && Flare_b[i].count < 1)
                    {
                        Flare_b[i].count++;
                        Flare_b[i].flg = true ;
                        // Flare_bOn receives pos and count as arguments, so the new ring gets
                        // fresh scale, colour and flg values rather than sharing this ring's
                        // state.
                        Flare_bOn(Flare_b[i].pos,Flare_b[i].count );
                    }
                }
            }
        }
        #endregion
        #endregion

        #region ItemMes関係

        //----------------------                                                                                                                                        
        //  Item                                      
        //----------------------

        #region アイテム文字描画
        public static void ItemMesOn(int item_type)
        {
            // The search starts at 1, so slot 0 is never used. Which free slot is found also fixes
            // the message's starting row on screen.
            for (int i = 1; i < ITEMMES_MAX; i++)
            {
                if (ItemMes[i].active == false)
                {
                    ItemMes[i].pos.X = 400;
                    // Each slot has its own row: Y = 550 - 40·i. Slot 1 starts at 510 and slot 9
                    // at 190, so while earlier messages are still showing, later ones stack above
                    // them.
                    ItemMes[i].pos.Y = 550 - (40 * i);
                    ItemMes[i].scaling = 1.0f;
                    ItemMes[i].active = true;
                    ItemMes[i].active2 = false;
                    // Starts transparent so that ItemMesMove can fade it in.
                    ItemMes[i].color = new Color(255, 255, 255, 0);
                    ItemMes[i].count = 0;
                    ItemMes[i].type = item_type;
                    break;
                }
            }
        }

        /// <summary>
        /// Draws each active message as a 256x32 strip centred on its position with origin
        /// (128,16), scaled about that point.
        /// </summary>
        public static void ItemMesDraw()
        {
            for (int i = 1; i < ITEMMES_MAX; i++)
            {
                if (ItemMes[i].active)
                {
                    //四角のサイズ　画像の四角に合わせる
                    Rectangle image = new Rectangle(0, 0, 256, 32);
                    Rectangle image2 = new Rectangle(0, 32, 256, 32);
                    Rectangle image3 = new Rectangle(0, 64, 256, 32);
                    Rectangle image4 = new Rectangle(0, 96, 256, 32);
                    Rectangle image5 = new Rectangle(0, 128, 256, 32);
                    Rectangle image6 = new Rectangle(0, 160, 256, 32);
                    Rectangle image7 = new Rectangle(0, 192, 256, 32);
                    Rectangle image8 = new Rectangle(0, 224, 256, 32);

                    Matrix mat = Matrix.CreateTranslation(ItemMes[i].pos.X, ItemMes[i].pos.Y, 0f);
                    Matrix mat2 = Matrix.CreateScale(ItemMes[i].scaling);
                    mat = mat2 * mat;

                    Vector2 imageCenter = new Vector2(128, 16);

                    //高速化axioに始まるバッチ処理を変更
                    Game1.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.None, mat);          

                    // type picks the strip row. For a type outside 1 to 8, the batch still begins
                    // and ends but nothing is drawn.
                    switch (ItemMes[i].type)
                    {
                        case 1:    //キノコ
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemGetMessage, new Vector2(0, 0),
                               image, ItemMes[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 2:    //卵
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemGetMessage, new Vector2(0, 0),
                               image2, ItemMes[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 3:    //ムシ
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemGetMessage, new Vector2(0, 0),
                               image3, ItemMes[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 4:    //筋肉
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemGetMessage, new Vector2(0, 0),
                               image4, ItemMes[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 5:    //リュウ
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemGetMessage, new Vector2(0, 0),
                               image5, ItemMes[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 6:   //おかわり
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemGetMessage, new Vector2(0, 0),
                               image6, ItemMes[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 7:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemGetMessage, new Vector2(0, 0),
                               image7, ItemMes[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 8:    //その他
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_ItemGetMessage, new Vector2(0, 0),
                               image8, ItemMes[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                    }

                    Game1.spriteBatch.End();
                }
            }
        }
        #endregion

        #region アイテム文字移動
        /// <summary>
        /// Runs a two-phase animation per slot: fade in while rising, hold, then rise again while
        /// fading out. The loop starts at 0, but slot 0 is never activated.
        /// </summary>
        public static void ItemMesMove()
        {
            for (int i = 0; i < ITEMMES_MAX; i++)
            {
                if (ItemMes[i].active && ItemMes[i].active2 == false)
                {
                    // While alpha is at most 239, it climbs 16 per call and the text rises 1
                    // pixel. From 0 it reaches 240 after 15 calls; the next call snaps it to 255
                    // and starts the hold count.
                    if (ItemMes[i].color.A <= 239)
                    {
                        //上に上がりながら現れる
                        ItemMes[i].pos.Y -= 1;
                        ItemMes[i].color.A += 16;
                    }
                    else
                    {
                        ItemMes[i].color.A = 255;
                        ItemMes[i].count++;
                    }

                    // count grows only once alpha is full, so the hold lasts 61 calls and active2
                    // is set on the 76th call overall. The fade-out is an else-if, so it first
                    // runs on the following call.
                    if (ItemMes[i].count > 60)
                    {
                        ItemMes[i].active2 = true;
                    }
                }
                else if (ItemMes[i].active2)
                {
                    //消えていく
                    if (ItemMes[i].color.A >= 8)
                    {
                        // The fade-out removes 8 per call while the text keeps rising. 255 falls
                        // to 7 after 31 calls, and the 32nd call clears both flags. By then the
                        // text has risen 46 pixels from its starting row.
                        ItemMes[i].pos.Y -= 1;
                        ItemMes[i].color.A -= 8;
                    }
                    else
                    {
                        ItemMes[i].color.A = 0;
                        ItemMes[i].active2 = false;
                        ItemMes[i].active = false;
                    }
                }
            }
        }
        #endregion
        #endregion

        #region Fire関係

        //----------------------                                                                                                                                        
        //  炎                                      
        //----------------------

        #region 着地の時の炎描画
        public static void FireOn(Vec2 p)
        {
            // Claims the first free fire slot. The effect starts from the sheet's top-left cell at
            // scale 1 and full alpha.
            for (int i = 0; i < FIRE_MAX; i++)
            {
                if (FIRE[i].active == false)
                {
                    FIRE[i].scaling = 1.0f;
                    FIRE[i].active = true;
                    FIRE[i].color = new Color(255, 255, 255, 255);
                    FIRE[i].count = 0;
                    FIRE[i].fire_x = 0;
                    FIRE[i].fire_y = 0;
                    // No impulse is applied here; FireDraw reads the body's position each frame.
                    FIRE[i].body = MapCreate.CreateFire((int)p.X, (int)p.Y);
                    break;

                }
            }
        }

        /// <summary>
        /// Draws each active fire with alpha blending, using the current sheet cell and the same
        /// matrix construction as FlareDraw.
        /// </summary>
        public static void FireDraw(Body Box,Vector2 scrollpoint)
        {
            for (int i = 0; i < FIRE_MAX; i++)
            {
                if (FIRE[i].active)
                {
                    //座標調整
                    Body body = FIRE[i].body;
                    Vec2 pos = body.GetPosition();
                    Vector3 offset_pos = new Vector3(0, 0, 0);
                    if (GlobalParam.Gravity_Rot >= -0.41f && GlobalParam.Gravity_Rot <= 0.41f)
                    {
                        //通常
                        offset_pos = new Vector3(Box.GetPosition().X,640- scrollpoint.Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot >= 1.16f && GlobalParam.Gravity_Rot <= 1.98f)
                    {
                        //左回転
                        offset_pos = new Vector3(scrollpoint.X, 640 - Box.GetPosition().Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot <= -1.16f && GlobalParam.Gravity_Rot >= -1.98f)
                    {
                        //右回転
                        offset_pos = new Vector3(scrollpoint.X, 640 - Box.GetPosition().Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot >= 2.73f || GlobalParam.Gravity_Rot <= -2.73f)
                    {
                        //逆さ
                        offset_pos = new Vector3(Box.GetPosition().X,640- scrollpoint.Y, 0);
                    }
                    pos = body.GetPosition();
                    pos.Y = 640 - pos.Y;

                    GlobalParam.gPos_Box.X = pos.X;
                    GlobalParam.gPos_Box.Y = pos.Y;

                    Matrix mat;
                    Matrix mat6 = Matrix.CreateTranslation(400, 300, 0f);          //画面の中央に表示させる
                    Matrix mat2 = Matrix.CreateRotationZ(GlobalParam.Gravity_Rot);      //回転
                    mat = mat2 * mat6;

                    mat6 = Matrix.CreateTranslation(-offset_pos.X + GlobalParam.gPos_Box.X-GlobalParam.gPos_EffectScroll.X, -offset_pos.Y + GlobalParam.gPos_Box.Y + GlobalParam.gPos_EffectScroll.Y, 0);

                    Matrix mat3 = Matrix.CreateScale(FIRE[i].scaling);
                    mat = mat3 * mat6 * mat;
                    Vector2 imageCenter = new Vector2(64.0f / 2, 64.0f / 2);

                    // The source rectangle follows the cell that FireMove has selected.
                    Rectangle image = new Rectangle(FIRE[i].fire_x, FIRE[i].fire_y, 64, 64);

                    //高速化axioに始まるバッチ処理を変更
                    Game1.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.None, mat);           

                    Game1.spriteBatch.Draw(GlobalParam.pTexture_Fire, new Vector2(0, 0),
                               image, FIRE[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                    
                    Game1.spriteBatch.End();
                }
            }
        }
        #endregion

        #region 着地の時の炎移動
        /// <summary>
        /// Steps the fire animation through its sprite sheet one cell per call and grows it.
        /// </summary>
        public static void FireMove(World world)
        {
            for (int i = 0; i < FIRE_MAX; i++)
            {
                // 炎が表示されていたら
                if (FIRE[i].active)
                {
                    //スプライトシートから切り取る座標を変更する
                    FIRE[i].count++;

                    // Every second call moves one 64-pixel cell right. Every eighth call moves
                    // down a row and back to column 0, overriding the move right made in that same
                    // call. Trace: counts 2, 4 and 6 give x 64, 128 and 192; count 8 gives (0,64);
                    // count 32 gives (0,256).
                    if (FIRE[i].count % 2 == 0)
                    {
                        FIRE[i].fire_x += 64;
                    }

                    if (FIRE[i].count % 8 == 0)
                    {
                        FIRE[i].fire_y += 64;
                        FIRE[i].fire_x = 0;
                    }

                    // The 33rd call frees the slot, so the last cell shown is in row y 256.
                    if (FIRE[i].count > 32)
                    {
                        FIRE[i].active = false;
                        world.DestroyBody(FIRE[i].body);                   //Body削除
                    }

                    // Scale grows 0.048 per call, reaching 1.0 + 33 × 0.048 ≈ 2.58 by the last
                    // call.
                    FIRE[i].scaling += 0.048f;
                }
            }
        }
        #endregion
        #endregion

        #region Destroy関係

        //----------------------                                                                                                                                        
        //  Destroy                                       
        //----------------------

        #region Destroy描画
        public static void DestroyOn(Vec2 p)
        {
            // Claims the first free destroy slot at cell (0,0) and scale 1. Nothing changes the
            // scale afterwards.
            for (int i = 0; i < DESTROY_MAX; i++)
            {
                if (DESTROY[i].active == false)
                {
                    DESTROY[i].scaling = 1.0f;
                    DESTROY[i].active = true;
                    DESTROY[i].color = new Color(255, 255, 255, 255);
                    DESTROY[i].destroy_x = 0;
                    DESTROY[i].destroy_y = 0;
                    DESTROY[i].count = 0;
                    DESTROY[i].body = MapCreate.CreateDestroy((int)p.X, (int)p.Y);
                    break;
                }
            }
        }

        /// <summary>
        /// Draws each active destroy effect additively as a 128x128 cell, with the same matrix
        /// construction as FlareDraw.
        /// </summary>
        public static void DestroyDraw(Body Box,Vector2 scrollpoint)
        {
            for (int i = 0; i < DESTROY_MAX; i++)
            {
                if (DESTROY[i].active)
                {
                    //座標調整
                    Body body = DESTROY[i].body;
                    Vec2 pos = body.GetPosition();
                    Vector3 offset_pos = new Vector3(0, 0, 0);
                    if (GlobalParam.Gravity_Rot >= -0.41f && GlobalParam.Gravity_Rot <= 0.41f)
                    {
                        //通常
                        offset_pos = new Vector3(Box.GetPosition().X,640- scrollpoint.Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot >= 1.16f && GlobalParam.Gravity_Rot <= 1.98f)
                    {
                        //左回転
                        offset_pos = new Vector3(scrollpoint.X, 640 - Box.GetPosition().Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot <= -1.16f && GlobalParam.Gravity_Rot >= -1.98f)
                    {
                        //右回転
                        offset_pos = new Vector3(scrollpoint.X, 640 - Box.GetPosition().Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot >= 2.73f || GlobalParam.Gravity_Rot <= -2.73f)
                    {
                        //逆さ
                        offset_pos = new Vector3(Box.GetPosition().X,640- scrollpoint.Y, 0);
                    }
                    pos = body.GetPosition();
                    pos.Y = 640 - pos.Y;

                    GlobalParam.gPos_Box.X = pos.X;
                    GlobalParam.gPos_Box.Y = pos.Y;

                    Matrix mat;
                    Matrix mat6 = Matrix.CreateTranslation(400, 300, 0f);          //画面の中央に表示させる
                    Matrix mat2 = Matrix.CreateRotationZ(GlobalParam.Gravity_Rot);      //回転
                    mat = mat2 * mat6;

                    mat6 = Matrix.CreateTranslation(-offset_pos.X + GlobalParam.gPos_Box.X - GlobalParam.gPos_EffectScroll.X, -offset_pos.Y + GlobalParam.gPos_Box.Y + GlobalParam.gPos_EffectScroll.Y, 0);

                    Matrix mat3 = Matrix.CreateScale(DESTROY[i].scaling);
                    mat = mat3 * mat6 * mat;
                    // Origin (64,64) is the centre of the 128x128 cell.
                    Vector2 imageCenter = new Vector2(64.0f, 64.0f);
                    Rectangle image = new Rectangle(DESTROY[i].destroy_x, DESTROY[i].destroy_y, 128, 128);
                    //高速化axioに始まるバッチ処理を変更
                    Game1.spriteBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.FrontToBack, SaveStateMode.None, mat);           

                    Game1.spriteBatch.Draw(GlobalParam.pTexture_Destroy, new Vector2(0, 0),
                               image, DESTROY[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);

                    Game1.spriteBatch.End();
                }
            }
        }
        #endregion

        #region Destroy移動
        /// <summary>
        /// Advances the destroy sheet and frees the slot after 31 calls.
        /// </summary>
        public static void DestroyMove(World world)
        {
            for (int i = 0; i < DESTROY_MAX; i++)
            {
                // Destroyが表示されていたら
                if (DESTROY[i].active)
                {
                    //スプライトシートから切り取る座標を変更する
                    DESTROY[i].count++;

                    // Every 4th call moves 128 pixels right, and every 16th drops a row and resets
                    // x. Counts 4, 8 and 12 give x 128, 256 and 384; count 16 gives (0,128); count
                    // 28 gives (384,128).
                    if (DESTROY[i].count % 4 == 0)
                    {
                        DESTROY[i].destroy_x += 128;
                    }

                    if (DESTROY[i].count % 16 == 0)
                    {
                        DESTROY[i].destroy_y += 128;
                        DESTROY[i].destroy_x = 0;
                    }

                    // count reaches 31 on the 31st call, which frees the slot and destroys its
                    // body. The last cell drawn is (384,128).
                    if (DESTROY[i].count > 30)
                    {
                        DESTROY[i].active = false;
                        world.DestroyBody(DESTROY[i].body);                   //Body削除
                    }
                }
            }
        }
        #endregion
        #endregion


        #region Start関係

        /// <summary>
        /// Plays the count sound for steps 0 to 2 and the final sound for step 3, then activates
        /// that step's slot. A value of 4 or more plays nothing and activates nothing, which is how
        /// the chain from StartMove ends.
        /// </summary>
        public static void StartOn(int start)
        {
            //３からスタート
            int n = start;
            switch(n)
            {
                case 0:
                    GlobalParam.pSound_StartCountDown.Play();
                    break;

                case 1:
                    GlobalParam.pSound_StartCountDown.Play();
                    break;

                case 2:
                    GlobalParam.pSound_StartCountDown.Play();
                    break;

                case 3:
                    GlobalParam.pSound_StartGO.Play();
                    break;

            }
            // Scans upward from start for an inactive slot. Normally this is slot start itself; if
            // that slot is still active, the next free higher slot is used instead.
            for (int i = n;i<4;i++)
            {
                if (START[i].active == false)
                {
                    START[i].pos = new Vector3(400, 300, 0);
                    START[i].scaling =0.3f;
                    START[i].active = true;
                    START[i].color = new Color(255, 255, 255, 0);
                    START[i].count =0;
                    break;
                }
            }
        }

        /// <summary>
        /// Draws each active countdown slot, scaled about (400,300).
        /// </summary>
        public static void StartDraw()
        {
            for (int i = 0; i < 4; i++)
            {
                if (START[i].active)
                {
                    Rectangle image = new Rectangle(0, 0, 128, 128);
                    Rectangle image2 = new Rectangle(128, 0, 128, 128);
                    Rectangle image3 = new Rectangle(256, 0, 128, 128);
                    // Slots 0 to 2 use 128x128 cells along the top row. Slot 3 uses the 512x256
                    // region below them.
                    Rectangle image4 = new Rectangle(0, 128, 512, 256);

                    Matrix mat = Matrix.CreateTranslation(START[i].pos.X, START[i].pos.Y, 0f);
                    Matrix mat2 = Matrix.CreateScale(START[i].scaling);
                    mat = mat2 * mat;

                    Vector2 imageCenter = new Vector2(64.0f, 64.0f);

                    //高速化axioに始まるバッチ処理を変更
                    Game1.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.None, mat);          

                    // The slot index, not any stored type, picks the image.
                    switch (i)
                    {
                        case 0:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_StartCount, new Vector2(0, 0),
                               image, START[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 1:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_StartCount, new Vector2(0, 0),
                                image2, START[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 2:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_StartCount, new Vector2(0, 0),
                                image3, START[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 3:
                            // The wide image gets origin (256,64) and is drawn with Color.White.
                            // It therefore ignores the slot's fading alpha and is fully opaque
                            // from its first frame.
                            imageCenter = new Vector2(256.0f, 64.0f);
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_StartCount, new Vector2(0, 0),
                                image4, Color.White,0f,imageCenter,1.0f,SpriteEffects.None,0.0f);
                            break;
                    }

                    Game1.spriteBatch.End();
                }
            }
        }

        /// <summary>
        /// Fades in and grows each active countdown slot, holds it, then hands over to the next
        /// slot. Because StartOn(i + 1) fills a higher slot, that slot is also advanced in this
        /// same loop.
        /// </summary>
        public static void StartMove()
        {
            for (int i = 0; i < 4; i++)
            {
                if (START[i].active)
                {
                    // Alpha climbs 8 per call from 0 and stops at 248 after 31 calls, because the
                    // check only allows values up to 247.
                    if (START[i].color.A <= 247)
                    {
                        START[i].color.A += 8;
                    }
                    
                    // Scale climbs from 0.3 by 0.04. 17 calls give 0.98 and the 18th gives 1.02,
                    // at which point the hold count starts in that same call.
                    if (START[i].scaling < 1.0f)
                    {
                        START[i].scaling += 0.04f; ;
                    }
                    if (START[i].scaling > 1.0f)
                    {
                        START[i].count++;
                        // The hold ends when count reaches 31, on the 48th call after the slot was
                        // activated.
                        if (START[i].count > 30)
                        {
                            // Only the final slot ends the wait. It removes GlobalParam's wait
                            // joint from the Box2D world, clears GameWaitFlag, and starts the main
                            // BGM with looping switched on.
                            if (i == 3)
                            {
                                GlobalParam.b2dWorld.DestroyJoint(GlobalParam.b2dJoint_Wait);
                                GlobalParam.GameWaitFlag = 0;

                                if (GlobalParam.Player_MainBGM.IsLooped == false)
                                {
                                    GlobalParam.Player_MainBGM.IsLooped = true; //ループ
                                }

                                GlobalParam.Player_MainBGM.Play();          //BGMスタート

                            }
                            // The slot is freed before the chain continues, so slot 3 calling
                            // StartOn(4) ends the sequence.
                            START[i].active = false;
                            StartOn(i + 1);
                        }
                    }
                }
            }
        }
        #endregion

        #region Light関係

        //----------------------                                                                                                                                        
        //  Light                                        
        //----------------------
        static bool Light_flg = false;

        /// <summary>
        /// Pulses GlobalParam.LightAlpha between two bounds: it rises 1.2 per call until above 250,
        /// then falls 1.2 per call until below 100. A rise from 100 takes about 126 calls.
        /// Light_flg keeps the direction between calls.
        /// </summary>
        public static void LightMove()
        {
            if (Light_flg == false)
            {
                GlobalParam.LightAlpha += 1.2f;
                if (GlobalParam.LightAlpha > 250)
                {
                    Light_flg = true;
                }
            }
            else if (Light_flg == true)
            {
                GlobalParam.LightAlpha -= 1.2f;
                if (GlobalParam.LightAlpha < 100)
                {
                    Light_flg = false;
                }
            }
            // LightScaling grows 0.016 per call in either direction, with no upper limit.
            GlobalParam.LightScaling += 0.016f;
        }
        #endregion

        #region Black関係

        //----------------------                                                                                                                                        
        //  Black                                     
        //----------------------
        public static void BlackDraw()
        {
            // The cast truncates. BlackMove caps BlackAlpha at 255, so the value fits in the byte.
            BlackColor.A = (byte)GlobalParam.BlackAlpha;

            //トランジション画面
            Game1.spriteBatch.Begin();
            Game1.spriteBatch.Draw(GlobalParam.pTexture_BlackOut, new Vector2(0, 0), null, BlackColor);
            Game1.spriteBatch.End();
        }
        /// <summary>
        /// Darkens toward opaque by 3.2 per call. From 0, 79 calls give 252.8 and the 80th passes
        /// 255, so alpha is clamped and Black_Flag is set to 2 to report completion.
        /// </summary>
        public static void BlackMove()
        {
            GlobalParam.BlackAlpha += 3.2f;
            if (GlobalParam.BlackAlpha > 255)
            {
                GlobalParam.BlackAlpha = 255;
                GlobalParam.Black_Flag = 2;
            }

        }

        #endregion

        #region Red関係

        //----------------------                                                                                                                                        
        //  Red                                    
        //----------------------
        public static void RedMove()
        {
            // Red_Flag 1 raises the overlay toward 200 and, once it passes 100, fades in the
            // game-over image. Red_Flag 2 raises the overlay to full while fading the texts out.
            // Other values only copy the current alphas into the colours.
            if (GlobalParam.Red_Flag == 1)
            {
                GlobalParam.RedAlpha += 1.6f;
                if (GlobalParam.RedAlpha >= 200)
                {
                    GlobalParam.RedAlpha = 200;
                }

                // The overlay passes 100 after 63 calls (100.8). GameOverAlpha then rises 0.8 per
                // call and passes 255 about 319 calls later.
                if (GlobalParam.RedAlpha > 100)
                {
                    GlobalParam.GameOverAlpha += 0.8f;
                    if (GlobalParam.GameOverAlpha > 255)
                    {
                        GlobalParam.GameOverAlpha = 255;

                        // Continue_Flag 1 makes RedDraw show the retry and give-up choices. It is
                        // set again on every call while the clamp holds.
                        GlobalParam.Continue_Flag = 1;      //続行するかどうか
                    }
                }
            }
            else if (GlobalParam.Red_Flag == 2)
            {
                // From the capped 200, the overlay needs about 172 calls at 0.32 to reach 255.
                // Meanwhile the three text alphas drop 4.8 per call and, from 255, hit 0 within 54
                // calls.
                GlobalParam.RedAlpha += 0.32f;
                GlobalParam.GameOverAlpha -= 4.8f;
                GlobalParam.RetryAlpha -= 4.8f;
                GlobalParam.GiveupAlpha -= 4.8f;

                if (GlobalParam.GameOverAlpha < 0)
                {
                    GlobalParam.GameOverAlpha = 0;
                }

                if (GlobalParam.RetryAlpha < 0)
                {
                    GlobalParam.RetryAlpha = 0;
                }

                if (GlobalParam.GiveupAlpha < 0)
                {
                    GlobalParam.GiveupAlpha = 0;
                }

                // Red_Flag 3 marks the end of the second phase; neither branch runs after that.
                if (GlobalParam.RedAlpha >= 255)
                {
                    GlobalParam.RedAlpha = 255;
                    GlobalParam.Red_Flag = 3;

                }
            }

            // Copies the alpha values into the colour bytes on every call. In the branches above,
            // RedAlpha and GameOverAlpha are clamped at the top, and the three text alphas are
            // clamped at 0 where they are lowered.
            RedColor.A = (byte)GlobalParam.RedAlpha;
            GameOverColor.A = (byte)GlobalParam.GameOverAlpha;
            RetryColor.A = (byte)GlobalParam.RetryAlpha;
            GiveColor.A = (byte)GlobalParam.GiveupAlpha;
        }

        /// <summary>
        /// Draws the overlay and the game-over image at (180,300). Once Continue_Flag is 1, it also
        /// draws the choice row inside Game1.view.TitleSafeArea. Everything goes into one default
        /// batch.
        /// </summary>
        public static void RedDraw()
        {
            Game1.spriteBatch.Begin();
            Game1.spriteBatch.Draw(GlobalParam.pTexture_BlackOut, new Vector2(0, 0), null, RedColor);
            Game1.spriteBatch.Draw(GlobalParam.pTexture_GameOver, new Vector2(180, 300), null, GameOverColor);

            if (GlobalParam.Continue_Flag == 1)
            {
                //ゲームオーバー選択画面
                Rectangle RetryImage = new Rectangle(0, 0, 220, 64);
                Rectangle GiveImage = new Rectangle(220, 0, 294, 64);
                Rectangle Cursor = new Rectangle(0, 64, 64, 64);

                // Retry is the 220x64 cell at the left of the continue texture, and give-up is the
                // 294x64 cell beside it. They sit 150 and 450 pixels right of the safe area's left
                // edge, and 100 pixels above its bottom.
                Game1.spriteBatch.Draw(GlobalParam.pTexture_Continue, new Vector2(Game1.view.TitleSafeArea.Left + 150, Game1.view.TitleSafeArea.Bottom - 100), RetryImage, RetryColor);
                Game1.spriteBatch.Draw(GlobalParam.pTexture_Continue, new Vector2(Game1.view.TitleSafeArea.Left + 450, Game1.view.TitleSafeArea.Bottom - 100), GiveImage, GiveColor);
                // The 64x64 cursor is drawn only while Red_Flag is 1, so it disappears when the
                // fade-out phase begins. With GameoverInit's Cursor_X of 90, it sits 60 pixels
                // left of the retry text.
                if (GlobalParam.Red_Flag == 1)
                {
                    Game1.spriteBatch.Draw(GlobalParam.pTexture_Continue, new Vector2(Game1.view.TitleSafeArea.Left + GlobalParam.Cursor_X, Game1.view.TitleSafeArea.Bottom - 100), Cursor, Color.White);
                }
            }
            Game1.spriteBatch.End();

        }

        #endregion

        #region Clear関係

        //----------------------                                                                                                                                        
        //  Clear                                    
        //----------------------
        public static void ClearOn(int clear)
        {
            //１つずつスタート
            GlobalParam.Clear_Flag = true;
            // Sets Clear_Flag, then activates the first inactive slot from clear up to 5, at scale
            // 2 and alpha 50.
            for (int i = clear; i < 6; i++)
            {
                if (CLEAR[i].active == false)
                {
                    // Slots 0 to 4 are spaced 33 pixels apart starting at x 300. Slot 5 sits at x
                    // 400. All are at y 300.
                    switch (i)
                    {
                        case 0:
                            CLEAR[i].pos = new Vector3(300, 300, 0);
                            break;
                        case 1:
                            CLEAR[i].pos = new Vector3(333, 300, 0);
                            break;
                        case 2:
                            CLEAR[i].pos = new Vector3(366, 300, 0);
                            break;
                        case 3:
                            CLEAR[i].pos = new Vector3(399, 300, 0);
                            break;
                        case 4:
                            CLEAR[i].pos = new Vector3(432, 300, 0);
                            break;
                        case 5:
                            CLEAR[i].pos = new Vector3(400, 300, 0);
                            break;
                    }
                    CLEAR[i].active = true;
                    CLEAR[i].scaling = 2.0f;
                    CLEAR[i].color = new Color(255, 255, 255, 50);
                    CLEAR[i].count = 0;
                    break;
                }
            }
        }
        
        /// <summary>
        /// Draws each active clear slot with alpha blending, scaled about its position.
        /// </summary>
        public static void ClearDraw()
        {
            for (int i = 0; i < 6; i++)
            {
                if (CLEAR[i].active)
                {
                    // Pieces 0 to 4 have widths 66, 72, 80, 80 and 88 and sit side by side in the
                    // top 64 rows of the texture.
                    Rectangle image = new Rectangle(0, 0, 66, 64);
                    Rectangle image2 = new Rectangle(66, 0, 72, 64);
                    Rectangle image3 = new Rectangle(138, 0, 80, 64);
                    Rectangle image4 = new Rectangle(218, 0, 80, 64);
                    Rectangle image5 = new Rectangle(298, 0, 88, 64);

                    Matrix mat = Matrix.CreateTranslation(CLEAR[i].pos.X, CLEAR[i].pos.Y, 0f);
                    Matrix mat2 = Matrix.CreateScale(CLEAR[i].scaling);
                    mat = mat2 * mat;

                    // All five pieces share origin (33,32), whatever their width.
                    Vector2 imageCenter = new Vector2(33f, 32f);

                    //高速化axioに始まるバッチ処理を変更
                    Game1.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.None, mat);          

                    switch (i)
                    {
                        case 0:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_Clear, new Vector2(0, 0),
                               image, CLEAR[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 1:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_Clear, new Vector2(0, 0),
                                image2, CLEAR[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 2:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_Clear, new Vector2(0, 0),
                                image3, CLEAR[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 3:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_Clear, new Vector2(0, 0),
                                image4, CLEAR[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 4:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_Clear, new Vector2(0, 0),
                                image5, CLEAR[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                        case 5:
                            // Slot 5 draws the whole texture (null source) with origin (196,32).
                            imageCenter = new Vector2(196, 32);
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_Clear, new Vector2(0, 0),
                               null, CLEAR[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                            break;
                    }

                    Game1.spriteBatch.End();
                }
            }
        }

        /// <summary>
        /// Shrinks each active clear slot from scale 2 to 1 while fading it in. Pieces 0 to 4 then
        /// hand over to the next slot; slot 5 instead raises Black_Flag.
        /// </summary>
        public static void ClearMove()
        {
            for (int i = 0; i < 6; i++)
            {
                if (CLEAR[i].active)
                {
                    // From 50, alpha rises 8 per call to 250 after 25 calls, and the 26th call
                    // sets it to 255.
                    if (CLEAR[i].color.A <= 247)
                    {
                        CLEAR[i].color.A += 8;
                    }
                    else
                    {
                        CLEAR[i].color.A = 255;
                    }

                    // Scale falls 0.08 per call. 12 calls give 1.04 and the 13th gives about 0.96,
                    // which starts the count in that same call.
                    if (CLEAR[i].scaling > 1.0f)
                    {
                        CLEAR[i].scaling -= 0.08f;
                    }

                    if (CLEAR[i].scaling <= 1.0f)
                    {
                        CLEAR[i].count++;
                        if (i == 5)
                        {
                            if (CLEAR[i].count > 90)
                            {
                                // After 91 counted calls, slot 5 sets Black_Flag to 1 and clears
                                // Clear_Flag. The slot stays active and its count restarts, so
                                // this branch fires again every 91 calls until ClearInit clears
                                // the slot.
                                GlobalParam.Black_Flag = 1;

                                GlobalParam.Clear_Flag = false;
                                CLEAR[i].count = 0;
                            }
                        }
                        else
                        {
                            // Pieces 0 to 4 are freed on their third counted call, and the next
                            // piece is started. Because it lands in a higher slot, this loop also
                            // advances it in the same call.
                            if (CLEAR[i].count > 2)
                            {
                                CLEAR[i].active = false;
                                ClearOn(i + 1);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Shock関係
 
        //----------------------                                                                                                                                        
        //  Shock                                     
        //----------------------

        #region Shock描画
        public static void ShockOn(Vec2 p)
        {
            // Claims the first free shock slot out of 100, starting at sheet cell (0,0).
            for (int i = 0; i < SHOCK_MAX; i++)
            {
                if (SHOCK[i].active == false)
                {
                    SHOCK[i].scaling = 1.0f;
                    SHOCK[i].active = true;
                    SHOCK[i].color = new Color(255, 255, 255, 255);
                    SHOCK[i].count = 0;
                    SHOCK[i].shock_x = 0;
                    SHOCK[i].shock_y = 0;
                    SHOCK[i].body = MapCreate.CreateShock((int)p.X, (int)p.Y);
                    break;
                }
            }
        }

        /// <summary>
        /// Draws each active shock additively from the jump sheet. Unlike FlareDraw, it composes
        /// with GlobalParam.BlockDraw_mat and PlusAngle instead of building its own screen-centre
        /// rotation.
        /// </summary>
        public static void ShockDraw(Body Box,Vector2 scrollpoint)
        {
            for (int i = 0; i < SHOCK_MAX; i++)
            {
                if (SHOCK[i].active)
                {
                    //座標調整
                    Body body = SHOCK[i].body;
                    Vec2 pos = body.GetPosition();
                    Vector3 offset_pos = new Vector3(0, 0, 0);
                    // The upright band subtracts 10 from the scroll-based Y offset.
                    if (GlobalParam.Gravity_Rot >= -0.41f && GlobalParam.Gravity_Rot <= 0.41f)
                    {
                        //通常
                        offset_pos = new Vector3(Box.GetPosition().X, 640 - scrollpoint.Y - 10, 0);
                    }
                    else if (GlobalParam.Gravity_Rot >= 1.16f && GlobalParam.Gravity_Rot <= 1.98f)
                    {
                        //左回転
                        offset_pos = new Vector3(scrollpoint.X, 640 - Box.GetPosition().Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot <= -1.16f && GlobalParam.Gravity_Rot >= -1.98f)
                    {
                        //右回転
                        offset_pos = new Vector3(scrollpoint.X, 640 - Box.GetPosition().Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot >= 2.73f || GlobalParam.Gravity_Rot <= -2.73f)
                    {
                        //逆さ
                        offset_pos = new Vector3(Box.GetPosition().X , 640 - scrollpoint.Y, 0);
                    }
                    pos = body.GetPosition();
                    // Mirrors about 620 instead of the 640 used by the other effects, which puts
                    // the point 20 pixels further toward the top of the screen.
                    pos.Y = 620 - pos.Y;

                    GlobalParam.gPos_Box.X = pos.X;
                    GlobalParam.gPos_Box.Y = pos.Y;

                    Matrix mat;
                    Matrix mat6 = new Matrix();

                    // The default is no translation. Only Gravity_Rot_Type 1 and 3 move the sprite
                    // to the effect's offset, with type 3 adding 27 on Y. For other types the
                    // sprite stays at the origin of BlockDraw_mat.
                    mat6 = Matrix.CreateTranslation(new Vector3(0, 0, 0));

                    if (GlobalParam.Gravity_Rot_Type == 1)
                    {
                        mat6 = Matrix.CreateTranslation(-offset_pos.X + GlobalParam.gPos_Box.X - GlobalParam.gPos_EffectScroll.X, -offset_pos.Y + GlobalParam.gPos_Box.Y + GlobalParam.gPos_EffectScroll.Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot_Type == 3)
                    {
                        mat6 = Matrix.CreateTranslation(-offset_pos.X + GlobalParam.gPos_Box.X - GlobalParam.gPos_EffectScroll.X, -offset_pos.Y + GlobalParam.gPos_Box.Y + GlobalParam.gPos_EffectScroll.Y + 27, 0);
                    }

                    Matrix mat4 = Matrix.CreateScale(SHOCK[i].scaling);
                    Matrix mat7 = Matrix.CreateRotationZ(-GlobalParam.PlusAngle);
                    // Applied in row-vector order: scale, rotate by -PlusAngle, translate, then
                    // apply the shared block-drawing transform.
                    mat = mat4 * mat7 * mat6* GlobalParam.BlockDraw_mat;

                    Vector2 imageCenter = new Vector2(32.0f, 32.0f);
                    Rectangle image = new Rectangle(SHOCK[i].shock_x, SHOCK[i].shock_y, 64, 64);

                    //高速化axioに始まるバッチ処理を変更
                    Game1.spriteBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.FrontToBack, SaveStateMode.None, mat);           

                     Game1.spriteBatch.Draw(GlobalParam.pTexture_Jump, new Vector2(0, 0),
                               image, SHOCK[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);

                    Game1.spriteBatch.End();
                }
            }
        }
        #endregion

        #region Shock移動
        /// <summary>
        /// Steps each shock through its sheet and frees it after 13 calls.
        /// </summary>
        public static void ShockMove(World world)
        {
            for (int i = 0; i < SHOCK_MAX; i++)
            {
                // Shockが表示されていたら
                if (SHOCK[i].active)
                {
                    //スプライトシートから切り取る座標を変更する
                    SHOCK[i].count++;

                    // Every 3rd call moves right 64, and every 6th drops a row and resets x, so
                    // the sheet is read two cells wide. Count 3 gives (64,0), count 6 gives
                    // (0,64), count 9 gives (64,64) and count 12 gives (0,128).
                    if (SHOCK[i].count % 3 == 0)
                    {
                        SHOCK[i].shock_x += 64;
                    }

                    if (SHOCK[i].count % 6 == 0)
                    {
                        SHOCK[i].shock_y += 64;
                        SHOCK[i].shock_x = 0;
                    }

                    // The 13th call frees the slot and destroys its body.
                    if (SHOCK[i].count > 12)
                    {
                        SHOCK[i].active = false;
                        world.DestroyBody(SHOCK[i].body);                   //Body削除
                    }
                }
            }
        }
        #endregion
        #endregion


        #region Shock_b関係

        //----------------------                                                                                                                                        
        //  Shock_b                                     
        //----------------------

        #region Shock_b描画
        public static void Shock_bOn(Vec2 p)
        {
            // Claims the first free Shock_b slot out of 100, starting at sheet cell (0,0).
            for (int i = 0; i < SHOCK_B_MAX; i++)
            {
                if (SHOCK_B[i].active == false)
                {
                    SHOCK_B[i].scaling = 1.0f;
                    SHOCK_B[i].active = true;
                    SHOCK_B[i].color = new Color(255, 255, 255, 255);
                    SHOCK_B[i].count = 0;
                    SHOCK_B[i].shock_b_x = 0;
                    SHOCK_B[i].shock_b_y = 0;
                    SHOCK_B[i].body = MapCreate.CreateShock_b((int)p.X, (int)p.Y);
                    break;
                }
            }
        }

        /// <summary>
        /// Works like ShockDraw, but uses the high-jump sheet and adds 30 on Y for Gravity_Rot_Type
        /// 3.
        /// </summary>
        public static void Shock_bDraw(Body Box, Vector2 scrollpoint)
        {
            for (int i = 0; i < SHOCK_B_MAX; i++)
            {
                if (SHOCK_B[i].active)
                {
                    //座標調整
                    Body body = SHOCK_B[i].body;
                    Vec2 pos = body.GetPosition();
                    Vector3 offset_pos = new Vector3(0, 0, 0);
                    if (GlobalParam.Gravity_Rot >= -0.41f && GlobalParam.Gravity_Rot <= 0.41f)
                    {
                        //通常
                        offset_pos = new Vector3(Box.GetPosition().X, 640 - scrollpoint.Y - 10, 0);
                    }
                    else if (GlobalParam.Gravity_Rot >= 1.16f && GlobalParam.Gravity_Rot <= 1.98f)
                    {
                        //左回転
                        offset_pos = new Vector3(scrollpoint.X, 640 - Box.GetPosition().Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot <= -1.16f && GlobalParam.Gravity_Rot >= -1.98f)
                    {
                        //右回転
                        offset_pos = new Vector3(scrollpoint.X, 640 - Box.GetPosition().Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot >= 2.73f || GlobalParam.Gravity_Rot <= -2.73f)
                    {
                        //逆さ
                        offset_pos = new Vector3(Box.GetPosition().X, 640 - scrollpoint.Y, 0);
                    }
                    pos = body.GetPosition();
                    pos.Y = 620 - pos.Y;

                    GlobalParam.gPos_Box.X = pos.X;
                    GlobalParam.gPos_Box.Y = pos.Y;

                    Matrix mat;
                    Matrix mat6 = new Matrix();

                    mat6 = Matrix.CreateTranslation(0, 0, 0);

                    if (GlobalParam.Gravity_Rot_Type == 1)
                    {
                        mat6 = Matrix.CreateTranslation(-offset_pos.X + GlobalParam.gPos_Box.X - GlobalParam.gPos_EffectScroll.X, -offset_pos.Y + GlobalParam.gPos_Box.Y + GlobalParam.gPos_EffectScroll.Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot_Type == 3)
                    {
                        mat6 = Matrix.CreateTranslation(-offset_pos.X + GlobalParam.gPos_Box.X - GlobalParam.gPos_EffectScroll.X, -offset_pos.Y + GlobalParam.gPos_Box.Y + GlobalParam.gPos_EffectScroll.Y + 30, 0);
                    }

                    Matrix mat4 = Matrix.CreateScale(SHOCK_B[i].scaling);
                    Matrix mat7 = Matrix.CreateRotationZ(-GlobalParam.PlusAngle);
                    mat = mat4 * mat7 * mat6 * GlobalParam.BlockDraw_mat;

                    Vector2 imageCenter = new Vector2(32.0f, 32.0f);
                    Rectangle image = new Rectangle(SHOCK_B[i].shock_b_x, SHOCK_B[i].shock_b_y, 64, 64);

                    //高速化axioに始まるバッチ処理を変更
                    Game1.spriteBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.FrontToBack, SaveStateMode.None, mat);           

                    Game1.spriteBatch.Draw(GlobalParam.pTexture_HiJump, new Vector2(0, 0),
                               image, SHOCK_B[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);

                    Game1.spriteBatch.End();
                }
            }
        }
        #endregion

        #region Shock_b移動
        /// <summary>
        /// Steps each Shock_b through its sheet and frees it after 31 calls.
        /// </summary>
        public static void Shock_bMove(World world)
        {
            for (int i = 0; i < SHOCK_B_MAX; i++)
            {
                // Shock_bが表示されていたら
                if (SHOCK_B[i].active)
                {
                    //スプライトシートから切り取る座標を変更する
                    SHOCK_B[i].count++;

                    // Every 2nd call moves right 64, and every 16th drops a row and resets x,
                    // giving eight columns per row. Count 14 gives (448,0), count 16 gives (0,64)
                    // and count 30 gives (448,64).
                    if (SHOCK_B[i].count % 2 == 0)
                    {
                        SHOCK_B[i].shock_b_x += 64;
                    }

                    if (SHOCK_B[i].count % 16 == 0)
                    {
                        SHOCK_B[i].shock_b_y += 64;
                        SHOCK_B[i].shock_b_x = 0;
                    }

                    // The 31st call frees the slot and destroys its body.
                    if (SHOCK_B[i].count > 30)
                    {
                        SHOCK_B[i].active = false;
                        world.DestroyBody(SHOCK_B[i].body);                   //Body削除
                    }
                }
            }
        }
        #endregion
        #endregion

        #region Smoke関係

        //----------------------                                                                                                                                        
        //  Smoke                                        
        //----------------------

        #region Smoke描画
        public static void SmokeOn(Vec2 p)
        {
            // Claims the first free smoke slot out of 10, at full alpha and scale 1.
            for (int i = 0; i < SMOKE_MAX; i++)
            {
                if (SMOKE[i].active == false)
                {
                    SMOKE[i].active = true;
                    SMOKE[i].scaling = 1.0f;
                    SMOKE[i].color = new Color(255, 255, 255, 255);
                    SMOKE[i].body = MapCreate.CreateSmoke((int)p.X, (int)p.Y);
                    break;
                }
            }
        }

        /// <summary>
        /// Draws each active smoke texture additively, with the same matrix construction as
        /// FlareDraw.
        /// </summary>
        public static void SmokeDraw(Body Box,Vector2 scrollpoint)
        {
            for (int i = 0; i < SMOKE_MAX; i++)
            {
                if (SMOKE[i].active)
                {
                    //座標調整
                    Body body = SMOKE[i].body;
                    Vec2 pos = body.GetPosition();
                    Vector3 offset_pos = new Vector3(0, 0, 0);
                    // For smoke, the upright Y offset is shifted by 20 and the left-rotated X
                    // offset by 10.
                    if (GlobalParam.Gravity_Rot >= -0.41f && GlobalParam.Gravity_Rot <= 0.41f)
                    {
                        //通常
                        offset_pos = new Vector3(Box.GetPosition().X,640- scrollpoint.Y-20, 0);
                    }
                    else if (GlobalParam.Gravity_Rot >= 1.16f && GlobalParam.Gravity_Rot <= 1.98f)
                    {
                        //左回転
                        offset_pos = new Vector3(scrollpoint.X+10, 640 - Box.GetPosition().Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot <= -1.16f && GlobalParam.Gravity_Rot >= -1.98f)
                    {
                        //右回転
                        offset_pos = new Vector3(scrollpoint.X, 640 - Box.GetPosition().Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot >= 2.73f || GlobalParam.Gravity_Rot <= -2.73f)
                    {
                        //逆さ
                        offset_pos = new Vector3(Box.GetPosition().X,640- scrollpoint.Y, 0);
                    }
                    pos = body.GetPosition();
                    pos.Y = 640 - pos.Y;

                    GlobalParam.gPos_Box.X = pos.X;
                    GlobalParam.gPos_Box.Y = pos.Y;

                    Matrix mat;
                    Matrix mat6 = Matrix.CreateTranslation(400, 300, 0f);          //画面の中央に表示させる
                    Matrix mat2 = Matrix.CreateRotationZ(GlobalParam.Gravity_Rot);      //回転
                    mat = mat2 * mat6;

                    mat6 = Matrix.CreateTranslation(-offset_pos.X + GlobalParam.gPos_Box.X - GlobalParam.gPos_EffectScroll.X, -offset_pos.Y + GlobalParam.gPos_Box.Y + GlobalParam.gPos_EffectScroll.Y, 0);

                    Matrix mat3 = Matrix.CreateScale(SMOKE[i].scaling);
                    mat = mat3 * mat6 * mat;

                    // The whole texture is drawn, anchored at texture pixel (32,44).
                    Vector2 imageCenter = new Vector2(32.0f, 44.0f);

                    //高速化axioに始まるバッチ処理を変更
                    Game1.spriteBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.FrontToBack, SaveStateMode.None, mat);           

                    Game1.spriteBatch.Draw(GlobalParam.pTexture_Smoke, new Vector2(0, 0),
                               null, SMOKE[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);

                    Game1.spriteBatch.End();
                }
            }
        }
        #endregion

        #region Smoke移動
        /// <summary>
        /// Fades and grows each smoke, and frees it when its alpha runs out.
        /// </summary>
        public static void SmokeMove(World world)
        {
            for (int i = 0; i < SMOKE_MAX; i++)
            {
                // Smokeが表示されていたら
                if (SMOKE[i].active)
                {
                    // Alpha値を減らす
                    if (SMOKE[i].color.A >= 12)
                    {
                        // Alpha drops 12 per call. 255 reaches 3 after 21 calls, and the 22nd call
                        // frees the slot; by then the scale is 1.0 + 22 × 0.04 = 1.88.
                        SMOKE[i].color.A -= 12;
                    }
                    else
                    {
                        SMOKE[i].color.A = 0;
                        SMOKE[i].active = false;
                        world.DestroyBody(SMOKE[i].body);                   //Body削除
                    }
                    SMOKE[i].scaling += 0.04f;
                }
            }
        }

        #endregion
        #endregion

        #region Trace関係

        //----------------------                                                                                                                                        
        //  Trace                                     
        //----------------------

        #region Trace描画
        public static void TraceOn(Vec2 p)
        {
            // Claims the first free trace slot out of 1500, starting the dot at scale 1.5 with a
            // translucent bluish tint.
            for (int i = 0; i < TRACE_MAX; i++)
            {
                if (TRACE[i].active == false)
                {
                    TRACE[i].scaling = 1.5f;
                    TRACE[i].active = true;
                    // The tint starts at R 155, G 155, B 255, A 155. TraceMove lowers R and G as
                    // the dot fades, so it shifts further toward blue.
                    TRACE[i].color = new Color(155, 155, 255, 155);
                    TRACE[i].body = MapCreate.CreateTrace((int)p.X, (int)p.Y);
                    break;
                }
            }
        }

        /// <summary>
        /// Draws each active trace dot additively. The offset comes from the Gravity_Rot band as in
        /// FlareDraw, but the translation also depends on Gravity_Rot_Type.
        /// </summary>
        public static void TraceDraw(Body Box,Vector2 scrollpoint)
        {
            for (int i = 0; i < TRACE_MAX; i++)
            {
                if (TRACE[i].active)
                {
                    //座標調整
                    Body body = TRACE[i].body;
                    Vec2 pos = body.GetPosition();
                    Vector3 offset_pos = new Vector3(0, 0, 0);
                    if (GlobalParam.Gravity_Rot >= -0.41f && GlobalParam.Gravity_Rot <= 0.41f)
                    {
                        //通常
                        offset_pos = new Vector3(Box.GetPosition().X,640- scrollpoint.Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot >= 1.16f && GlobalParam.Gravity_Rot <= 1.98f)
                    {
                        //左回転
                        offset_pos = new Vector3(scrollpoint.X+10, 640 - Box.GetPosition().Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot <= -1.16f && GlobalParam.Gravity_Rot >= -1.98f)
                    {
                        //右回転
                        offset_pos = new Vector3(scrollpoint.X, 640 - Box.GetPosition().Y, 0);
                    }
                    else if (GlobalParam.Gravity_Rot >= 2.73f || GlobalParam.Gravity_Rot <= -2.73f)
                    {
                        //逆さ
                        offset_pos = new Vector3(Box.GetPosition().X,640- scrollpoint.Y , 0);
                    }
                    pos = body.GetPosition();
                    pos.Y = 640 - pos.Y;

                    GlobalParam.gPos_Box.X = pos.X;
                    GlobalParam.gPos_Box.Y = pos.Y;

                    Matrix mat;
                    Matrix mat6 = Matrix.CreateTranslation(400, 300, 0f);          //画面の中央に表示させる
                    Matrix mat2 = Matrix.CreateRotationZ(GlobalParam.Gravity_Rot);      //回転
                    mat = mat2 * mat6;
                    
                    // Types 1 and 3 add 10 and subtract 26 on Y; types 2 and 4 add nothing. For
                    // any other type, mat6 still holds the (400,300) translation built above when
                    // it is used below.
                    switch(GlobalParam.Gravity_Rot_Type)
                    {
                        case 1:
                            mat6 = Matrix.CreateTranslation(-offset_pos.X + GlobalParam.gPos_Box.X-GlobalParam.gPos_EffectScroll.X, -offset_pos.Y + GlobalParam.gPos_Box.Y + 10 + GlobalParam.gPos_EffectScroll.Y, 0);
                            break;
                        case 2:
                            mat6 = Matrix.CreateTranslation(-offset_pos.X + GlobalParam.gPos_Box.X-GlobalParam.gPos_EffectScroll.X, -offset_pos.Y + GlobalParam.gPos_Box.Y+GlobalParam.gPos_EffectScroll.Y, 0);
                            break;
                        case 3:
                             mat6 = Matrix.CreateTranslation(-offset_pos.X + GlobalParam.gPos_Box.X-GlobalParam.gPos_EffectScroll.X, -offset_pos.Y + GlobalParam.gPos_Box.Y+GlobalParam.gPos_EffectScroll.Y - 26, 0);
                            break;
                        case 4:
                             mat6 = Matrix.CreateTranslation(-offset_pos.X + GlobalParam.gPos_Box.X-GlobalParam.gPos_EffectScroll.X, -offset_pos.Y + GlobalParam.gPos_Box.Y+GlobalParam.gPos_EffectScroll.Y, 0);
                            break;
                    }

                    Matrix mat3 = Matrix.CreateScale(TRACE[i].scaling);
                    mat = mat3 * mat6 * mat;
                    Matrix mat4 = Matrix.CreateRotationZ(-GlobalParam.PlusAngle);
                    // Multiplying the -PlusAngle rotation in from the left makes it act first.
                    // Because the scale is uniform, rotating before or after scaling gives the
                    // same result.
                    mat = mat4*mat;

                    Vector2 imageCenter = new Vector2(16, 16);

                    //高速化axioに始まるバッチ処理を変更
                    Game1.spriteBatch.Begin(SpriteBlendMode.Additive, SpriteSortMode.FrontToBack, SaveStateMode.None, mat);           

                    Game1.spriteBatch.Draw(GlobalParam.pTexture_Trace, new Vector2(0, 0),
                               null, TRACE[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);

                    Game1.spriteBatch.End();
                }
            }
        }
        #endregion

        #region Trace移動
        /// <summary>
        /// Fades each trace dot and frees it when its alpha runs out.
        /// </summary>
        public static void TraceMove(World world)
        {
            for (int i = 0; i < TRACE_MAX; i++)
            {
                // Traceが表示されていたら
                if (TRACE[i].active)
                {
                    // R and G drop 3 per call along with the alpha. Over a dot's 32 calls they
                    // fall from 155 to 59.
                    TRACE[i].color.G -= 3;

                    TRACE[i].color.R -= 3;
                    // Alpha値を減らす
                    if (TRACE[i].color.A >= 5)
                    {
                        // Alpha drops 5 per call. 155 reaches 0 after 31 calls, and the 32nd call,
                        // finding it below 5, frees the slot and destroys its body.
                        TRACE[i].color.A -= 5;
                    }
                    else
                    {
                        TRACE[i].color.A = 0;
                        TRACE[i].active = false;
                        world.DestroyBody(TRACE[i].body);                   //Body削除
                    }
                    
                }
            }
        }
        #endregion
        #endregion

        #region Go関係

        //----------------------                                                                                                                                        
        //  GO                                    
        //----------------------
        static int rx, ry, r;
        /// <summary>
        /// Starts one GO sprite at a random screen position and size.
        /// </summary>
        public static void GoOn()
        {
            // Rand.Next() is never negative, so these modulos land in 0 to 19 for the grid and 0
            // to 4 for the size step.
            int rand_x = Rand.Next() % 20;
            int rand_y = Rand.Next() % 20;
            float rand_scaling = Rand.Next() % 5;
            for (int i = 0; i < GO_MAX; i++)
            {
                if (GO[i].active == false)
                {
                    // The grid spacing is 30 by 15, so X spans 50 to 620 and Y spans 40 to 325.
                    // For example, rand_x 3 and rand_y 10 give (140,190).
                    GO[i].pos = new Vector3((30 * rand_x) + 50, (15 * rand_y) + 40, 0);
                    // The scale is 0.5 to 0.9, in steps of a tenth.
                    GO[i].scaling = 0.5f + (rand_scaling / 10);
                    GO[i].active = true;
                    GO[i].color = new Color(255, 255, 255, 255);
                    break;
                }
            }
        }

        /// <summary>
        /// Draws each active GO sprite five times: once at the centre and four copies at the
        /// diagonal offsets (±2rx, ±2ry) in scaled local space. The whole group is shifted by (rx,
        /// ry), and all slots share these jitter values.
        /// </summary>
        public static void GoDraw()
        {
            for (int i = 0; i < GO_MAX; i++)
            {
                if (GO[i].active)
                {
                    Matrix mat = Matrix.CreateTranslation(GO[i].pos.X + rx, GO[i].pos.Y + ry, 0f);
                    Matrix mat2 = Matrix.CreateScale(GO[i].scaling);
                    mat = mat2 * mat;

                    Vector2 imageCenter = new Vector2(32f, 32f);

                    //高速化axioに始まるバッチ処理を変更
                    Game1.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.None, mat);          

                    Game1.spriteBatch.Draw(GlobalParam.pTexture_V_Effect, new Vector2(0, 0),
                               null, GO[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);

                    // With rx 2 and ry -1, for instance, the copies land at (4,-2), (-4,2), (4,2)
                    // and (-4,-2) before scaling.
                    Game1.spriteBatch.Draw(GlobalParam.pTexture_V_Effect, new Vector2(0 + (rx * 2), 0 + (ry * 2)),
                             null, GO[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                    Game1.spriteBatch.Draw(GlobalParam.pTexture_V_Effect, new Vector2(0 - (rx * 2), 0 - (ry * 2)),
                             null, GO[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                    Game1.spriteBatch.Draw(GlobalParam.pTexture_V_Effect, new Vector2(0 + (rx * 2), 0 - (ry * 2)),
                             null, GO[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                    Game1.spriteBatch.Draw(GlobalParam.pTexture_V_Effect, new Vector2(0 - (rx * 2), 0 + (ry * 2)),
                             null, GO[i].color, 0f, imageCenter, 1.0f, SpriteEffects.None, 0.0f);
                    Game1.spriteBatch.End();
                }
            }
        }

        /// <summary>
        /// Keeps each GO sprite opaque, grows it slowly and re-rolls the shared jitter. It frees a
        /// sprite only once GoMove2 has faded it.
        /// </summary>
        public static void GoMove()
        {
            for (int i = 0; i < GO_MAX; i++)
            {
                if (GO[i].active)
                {
                    // Slots start at 255, so this mostly holds alpha at full. If GoMove2 also runs
                    // in the same frame, the net change is +5 - 8 = -3.
                    if (GO[i].color.A <= 250)
                    {
                        GO[i].color.A += 5;
                    }
                    else
                    {
                        GO[i].color.A = 255;
                    }

                    // Scale grows 0.0008 per call up to 1.5; from 0.5 that takes 1250 calls.
                    if (GO[i].scaling < 1.5f)
                    {
                        GO[i].scaling += 0.0008f; ;
                    }

                    // rand_interval is shared across slots and calls. The re-roll happens on every
                    // second active-slot visit, and the counter is reset to 0 each time.
                    rand_interval++;
                    if (rand_interval % 2 == 0)
                    {
                        r = Rand.Next() % 2;
                        rx = Rand.Next() % 3;
                        ry = Rand.Next() % 3;
                        rand_interval = 0;

                        // rx and ry each start in 0 to 2, and r equal to 1 negates both together.
                        // The offset's two components therefore never have opposite signs.
                        if (r == 1)
                        {
                            rx *= -1;
                            ry *= -1;
                        }
                    }

                    // Slots are freed only here, once alpha is 8 or lower, so GoMove must keep
                    // running for faded sprites to be released.
                    if (GO[i].color.A <= 8)
                    {
                        GO[i].active = false;
                    }
                }
            }
        }

        /// <summary>
        /// Fades each active GO sprite by 8 per call. From 255 it reaches 7 after 31 calls and then
        /// stops, leaving the freeing to GoMove.
        /// </summary>
        public static void GoMove2()
        {
            for (int i = 0; i < GO_MAX; i++)
            {
                if (GO[i].active && GO[i].color.A >= 8)
                {
                        GO[i].color.A -= 8;
                }
            }
        }

        #endregion

        #region Credit関係

        //----------------------                                                                                                                                        
        //  Credit                                    
        //----------------------
        public static void CreditOn(int start)
        {
            // Activates the first inactive credit panel from start up to 2, at (CreditOnPosition,
            // 700). A start of 3 or more does nothing, which ends the chain from CreditMove.
            for (int i = start; i < 3; i++)
            {
                if (CREDIT[i].active == false)
                {
                    CREDIT[i].pos = new Vector2(GlobalParam.CreditOnPosition, 700);
                    CREDIT[i].active = true;
                    CREDIT[i].flg = false;

                    break;
                }
            }
        }
        
        /// <summary>
        /// Draws each active credit panel at full colour, 50 pixels left of its stored X, each in
        /// its own default batch.
        /// </summary>
        public static void CreditDraw()
        {
            for (int i = 0; i < 3; i++)
            {
                if (CREDIT[i].active)
                {
                    Game1.spriteBatch.Begin();

                    switch (i)
                    {
                        case 0:
                            // The slot index selects which of the three staff-roll textures is
                            // drawn.
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_StaffRoll1, new Vector2(CREDIT[i].pos.X-50, CREDIT[i].pos.Y), null, Color.White);
                             break;
                        case 1:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_StaffRoll2, new Vector2(CREDIT[i].pos.X-50, CREDIT[i].pos.Y), null, Color.White);
                            break;
                        case 2:
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_StaffRoll3, new Vector2(CREDIT[i].pos.X - 50, CREDIT[i].pos.Y), null, Color.White);
                            break;
                    }

                    Game1.spriteBatch.End();
                }
            }
        }

        /// <summary>
        /// Scrolls each credit panel up, starts the next panel when this one crosses the top, and
        /// retires it at -700.
        /// </summary>
        public static void CreditMove()
        {
            for (int i = 0; i < 3; i++)
            {
                if(CREDIT[i].active)
                {
                    // At 1.3 per call from 700, Y first drops below 0 around the 539th call and
                    // below -700 around the 1077th.
                    CREDIT[i].pos.Y -= 1.3f;

                    if(CREDIT[i].pos.Y < 0 && CREDIT[i].flg == false)
                    {
                        // The next panel takes this panel's current X through CreditOnPosition, so
                        // any horizontal drift carries over to it.
                        GlobalParam.CreditOnPosition = (int)CREDIT[i].pos.X;
                        CreditOn(i+1);
                        CREDIT[i].flg = true ;
                    }

                    if(CREDIT[i].pos.Y < -700)
                    {
                        CREDIT[i].active = false;
                    }
                    // While WindowShift_Flag is 1, every active panel also drifts right by 1 pixel
                    // per call.
                    if (GlobalParam.WindowShift_Flag == 1)
                    {
                        CREDIT[i].pos.X += 1;
                    }
                }
            }
        }
        #endregion

        #region その他

        //----------------------                                                    
        //  エフェクト全体初期化                                
        //----------------------
        public static void EffectInit()
        {

            // Resets the effect pools and the black and red overlay state. START, CREDIT, the
            // light pulse and the game-over selection values are not reset here.
            FlareInit();                        //Flare初期化関数
            Flare_bInit();                        //Flare_b初期化関数
            ItemMesInit();                      //Item初期化関数
            FireInit();                         //Fire初期化関数
            DestroyInit();                      //Destroy初期化関数
            BlackInit();
            RedInit();
            ClearInit();
            ShockInit();
            Shock_bInit();
            SmokeInit();
            TraceInit();
            GoInit();

        }

        //Flare初期化関数
        public static void FlareInit()
        {
            //Flare初期化
            for (int i = 0; i < FLARE_MAX; i++)
            {
                // Only the active flag is cleared. The slot's other fields stay as they are until
                // FlareOn overwrites them.
                if (Flare[i].active)
                {
                    Flare[i].active = false;
                }
            }
        }
        //Flare_b初期化関数
        public static void Flare_bInit()
        {
            for (int i = 0; i < FLARE_B_MAX; i++)
            {
                if (Flare_b[i].active)
                {
                    
                    Flare_b[i].active = false;
                }
            }
        }

        //Item初期化関数
        public static void ItemMesInit()
        {
            // Starts at 1 to match ItemMesOn, which never uses slot 0.
            for (int i = 1; i < ITEMMES_MAX; i++)
            {
                if (ItemMes[i].active)
                {
                    ItemMes[i].active = false;
                }
            }
        }

        //Fire初期化関数
        public static void FireInit()
        {
            for (int i = 0; i < FIRE_MAX; i++)
            {
                if (FIRE[i].active)
                {
                    FIRE[i].active = false;
                }
            }
        }

        //Destroy初期化関数
        public static void DestroyInit()
        {
            for (int i = 0; i < DESTROY_MAX; i++)
            {
                if (DESTROY[i].active)
                {
                    DESTROY[i].active = false;
                }
            }
        }

        //Black初期化関数
        public static void BlackInit()
        {
            // Zeroes the fade so BlackMove starts from transparent. Setting Black_Flag to 0 clears
            // both the 1 set by ClearMove and the 2 set by BlackMove.
            GlobalParam.BlackAlpha = 0;
            GlobalParam.Black_Flag = 0;

        }

        //Red初期化関数
        public static void RedInit()
        {
            //Red初期化
            GlobalParam.RedAlpha = 0;
            // Red_Flag 0 matches neither branch of RedMove, so the overlay stays idle until
            // something sets the flag to 1.
            GlobalParam.Red_Flag = 0;
        }

        //Clear初期化関数
        public static void ClearInit()
        {
            // Unlike FlareInit, this loop and the ones below clear every slot without checking it
            // first, which has the same effect.
            for (int i = 0; i < 6; i++)
            {
                CLEAR[i].active = false;
            }
        }

        //Shock初期化関数
        public static void ShockInit()
        {
            for (int i = 0; i < SHOCK_MAX; i++)
            {
                SHOCK[i].active = false;
            }
        }

        //Shock_b初期化関数
        public static void Shock_bInit()
        {
            for (int i = 0; i < SHOCK_B_MAX; i++)
            {
                SHOCK_B[i].active = false;
            }
        }

        //Smoke初期化関数
        public static void SmokeInit()
        {
            for (int i = 0; i < SMOKE_MAX; i++)
            {

                SMOKE[i].active = false;
            }
        }


        //Trace初期化関数
        public static void TraceInit()
        {
            for (int i = 0; i < TRACE_MAX; i++)
            {

                TRACE[i].active = false;
            }
        }

        //Go初期化関数
        public static void GoInit()
        {
            for (int i = 0; i < GO_MAX; i++)
            {
                GO[i].active = false;
            }
        }

        //ゲームオーバー初期化
        public static void GameoverInit()
        {
            //フラグを初期化する
            GlobalParam.Retry_Flag = true;
            // Selects retry by default. Cursor_X 90 places RedDraw's cursor 60 pixels left of the
            // retry text at 150.
            GlobalParam.Give_Flag = false;
            GlobalParam.Cursor_X = 90;

            // Restores both choice alphas to full, because RedMove's second phase lowers them to
            // 0.
            GlobalParam.RetryAlpha = 255;
            GlobalParam.GiveupAlpha = 255;
        }
        #endregion
    }

}
