namespace java
{
    /// <summary>
    /// java.lang.Math as the ported code calls it.
    /// </summary>
    public static class Math
    {
        /// <summary>
        /// Java's Math.round: the closest long, halves rounded up (floor(v + 0.5)), so 2.5 gives 3
        /// and -2.5 gives -2; NaN gives 0.
        /// </summary>
        public static long round(double v)
        {
            if (double.IsNaN(v))
            {
                return 0;
            }
            return (long)System.Math.Floor(v + 0.5d);
        }
    }
}
