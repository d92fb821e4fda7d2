/*
 * Contract for objects that render themselves through a parameterless Draw call.
 */
namespace BouncyCatIsBouncy
{
    interface IDrawable
    {
        void Draw();
    }
}
