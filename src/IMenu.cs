/*
 * A menu is drawn and updated, and exposes Closed for its owner to poll.
 */
namespace BouncyCatIsBouncy
{
    interface IMenu : IDrawable, IUpdateable
    {
        bool Closed { get; }
    }
}
