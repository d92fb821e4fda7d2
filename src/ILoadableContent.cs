/*
 * Contract for objects that load their assets from a supplied XNA ContentManager.
 */
using Microsoft.Xna.Framework.Content;

namespace BouncyCatIsBouncy
{
    interface ILoadableContent
    {
        void LoadContent(ContentManager manager);
    }
}
