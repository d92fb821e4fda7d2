/*
 * Contract for objects advanced by an elapsed-time step passed to Update.
 */
namespace BouncyCatIsBouncy
{
    interface IUpdateable
    {
        void Update(float dt);
    }
}
