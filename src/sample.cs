/*
 * Two small integer helpers: a sum and an in-place swap through ref parameters.
 */
namespace slime
{
    static class sample
    {
        public static int set(int x, int y)
        {
            return x + y;
        }
        public static void swap(ref int x, ref int y)
        {
            int b = x;
            x = y;
            y = b;
        }
    }
}
