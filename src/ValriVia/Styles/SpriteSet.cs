using System.Drawing;
using System.Runtime.InteropServices;

namespace ValriVia.Styles
{
    /// <summary>
    /// One picture drawn at three scales (100%, 150% and 200%); GetImage picks the one that suits
    /// a DPI and falls back to the nearest scale that is set.
    /// </summary>
    [ComVisible(false)]
    public class SpriteSet
    {
        public Image Sprite100 { get; set; }
        public Image Sprite150 { get; set; }
        public Image Sprite200 { get; set; }

        public Image GetImage(int dpi)
        {
            // Up to 120 DPI (125%) the 100% picture is used, up to 168 DPI (175%) the 150% one,
            // above that the 200% one.
            if (dpi <= 120)
                return Sprite100;
            if (dpi <= 168)
                return Sprite150;
            return Sprite200;
        }
    }
}
