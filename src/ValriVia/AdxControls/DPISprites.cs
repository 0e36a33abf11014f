/*
 * Draws the framework's small pictures in code with GDI+, each at 16, 24 and 32 pixels square.
 * Each property builds its SpriteSet on first read by handing a drawing routine to create, which
 * renders it once per size into an antialiased bitmap, and keeps the set for later reads. The
 * routines scale all their geometry from the side length they are given.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using ValriVia.Styles;

namespace ValriVia.AdxControls
{
    /// <summary>
    /// The framework's own small pictures, drawn in code at 16, 24 and 32 pixels for 100%, 150%
    /// and 200%.
    /// </summary>
    [ComVisible(false)]
    public static class DPISprites
    {
        private static SpriteSet grip, match, matchWithAlpha, tipSmallBlue, workbook, worksheet;

        /// <summary>The resize grip in the corner of a wizard's footer.</summary>
        public static SpriteSet Grip
        {
            get { return grip ?? (grip = create(drawGrip)); }
        }

        /// <summary>A matched pair of columns.</summary>
        public static SpriteSet Match
        {
            get { return match ?? (match = create((g, s) => drawMatch(g, s, 255))); }
        }

        /// <summary>A pair that could be matched: the match picture, faded.</summary>
        public static SpriteSet MatchWithAlpha
        {
            // The same arrow drawn with alpha 90 out of 255, about 35 percent opacity.
            get { return matchWithAlpha ?? (matchWithAlpha = create((g, s) => drawMatch(g, s, 90))); }
        }

        public static SpriteSet TipSmallBlue
        {
            get { return tipSmallBlue ?? (tipSmallBlue = create(drawTip)); }
        }

        public static SpriteSet Workbook
        {
            get { return workbook ?? (workbook = create(drawWorkbook)); }
        }

        public static SpriteSet Worksheet
        {
            get { return worksheet ?? (worksheet = create(drawWorksheet)); }
        }

        private static SpriteSet create(Action<Graphics, int> draw)
        {
            var set = new SpriteSet();
            set.Sprite100 = render(draw, 16);
            set.Sprite150 = render(draw, 24);
            set.Sprite200 = render(draw, 32);
            return set;
        }

        private static Image render(Action<Graphics, int> draw, int size)
        {
            // A new Bitmap starts fully transparent, so whatever a routine leaves unpainted stays
            // see-through.
            var bitmap = new Bitmap(size, size);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                draw(g, size);
            }
            return bitmap;
        }

        private static void drawGrip(Graphics g, int size)
        {
            // Six dots in a triangle towards the bottom-right corner.
            int dot = Math.Max(2, size / 8), step = size / 4;
            // At 16 pixels the dot is 2 and the step 4. Row 1 gets column 3, row 2 gets columns 2
            // and 3, and row 3 gets columns 1 to 3, giving six dots whose left edges lie at 12; 8
            // and 12; 4, 8 and 12.
            for (int row = 1; row <= 3; row++)
                for (int col = 4 - row; col <= 3; col++)
                    g.FillRectangle(Brushes.DarkGray, col * step, row * step, dot, dot);
        }

        private static void drawMatch(Graphics g, int size, int alpha)
        {
            // A two-headed arrow between the two tables' columns.
            using (var pen = new Pen(Color.FromArgb(alpha, 33, 115, 70), Math.Max(2f, size / 8f)))
            {
                pen.StartCap = pen.EndCap = LineCap.ArrowAnchor;
                // At 16 pixels the line runs from x 2.4 to 13.6 at y 8 with a pen 2 wide. The
                // arrow caps at both ends make it two-headed.
                g.DrawLine(pen, size * 0.15f, size / 2f, size * 0.85f, size / 2f);
            }
        }

        private static void drawTip(Graphics g, int size)
        {
            using (var brush = new SolidBrush(Color.FromArgb(0, 114, 198)))
                g.FillEllipse(brush, 1, 1, size - 2, size - 2);
            using (var font = new Font(FontFamily.GenericSansSerif, size * 0.55f, FontStyle.Bold, GraphicsUnit.Pixel))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString("i", font, Brushes.White, new RectangleF(0, 0, size, size), format);
        }

        private static void drawWorkbook(Graphics g, int size)
        {
            using (var brush = new SolidBrush(Color.FromArgb(33, 115, 70)))
                g.FillRectangle(brush, 1, 2, size - 2, size - 4);
            // The stripes start at a third of the height and step by a quarter while they stay
            // above size - 3. At 16 pixels that gives y 5 and 9; at 32 pixels it gives 10, 18 and
            // 26.
            using (var pen = new Pen(Color.White, Math.Max(1f, size / 16f)))
                for (int y = size / 3; y < size - 3; y += size / 4)
                    g.DrawLine(pen, size / 4f, y, size * 0.8f, y);
        }

        private static void drawWorksheet(Graphics g, int size)
        {
            g.FillRectangle(Brushes.White, 1, 1, size - 2, size - 2);
            using (var pen = new Pen(Color.FromArgb(33, 115, 70)))
            {
                g.DrawRectangle(pen, 1, 1, size - 3, size - 3);
                // Two inner lines each way split the sheet into a three by three grid. Integer
                // division of i * size by 3 puts them at 5 and 10 for a 16-pixel picture.
                for (int i = 1; i < 3; i++)
                {
                    g.DrawLine(pen, 1, i * size / 3, size - 2, i * size / 3);
                    g.DrawLine(pen, i * size / 3, 1, i * size / 3, size - 2);
                }
            }
        }
    }
}
