/*
 * Turns one of six text maps into physics bodies and joints, and stores the handles the game needs
 * in GlobalParam fields. InitWorld makes a fresh world and places the slime and its set body from
 * the S cell. A second pass over every cell then builds tiles, signs, the goal, the wall, rocks,
 * the bridge, fans and the pendulum. Cell turns a row and column into a world centre, Box builds
 * shape definitions, and CreateBody attaches the shapes, computes the mass and tags the body with
 * an int code. The effect creators add to GlobalParam.b2dWorld, so InitWorld must have run before
 * them.
 */
using Microsoft.Xna.Framework;
using Box2DX.Collision;
using Box2DX.Common;
using Box2DX.Dynamics;

namespace slime
{
    /// <summary>
    /// Builds the physics world: the stage picked by GlobalParam.Stage_Type from the plain maps
    /// below, and the small bodies that carry the effects.
    /// </summary>
    static class MapCreate
    {
        /// <summary>
        /// Side of one map cell in world units; Cell and ScrollLimit multiply by it, so a
        /// 40-character row spans 1280 units.
        /// </summary>
        const int TILE = 32;
        /// <summary>Effect bodies belong to no group the game reads (9 hundred).</summary>
        const int USERDATA_EFFECT = 900;

        /// <summary>The solid 32-pixel tiles: tile, magnets, bumpers, spikes and items.</summary>
        const string TileKinds = "#mMbBs123456";
        /// <summary>
        /// Runs parallel to TileKinds: a character's index there picks its code here, so '#' (index
        /// 0) gives 210 and 's' (index 5) gives 299. Both must keep the same length and order.
        /// </summary>
        static readonly int[] TileData = { 210, 216, 220, 242, 243, 299, 250, 251, 252, 253, 254, 255 };

        /// <summary>
        /// One map a stage, one 32-pixel cell a character, the last row at the bottom.
        /// # tile, m/M magnet (kinds 16 and 20), b/B bumper (42, 43), r crumbling rock (44),
        /// s spikes (99), h help sign (80), 1-6 items (250-255), S set body where the slime
        /// starts, G magic circle (goal), F fan, P pendulum pivot with its ghost, W wall,
        /// = bridge. The set body stands seven rows above the floor the slime lands on.
        /// </summary>
        static readonly string[][] Maps =
        {
            new[]
            {
                "#......................................#",
                "#......................................#",
                "#......................................#",
                "#......................................#",
                "#...............h......................#",
                "#......................................#",
                "#......................................#",
                "#......................................#",
                "#............S.........................#",
                "#......................................#",
                "#......................................#",
                "#......................................#",
                "#......................................#",
                "#...................................G..#",
                "#......................................#",
                "#######################1################",
            },
            new[]
            {
                "########################################",
                "#......................................#",
                "#...................................G..#",
                "#............S.........................#",
                "#......................................#",
                "#......................................#",
                "#......................................#",
                "#......................................#",
                "#......................................#",
                "#......................................#",
                "#################b###B###m##############",
            },
            new[]
            {
                "########################################",
                "#......................................#",
                "#......................................#",
                "#......................................#",
                "#...................................G..#",
                "#......................................#",
                "#......................................#",
                "#......................................#",
                "#............S.........................#",
                "#......................................#",
                "#......................................#",
                "#......................................#",
                "#......................................#",
                "#......................................#",
                "#......................................m",
                "####################rrr#################",
                "###################.....################",
                "###################sssss################",
            },
            new[]
            {
                "#......................................................#",
                "#......................................................#",
                "#......................................................#",
                "#......................................................#",
                "#......................................................#",
                "#.....h................................................#",
                "#......................................................#",
                "#...............F.........F.........F.........F........#",
                "#............S.........................................#",
                "#......................................................#",
                "#......................................................#",
                "#......................................................#",
                "#......................................................#",
                "#.....................................................G#",
                "#......................................................#",
                "########################################################",
            },
            new[]
            {
                "#...............................................#",
                "#...............................................#",
                "#...............................................#",
                "#...............................................#",
                "#...............................................#",
                "#..........................P....................#",
                "#...............................................#",
                "#...............................................#",
                "#............S..................................#",
                "#...............................................#",
                "#...............................................#",
                "#...................=...........................#",
                "#...............................................#",
                "#............................................G..#",
                "#...............................................#",
                "################################################W",
            },
            new[]
            {
                "########################################",
                "#......................................#",
                "#...................................G..#",
                "#............S.........................#",
                "#......................................#",
                "#......................................#",
                "#......................................#",
                "#......................................#",
                "#......................................#",
                "#......................................#",
                "###############2#3#4#5#6#M##############",
            },
        };

        /// <summary>
        /// Builds a new world for GlobalParam.Stage_Type under GlobalParam.Gravity and sets the
        /// stage's bodies, its camera band and whether it is the last stage.
        /// </summary>
        public static void InitWorld()
        {
            // The bounds reach from -4096 to 8192 on both axes, which covers the widest map here,
            // 56 cells or 1792 units.
            AABB worldAABB;
            worldAABB.LowerBound = new Vec2(-4096, -4096);
            worldAABB.UpperBound = new Vec2(8192, 8192);
            // Each call builds a new world, so no body from an earlier stage is carried over;
            // doSleep is false, so resting bodies are not put to sleep on their own.
            GlobalParam.b2dWorld = new World(worldAABB, new Vec2(GlobalParam.Gravity.X, GlobalParam.Gravity.Y), false);
            GlobalParam.b2dWorld.SetContactListener(new myContactListener());

            // An out-of-range Stage_Type throws IndexOutOfRangeException before any stage body is
            // made; with six maps, LastStage_Flag is true only for Stage_Type 5.
            string[] map = Maps[GlobalParam.Stage_Type];
            GlobalParam.LastStage_Flag = GlobalParam.Stage_Type == Maps.Length - 1;

            // The anchor that fans, rocks, the bridge and the pendulum turn about.
            GlobalParam.b2dMap = CreateBody(0, 0, 0);

            // The slime is made first, so it is the last body drawn, over the tiles.
            for (int row = 0; row < map.Length; row++)
            {
                // IndexOf finds only the first S of a row, and rows without one are skipped. If
                // several rows held an S, each would make its own pair and the globals would keep
                // the last.
                int col = map[row].IndexOf('S');
                if (col < 0) continue;
                Vec2 start = Cell(map, row, col);
                CircleDef slimeDef = new CircleDef();
                // A radius of 24 makes the slime 48 units across, under two cells.
                slimeDef.Radius = 24;
                slimeDef.Density = 0.45f;
                slimeDef.Friction = 0.3f;
                slimeDef.Restitution = 0.8f;
                GlobalParam.b2dSlime = CreateBody(start.X, start.Y, 100, slimeDef);
                // The set body shares the slime's start but is static (density 0), and its mask 0
                // keeps it from colliding with anything, the slime included.
                GlobalParam.b2dSetBody = CreateBody(start.X, start.Y, 300, Box(16, 16, 0, 0));
                // Stage 0 example: S is at row 8, column 13 of 16 rows, so start is (432, 240).
                // ScrollPoint becomes (400, 296) and ScrollLimit becomes (1280 - 400, 512) = (880,
                // 512), using the S row's width.
                GlobalParam.ScrollPoint = new Vector2(400, start.Y + 56);
                GlobalParam.ScrollLimit = new Vector2(map[row].Length * TILE - 400, map.Length * TILE);
            }

            // F cells are counted in scan order, top to bottom and left to right, so the four fans
            // of stage 3 become b2dFan1 to b2dFan4 from left to right.
            int fans = 0;
            for (int row = 0; row < map.Length; row++)
            {
                for (int col = 0; col < map[row].Length; col++)
                {
                    Vec2 p = Cell(map, row, col);
                    switch (map[row][col])
                    {
                        // A help sign is a static 32-unit square with mask 0, so it collides with
                        // nothing; no field keeps its body.
                        case 'h': CreateBody(p.X, p.Y, 280, Box(16, 16, 0, 0)); break;
                        // The goal is a static 64-unit square with mask 0, so no contact involving
                        // this shape reaches the contact listener.
                        case 'G': GlobalParam.b2dMcircle = CreateBody(p.X, p.Y, 700, Box(32, 32, 0, 0)); break;
                        // A static box 96 wide and 544 high, centred 256 above its cell, so its
                        // bottom edge is level with the cell's bottom. In stage 4 the W cell
                        // centre is (1552, 16), which puts the centre at (1552, 272) and the box
                        // from 0 to 544.
                        case 'W': GlobalParam.b2dWall = CreateBody(p.X, p.Y + 256, 468, Box(48, 272, 0, 0xFFFF)); break;
                        case 'r':
                            // Density 1 makes a rock dynamic, and the true argument fixes its
                            // rotation; no field here keeps the body.
                            Body rock = CreateBody(p.X, p.Y, 244, true, Box(16, 16, 1, 0xFFFF));
                            JointSet.WorldCenterJoint(rock, GlobalParam.b2dMap);
                            break;
                        case '=':
                            // The bridge is a dynamic plank 160 by 32. Each = cell makes one, so
                            // b2dBridge would hold the last if a map had several.
                            GlobalParam.b2dBridge = CreateBody(p.X, p.Y, 800, Box(80, 16, 1, 0xFFFF));
                            JointSet.WorldCenterJoint(GlobalParam.b2dBridge, GlobalParam.b2dMap);
                            break;
                        case 'F':
                            // Two crossed boxes, 224 by 20 and 20 by 224, form one dynamic body.
                            // Mass is computed after both are attached, so it covers both arms.
                            Body fan = CreateBody(p.X, p.Y, 500, Box(112, 10, 1, 0xFFFF), Box(10, 112, 1, 0xFFFF));
                            JointSet.WorldCenterJoint(fan, GlobalParam.b2dMap);
                            // A fifth or later F still gets a body and a joint, but it matches no
                            // case, so no global keeps it.
                            switch (++fans)
                            {
                                case 1: GlobalParam.b2dFan1 = fan; break;
                                case 2: GlobalParam.b2dFan2 = fan; break;
                                case 3: GlobalParam.b2dFan3 = fan; break;
                                case 4: GlobalParam.b2dFan4 = fan; break;
                            }
                            break;
                        case 'P':
                            // The ghost starts level with its pivot, so it swings from there.
                            CircleDef ghostDef = new CircleDef();
                            // Radius 16 at density 1 gives the ghost a mass of pi times 256, about
                            // 804.
                            ghostDef.Radius = 16;
                            ghostDef.Density = 1;
                            // The ghost sits 128 units right of the pivot cell's centre, which
                            // sets the swing arm to 128 units.
                            GlobalParam.b2dPendulum = CreateBody(p.X + 128, p.Y, 600, ghostDef);
                            RevoluteJointDef pivot = new RevoluteJointDef();
                            // Initialize stores the anchor p in each body's local frame, so both
                            // bodies must already be placed; moving either first would change the
                            // arm.
                            pivot.Initialize(GlobalParam.b2dPendulum, GlobalParam.b2dMap, p);
                            GlobalParam.b2dWorld.CreateJoint(pivot);
                            break;
                        default:
                            // A character that no case handles, such as '.' or 'S', gives -1 and
                            // makes no body. The lookup is case-sensitive, so 'm' gives 216, 'M'
                            // gives 220, and 'S' never matches 's'.
                            int tile = TileKinds.IndexOf(map[row][col]);
                            if (tile >= 0)
                            {
                                // Each solid character becomes its own static 32-unit square with
                                // the full mask, so a row of # is many separate bodies.
                                CreateBody(p.X, p.Y, TileData[tile], Box(16, 16, 0, 0xFFFF));
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>The world centre of a map cell; world Y grows upward from the last row.</summary>
        static Vec2 Cell(string[] map, int row, int col)
        {
            // In a 16-row map, the last row (row 15) and column 0 give (16, 16), and row 0 gives y
            // = 496; TILE / 2 is integer 16.
            return new Vec2(col * TILE + TILE / 2, (map.Length - 1 - row) * TILE + TILE / 2);
        }

        /// <summary>
        /// hx and hy are half-extents, so Box(16, 16, ...) fills one cell. Density 0 makes the body
        /// static. A mask of 0 stops all collisions, and 0xFFFF meets every category. Category and
        /// restitution keep their defaults.
        /// </summary>
        static PolygonDef Box(float hx, float hy, float density, ushort mask)
        {
            PolygonDef def = new PolygonDef();
            def.SetAsBox(hx, hy);
            def.Density = density;
            def.Friction = 0.3f;
            def.Filter.MaskBits = mask;
            return def;
        }

        static Body CreateBody(float x, float y, int userData, params ShapeDef[] shapes)
        {
            // Forwards with fixedRotation false, so the body can turn.
            return CreateBody(x, y, userData, false, shapes);
        }

        static Body CreateBody(float x, float y, int userData, bool fixedRotation, params ShapeDef[] shapes)
        {
            BodyDef bodyDef = new BodyDef();
            bodyDef.Position = new Vec2(x, y);
            bodyDef.FixedRotation = fixedRotation;
            // Every shape is attached before SetMassFromShapes, so the mass counts all of them. A
            // body with no shapes, like b2dMap, or only zero-density shapes ends up static. The
            // int user data is boxed into the object slot.
            Body body = GlobalParam.b2dWorld.CreateBody(bodyDef);
            foreach (ShapeDef def in shapes)
            {
                body.CreateShape(def);
            }
            body.SetMassFromShapes();
            body.SetUserData(userData);
            return body;
        }

        static Body CreateEffect(int x, int y, float radius, float density)
        {
            CircleDef def = new CircleDef();
            def.Radius = radius;
            def.Density = density;
            // Mask 0 keeps effect bodies out of every collision. With a nonzero density the body
            // is dynamic, so gravity still moves it.
            def.Filter.MaskBits = 0;
            return CreateBody(x, y, USERDATA_EFFECT, def);
        }

        /// <summary>
        /// Only the flare has radius 32 and takes its density from the caller; density 0 makes it
        /// static, so it stays where it was made.
        /// </summary>
        public static Body CreateFlare(int x, int y, float density) { return CreateEffect(x, y, 32, density); }
        /// <summary>
        /// The remaining creators all use radius 8, density 1 and the same user data, so their
        /// bodies differ only in position.
        /// </summary>
        public static Body CreateFlare_b(int x, int y) { return CreateEffect(x, y, 8, 1); }
        public static Body CreateFire(int x, int y) { return CreateEffect(x, y, 8, 1); }
        public static Body CreateDestroy(int x, int y) { return CreateEffect(x, y, 8, 1); }
        public static Body CreateShock(int x, int y) { return CreateEffect(x, y, 8, 1); }
        public static Body CreateShock_b(int x, int y) { return CreateEffect(x, y, 8, 1); }
        public static Body CreateSmoke(int x, int y) { return CreateEffect(x, y, 8, 1); }
        public static Body CreateTrace(int x, int y) { return CreateEffect(x, y, 8, 1); }
    }
}
