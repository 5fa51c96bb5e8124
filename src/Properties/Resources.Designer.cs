namespace DesktopiCalendar.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    // Strongly typed access to Resources.resx (the category icons and the mini-program QR code).
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal Resources()
        {
        }

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("DesktopiCalendar.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        private static Bitmap Get(string name)
        {
            return (Bitmap)ResourceManager.GetObject(name, Culture);
        }

        internal static Bitmap Anniversary { get { return Get("Anniversary"); } }
        internal static Bitmap Birthday { get { return Get("Birthday"); } }
        internal static Bitmap Business { get { return Get("Business"); } }
        internal static Bitmap Important { get { return Get("Important"); } }
        internal static Bitmap Personal { get { return Get("Personal"); } }
        internal static Bitmap Phone_Call { get { return Get("Phone_Call"); } }
        internal static Bitmap Travel_Required { get { return Get("Travel_Required"); } }
        internal static Bitmap Vacation { get { return Get("Vacation"); } }
        internal static Bitmap ico_huiyi { get { return Get("ico_huiyi"); } }
        internal static Bitmap ico_jucan { get { return Get("ico_jucan"); } }
        internal static Bitmap ico_lanqiu { get { return Get("ico_lanqiu"); } }
        internal static Bitmap ico_zuqiu { get { return Get("ico_zuqiu"); } }
        internal static Bitmap ico_yundong { get { return Get("ico_yundong"); } }
        internal static Bitmap ico_jieri { get { return Get("ico_jieri"); } }
        internal static Bitmap qrcode { get { return Get("qrcode"); } }
    }
}
