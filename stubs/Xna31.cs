// Stand-in for the XNA 3.1 members that MonoGame (the XNA runtime used here) lacks:
// SpriteBlendMode, SaveStateMode, SpriteBatch's XNA 3.1 Begin overloads (alpha blending with
// straight, not premultiplied, alpha as XNA 3.1 had it), and the namespaces that the game's
// files only name in a using directive.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.GamerServices { }
namespace Microsoft.Xna.Framework.Storage { }
namespace Microsoft.Xna.Framework.Net { }

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode { None, AlphaBlend, Additive }

    public enum SaveStateMode { None, SaveState }
}

namespace slime
{
    /// <summary>
    /// XNA 3.1's SpriteBatch: the game's files name it within namespace slime, so this one is used.
    /// </summary>
    public class SpriteBatch : Microsoft.Xna.Framework.Graphics.SpriteBatch
    {
        public SpriteBatch(GraphicsDevice graphicsDevice) : base(graphicsDevice) { }

        public void Begin()
        {
            Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Deferred, SaveStateMode.None, Matrix.Identity);
        }

        /// <summary>Additive blend where asked, alpha blend otherwise.</summary>
        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode, Matrix transformMatrix)
        {
            base.Begin(sortMode, blendMode == SpriteBlendMode.Additive ? BlendState.Additive : BlendState.NonPremultiplied,
                null, null, null, null, transformMatrix);
        }
    }
}
