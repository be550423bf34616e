/*
 * Converts a ToolStripItem's image to an Icon through Icons.GetIconFromBitmap, returning null when
 * the image is missing or not a Bitmap.
 */
using System.Drawing;
using System.Windows.Forms;
using AK.Utility;

namespace WordsBrowser.Extensions
{
    public static class ToolStripItemHelper
    {
        public static Icon GetIconFromImage(this ToolStripItem tsmiImageProvider)
        {
            Icon icon = null;
            var bitmap = tsmiImageProvider.Image as Bitmap;
            if (bitmap != null)
                icon = Icons.GetIconFromBitmap(bitmap);

            return icon;
        }        
    }
}
