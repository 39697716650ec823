using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ObriDex
{
    /// <summary>
    /// Keeps one icon per file type in a small and a large image list. The icon is the one the
    /// system associates with the file; where it offers none, a blank placeholder is used.
    /// </summary>
    public class IconListManager
    {
        private readonly ImageList _smallImageList;
        private readonly ImageList _largeImageList;
        private readonly Dictionary<string, int> _extensionList = new Dictionary<string, int>();

        public IconListManager(ImageList smallImageList, ImageList largeImageList)
        {
            _smallImageList = smallImageList;
            _largeImageList = largeImageList;
        }

        /// <summary>
        /// Returns the image index of the file's type, adding its icon to both lists the first
        /// time the type is seen.
        /// </summary>
        public int AddFileIcon(string filePath)
        {
            string extension = Path.GetExtension(filePath ?? "").ToLowerInvariant();
            int index;
            if (_extensionList.TryGetValue(extension, out index))
            {
                return index;
            }
            Image image;
            try
            {
                image = Icon.ExtractAssociatedIcon(filePath).ToBitmap();
            }
            catch
            {
                image = new Bitmap(16, 16);
            }
            index = _smallImageList.Images.Count;
            _smallImageList.Images.Add(image);
            _largeImageList.Images.Add(image);
            _extensionList.Add(extension, index);
            return index;
        }
    }
}
