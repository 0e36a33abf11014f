/*
 * WinForms helpers: the current DPI, image-only tooltips kept one per control in a weak table, and
 * wrapping of long messages at spaces.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ValriVia.XLDupRemover
{
    internal class Utils
    {
        /// <summary>
        /// Keys are held weakly, so the table does not keep a control, or the ToolTip attached to
        /// it, alive.
        /// </summary>
        private static readonly ConditionalWeakTable<Control, ToolTip> imageToolTips = new ConditionalWeakTable<Control, ToolTip>();

        public static int DPI
        {
            get { return ValriVia.Common.DPIUtils.DPI; }
        }

        /// <summary>
        /// Shows the image as the control's tip while the mouse rests on it; null takes the tip away.
        /// </summary>
        public static void SetImageToolTip(Control control, System.Drawing.Image image)
        {
            // GetValue creates the ToolTip only on the first call for a control. Later calls reuse
            // it and just replace Tag.
            ToolTip toolTip = imageToolTips.GetValue(control, key =>
            {
                ToolTip tip = new ToolTip { OwnerDraw = true };
                // Both handlers read Tag when the tip shows, so the latest image set below is the
                // one that is sized and drawn.
                tip.Popup += (sender, e) => e.ToolTipSize = ((System.Drawing.Image)tip.Tag).Size;
                tip.Draw += (sender, e) => e.Graphics.DrawImage((System.Drawing.Image)tip.Tag, e.Bounds.Location);
                return tip;
            });
            toolTip.Tag = image;
            // A null image clears the caption, so the tip cannot pop up with a null Tag. Otherwise
            // the trailing space keeps the caption non-empty even when Name is empty.
            toolTip.SetToolTip(control, image == null ? null : control.Name + " ");
        }

        /// <summary>
        /// Breaks at the first space at or after lineCount, so each line is at least lineCount
        /// characters long. With lineCount 10, "aaaa bbbb cccc dddd" splits at index 14 into "aaaa
        /// bbbb cccc" and "dddd". A null message throws.
        /// </summary>
        public static string TextWrap(string message, int lineCount = 100)
        {
            string text = message;
            string str = string.Empty;
            string str1 = string.Empty;
            int num = lineCount;
            if (text.Length > num)
            {
                while (num < text.Length)
                {
                    if (text.IndexOf(" ", num) <= 0)
                    {
                        break;
                    }
                    int num1 = text.IndexOf(" ", num);
                    str = text.Substring(0, num1);
                    text = text.Remove(0, num1).Trim();
                    if (string.IsNullOrEmpty(str1))
                    {
                        str1 = str;
                    }
                    else
                    {
                        str1 = string.Concat(str1, Environment.NewLine, str);
                    }
                }
                if (text.Length > 0)
                {
                    if (string.IsNullOrEmpty(str1))
                    {
                        str1 = text;
                    }
                    else
                    {
                        str1 = string.Concat(str1, Environment.NewLine, text);
                    }
                }
            }
            else
            {
                str1 = message;
            }
            return str1;
        }
    }
}
