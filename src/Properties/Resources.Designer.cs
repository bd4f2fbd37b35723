namespace WFVIEW_FOOTPEDAL.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager =>
            resourceMan ??= new global::System.Resources.ResourceManager("WFVIEW_FOOTPEDAL.Properties.Resources", typeof(Resources).Assembly);

        internal static global::System.Drawing.Bitmap configuration_icon =>
            (global::System.Drawing.Bitmap)ResourceManager.GetObject("configuration_icon");

        internal static global::System.Drawing.Icon app_ico =>
            (global::System.Drawing.Icon)ResourceManager.GetObject("app_ico");
    }
}
