// Stand-in for the DevExpress WinForms controls, written over System.Windows.Forms:
// look-and-feel and skin settings (DevExpress.LookAndFeel, DevExpress.Skins, DevExpress.UserSkins).
// Skins are not drawn here: every look and feel has the default skin, and StyleChanged is not raised.
using System;
using System.Reflection;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat }

    public class UserLookAndFeel
    {
        private static readonly UserLookAndFeel defaultLookAndFeel = new UserLookAndFeel();

        public static UserLookAndFeel Default
        {
            get { return defaultLookAndFeel; }
        }

        public event EventHandler StyleChanged;

        public LookAndFeelStyle Style { get; set; }

        public string SkinName
        {
            get { return "Default"; }
        }

        public bool UseDefaultLookAndFeel { get; set; }
    }
}

namespace DevExpress.Skins
{
    public class SkinManager
    {
        private static readonly SkinManager defaultManager = new SkinManager();

        public static SkinManager Default
        {
            get { return defaultManager; }
        }

        /// <summary>Skins are not drawn by this stand-in, so a skin assembly brings nothing to register.</summary>
        public void RegisterAssembly(Assembly assembly)
        {
        }
    }
}

namespace DevExpress.UserSkins
{
    /// <summary>Marks the assembly that holds the add-in's skins.</summary>
    public class IxnenexSP
    {
    }

    /// <summary>Marks the assembly that holds the skins of the older forms.</summary>
    public class AblebitsSP
    {
    }
}
