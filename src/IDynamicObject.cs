namespace BouncyCatIsBouncy
{
    /// <summary>
    /// An object the ObjectManager loads, updates and draws.
    /// </summary>
    interface IDynamicObject : IUpdateable, IDrawable, ILoadableContent
    {
    }
}
