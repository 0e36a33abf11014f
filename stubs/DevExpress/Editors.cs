// Stand-in for the DevExpress WinForms controls, written over System.Windows.Forms:
// forms, panels, labels, buttons, check edits and progress bars (DevExpress.XtraEditors).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Each control is the matching Windows Forms control with DevExpress settings added as plain
    /// properties; several of them, such as the panel's LookAndFeel and BorderStyle, are only held
    /// and never applied as DevExpress applies them.
    /// </summary>
    public enum LabelAutoSizeMode { None }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            this.Appearance = new AppearanceObject();
        }

        public AppearanceObject Appearance { get; private set; }

        public ImageLayout BackgroundImageLayoutStore
        {
            get { return this.BackgroundImageLayout; }
            set { this.BackgroundImageLayout = value; }
        }

        public Image BackgroundImageStore
        {
            get { return this.BackgroundImage; }
            set { this.BackgroundImage = value; }
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public PanelControl()
        {
            this.Appearance = new AppearanceObject();
            this.LookAndFeel = new UserLookAndFeel();
        }

        public AppearanceObject Appearance { get; private set; }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public new BorderStyles BorderStyle { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class GroupControl : PanelControl
    {
        public GroupControl()
        {
            this.AppearanceCaption = new AppearanceObject();
        }

        public AppearanceObject AppearanceCaption { get; private set; }
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            this.Appearance = new AppearanceObject();
        }

        public AppearanceObject Appearance { get; private set; }

        public LabelAutoSizeMode AutoSizeMode { get; set; }

        /// <summary>
        /// Only held: the text goes to a standard Label, which shows any HTML tags as written,
        /// whereas DevExpress renders them when this is true.
        /// </summary>
        public bool AllowHtmlString { get; set; }
    }

    public class BaseButton : Button
    {
        public ToolTipController ToolTipController { get; set; }
    }

    public class SimpleButton : BaseButton
    {
        /// <summary>
        /// Held and never shown, unlike DevExpress, which shows it as the button's tool tip.
        /// </summary>
        public string ToolTip { get; set; }
    }

    /// <summary>
    /// A check box showing Properties.Caption. With CheckStyle Radio it is a radio button: a click checks it,
    /// and checking it unchecks the radio check edits of the same RadioGroupIndex in the same container.
    /// </summary>
    public class CheckEdit : CheckBox
    {
        private readonly RepositoryItemCheckEdit properties = new RepositoryItemCheckEdit();

        public RepositoryItemCheckEdit Properties
        {
            get { return this.properties; }
        }

        public object EditValue
        {
            get { return this.Checked; }
            set { this.Checked = value is bool && (bool)value; }
        }

        public override string Text
        {
            get { return this.Properties.Caption; }
            set { this.Properties.Caption = value; }
        }

        private bool IsRadio
        {
            get { return this.Properties.CheckStyle == CheckStyles.Radio; }
        }

        protected override void OnClick(EventArgs e)
        {
            // A click toggles a check box; it checks a radio button and never unchecks it.
            this.AutoCheck = !this.IsRadio;
            if (this.IsRadio)
                this.Checked = true;
            base.OnClick(e);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            int group = this.Properties.RadioGroupIndex;
            if (this.Checked && this.IsRadio && group >= 0 && this.Parent != null)
            {
                foreach (Control control in this.Parent.Controls)
                {
                    CheckEdit other = control as CheckEdit;
                    if (other != null && other != this && other.IsRadio && other.Properties.RadioGroupIndex == group)
                        other.Checked = false;
                }
            }
            base.OnCheckedChanged(e);
        }
    }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarControl()
        {
            this.Properties = new RepositoryItemProgressBar();
        }

        public RepositoryItemProgressBar Properties { get; private set; }
    }
}
