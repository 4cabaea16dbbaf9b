/*
 * Draws the Box2D world each frame as sprites. TransitionDrawing1 turns the slime body's position
 * and velocity along the gravity axis into a sheet cell in GlobalParam.Draw_X/Draw_Y. BlockDraw
 * walks every body and picks a texture and cell from the digits of its integer user data. It keeps
 * one SpriteBatch open under the stage matrix; the slime, fan, warp and bridge cases end it, draw
 * under a per-body matrix, and reopen it, so the final End stays balanced. Positions flip Box2D Y
 * against the back-buffer height and are offset by gPos_Center, the scroll centre updated from the
 * slime inside the body loop.
 */
using Box2DX.Common;
using Box2DX.Collision;
using Box2DX.Dynamics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace slime
{
    /// <summary>
    /// All fields are private and static, so only these two methods change them and their values
    /// carry over from one frame to the next.
    /// </summary>
    static class TransitionDrawing
    {
        /// <summary>
        /// Counts calls since the last reset. TransitionDrawing1 maps it to a sheet column in steps
        /// of 8: 0–8, 9–16, 17–24 and above 24.
        /// </summary>
        static int animation_count = 0;
        /// <summary>
        /// Holds the gravity-axis position stored at the end of the previous TransitionDrawing1
        /// call, so the next call can tell whether that value has dropped. It starts at 0.
        /// </summary>
        static float pos_check = 0;
        /// <summary>
        /// A latch that is set when a drop restarts the count; while it is set, further drops do
        /// not restart it. It is cleared only when a call with positive axis speed sees the count
        /// above 24.
        /// </summary>
        static bool animation_flag = false;
        /// <summary>
        /// The slime's source cell, rebuilt from Draw_X/Draw_Y each time BlockDraw draws a slime
        /// body.
        /// </summary>
        static Rectangle Slime_rect;
        /// <summary>
        /// The enemy sheet row: 0 when the enemy's X velocity is negative and 40 otherwise.
        /// Ghost_rect takes its 40×40 cell from this row.
        /// </summary>
        static int ene_y;
        static Rectangle Ghost_rect;    

        /// <summary>
        /// Map-chip cells on a 32-pixel grid eight cells wide: cell N sits at (32 × (N mod 8), 32 ×
        /// (N div 8)). For example, Cip_rect27 is column 3, row 3, giving (96, 96). BlockDraw
        /// overwrites Cip_rect42 and Cip_rect43 with cells of the bumper texture.
        /// </summary>
        static Rectangle Cip_rect00 = new Rectangle(0, 0, 32, 32);
        static Rectangle Cip_rect01 = new Rectangle(32, 0, 32, 32);
        static Rectangle Cip_rect02 = new Rectangle(64, 0, 32, 32);
        static Rectangle Cip_rect03 = new Rectangle(96, 0, 32, 32);
        static Rectangle Cip_rect04 = new Rectangle(128, 0, 32, 32);
        static Rectangle Cip_rect05 = new Rectangle(160, 0, 32, 32);
        static Rectangle Cip_rect06 = new Rectangle(192, 0, 32, 32);
        static Rectangle Cip_rect07 = new Rectangle(224, 0, 32, 32);
        static Rectangle Cip_rect08 = new Rectangle(0, 32, 32, 32);
        static Rectangle Cip_rect09 = new Rectangle(32, 32, 32, 32);
        static Rectangle Cip_rect10 = new Rectangle(64, 32, 32, 32);
        static Rectangle Cip_rect11 = new Rectangle(96, 32, 32, 32);
        static Rectangle Cip_rect12 = new Rectangle(128, 32, 32, 32);
        static Rectangle Cip_rect13 = new Rectangle(160, 32, 32, 32);
        static Rectangle Cip_rect14 = new Rectangle(192, 32, 32, 32);
        static Rectangle Cip_rect15 = new Rectangle(224, 32, 32, 32);
        static Rectangle Cip_rect16 = new Rectangle(0, 64, 32, 32);
        static Rectangle Cip_rect17 = new Rectangle(32, 64, 32, 32);
        static Rectangle Cip_rect18 = new Rectangle(64, 64, 32, 32);
        static Rectangle Cip_rect19 = new Rectangle(96, 64, 32, 32);
        static Rectangle Cip_rect20 = new Rectangle(128, 64, 32, 32);
        static Rectangle Cip_rect21 = new Rectangle(160, 64, 32, 32);
        static Rectangle Cip_rect22 = new Rectangle(192, 64, 32, 32);
        static Rectangle Cip_rect23 = new Rectangle(224, 64, 32, 32);
        static Rectangle Cip_rect24 = new Rectangle(0, 96, 32, 32);
        static Rectangle Cip_rect25 = new Rectangle(32, 96, 32, 32);
        static Rectangle Cip_rect26 = new Rectangle(64, 96, 32, 32);
        static Rectangle Cip_rect27 = new Rectangle(96, 96, 32, 32);
        static Rectangle Cip_rect28 = new Rectangle(128, 96, 32, 32);
        static Rectangle Cip_rect29 = new Rectangle(160, 96, 32, 32);
        static Rectangle Cip_rect30 = new Rectangle(192, 96, 32, 32);
        static Rectangle Cip_rect31 = new Rectangle(224, 96, 32, 32);
        static Rectangle Cip_rect32 = new Rectangle(0, 128, 32, 32);
        static Rectangle Cip_rect33 = new Rectangle(32, 128, 32, 32);
        static Rectangle Cip_rect34 = new Rectangle(64, 128, 32, 32);
        static Rectangle Cip_rect35 = new Rectangle(96, 128, 32, 32);
        static Rectangle Cip_rect36 = new Rectangle(128, 128, 32, 32);
        static Rectangle Cip_rect37 = new Rectangle(160, 128, 32, 32);
        static Rectangle Cip_rect38 = new Rectangle(192, 128, 32, 32);
        static Rectangle Cip_rect39 = new Rectangle(224, 128, 32, 32);
        static Rectangle Cip_rect40 = new Rectangle(0, 160, 32, 32);
        static Rectangle Cip_rect41 = new Rectangle(32, 160, 32, 32);
        static Rectangle Cip_rect42 = new Rectangle(64, 160, 32, 32);
        static Rectangle Cip_rect43 = new Rectangle(96, 160, 32, 32);
        static Rectangle Cip_rect44 = new Rectangle(128, 160, 32, 32);
        static Rectangle Cip_rect45 = new Rectangle(160, 160, 32, 32);
        static Rectangle Cip_rect46 = new Rectangle(192, 160, 32, 32);
        static Rectangle Cip_rect47 = new Rectangle(224, 160, 32, 32);
        static Rectangle Cip_rect48 = new Rectangle(0, 192, 32, 32);
        static Rectangle Cip_rect49 = new Rectangle(32, 192, 32, 32);
        static Rectangle Cip_rect50 = new Rectangle(64, 192, 32, 32);
        static Rectangle Cip_rect51 = new Rectangle(96, 192, 32, 32);
        static Rectangle Cip_rect52 = new Rectangle(128, 192, 32, 32);
        static Rectangle Cip_rect53 = new Rectangle(160, 192, 32, 32);
        static Rectangle Cip_rect54 = new Rectangle(192, 192, 32, 32);
        static Rectangle Cip_rect55 = new Rectangle(224, 192, 32, 32);
        static Rectangle Cip_rect56 = new Rectangle(0, 224, 32, 32);
        static Rectangle Cip_rect57 = new Rectangle(32, 224, 32, 32);
        static Rectangle Cip_rect58 = new Rectangle(64, 224, 32, 32);
        static Rectangle Cip_rect59 = new Rectangle(96, 224, 32, 32);
        static Rectangle Cip_rect60 = new Rectangle(128, 224, 32, 32);
        static Rectangle Cip_rect61 = new Rectangle(160, 224, 32, 32);
        static Rectangle Cip_rect62 = new Rectangle(192, 224, 32, 32);
        static Rectangle Cip_rect63 = new Rectangle(224, 224, 32, 32);
        /// <summary>
        /// Cip_rect64 does not follow the grid rule: it is a 64×64 cell at (96, 320), drawn from
        /// the construct texture rather than the map-chip texture.
        /// </summary>
        static Rectangle Cip_rect64 = new Rectangle(96, 320, 64, 64);
        static Rectangle Cip_rect65 = new Rectangle(32, 256, 32, 32);
        static Rectangle Cip_rect66 = new Rectangle(64, 256, 32, 32);
        static Rectangle Cip_rect67 = new Rectangle(96, 256, 32, 32);
        static Rectangle Cip_rect68 = new Rectangle(128, 256, 32, 32);
        static Rectangle Cip_rect69 = new Rectangle(160, 256, 32, 32);
        static Rectangle Cip_rect70 = new Rectangle(192, 256, 32, 32);
        static Rectangle Cip_rect71 = new Rectangle(224, 256, 32, 32);
        static Rectangle Cip_rect72 = new Rectangle(0, 288, 32, 32);
        static Rectangle Cip_rect73 = new Rectangle(32, 288, 32, 32);
        static Rectangle Cip_rect74 = new Rectangle(64, 288, 32, 32);
        static Rectangle Cip_rect75 = new Rectangle(96, 288, 32, 32);
        static Rectangle Cip_rect76 = new Rectangle(128, 288, 32, 32);
        static Rectangle Cip_rect77 = new Rectangle(160, 288, 32, 32);
        static Rectangle Cip_rect78 = new Rectangle(192, 288, 32, 32);
        static Rectangle Cip_rect79 = new Rectangle(224, 288, 32, 32);
        /// <summary>
        /// These also follow the grid rule: 89 is column 1, row 11, giving (32, 352); 98 gives (64,
        /// 384); 99 gives (96, 384).
        /// </summary>
        static Rectangle Cip_rect89 = new Rectangle(32, 352, 32, 32);
        static Rectangle Cip_rect98 = new Rectangle(64, 384, 32, 32);
        static Rectangle Cip_rect99 = new Rectangle(96, 384, 32, 32);
        /// <summary>
        /// Whole-wall cells for user-data codes 63–68. BlockDraw uses half of each size as the
        /// origin, so 480×608 gives (240, 304) and the wall is centred on its body.
        /// </summary>
        static Rectangle Wall_rect1 = new Rectangle(0, 0, 480, 608);
        static Rectangle Wall_rect2 = new Rectangle(0, 0, 480, 544);
        static Rectangle Wall_rect3 = new Rectangle(0, 0, 288, 544);
        static Rectangle Wall_rect4 = new Rectangle(0, 0, 160, 544);
        static Rectangle Wall_rect5 = new Rectangle(0, 0, 224, 544);
        static Rectangle Wall_rect6 = new Rectangle(0, 0, 96, 544);

        /// <summary>
        /// Bridge pieces in the construct texture: a 160×32 horizontal strip and a 32×416 vertical
        /// strip, drawn about their centres (80, 16) and (16, 208).
        /// </summary>
        static Rectangle Bridge_rect0 = new Rectangle(0, 416, 160, 32);
        static Rectangle Bridge_rect1 = new Rectangle(0, 416, 32, 416);
        /// <summary>
        /// Help-panel cells of 192×96, rebuilt on every draw so that the column follows
        /// GlobalParam.HelpChange_X.
        /// </summary>
        static Rectangle rect_help0;
        static Rectangle rect_help1;
        static Rectangle rect_help6;

        /// <summary>
        /// This sets the player's sheet cell each frame in Draw_X/Draw_Y, which BlockDraw reads
        /// when it draws the slime. Every call advances animation_count by one.
        /// </summary>
        public static void TransitionDrawing1(Body body, int gra_rot_type)
        {
            // Both stay 0 when gra_rot_type is outside 1–4, which sends the call to the branch for
            // speed of zero or less.
            float pos = 0;
            float speed = 0;

            // The count is incremented before the resets below, so a reset in this call leaves it
            // at 0 and the first column is shown.
            animation_count++;
            // Projects the body position onto the gravity axis. Types 3 and 4 negate the
            // coordinate, so under type 3 a rise in Y counts as a drop in pos.
            switch (gra_rot_type)
            {
                case 1:
                    pos = body.GetPosition().Y;
                    break;
                case 2:
                    pos = body.GetPosition().X;
                    break;
                case 3:
                    pos = -body.GetPosition().Y;
                    break;
                case 4:
                    pos = -body.GetPosition().X;
                    break;
                default:
                    break;
            }
            // Whenever Check.ContactCheck(0, 0, 3) returns 1, the count restarts, which keeps
            // column 0 on screen for as long as the check keeps returning 1.
            if (Check.ContactCheck(0, 0, 3) == 1)
            {
                animation_count = 0;
            }
            // pos_check still holds the previous call's value at this point. A drop restarts the
            // count once and sets the latch, so a continuing drop does not keep resetting it.
            if (pos < pos_check && animation_flag == false)
            {
                animation_count = 0;
                animation_flag = true;
            }
            // The position is stored only after the comparison above; storing it first would make
            // pos equal pos_check, and the drop test could never pass. With gra_rot_type outside
            // 1–4, pos_check keeps its old value.
            switch (gra_rot_type)
            {
                case 1:
                    pos_check = body.GetPosition().Y;
                    speed = body.GetLinearVelocity().Y;
                    break;
                case 2:
                    pos_check = body.GetPosition().X;
                    speed = body.GetLinearVelocity().X;
                    break;
                case 3:
                    pos_check = -body.GetPosition().Y;
                    speed = -body.GetLinearVelocity().Y;
                    break;
                case 4:
                    pos_check = -body.GetPosition().X;
                    speed = -body.GetLinearVelocity().X;
                    break;
                default:
                    break;
            }

            // Positive speed along the axis uses the sheet row at Y 32, and zero or negative speed
            // uses row 0. Speed gets the same sign flip as pos for types 3 and 4.
            if (speed > 0)
            {
                GlobalParam.Draw_Y = 32;
                // Column from the count: 0–8 gives 0, 9–16 gives 32, 17–24 gives 64 and above 24
                // gives 96. For a count of 20, the first test fails and 20 > 16 gives X 64. Past
                // 24 the last frame is held rather than looped. A negative count matches no branch
                // and leaves Draw_X unchanged.
                if (animation_count > 24)
                {
                    GlobalParam.Draw_X = 96;
                    // Only this branch clears the latch, so after a drop another drop can restart
                    // the count only once a positive-speed call has seen a count above 24.
                    animation_flag = false;
                }
                else if (animation_count > 16)
                {
                    GlobalParam.Draw_X = 64;
                }
                else if (animation_count > 8)
                {
                    GlobalParam.Draw_X = 32;
                }
                else if (animation_count >= 0)
                {
                    GlobalParam.Draw_X = 0;
                }
            }
            else
            {
                // Uses the same columns as the branch above, but this branch never clears
                // animation_flag.
                GlobalParam.Draw_Y = 0;
                if (animation_count > 24)
                {
                    GlobalParam.Draw_X = 96;
                }
                else if (animation_count > 16)
                {
                    GlobalParam.Draw_X = 64;
                }
                else if (animation_count > 8)
                {
                    GlobalParam.Draw_X = 32;
                }
                else if (animation_count >= 0)
                {
                    GlobalParam.Draw_X = 0;
                }
            }
        }
        /// <summary>
        /// Draws every body in b2dWorld for the current frame, choosing each sprite from its user
        /// data, and updates the scroll centre from the slime as it goes. It sets
        /// GlobalParam.Bumper_Flag, Fan_Flag and Bridge_flag to true when such a body is drawn and
        /// never sets them to false.
        /// </summary>
        public static void BlockDraw()
        {
            // The stage is rotated about its own origin and then shifted to (400, 320). With row
            // vectors, rotation * mat rotates first; swapping the operands would rotate the offset
            // as well.
            GlobalParam.BlockDraw_mat =  Matrix.CreateTranslation(new Vector3(400, 320, 0));
            Matrix rotation = Matrix.CreateRotationZ(GlobalParam.Gravity_Rot);
            GlobalParam.BlockDraw_mat = rotation * GlobalParam.BlockDraw_mat;

            // This batch stays open for ordinary sprites. Each case that needs its own matrix ends
            // the batch and reopens it with BlockDraw_mat, so the single End after the loop closes
            // it.
            Game1.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.None, GlobalParam.BlockDraw_mat);

            // Box2D keeps bodies in a linked list. The loop walks it with GetNext and uses
            // GetBodyCount as the bound, keeping the current body in GlobalParam.b2dGetBody.
            GlobalParam.b2dGetBody = GlobalParam.b2dWorld.GetBodyList();
            for (int i = 0; i < GlobalParam.b2dWorld.GetBodyCount(); GlobalParam.b2dGetBody = GlobalParam.b2dGetBody.GetNext(), i++)
            {

                  // The scroll update depends only on the slime, not on the body being visited, so
                  // it runs once per body, including bodies without user data, and gives the same
                  // result each time within a frame. Gravity types outside 1–4 leave the scroll
                  // values unchanged.
                  if (GlobalParam.Gravity_Rot_Type == 1 || GlobalParam.Gravity_Rot_Type == 3)
                  {
                      GlobalParam.gPos_EffectScroll.Y = 0;
                      // Inside the band from ScrollPoint.X to ScrollLimit.X, the centre follows
                      // the slime's X. Its Y is ScrollPoint.Y converted to screen space by
                      // subtracting it from the back-buffer height.
                      if (GlobalParam.b2dSlime.GetPosition().X >= GlobalParam.ScrollPoint.X && GlobalParam.b2dSlime.GetPosition().X <= GlobalParam.ScrollLimit.X)
                      {
                          GlobalParam.gPos_Center = new Vector2(GlobalParam.b2dSlime.GetPosition().X, Game1.graphics.PreferredBackBufferHeight - GlobalParam.ScrollPoint.Y);
                          GlobalParam.gPos_EffectScroll.X = 0;
                      }
                      else
                      {
                          // Outside the band, gPos_Center keeps its last in-band value and the gap
                          // is recorded instead. A centre X of 300 with the slime at 280 gives an
                          // effect scroll of 20.
                          GlobalParam.gPos_EffectScroll.X = GlobalParam.gPos_Center.X - GlobalParam.b2dSlime.GetPosition().X;
                      }
                  }
                  else if (GlobalParam.Gravity_Rot_Type == 2 || GlobalParam.Gravity_Rot_Type == 4)
                  {
                      GlobalParam.gPos_EffectScroll.X = 0;
                      // Here the centre follows the slime's Y inside the band and holds
                      // ScrollPoint's X.
                      if (GlobalParam.b2dSlime.GetPosition().Y >= GlobalParam.ScrollPoint.Y && GlobalParam.b2dSlime.GetPosition().Y <= GlobalParam.ScrollLimit.Y)
                      {
                          GlobalParam.gPos_Center = new Vector2(GlobalParam.ScrollPoint.X, Game1.graphics.PreferredBackBufferHeight - GlobalParam.b2dSlime.GetPosition().Y);
                          GlobalParam.gPos_EffectScroll.Y = 0;
                      }
                      else
                      {
                          // While in band, gPos_Center.Y was set to height − slimeY, so this
                          // equals the last in-band Y minus the current Y. With height 640, centre
                          // Y 400 (slime was at 240) and the slime now at 200, it gives 640 − 400
                          // − 200 = 40.
                          GlobalParam.gPos_EffectScroll.Y = Game1.graphics.PreferredBackBufferHeight - GlobalParam.gPos_Center.Y - GlobalParam.b2dSlime.GetPosition().Y;
                      }
                  }

                // Bodies without user data are skipped. The user data must be a boxed int, because
                // unboxing any other type throws InvalidCastException.
                if (GlobalParam.b2dGetBody.GetUserData() != null)
                {
                    // The hundreds digit picks the kind of body. User data 1203 gives 1203 % 1000
                    // = 203, then 203 / 100 = 2, which is the map-tile case. Negative values give
                    // zero or a negative digit, and those draw nothing.
                    switch (((int)GlobalParam.b2dGetBody.GetUserData()) % 1000 / 100)
                    {
                        // The slime is drawn at (0, 0) under its own matrix, so it can be scaled
                        // about its centre.
                        case 1:
                            Vec2 sl_pos = GlobalParam.b2dGetBody.GetPosition();
                            // Box2D's Y axis points up and the screen's points down, so Y is
                            // flipped against the back-buffer height: with height 640, Y 100
                            // becomes 540. Every case below uses the same flip.
                            sl_pos.Y = Game1.graphics.PreferredBackBufferHeight - sl_pos.Y;
                            float sl_rad = GlobalParam.b2dGetBody.GetAngle();
                            GlobalParam.gPos_Box.X = sl_pos.X;
                            GlobalParam.gPos_Box.Y = sl_pos.Y;
                            // The cell is read here, so the slime shows whatever cell the most
                            // recent TransitionDrawing1 call set.
                            Slime_rect = new Rectangle(GlobalParam.Draw_X, GlobalParam.Draw_Y, 32, 32);
                            Vector2 origin1 = new Vector2(16, 16);

                            // A SpriteBatch's transform is fixed when Begin is called, so the
                            // stage batch must end before drawing under the slime's matrix.
                            Game1.spriteBatch.End();
                            if (GlobalParam.Clear_Flag == true)
                            {
                                // Shrinks the scale once per slime body each frame while
                                // Clear_Flag is set; starting from 1.0, it reaches 0 after 125
                                // frames.
                                GlobalParam.Slime_Scale -= 0.008f;
                            }
                            // The slime's offset from the scroll centre, in screen units.
                            Matrix sl_mat2 = Matrix.CreateTranslation(new Vector3(-GlobalParam.gPos_Center.X + GlobalParam.gPos_Box.X, -GlobalParam.gPos_Center.Y + GlobalParam.gPos_Box.Y, 0));
                            Matrix sl_mat3 = Matrix.CreateScale(GlobalParam.Slime_Scale);
                            // In row-vector order the slime is scaled, then moved to its offset,
                            // then given the stage rotation and shift. Scaling first shrinks the
                            // sprite about its own centre; scaling after the translation would
                            // also pull its offset toward the stage origin.
                            Matrix sl_mat1 = sl_mat3 * sl_mat2 * GlobalParam.BlockDraw_mat;


                            // Copies Gravity_Rot_Type into DirectGraph; any other value leaves
                            // DirectGraph unchanged.
                            switch (GlobalParam.Gravity_Rot_Type)
                            {
                                case 1:
                                    GlobalParam.DirectGraph = 1;
                                    break;
                                case 2:
                                    GlobalParam.DirectGraph = 2;
                                    break;
                                case 3:
                                    GlobalParam.DirectGraph = 3;
                                    break;
                                case 4:
                                    GlobalParam.DirectGraph = 4;
                                    break;
                                default:
                                    break;
                            }
                            Game1.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.None, sl_mat1);

                            // CharGraph picks the texture set. Values other than 1–5 draw no
                            // slime, but the batch is still ended and reopened below.
                            switch (GlobalParam.CharGraph)
                            {
                                case 1:
                                    // The right-facing sheet is used when moving in +X under
                                    // gravity type 1 or in −X under type 3, and the left-facing
                                    // sheet for the opposite cases. The sprite rotates by the
                                    // body's angle about the cell centre (16, 16).
                                    if ((GlobalParam.DirectGraph == 1) && (GlobalParam.b2dGetBody.GetLinearVelocity().X >= 0) ||
                                            (GlobalParam.DirectGraph == 3) && (GlobalParam.b2dGetBody.GetLinearVelocity().X < 0))
                                    {
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_Slime_Rtype1,
                                           new Vector2(0, 0), Slime_rect
                                           , Color.White, sl_rad, origin1, 1.0f, SpriteEffects.None, 0);
                                    }
                                    else if ((GlobalParam.DirectGraph == 1 && GlobalParam.b2dGetBody.GetLinearVelocity().X < 0) ||
                                            (GlobalParam.DirectGraph == 3 && GlobalParam.b2dGetBody.GetLinearVelocity().X >= 0))
                                    {
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_Slime_Ltype1,
                                           new Vector2(0, 0), Slime_rect
                                           , Color.White, sl_rad, origin1, 1.0f, SpriteEffects.None, 0);
                                    }

                                    break;
                                case 2:
                                    if ((GlobalParam.DirectGraph == 1) && GlobalParam.b2dGetBody.GetLinearVelocity().X >= 0 ||
                                            (GlobalParam.DirectGraph == 3) && GlobalParam.b2dGetBody.GetLinearVelocity().X < 0)
                                    {
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_Slime_Rtype2,
                                           new Vector2(0, 0), Slime_rect
                                           , Color.White, sl_rad, origin1, 1.0f, SpriteEffects.None, 0);
                                    }
                                    else if ((GlobalParam.DirectGraph == 1 && GlobalParam.b2dGetBody.GetLinearVelocity().X < 0) ||
                                            (GlobalParam.DirectGraph == 3 && GlobalParam.b2dGetBody.GetLinearVelocity().X >= 0))
                                    {
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_Slime_Ltype2,
                                           new Vector2(0, 0), Slime_rect
                                           , Color.White, sl_rad, origin1, 1.0f, SpriteEffects.None, 0);
                                    }

                                    break;
                                case 3:
                                    if ((GlobalParam.DirectGraph == 1) && GlobalParam.b2dGetBody.GetLinearVelocity().X >= 0 ||
                                            (GlobalParam.DirectGraph == 3) && GlobalParam.b2dGetBody.GetLinearVelocity().X < 0)
                                    {
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_Slime_Rtype3,
                                           new Vector2(0, 0), Slime_rect
                                           , Color.White, sl_rad, origin1, 1.0f, SpriteEffects.None, 0);
                                    }
                                    else if ((GlobalParam.DirectGraph == 1 && GlobalParam.b2dGetBody.GetLinearVelocity().X < 0) ||
                                            (GlobalParam.DirectGraph == 3 && GlobalParam.b2dGetBody.GetLinearVelocity().X >= 0))
                                    {
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_Slime_Ltype3,
                                           new Vector2(0, 0), Slime_rect
                                           , Color.White, sl_rad, origin1, 1.0f, SpriteEffects.None, 0);
                                    }

                                    break;
                                // Cases 4 and 5 ignore direction and draw the right-facing type-1
                                // sheet.
                                case 4:
                                    Game1.spriteBatch.Draw(GlobalParam.pTexture_Slime_Rtype1,
                                        new Vector2(0, 0), Slime_rect
                                        , Color.White, sl_rad, origin1, 1.0f, SpriteEffects.None, 0);
                                    break;
                                case 5:
                                    Game1.spriteBatch.Draw(GlobalParam.pTexture_Slime_Rtype1,
                                        new Vector2(0, 0), Slime_rect
                                        , Color.White, sl_rad, origin1, 1.0f, SpriteEffects.None, 0);
                                    break;

                            }

                            // Restores the stage batch, so bodies after the slime are drawn
                            // without its scale and offset and the End after the loop has a batch
                            // to close.
                            Game1.spriteBatch.End();
                            Game1.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.None, GlobalParam.BlockDraw_mat);
                            break;

                        // Map tiles are drawn in the stage batch, with the scroll centre folded
                        // into the origin instead of a matrix.
                        case 2:
                            Vec2 map_pos = GlobalParam.b2dGetBody.GetPosition();
                            map_pos.Y = Game1.graphics.PreferredBackBufferHeight - map_pos.Y;
                            float map_rad = GlobalParam.b2dGetBody.GetAngle();
                            GlobalParam.gPos_Box.X = map_pos.X;
                            GlobalParam.gPos_Box.Y = map_pos.Y;
                            Vector2 origin2 = new Vector2(16, 16);

                            // A thousands digit of 0 selects the main tile table; any other
                            // thousands digit selects the smaller table in the else branch.
                            if (((int)GlobalParam.b2dGetBody.GetUserData()) % 10000 / 1000 == 0)
                            {
                                switch ((int)GlobalParam.b2dGetBody.GetUserData() % 100)
                                {
                                    // The position gets the (RX, RY) offset and the origin gets
                                    // gPos_Center + (16, 16). For a body at angle 0, the cell's
                                    // top-left lands at gPos_Box + (RX, RY) − gPos_Center − (16,
                                    // 16), which centres the 32×32 cell on the body's offset from
                                    // the scroll centre. Codes 0, 5 and 10 all draw Cip_rect10.
                                    case 0:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect10
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 1:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect01
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 2:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect02
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 3:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect03
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 4:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect04
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 5:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect10
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 6:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect06
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 7:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect07
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 8:
                                        // Codes 8, 9, 13, 14, 15 and 44 are tinted with Color(200,
                                        // 200, 200) instead of white.
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect08
                                        , new Color(200, 200, 200), map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 9:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect09
                                        , new Color(200, 200, 200), map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 10:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect10
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 11:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect11
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 12:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect12
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 13:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect13
                                        , new Color(200, 200, 200), map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 14:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect14
                                        , new Color(200, 200, 200), map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 15:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect15
                                        , new Color(200, 200, 200), map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 16:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect16
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 17:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect17
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 18:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect18
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 19:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect19
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    // In this table, codes 20–23 draw the same cells as 16–19. In
                                    // the other table, both ranges map to Cip_rect20–23.
                                    case 20:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect16
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 21:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect17
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 22:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect18
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 23:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect19
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 24:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect24
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 25:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect25
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 26:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect26
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 27:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect27
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 28:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect28
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 29:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect29
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 31:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect31
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    // Bumpers come from the bumper texture rather than the
                                    // map-chip one, so Cip_rect42 is replaced here with a bumper
                                    // cell.
                                    case 42:
                                        // The column comes from Bumper_Count, tested in order:
                                        // above 90 gives 96, above 60 gives 64, above 30 gives 32
                                        // and above 0 gives 0. For 75, the first test fails and 75
                                        // > 60 gives X 64. A count of 0 or less keeps the
                                        // rectangle from the previous draw.
                                        if (GlobalParam.Bumper_Count > 90)
                                        {
                                            Cip_rect42 = new Rectangle(96, 32, 32, 32);
                                        }
                                        else if (GlobalParam.Bumper_Count > 60)
                                        {
                                            Cip_rect42 = new Rectangle(64, 32, 32, 32);
                                        }
                                        else if (GlobalParam.Bumper_Count > 30)
                                        {
                                            Cip_rect42 = new Rectangle(32, 32, 32, 32);
                                        }
                                        else if (GlobalParam.Bumper_Count > 0)
                                        {
                                            Cip_rect42 = new Rectangle(0, 32, 32, 32);
                                        }
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_Bumper, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect42
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        // Set whenever a bumper is drawn; nothing in this file
                                        // clears it.
                                        GlobalParam.Bumper_Flag = true;
                                        break;
                                    // Uses the same thresholds as code 42, but reads the bumper
                                    // texture's top row (Y 0) instead of Y 32.
                                    case 43:
                                        if (GlobalParam.Bumper_Count > 90)
                                        {
                                            Cip_rect43 = new Rectangle(96, 0, 32, 32);
                                        }
                                        else if (GlobalParam.Bumper_Count > 60)
                                        {
                                            Cip_rect43 = new Rectangle(64, 0, 32, 32);
                                        }
                                        else if (GlobalParam.Bumper_Count > 30)
                                        {
                                            Cip_rect43 = new Rectangle(32, 0, 32, 32);
                                        }
                                        else if (GlobalParam.Bumper_Count > 0)
                                        {
                                            Cip_rect43 = new Rectangle(0, 0, 32, 32);
                                        }
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_Bumper, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect43
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        GlobalParam.Bumper_Flag = true;
                                        break;
                                    case 44:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect44
                                        , new Color(200, 200, 200), map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    // Code 64 takes a 64×64 cell from the construct texture. Its
                                    // origin is still (16, 16) plus the centre, not the cell's
                                    // middle.
                                    case 64:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapConstruct, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect64
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 65:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect65
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 66:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect66
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 67:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect67
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 68:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect68
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    // Help panels use a 192×96 cell whose column is HelpChange_X,
                                    // so HelpChange_X 2 reads from X 384. Codes 80, 81 and 82 read
                                    // the rows at Y 192, 0 and 96.
                                    case 80:
                                        rect_help1 = new Rectangle(192 * GlobalParam.HelpChange_X, 192, 192, 96);
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapConstruct, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), rect_help1
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 81:
                                        rect_help0 = new Rectangle(192 * GlobalParam.HelpChange_X, 0, 192, 96);
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapConstruct, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), rect_help0
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 82:
                                        rect_help6 = new Rectangle(192 * GlobalParam.HelpChange_X, 96, 192, 96);
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapConstruct, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), rect_help6
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 89:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect89
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    // Codes 94–97 draw a whole texture (null source) and use the
                                    // origin to choose which texture point is placed at the body.
                                    // Codes 94 and 96 use the up-down texture, and 95 and 97 the
                                    // left-right one.
                                    case 94:
                                        Vector2 origin3 = new Vector2(1008, 304);
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_WallDrop_UD, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), null
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin3, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 95:
                                        Vector2 origin4 = new Vector2(16, 624);
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_WallDrop_LR, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), null
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin4, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 96:
                                        Vector2 origin5 = new Vector2(1008, 16);
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_WallDrop_UD, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), null
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin5, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 97:
                                        Vector2 origin6 = new Vector2(304, 624);
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_WallDrop_LR, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), null
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin6, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 98:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect98
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);

                                        break;
                                    case 99:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect99
                                            , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    default:
                                        break;
                                }

                            }
                            else
                            {

                                // For ints, data % 1000 % 100 equals data % 100, so the same low
                                // two digits select from this table. Only codes 16–23 and 44 draw
                                // here, and 16–19 give the same cells as 20–23.
                                switch ((int)GlobalParam.b2dGetBody.GetUserData() % 1000 % 100)
                                {
                                    case 16:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect20
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 17:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect21
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 18:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect22
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 19:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect23
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 20:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect20
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 21:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect21
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 22:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect22
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 23:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect23
                                        , Color.White, map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 44:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_MapTip, GlobalParam.gPos_Box + new Vector2(GlobalParam.RX, GlobalParam.RY), Cip_rect44
                                        , new Color(200, 200, 200), map_rad, GlobalParam.gPos_Center + origin2, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    default:
                                        break;
                                }


                            }
                            break;

                        // Walls are drawn in the stage batch without the (RX, RY) offset that
                        // tiles use.
                        case 4:
                            Vec2 wall_pos = GlobalParam.b2dGetBody.GetPosition();
                            wall_pos.Y = Game1.graphics.PreferredBackBufferHeight - wall_pos.Y;
                            float wall_rad = GlobalParam.b2dGetBody.GetAngle();
                            GlobalParam.gPos_Box.X = wall_pos.X;
                            GlobalParam.gPos_Box.Y = wall_pos.Y;
                            // Each origin is half of the matching Wall_rect size, so a 224×544
                            // wall uses (112, 272) and is centred on its body before the scroll
                            // centre is subtracted.
                            Vector2 origin8 = new Vector2(240, 304);
                            Vector2 origin9 = new Vector2(240, 272);
                            Vector2 origin10 = new Vector2(144, 272);
                            Vector2 origin11 = new Vector2(80, 272);
                            Vector2 origin12 = new Vector2(112, 272);
                            Vector2 origin13 = new Vector2(48, 272);
                            // Only a thousands digit of 0 is drawn; wall bodies with any other
                            // thousands digit are skipped.
                            if (((int)GlobalParam.b2dGetBody.GetUserData()) % 10000 / 1000 == 0)
                            {
                                switch ((int)GlobalParam.b2dGetBody.GetUserData() % 100)
                                {
                                    case 63:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_Wall, GlobalParam.gPos_Box, Wall_rect1
                                            , Color.White, wall_rad, GlobalParam.gPos_Center + origin8, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 64:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_Wall, GlobalParam.gPos_Box, Wall_rect2
                                            , Color.White, wall_rad, GlobalParam.gPos_Center + origin9, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 65:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_Wall, GlobalParam.gPos_Box, Wall_rect3
                                            , Color.White, wall_rad, GlobalParam.gPos_Center + origin10, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 66:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_Wall, GlobalParam.gPos_Box, Wall_rect4
                                            , Color.White, wall_rad, GlobalParam.gPos_Center + origin11, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 67:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_Wall, GlobalParam.gPos_Box, Wall_rect5
                                            , Color.White, wall_rad, GlobalParam.gPos_Center + origin12, 1.0f, SpriteEffects.None, 0);
                                        break;
                                    case 68:
                                        Game1.spriteBatch.Draw(GlobalParam.pTexture_Wall, GlobalParam.gPos_Box, Wall_rect6
                                            , Color.White, wall_rad, GlobalParam.gPos_Center + origin13, 1.0f, SpriteEffects.None, 0);
                                        break;

                                    default:
                                        break;
                                }

                            }
                            break;
                        // The enemy is a 40×40 cell drawn in the stage batch at the body's angle.
                        case 6:
                            Vec2 ene_pos = GlobalParam.b2dGetBody.GetPosition();
                            ene_pos.Y = Game1.graphics.PreferredBackBufferHeight - ene_pos.Y;
                            float ene_rad = GlobalParam.b2dGetBody.GetAngle();
                            GlobalParam.gPos_Box.X = ene_pos.X;
                            GlobalParam.gPos_Box.Y = ene_pos.Y;
                            Vector2 origin14 = new Vector2(16, 16);
                            // Negative X velocity picks row 0; zero or positive velocity picks row
                            // 40.
                            if (GlobalParam.b2dGetBody.GetLinearVelocity().X < 0)
                            {
                                ene_y = 0;
                            }
                            else
                            {
                                ene_y = 40;
                            }
                            Ghost_rect = new Rectangle(0, ene_y, 40, 40);
                            // The origin is (16, 16) plus the scroll centre, so the point 16
                            // pixels in from the cell's top-left sits on the body.
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_Enemy, GlobalParam.gPos_Box, Ghost_rect
                                , Color.White, ene_rad, GlobalParam.gPos_Center + origin14, 1.0f, SpriteEffects.None, 0);
                            break;
                        // The fan sets Fan_Flag and is drawn under its own matrix.
                        case 5:
                            Vec2 fan_pos = GlobalParam.b2dGetBody.GetPosition();
                            fan_pos.Y = Game1.graphics.PreferredBackBufferHeight - fan_pos.Y;
                            float fan_rad = GlobalParam.b2dGetBody.GetAngle();
                            GlobalParam.gPos_Box.X = fan_pos.X;
                            GlobalParam.gPos_Box.Y = fan_pos.Y;
                            GlobalParam.Fan_Flag = true;
                            Game1.spriteBatch.End();
                            Matrix fan_mat2 = Matrix.CreateTranslation(new Vector3(-GlobalParam.gPos_Center.X + GlobalParam.gPos_Box.X, -GlobalParam.gPos_Center.Y + GlobalParam.gPos_Box.Y, 0));
                            Matrix fan_mat_stop = Matrix.CreateRotationZ(-fan_rad);
                            Matrix fan_mat3 = Matrix.CreateTranslation(GlobalParam.RX, GlobalParam.RY, 0);
                            // In row-vector order the fan is shifted by (RX, RY), rotated by
                            // −fan_rad, moved to its offset from the scroll centre and then given
                            // the stage transform. Because the shift comes before the rotation,
                            // (RX, RY) turns with the fan.
                            Matrix fan_mat1 = fan_mat3 * fan_mat_stop * fan_mat2 * GlobalParam.BlockDraw_mat;
                            Game1.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.None, fan_mat1);
                            // The Draw rotation is 0 because the matrix already carries it; (304,
                            // 304) is the texture point placed at the transformed origin.
                            Vector2 fan_origin = new Vector2(304, 304);
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_Fan,
                                new Vector2(0, 0), null
                                , Color.White, 0, fan_origin, 1.0f, SpriteEffects.None, 0);
                            Game1.spriteBatch.End();
                            // Reopens the stage batch for the remaining bodies.
                            Game1.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.None, GlobalParam.BlockDraw_mat);
                            break;
                        case 7:
                            Vec2 warp_pos = GlobalParam.b2dGetBody.GetPosition();
                            warp_pos.Y = Game1.graphics.PreferredBackBufferHeight - warp_pos.Y;
                            float warp_rad = GlobalParam.b2dGetBody.GetAngle();
                            GlobalParam.gPos_Box.X = warp_pos.X;
                            GlobalParam.gPos_Box.Y = warp_pos.Y;
                            Vector2 origin15 = new Vector2(128, 128);
                            // The magic circle goes in the stage batch at the body's angle. Ending
                            // that batch draws the circle before the hole's own batch, so the hole
                            // appears on top of it.
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_MagicCircle, GlobalParam.gPos_Box, null
                                , Color.White, warp_rad, GlobalParam.gPos_Center + origin15, 1.0f, SpriteEffects.None, 0);
                            Game1.spriteBatch.End();
                            Matrix war_mat2 = Matrix.CreateTranslation(new Vector3(-GlobalParam.gPos_Center.X + GlobalParam.gPos_Box.X, -GlobalParam.gPos_Center.Y + GlobalParam.gPos_Box.Y, 0));
                            Matrix war_mat3 = Matrix.CreateRotationZ(GlobalParam.Warp_Ani);
                            // Spins the hole by Warp_Ani, then moves it to its offset from the
                            // scroll centre and applies the stage transform.
                            Matrix war_mat1 = war_mat3 * war_mat2 * GlobalParam.BlockDraw_mat;
                            Game1.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.None, war_mat1);
                            // The Draw rotation adds warp_rad to Warp_Ani, so the total spin is
                            // their sum about the point (128, 128). The centre offset is already
                            // in the matrix, so the origin leaves out gPos_Center.
                            Game1.spriteBatch.Draw(GlobalParam.pTexture_WarpHole,
                                new Vector2(0, 0), null
                                , Color.White, warp_rad, origin15, 1.0f, SpriteEffects.None, 0);
                            Game1.spriteBatch.End();
                            Game1.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.None, GlobalParam.BlockDraw_mat);
                            break;
                        // The bridge sets Bridge_flag and is drawn under its own matrix.
                        case 8:
                            Vec2 bridge_pos = GlobalParam.b2dGetBody.GetPosition();
                            bridge_pos.Y = Game1.graphics.PreferredBackBufferHeight - bridge_pos.Y;
                            // The body angle is negated here, as for the fan, while tiles, walls,
                            // the enemy and the magic circle use it unnegated.
                            float bridge_rad = -GlobalParam.b2dGetBody.GetAngle();
                            GlobalParam.gPos_Box.X = bridge_pos.X;
                            GlobalParam.gPos_Box.Y = bridge_pos.Y;
                            GlobalParam.Bridge_flag = true;
                            Vector2 origin16 = new Vector2(80, 16);
                            Vector2 origin17 = new Vector2(16, 208);
                            Game1.spriteBatch.End();
                            Matrix bridge_mat2 = Matrix.CreateTranslation(new Vector3(-GlobalParam.gPos_Center.X + GlobalParam.gPos_Box.X, -GlobalParam.gPos_Center.Y + GlobalParam.gPos_Box.Y, 0));
                            Matrix bridge_mat3 = Matrix.CreateRotationZ(bridge_rad);
                            Matrix bridge_mat1 = bridge_mat3 * bridge_mat2 * GlobalParam.BlockDraw_mat;
                            Game1.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.None, bridge_mat1);
                            // Low two digits of 0 and 1 pick the horizontal or vertical strip,
                            // each drawn about its centre. Other values draw nothing, but the
                            // batch is still ended and reopened.
                            switch (((int)GlobalParam.b2dGetBody.GetUserData()) % 100)
                            {
                                case 0:
                                    Game1.spriteBatch.Draw(GlobalParam.pTexture_MapConstruct,
                                        new Vector2(0, 0), Bridge_rect0
                                        , Color.White, 0, origin16, 1.0f, SpriteEffects.None, 0);
                                    break;
                                case 1:
                                    Game1.spriteBatch.Draw(GlobalParam.pTexture_MapConstruct,
                                        new Vector2(0, 0), Bridge_rect1
                                        , Color.White, 0, origin17, 1.0f, SpriteEffects.None, 0);
                                    break;

                            }

                            Game1.spriteBatch.End();
                            Game1.spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.None, GlobalParam.BlockDraw_mat);
                            break;


                        // Kinds 0, 3 and 9, and negative digits, draw nothing.
                        default:
                            break;
                    }
                }
            }
            // Closes the stage batch opened before the loop or reopened by the last case that used
            // its own matrix.
            Game1.spriteBatch.End();
        }
    }
}
