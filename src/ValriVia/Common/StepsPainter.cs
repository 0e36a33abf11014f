using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValriVia.Common
{
    /// <summary>
    /// Paints the step indicator of a wizard tab: a header line split into one segment per step,
    /// with the segments up to the current step filled.
    /// </summary>
    [ComVisible(false)]
    public class StepsPainter
    {
        private static readonly Color doneColor = Color.FromArgb(33, 115, 70);
        private static readonly Color todoColor = Color.FromArgb(218, 218, 218);

        private readonly ValriVia.XLDupRemover.CustomTab owner;
        private readonly int step;
        private readonly int steps;
        private readonly bool headerLineVisible;
        private int lineHeight;
        private int gap;

        public StepsPainter(ValriVia.XLDupRemover.CustomTab owner, int headerLineStep, int steps, bool headerLineVisible)
        {
            this.owner = owner;
            this.step = headerLineStep;
            this.steps = steps;
            this.headerLineVisible = headerLineVisible;
            UpdateDPI();
        }

        public void UpdateDPI()
        {
            lineHeight = DPIUtils.GetDPISize(4, owner.DPI);
            gap = DPIUtils.GetDPISize(2, owner.DPI);
        }

        public void OnPaint(PaintEventArgs e)
        {
            if (!headerLineVisible)
                return;

            // Segments share the width evenly; the last one takes the remainder.
            int width = owner.ClientSize.Width;
            int segment = (width - gap * (steps - 1)) / steps;
            using (var done = new SolidBrush(doneColor))
            using (var todo = new SolidBrush(todoColor))
            {
                for (int i = 0; i < steps; i++)
                {
                    int left = i * (segment + gap);
                    int right = i == steps - 1 ? width : left + segment;
                    e.Graphics.FillRectangle(i < step ? done : todo, left, 0, right - left, lineHeight);
                }
            }
        }
    }
}
