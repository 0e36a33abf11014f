using System.Runtime.InteropServices;
using ValriVia.Common;
using ValriVia.Styles;

namespace ValriVia.AdxControls
{
    /// <summary>A picture box that can take its picture from a sprite set at the screen DPI.</summary>
    [ComVisible(false)]
    public class PictureBox : System.Windows.Forms.PictureBox
    {
        private SpriteSet imageSprite;

        public SpriteSet ImageSprite
        {
            get { return imageSprite; }
            set
            {
                imageSprite = value;
                if (value != null)
                    Image = value.GetImage(DPIUtils.DPI);
            }
        }
    }
}
