namespace FenviVex.Common
{
    /// <summary>
    /// 平台兼容的尺寸
    /// </summary>
    public static class EnvironmentCompat
    {
        /// <summary>
        /// A size given as an int, as the double that FontSize and the size requests take.
        /// </summary>
        public static double GetInt(int value)
        {
            return value;
        }
    }
}
