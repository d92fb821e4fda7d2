/*
 * Screen size; halves are computed once and don't track later changes.
 */
namespace BouncyCatIsBouncy {
    static class ScreenSize {
        public static uint Width = 1280;
        public static uint Height = 720;
        public static uint HalfWidth = Width / 2;
        public static uint HalfHeight = Height / 2;
    }
}
