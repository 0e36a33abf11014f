// Stand-in for the DevExpress WinForms controls, written over System.Windows.Forms:
// look-and-feel and skin settings (DevExpress.LookAndFeel, DevExpress.Skins, DevExpress.UserSkins).
// Skins are not drawn here: these are settable values, and StyleChanged tells when they change.
using System;
using System.Reflection;

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, Skin }

    public class UserLookAndFeel
    {
        private static readonly UserLookAndFeel defaultLookAndFeel = new UserLookAndFeel();
        private LookAndFeelStyle style = LookAndFeelStyle.Skin;
        private string skinName = "Default";

        internal UserLookAndFeel()
        {
            this.UseDefaultLookAndFeel = true;
        }

        public static UserLookAndFeel Default
        {
            get { return defaultLookAndFeel; }
        }

        public event EventHandler StyleChanged;

        public LookAndFeelStyle Style
        {
            get { return this.style; }
            set
            {
                if (this.style == value)
                    return;
                this.style = value;
                this.OnStyleChanged();
            }
        }

        public string SkinName
        {
            get { return this.skinName; }
            set
            {
                if (this.skinName == value)
                    return;
                this.skinName = value;
                this.OnStyleChanged();
            }
        }

        public bool UseDefaultLookAndFeel { get; set; }

        private void OnStyleChanged()
        {
            if (this.StyleChanged != null)
                this.StyleChanged(this, EventArgs.Empty);
        }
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
