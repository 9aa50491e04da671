namespace ZalroRix.Shared.Core
{
    public static class MathEx
    {
        /// <summary>
        /// The value limited to the range min..max.
        /// </summary>
        public static int MinMax(int value, int min, int max)
        {
            return value < min ? min : (value > max ? max : value);
        }
    }
}
