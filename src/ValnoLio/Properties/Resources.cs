/*
 * Hands out the program's images, tray icon and device-type XML; the icon and XML are read from
 * resources embedded in the assembly, and every property builds a new object on each read.
 */
using System.Drawing;
using System.IO;

namespace ValnoLio.Properties
{
    /// <summary>
    /// The program's resources. The pictures are blank placeholders, analog is the tray icon, and
    /// ADRadioNetDevicetypes is the device-type table that also ships as
    /// config\ADRadioNetDevicetypes.xml.
    /// </summary>
    internal static class Resources
    {
        private static Stream Embedded(string Name)
        {
            // Embedded names are the namespace ValnoLio.Properties followed by the file name, e.g.
            // ValnoLio.Properties.analog.ico.
            return typeof(Resources).Assembly.GetManifestResourceStream("ValnoLio.Properties." + Name);
        }

        private static Bitmap Blank()
        {
            // A new 48 by 48 bitmap on each call, so every caller gets its own object.
            return new Bitmap(48, 48);
        }

        internal static Bitmap error { get { return Blank(); } }
        internal static Bitmap success { get { return Blank(); } }
        internal static Bitmap No_device { get { return Blank(); } }
        internal static Bitmap Pick_a_device { get { return Blank(); } }
        internal static Bitmap Router___EPConfig { get { return Blank(); } }
        internal static Bitmap EP_EPConfig { get { return Blank(); } }
        internal static Bitmap S_EPConfig { get { return Blank(); } }
        internal static Bitmap CP___EPConfig { get { return Blank(); } }
        internal static Bitmap logo { get { return Blank(); } }

        internal static Icon analog
        {
            get { return new Icon(Embedded("analog.ico")); }
        }

        internal static string ADRadioNetDevicetypes
        {
            get
            {
                // The whole XML text is read from the embedded stream on every access, and
                // disposing the reader closes the stream.
                using (StreamReader reader = new StreamReader(Embedded("ADRadioNetDevicetypes.xml")))
                    return reader.ReadToEnd();
            }
        }
    }
}
