namespace Extensions2.System.Numeric
{
    public static class NumericExtensions
    {
        /// <summary>
        /// A negative value becomes 0; any other stays.
        /// </summary>
        public static int ClampToPositive(this int value)
        {
            return value < 0 ? 0 : value;
        }

        public static float ClampToPositive(this float value)
        {
            return value < 0f ? 0f : value;
        }
    }
}
