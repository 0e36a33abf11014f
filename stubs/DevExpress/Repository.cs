// Stand-in for the DevExpress WinForms controls, written over System.Windows.Forms:
// editor settings (repository items), editor buttons and the check box painter
// (DevExpress.XtraEditors.Controls, .Repository, .ViewInfo, .Drawing).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Editor settings are held as plain values; none of the events declared here is ever raised,
    /// BeginInit and EndInit do nothing, and the check painter draws a flat Windows check box
    /// rather than a DevExpress skin glyph.
    /// </summary>
    public enum BorderStyles { NoBorder }

    public enum ButtonPredefines { Glyph, Combo }

    public enum CheckStyles { Standard, Radio }

    public enum TextEditStyles { DisableTextEditor, HideTextEditor }

    /// <summary>A button of a button editor; of its settings the stand-in shows the image.</summary>
    public class EditorButton
    {
        public EditorButton(ButtonPredefines kind)
        {
        }

        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft,
            ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip,
            object tag, object superTip, bool enableImageTransparency)
        {
            this.Image = image;
        }

        internal Image Image { get; private set; }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
        public void AddRange(EditorButton[] buttons)
        {
            foreach (EditorButton button in buttons)
                this.Add(button);
        }
    }

    public class ComboBoxItemCollection : List<object>
    {
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
        }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class CloseUpEventArgs : EventArgs
    {
        public object Value { get; set; }

        public bool AcceptValue { get; set; }

        /// <summary>
        /// Nothing sets this, so it is always Cancel, the enum's one value; DevExpress reports how
        /// the popup was closed.
        /// </summary>
        public PopupCloseMode CloseMode { get; private set; }
    }

    public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The settings of an editor. A control owns one; a tree list column shares one with its cells.</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public RepositoryItem()
        {
            this.Appearance = new AppearanceObject();
            this.AppearanceFocused = new AppearanceObject();
        }

        public event EventHandler EditValueChanged;

        public AppearanceObject Appearance { get; private set; }

        public AppearanceObject AppearanceFocused { get; private set; }

        public bool AutoHeight { get; set; }

        public string Name { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public RepositoryItemCheckEdit()
        {
            this.Caption = string.Empty;
            this.RadioGroupIndex = -1;
        }

        public string Caption { get; set; }

        public bool AutoWidth { get; set; }

        public CheckStyles CheckStyle { get; set; }

        /// <summary>Radio check edits with the same index in the same container uncheck each other; -1 is no group.</summary>
        public int RadioGroupIndex { get; set; }

        public CheckEditViewInfo CreateViewInfo()
        {
            return new CheckEditViewInfo();
        }

        public CheckEditPainter CreatePainter()
        {
            return new CheckEditPainter();
        }
    }

    public class RepositoryItemButtonEdit : RepositoryItem
    {
        public RepositoryItemButtonEdit()
        {
            this.Buttons = new EditorButtonCollection();
        }

        public EditorButtonCollection Buttons { get; private set; }

        public TextEditStyles TextEditStyle { get; set; }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public RepositoryItemComboBox()
        {
            this.Items = new ComboBoxItemCollection();
        }

        public event CloseUpEventHandler CloseUp;

        public event ListBoxDrawItemEventHandler DrawItem;

        public ComboBoxItemCollection Items { get; private set; }

        public bool ImmediatePopup { get; set; }
    }

    public class RepositoryItemColorPickEdit : RepositoryItemButtonEdit
    {
        public RepositoryItemColorPickEdit()
        {
            // Every cell starts as Color.Empty and stays so until the add-in fills it; DevExpress
            // starts these grids with its own palette.
            this.ThemeColors = new ColorPickEditControl.Matrix<Color>(6, 10);
            this.StandardColors = new ColorPickEditControl.Matrix<Color>(1, 10);
        }

        public DefaultBoolean AllowNullInput { get; set; }

        public Color AutomaticColor { get; set; }

        public string AutomaticColorButtonCaption { get; set; }

        public HorzAlignment ColorAlignment { get; set; }

        public bool ShowColorDialog { get; set; }

        public bool ShowSystemColors { get; set; }

        public bool ShowWebColors { get; set; }

        /// <summary>The palette: six rows of ten theme colours, and one row of ten standard colours.</summary>
        public ColorPickEditControl.Matrix<Color> ThemeColors { get; private set; }

        public ColorPickEditControl.Matrix<Color> StandardColors { get; private set; }

        public bool UseDefaultMode { get; set; }
    }

    public class RepositoryItemProgressBar : RepositoryItem
    {
    }

    /// <summary>The editors of a tree list, by object or by the name of their kind.</summary>
    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        /// <summary>Adds a new editor of the kind named; the check edit is the one kind known here.</summary>
        public RepositoryItem Add(string editorName)
        {
            if (editorName != "CheckEdit")
                throw new ArgumentException("Unknown editor: " + editorName, "editorName");
            RepositoryItem item = new RepositoryItemCheckEdit();
            this.Add(item);
            return item;
        }

        public void AddRange(RepositoryItem[] items)
        {
            foreach (RepositoryItem item in items)
                this.Add(item);
        }
    }
}

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>A check box to paint: its checked state (EditValue) and its bounds, which it fills.</summary>
    public class CheckEditViewInfo : ObjectInfoArgs
    {
        public object EditValue { get; set; }

        public void CalcViewInfo(Graphics g)
        {
        }
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    public class ControlGraphicsInfoArgs
    {
        /// <summary>
        /// The bounds argument is dropped, so Draw paints into the view info's Bounds, which must
        /// be set first; DevExpress keeps these bounds on the arguments.
        /// </summary>
        public ControlGraphicsInfoArgs(CheckEditViewInfo viewInfo, GraphicsCache cache, Rectangle bounds)
        {
            this.ViewInfo = viewInfo;
            this.Cache = cache;
        }

        internal CheckEditViewInfo ViewInfo { get; private set; }

        public GraphicsCache Cache { get; private set; }
    }

    public class CheckEditPainter
    {
        public void Draw(ControlGraphicsInfoArgs info)
        {
            bool isChecked = info.ViewInfo.EditValue is bool && (bool)info.ViewInfo.EditValue;
            ControlPaint.DrawCheckBox(info.Cache.Graphics, info.ViewInfo.Bounds, isChecked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
        }
    }
}
