using System.Drawing;

namespace ObriDex.Properties
{
    /// <summary>
    /// The program's images. The pictures themselves are missing, so each one is a blank
    /// placeholder of the size its control shows.
    /// </summary>
    internal static class Resources
    {
        internal static Image Browse { get { return new Bitmap(16, 16); } }

        internal static Image activate { get { return new Bitmap(32, 32); } }

        internal static Image PictureNodeIcon4 { get { return new Bitmap(16, 16); } }

        internal static Image PictureAttachment { get { return new Bitmap(16, 16); } }

        internal static Image ExportImage()
        {
            return new Bitmap(32, 32);
        }
    }
}
