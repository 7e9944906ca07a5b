// Plain stand-in for SiteCaptureSharp, a web-page renderer that no registry serves here.
// It renders nothing: the page it is given becomes a blank white picture of the size a
// browser window would show it in, so the report map step can run to its end.
using System.Drawing;

namespace SiteCaptureSharp {

    /// <summary>
    /// Web-page capture (stand-in).
    /// </summary>
    public static class CaptureManager {

        /// <summary>Width of the captured page in pixels.</summary>
        private const int PageWidth = 1024;

        /// <summary>Height of the captured page in pixels.</summary>
        private const int PageHeight = 768;

        /// <summary>
        /// Returns the page at the given address as a picture; here always a blank white one.
        /// </summary>
        public static Bitmap getBitmapFromUrl(string url) {
            Bitmap bitmap = new Bitmap(PageWidth, PageHeight);
            using (Graphics graphics = Graphics.FromImage(bitmap)) {
                graphics.Clear(Color.White);
            }
            return bitmap;
        }
    }
}
