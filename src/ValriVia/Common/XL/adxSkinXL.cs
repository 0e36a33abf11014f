/*
 * The looks of the older forms that depend on their DevExpress skin.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;

namespace ValriVia.Common.XL
{
    [ComVisible(false)]
    public static class adxSkinXL
    {
        /// <summary>
        /// The flat Metro skin: white pages, lists without grid lines or borders.
        /// </summary>
        public static class MetroSkin
        {
            /// <summary>
            /// A white wizard whose content column (left and width in pixels) is framed by a thin
            /// grey line on each side.
            /// </summary>
            public static void ApplyWizardAppearance(Form wizard, int left, int width)
            {
                wizard.BackColor = Color.White;
                wizard.Paint += (sender, e) =>
                {
                    e.Graphics.DrawLine(Pens.Gainsboro, left - 1, 0, left - 1, wizard.ClientSize.Height);
                    e.Graphics.DrawLine(Pens.Gainsboro, left + width, 0, left + width, wizard.ClientSize.Height);
                };
                wizard.Invalidate();
            }

            public static void ApplyTreelistAppearance(TreeList treeList)
            {
                treeList.BorderStyle = BorderStyles.NoBorder;
                treeList.OptionsView.ShowHorzLines = false;
                treeList.OptionsView.ShowVertLines = false;
                treeList.OptionsView.ShowIndicator = false;
                treeList.Appearance.Row.BackColor = Color.White;
            }
        }
    }
}
