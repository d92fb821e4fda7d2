/*
 * Parameterless callback; PauseMenu attaches one to its main button's click.
 */
namespace BouncyCatIsBouncy
{
    public delegate void OnSelectedHandler();
}
