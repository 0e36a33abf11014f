/*
 * Supplies the wizard form's header check box drawing and the click handling that toggles all key
 * columns through it, a case-insensitive pairing of master columns with lookup columns of the same
 * name, and the color picker's theme palette. The palette comes from the active workbook's theme
 * through late-bound COM calls. Ten base colors are read, each is shaded into six rows, and the 60
 * results go into one shared static array that ApplyThemeColors then copies into the picker.
 * Without an active workbook, or on a host older than version 12, a fixed 60-color table is used
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.ViewInfo;
using Excel = Microsoft.Office.Interop.Excel;

namespace ValriVia.XLDupRemover.Forms
{
    internal partial class xdrWizard : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Paints a check box in the checked or unchecked state into rectangle r, using a view info
        /// and a painter made from the given repository item, so the box looks like the tree's own
        /// check editors. CalcViewInfo must run after the value and bounds are set, because it lays
        /// out the glyph from them.
        /// </summary>
        protected void DrawHeaderCheckBox(Graphics g, RepositoryItemCheckEdit edit, Rectangle r, bool Checked)
        {
            var viewInfo = edit.CreateViewInfo() as CheckEditViewInfo;
            var painter = edit.CreatePainter() as CheckEditPainter;

            viewInfo.EditValue = Checked;
            viewInfo.Bounds = r;
            viewInfo.CalcViewInfo(g);

            // The GraphicsCache is made over the caller's Graphics for this one paint and is
            // disposed right after Draw.
            var info = new ControlGraphicsInfoArgs(viewInfo, new DevExpress.Utils.Drawing.GraphicsCache(g), r);

            painter.Draw(info);
            info.Cache.Dispose();
        }

        /// <summary>
        /// Holds the master columns whose names also occur among the lookup columns, each name
        /// mapped to the matching lookup column.
        /// </summary>
        private class SameNameColumns
        {
            public readonly Dictionary<string, Actions.xlColumnListItem> Columns;

            public bool IsEmpty { get { return this.Columns.Count == 0; } }

            public SameNameColumns()
            {
                // Names are compared ignoring case, so "ID" and "id" count as the same column.
                this.Columns = new Dictionary<string, Actions.xlColumnListItem>(StringComparer.OrdinalIgnoreCase);
            }

            public bool NameExists(string columnName)
            {
                return this.Columns.ContainsKey(columnName);
            }
            
            /// <summary>
            /// Rebuilds the map from scratch on each call, walking the master columns in order and
            /// looking each name up in the lookup list.
            /// </summary>
            public void UpdateNames(Actions.xlColumnList masterColumns, Actions.xlColumnList lookupColumNames)
            {
                this.Columns.Clear();
                string columnName;
                Actions.xlColumnListItem lookupColumn;

                foreach (Actions.xlColumnListItem i in masterColumns)
                {
                    columnName = i.ColumnName;
                    lookupColumn = lookupColumNames[columnName];
                    // A null from the lookup list's name indexer means there is no match, and that
                    // master column is left out. A second master column whose name equals an
                    // earlier one, ignoring case, makes Dictionary.Add throw.
                    if (lookupColumn != null)
                        this.Columns.Add(columnName, lookupColumn);
                }
            }
        }

        /// <summary>
        /// Keeps a range together with its address text.
        /// </summary>
        private struct RangeRec
        {
            public Excel.Range Range { get; set; }
            public string RangeAddress { get; set; }
        }

        public static class ThemeColorHelper
        {
            public const int ColorPaletteRowsCount = 6;
            /// <summary>
            /// The size is 6 rows × 10 enum members = 60 slots, filled row by row: the ten colors
            /// of row 0 first, then row 1, and so on.
            /// </summary>
            public static readonly Color[] Colors = new Color[ColorPaletteRowsCount * Enum.GetValues(typeof(ThemeColorSchemeIndex)).Length];

            /// <summary>
            /// Ten colors, written to row 0 of the picker's standard colors.
            /// </summary>
            private static readonly ReadOnlyCollection<Color> DefaultStandardColors =
                    Array.AsReadOnly<Color>(new Color[] { Color.DarkRed, Color.Red, Color.Orange, Color.Yellow, Color.LightGreen, Color.Green, Color.LightBlue, Color.Blue, Color.DarkBlue, Color.Purple });

            /// <summary>
            /// Holds 60 entries, read as six rows of ten in the same slot order the themed path
            /// fills Colors.
            /// </summary>
            private static Color[] DefaultPaletteColors = new Color[]
            {
                 Color.White,            Color.Black,
                 Color.FromArgb(231, 230, 230),    Color.FromArgb(68, 84, 106),
                 Color.FromArgb(91, 155, 213),    Color.FromArgb(237, 125, 49),
                 Color.FromArgb(165, 165, 165),    Color.FromArgb(255, 192, 0),
                 Color.FromArgb(68, 114, 196),    Color.FromArgb(112, 173, 71),
                 Color.FromArgb(242, 242, 242),    Color.Gray,
                 Color.FromArgb(208, 206, 206),    Color.FromArgb(214, 220, 228),
                 Color.FromArgb(221, 235, 247),    Color.FromArgb(252, 228, 214),
                 Color.FromArgb(237, 237, 237),    Color.FromArgb(255, 242, 204),
                 Color.FromArgb(217, 225, 242),    Color.FromArgb(226, 239, 218),
                 Color.FromArgb(217, 217, 217),    Color.FromArgb(89, 89, 89),
                 Color.FromArgb(174, 170, 170),    Color.FromArgb(172, 185, 202),
                 Color.FromArgb(189, 215, 238),    Color.FromArgb(248, 203, 173),
                 Color.FromArgb(219, 219, 219),    Color.FromArgb(255, 230, 153),
                 Color.FromArgb(180, 198, 231),    Color.FromArgb(198, 224, 180),
                 Color.FromArgb(191, 191, 191),    Color.FromArgb(64, 64, 64),
                 Color.FromArgb(117, 113, 113),    Color.FromArgb(132, 151, 176),
                 Color.FromArgb(155, 194, 230),    Color.FromArgb(244, 176, 132),
                 Color.FromArgb(201, 201, 201),    Color.FromArgb(255, 217, 102),
                 Color.FromArgb(142, 169, 219),    Color.FromArgb(169, 208, 142),
                 Color.FromArgb(166, 166, 166),    Color.FromArgb(38, 38, 38),
                 Color.FromArgb(58, 56, 56),        Color.FromArgb(51, 63, 79),
                 Color.FromArgb(47, 117, 181),    Color.FromArgb(198, 89, 17),
                 Color.FromArgb(123, 123, 123),    Color.FromArgb(191, 143, 0),
                 Color.FromArgb(48, 84, 150),        Color.FromArgb(84, 130, 53),
                 Color.Gray,        Color.FromArgb(13, 13, 13),
                 Color.FromArgb(22, 22, 22),        Color.FromArgb(34, 43, 53),
                 Color.FromArgb(31, 78, 120),        Color.FromArgb(131, 60, 12),
                 Color.FromArgb(82, 82, 82),        Color.FromArgb(128, 96, 0),
                 Color.FromArgb(32, 55, 100),        Color.FromArgb(55, 86, 35),
            };

            private static readonly ReadOnlyCollection<ThemeColorSchemeIndex> PaletteRowColorIndexes = CreatePaletteRowColorIndexes();

            /// <summary>
            /// Fixes the column order of each palette row, with Light1 before Dark1, unlike the
            /// enum's numbering. Slots 0 to 9 are assigned, so MAX_SHOWED_KEY_COLUMNS_COUNT must be
            /// at least 10. The themed fill writes 6 × Count slots into the 60-slot Colors array,
            /// which fits exactly when Count is 10.
            /// </summary>
            private static ReadOnlyCollection<ThemeColorSchemeIndex> CreatePaletteRowColorIndexes()
            {
                ThemeColorSchemeIndex[] indexes = new ThemeColorSchemeIndex[MAX_SHOWED_KEY_COLUMNS_COUNT];
                indexes[0] = ThemeColorSchemeIndex.Light1;
                indexes[1] = ThemeColorSchemeIndex.Dark1;
                indexes[2] = ThemeColorSchemeIndex.Light2;
                indexes[3] = ThemeColorSchemeIndex.Dark2;
                indexes[4] = ThemeColorSchemeIndex.Accent1;
                indexes[5] = ThemeColorSchemeIndex.Accent2;
                indexes[6] = ThemeColorSchemeIndex.Accent3;
                indexes[7] = ThemeColorSchemeIndex.Accent4;
                indexes[8] = ThemeColorSchemeIndex.Accent5;
                indexes[9] = ThemeColorSchemeIndex.Accent6;
                return Array.AsReadOnly(indexes);
            }

            /// <summary>
            /// Refills the shared Colors array on every call, so the palette follows the theme of
            /// whichever workbook is active at that moment.
            /// </summary>
            private static void InitializeColors()
            {
                object theme = null;
                object themecolors = null;

                Excel.Workbook wb = ValriVia.Common.XL.adxExcelUtils.Application.ActiveWorkbook;
                // Themes are read only when a workbook is active and the host reports version 12
                // or later; otherwise the default table is copied in.
                if (wb != null && (int)ValriVia.Common.XL.adxExcelUtils.Application.appVersion >= 12)
                {
                    try
                    {
                        // Get theme
                        theme = wb.GetType().InvokeMember("Theme", BindingFlags.GetProperty, null, wb, null);

                        // Get color palette from theme
                        themecolors = theme.GetType().InvokeMember("ThemeColorScheme", BindingFlags.GetProperty, null, theme, null);

                        // Get theme colors
                        ThemeColorSchemeIndex[] ThemeColorIndexes = (ThemeColorSchemeIndex[])Enum.GetValues(typeof(ThemeColorSchemeIndex));
                        // Indexed by enum value, so themeColors[4] holds Accent1 and
                        // themeColors[0] holds Dark1.
                        Color[] themeColors = new Color[ThemeColorIndexes.Length];
                        for (int i = 0; i < ThemeColorIndexes.Length; ++i)
                        {
                            themeColors[i] = GetThemeColor(themecolors, ThemeColorIndexes[i]);
                        }

                        // Get theme colors for palette
                        int k = 0;
                        // Slot k equals i × 10 + j. For example, row 2 at column position 4
                        // (Accent1) lands in k = 24 and is the Accent1 base color shaded by
                        // GetThemeColorForPalette(..., 2).
                        for (int i = 0; i < ColorPaletteRowsCount; ++i)
                        {
                            for (int j = 0; j < PaletteRowColorIndexes.Count; ++j)
                            {
                                Colors[k] = GetThemeColorForPalette(themeColors[(int)PaletteRowColorIndexes[j]], i);
                                ++k;
                            }
                        }
                    }
                    finally
                    {
                        // release all objects
                        ValriVia.Common.adxUtils.ReleaseComObject(wb);
                        // The COM objects are released even when a late-bound call throws. In that
                        // case the exception propagates and Colors is left partly overwritten.
                        ValriVia.Common.adxUtils.ReleaseComObject(theme);
                        ValriVia.Common.adxUtils.ReleaseComObject(themecolors);
                    }
                }
                else
                {
                    // No theme found, using default color palette
                    DefaultPaletteColors.CopyTo(Colors, 0);
                }
            }

            /// <summary>
            /// Rebuilds Colors from the active workbook, then copies it into the picker's theme
            /// matrix and puts the fixed standard colors into its first row.
            /// </summary>
            public static void ApplyThemeColors(ColorPickEdit colorPicker)
            {
                InitializeColors();

                ColorPickEditControl.Matrix<Color> themeColors = colorPicker.Properties.ThemeColors;
                // The outer counter, columnIndex, runs over the matrix rows and rowIndex over its
                // columns, so Colors is copied in row order with colorIndex = row × ColumnCount +
                // column. RowCount × ColumnCount must not exceed 60.
                for (int columnIndex = 0, colorIndex = 0; columnIndex < themeColors.RowCount; columnIndex++)
                    for (int rowIndex = 0; rowIndex < themeColors.ColumnCount; rowIndex++)
                    {
                        themeColors[columnIndex, rowIndex] = Colors[colorIndex];
                        colorIndex++;
                    }

                ColorPickEditControl.Matrix<Color> standardColors = colorPicker.Properties.StandardColors;
                // ColumnCount must not exceed the ten entries of DefaultStandardColors.
                for (int i = 0; i < standardColors.ColumnCount; i++)
                    standardColors[0, i] = DefaultStandardColors[i];
            }

            private static Color GetThemeColor(object themeColorScheme, ThemeColorSchemeIndex themeColorIndex)
            {
                // Office's theme color scheme numbers its colors from 1 in the order Dark1,
                // Light1, Dark2, Light2, Accent1 to Accent6, so the 0-based enum value plus one
                // picks the matching color; Dark1 (0) asks for color 1.
                int themeColorIndex2 = ((int)themeColorIndex) + 1;
                object themeColor = themeColorScheme.GetType().InvokeMember("Colors", BindingFlags.InvokeMethod, null, themeColorScheme, new object[] { themeColorIndex2 });
                int rgbValue = (int)themeColor.GetType().InvokeMember("RGB", BindingFlags.GetProperty, null, themeColor, null);
                // The RGB property is an OLE color with red in the low byte, which
                // ColorTranslator.FromOle turns into a Color.
                Color color = ColorTranslator.FromOle(rgbValue);
                return color;
            }

            // Calculate the theme color for a particular palette row.
            private static Color GetThemeColorForPalette(Color themecolor, int paletteRowIndex)
            {
                // Only rows 0 to 5 of the palette are defined.
                if (paletteRowIndex < 0 || paletteRowIndex > ColorPaletteRowsCount - 1)
                    throw new ArgumentOutOfRangeException("paletteRowIndex");

                // Row 0 shows the theme color itself.
                if (paletteRowIndex == 0)
                    return themecolor;

                Color color = themecolor;
                switch (paletteRowIndex)
                {
                    case 1:
                        // Each row from 1 to 5 splits on HSL brightness: colors at 0.7 or below
                        // and those above it get different light or dark steps. Pure black
                        // (brightness 0) and pure white (brightness 1) get fixed grays instead.
                        // For example, in row 1 black gives (128, 128, 128) and white gives (242,
                        // 242, 242), the same values DefaultPaletteColors holds in its row 1 for
                        // Dark1 and Light1.
                        if (themecolor.GetBrightness() <= 0.7f)
                        {
                            if (themecolor.GetBrightness() == 0)
                                color = Color.FromArgb(128, 128, 128);
                            else
                                color = ControlPaint.Light(themecolor, 1.6f);
                        }
                        else
                        {
                            if (themecolor.GetBrightness() == 1)
                                color = Color.FromArgb(242, 242, 242);
                            else
                                color = ControlPaint.Dark(themecolor, -0.36f);
                        }
                        break;
                    case 2:
                        if (themecolor.GetBrightness() <= 0.7f)
                        {
                            if (themecolor.GetBrightness() == 0)
                                color = Color.FromArgb(89, 89, 89);
                            else
                                color = ControlPaint.Light(themecolor, 1.2f);
                        }
                        else
                        {
                            if (themecolor.GetBrightness() == 1)
                                color = Color.FromArgb(217, 217, 217);
                            else
                                color = ControlPaint.Dark(themecolor, -0.13f);
                        }
                        break;
                    case 3:
                        if (themecolor.GetBrightness() <= 0.7f)
                        {
                            if (themecolor.GetBrightness() == 0)
                                color = Color.FromArgb(64, 64, 64);
                            else
                                color = ControlPaint.Light(themecolor, 0.8f);
                        }
                        else
                        {
                            if (themecolor.GetBrightness() == 1)
                                color = Color.FromArgb(191, 191, 191);
                            else
                                color = ControlPaint.Dark(themecolor, 0.25f);
                        }
                        break;
                    // From row 4 on, colors at 0.7 brightness or below also go through
                    // ControlPaint.Dark, while fixed grays still cover black: (38, 38, 38) here
                    // and (13, 13, 13) in row 5.
                    case 4:
                        if (themecolor.GetBrightness() <= 0.7f)
                        {
                            if (themecolor.GetBrightness() == 0)
                                color = Color.FromArgb(38, 38, 38);
                            else
                                color = ControlPaint.Dark(themecolor, -0.1342f);
                        }
                        else
                        {
                            if (themecolor.GetBrightness() == 1)
                                color = Color.FromArgb(166, 166, 166);
                            else
                                color = ControlPaint.Dark(themecolor, 0.63f);
                        }
                        break;
                    case 5:
                        if (themecolor.GetBrightness() <= 0.7f)
                        {
                            if (themecolor.GetBrightness() == 0)
                                color = Color.FromArgb(13, 13, 13);
                            else
                                color = ControlPaint.Dark(themecolor, 0.25f);
                        }
                        else
                        {
                            if (themecolor.GetBrightness() == 1)
                                color = Color.FromArgb(128, 128, 128);
                            else
                                color = ControlPaint.Dark(themecolor, 0.86f);
                        }
                        break;
                }
                return color;
            }
        }

        /// <summary>
        /// The values 0 to 9 serve both as positions in the themeColors array of InitializeColors
        /// and, plus one, as Office's theme color numbers in GetThemeColor.
        /// </summary>
        public enum ThemeColorSchemeIndex
        {
            Dark1 = 0,
            Light1,
            Dark2,
            Light2,
            Accent1,
            Accent2,
            Accent3,
            Accent4,
            Accent5,
            Accent6
        }

        /// <summary>
        /// Handles a click in the header of CheckboxColumnSSR and toggles all rows only when the
        /// pointer falls inside the 12 × 12 box where the header check box sits. Clicks elsewhere
        /// in that header, or in other columns, do nothing here.
        /// </summary>
        private void tblKeyColumnsSSR_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            TreeList tree = sender as TreeList;
            Point p = new Point(e.X, e.Y);

            TreeListHitInfo hitInfo = tree.CalcHitInfo(p);
            if (hitInfo.Column == CheckboxColumnSSR && hitInfo.HitInfoType == HitInfoType.Column)
            {
                ColumnInfo info = tree.ViewInfo.ColumnsInfo[hitInfo.Column];
                // The box starts 3 pixels in from the header's top-left corner, shifted by
                // headerCheckEditLocationOffset. For example, header bounds at left 100 and top 20
                // with a zero offset give a box covering x 103 to 115 and y 23 to 35.
                Rectangle rectangle = new Rectangle(info.Bounds.Left + 3 + headerCheckEditLocationOffset.X, info.Bounds.Top + 3 + headerCheckEditLocationOffset.Y, 12, 12);
                if (rectangle.Contains(p))
                {
                    EmbeddedCheckBoxChecked(tree);
                }
            }
        }

        /// <summary>
        /// Unchecks every key column when all are checked, and otherwise checks all of them, so a
        /// partly checked list becomes fully checked.
        /// </summary>
        private void EmbeddedCheckBoxChecked(TreeList tree)
        {
            tblKeyColumnsSSR_SetAllColumnsChecked(!GetKeyColumnsSSR_IsAllChecked());
        }

        /// <summary>
        /// Pushes the check editor's new value into the tree at once, rather than when the cell
        /// loses focus, so code reading the row sees the change straight away.
        /// </summary>
        private void repositoryItemCheckEdit1_EditValueChanged(object sender, EventArgs e)
        {
            this.tblKeyColumnsSSR.PostEditor();
        }
    }
}
