// Stand-in for the Excel object model (Microsoft.Office.Interop.Excel / Office core), written over ClosedXML:
// the Office core language settings that Excel's Application exposes, and a workbook's theme colours.
using System.Drawing;
using System.Globalization;
using ClosedXML.Excel;

namespace Microsoft.Office.Core
{
    public enum MsoAppLanguageID { msoLanguageIDInstall = 1, msoLanguageIDUI = 2 }

    public interface LanguageSettings
    {
        int get_LanguageID(MsoAppLanguageID Id);
    }

    /// <summary>Office runs in the language of the user's culture.</summary>
    public class LanguageSettingsClass : LanguageSettings
    {
        public int get_LanguageID(MsoAppLanguageID Id)
        {
            return CultureInfo.CurrentUICulture.LCID == CultureInfo.InvariantCulture.LCID ? 1033 : CultureInfo.CurrentUICulture.LCID;
        }
    }

    /// <summary>A workbook's theme (Workbook.Theme, reached by name).</summary>
    public class OfficeThemeClass
    {
        private readonly IXLTheme theme;

        internal OfficeThemeClass(IXLTheme theme)
        {
            this.theme = theme;
        }

        public ThemeColorSchemeClass ThemeColorScheme { get { return new ThemeColorSchemeClass(this.theme); } }
    }

    public class ThemeColorSchemeClass
    {
        private readonly IXLTheme theme;

        internal ThemeColorSchemeClass(IXLTheme theme)
        {
            this.theme = theme;
        }

        /// <summary>Index 1 to 12: dark 1, light 1, dark 2, light 2, accents 1 to 6, hyperlink, followed hyperlink.</summary>
        public ThemeColorClass Colors(int Index)
        {
            XLColor[] colors = { theme.Text1, theme.Background1, theme.Text2, theme.Background2, theme.Accent1, theme.Accent2,
                theme.Accent3, theme.Accent4, theme.Accent5, theme.Accent6, theme.Hyperlink, theme.FollowedHyperlink };
            return new ThemeColorClass { RGB = ColorTranslator.ToOle(colors[Index - 1].Color) };
        }
    }

    public class ThemeColorClass
    {
        public int RGB { get; set; }
    }
}
