namespace TransferApplication.Properties
{
    /// <summary>
    /// A strongly-typed resource class for Resources.resx (its images are blank placeholders).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("TransferApplication.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap Log
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Log", resourceCulture); }
        }
        internal static System.Drawing.Bitmap blueClose
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("blueClose", resourceCulture); }
        }
        internal static System.Drawing.Bitmap info
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("info", resourceCulture); }
        }
        internal static System.Drawing.Bitmap connection
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("connection", resourceCulture); }
        }
        internal static System.Drawing.Bitmap settings
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("settings", resourceCulture); }
        }
        internal static System.Drawing.Bitmap logout
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("logout", resourceCulture); }
        }
        internal static System.Drawing.Bitmap minimize
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("minimize", resourceCulture); }
        }
        internal static System.Drawing.Bitmap error
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("error", resourceCulture); }
        }
        internal static System.Drawing.Bitmap reset
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("reset", resourceCulture); }
        }
    }
}
