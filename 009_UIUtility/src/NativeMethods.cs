namespace UIUtility
{
    public static class NativeMethods
    {
        /// <summary>
        /// Sent to a window when its size or position is about to change.
        /// </summary>
        public const int WM_GETMINMAXINFO = 0x0024;
    }
}
