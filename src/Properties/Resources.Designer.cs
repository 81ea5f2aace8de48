namespace RS232TermApp.Properties
{
    /// <summary>
    /// Strongly typed access to the images in Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
            => resourceMan ?? (resourceMan = new global::System.Resources.ResourceManager(
                "RS232TermApp.Properties.Resources", typeof(Resources).Assembly));

        internal static global::System.Drawing.Bitmap ver_logo_tm_hrz_rgb_blk
            => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ver_logo_tm_hrz_rgb_blk");

        internal static global::System.Drawing.Icon KMLoader
            => (global::System.Drawing.Icon)ResourceManager.GetObject("KMLoader");
    }
}
