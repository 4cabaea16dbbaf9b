/*
 * Builds revolute joints in GlobalParam's shared Box2D world, anchored at the first body's center.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Box2DX.Dynamics;
using Box2DX.Common;

namespace slime
{
    static class JointSet
    {
        /// <summary>
        /// 車輪のジョイント
        /// </summary>
        /// <param name="body1">車輪</param>
        /// <param name="body2">車輪が付いているもの</param>
        /// <returns>回転系のジョイント</returns>
        public static RevoluteJoint WorldCenterJoint(Body body1, Body body2)
        {
            RevoluteJointDef jointDef = new RevoluteJointDef();
            // Anchoring at body1's world center makes body1 turn about its own center relative to
            // body2.
            jointDef.Initialize(body1, body2, body1.GetWorldCenter());
            // CreateJoint returns the base Joint type, hence the cast.
            return (RevoluteJoint)GlobalParam.b2dWorld.CreateJoint(jointDef);
        }
    }
}
