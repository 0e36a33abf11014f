using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using System.Diagnostics;
using ValriVia.Common;

namespace ValriVia.XLDupRemover
{

    #region Tooltip controls
    [System.Runtime.InteropServices.ComVisible(false)]

    /// <summary>
    /// Base Tooltip control. A <b>Panel</b>-based control which designed to display along with <b>PictureTipControl</b>. 
    /// Implements common interface and methods.
    /// Can be inherited to implement custom tooltip controls.
    /// </summary>
    public class ToolTipControl : PanelControl
    {
        private Font captionFont;
        private Image toolTipImage;

        private PictureTipControl toolTip;

        private ToolTipController toolTipController;
        private Image screenTipImage;

        
        
        private int dpi;
        protected Control advControl;

        private bool alignLeft = true;
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolTipControl">ToolTipControl</see> class.
        /// </summary>
        public ToolTipControl()
            : base()
        {
            this.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            
            toolTip = new PictureTipControl();
            InitControls();
            dpi = Utils.DPI;
        }

        protected virtual void InitControls()
        {
            advControl = new Control();
        }

        protected void UpdateControls()
        {
            Rectangle saveRect = this.ClientRectangle;
            int param = 0;
            if (advControl.Parent != null)
            {
                int capWidth = advControl.Width;
                if (dpi > 96)
                    capWidth = (int)Math.Round((double)(capWidth * (dpi / 96f)));
                if (alignLeft)
                    advControl.Location = new System.Drawing.Point(saveRect.Left, (saveRect.Height - advControl.Height) / 2);
                else
                    advControl.Location = new System.Drawing.Point(saveRect.Right - capWidth - 2, (saveRect.Height - advControl.Height) / 2);
                param = capWidth + 4;
                
            }
            if (toolTip != null)
            {
                if (alignLeft)
                    toolTip.Location = new Point(saveRect.Left + param, (saveRect.Height - toolTip.Height) / 2);
                else
                    toolTip.Location = new Point(saveRect.Right - toolTip.Width - param - 2, (saveRect.Height - toolTip.Height) / 2);
            }
        }

        /// <summary>
        /// Gets or sets the value indicating whether a control is enabled
        /// </summary>
        /// <value>
        /// The default column value is <b>true</b>, which indicates that the object is enabled. 
        /// If the value of this property is set to <b>false</b>, then the object is disabled.
        /// </value>
        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.Enabled = value;
                foreach (Control control in this.Controls)
                {
                    control.Enabled = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the text displayed in the <see cref="ToolTipControl">tooltip</see> control.
        /// </summary>
        /// <value>
        /// The text displayed in the tooltip control. 
        /// The default is an empty string ("").
        /// </value>
        public virtual string CaptionText
        {
            get { return advControl.Text; }
            set
            {
                if (advControl.Text != value)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        advControl.Text = value;
                        this.Controls.Remove(advControl);
                    }
                    else
                    {
                        advControl.Text = value;
                        if (advControl.Parent == null)
                            this.Controls.Add(advControl);
                    }
                    UpdateControls();
                }
            }
        }

        /// <summary>
        /// Specifies if main control is aligned by the left edge or by the right edge
        /// </summary>
        public bool AlignLeft
        {
            get
            {
                return alignLeft;
            }
            set
            {
                alignLeft = value;
                UpdateControls();
            }
        }

        /// <summary>
        /// Gets or sets the font for the <see cref="ToolTipControl">tooltip</see>.
        /// caption.
        /// </summary>
        /// <value>
        /// The <see cref="T:System.Drawing.Font">Font</see>
        /// that determines the font for the <see cref="ToolTipControl"> tooltip</see> caption.
        /// </value>
        public Font CaptionFont
        {
            get { return captionFont; }
            set
            {
                captionFont = value;
                if (advControl != null && value != null)
                {
                    advControl.Font = new Font(value, value.Style);
                    UpdateControls();
                }
            }
        }

        /// <summary>
        /// Gets or sets the image displayed in the <see cref="ToolTipControl">tooltip</see>.
        /// </summary>
        /// <value>
        /// The image displayed in the tooltip.
        /// </value>
        public Image ToolTipImage
        {
            get { return toolTipImage; }
            set
            {
                if (toolTipImage != value)
                {
                    toolTipImage = value;
                    toolTip.Picture = toolTipImage;
                    if (toolTipImage == null)
                        this.Controls.Remove(toolTip);
                    else if (toolTip.Parent == null)
                        this.Controls.Add(toolTip);
                    UpdateControls();
                }
            }
        }

        

        /// <summary>
        /// Gets or sets the image display when <see cref="ToolTipController.ShowBeak">ToolTipController.ShowBeak</see> is set to <b>false</b>.
        /// </summary>
        /// <value>
        /// The image displayed in the tooltip window.
        /// </value>
        public Image ScreenTipImage
        {
            get { return screenTipImage; }
            set
            {
                if (screenTipImage != value)
                {
                    screenTipImage = value;
                    Utils.SetImageToolTip(toolTip, screenTipImage);
                }
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="ToolTipController">ToolTipController</see> object used to provide SuperTips for the <see cref="ToolTipControl"> ToolTipControl</see>.
        /// </summary>
        /// <value>
        /// The ToolTipController object containing SuperTip data for the ToolTipControl.
        /// </value>
        public ToolTipController ToolTipController
        {
            get { return toolTipController; }
            set
            {
                toolTipController = value;
                toolTip.ToolTipController = toolTipController;
            }
        }

        /// <summary>
        /// Overrides <see cref="O:System.Windows.Forms.Control.OnResize">OnResize</see> method. 
        /// Ensures the redrawing of toolTip's components.
        /// </summary>
        /// <param name="e">A <see cref="T:System.EventArgs">EventArgs</see> that contains the event data.</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateControls();
        }
    }

    [System.Runtime.InteropServices.ComVisible(false)]

    /// <summary>
    /// <b>ToolTipControl</b>-based control with Help Link support. 
    /// When the user clicks on the Help Link String, the <see cref="HyperLinkToolTip.LinkUrl">LinkUrl</see> web page is opened in the Internet Browser.
    /// </summary>
    public class HyperLinkToolTip : ToolTipControl
    {
        private Uri linkUrl;

        /// <summary>
        /// Initializes a new instance of the <see cref="HyperLinkToolTip">HyperLinkToolTip</see> class.
        /// </summary>
        public HyperLinkToolTip()
            : base()
        {
            advControl = new HyperLinkControl();
        }

        protected override void InitControls()
        {
            advControl = new HyperLinkControl();
        }

        /// <summary>
        /// Gets or sets the link opened in the Internet browser
        /// </summary>
        /// <value>
        /// The link opened in the Internet browser.</value>
        public Uri LinkUrl
        {
            get { return linkUrl; }
            set 
            {
                if (linkUrl != value)
                {
                    linkUrl = value;
                    ((HyperLinkControl)advControl).Link = linkUrl;
                    UpdateControls();
                }
            }
        }

        /// <summary>
        /// Gets or sets the text displayed in the <see cref="ToolTipControl">tooltip</see> control.
        /// </summary>
        /// <value>
        /// The text displayed in the tooltip control. 
        /// The default is an empty string ("").
        /// </value>
        public override string CaptionText
        {
            get { return base.CaptionText; }
            set
            {
                if (advControl.Text != value)
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        advControl.Text = value;
                        this.Controls.Remove(advControl);
                        advControl.Click -= new EventHandler(OnLinkLabelClick);
                    }
                    else
                    {
                        advControl.Text = value;
                        ((HyperLinkControl)advControl).Link = linkUrl;
                        advControl.Click -= new EventHandler(OnLinkLabelClick);
                        advControl.Click += new EventHandler(OnLinkLabelClick);

                        if (advControl.Parent == null)
                            this.Controls.Add(advControl);
                    }
                    UpdateControls();
                }
            }
        }

        private void OnLinkLabelClick(object sender, EventArgs e)
        {
            if (linkUrl != null)
                System.Diagnostics.Process.Start(linkUrl.ToString());
        }
    }
    [System.Runtime.InteropServices.ComVisible(false)]

    /// <summary>
    /// <b>ToolTipControl</b>-based control with <b>CheckedListBox</b> support. 
    /// Could be useful to display multiple choice lists in the SuperTools.
    /// </summary>
    public class CheckEditToolTip : ToolTipControl
    {
        private CheckStyles checkStyle = (CheckStyles)(-2);

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckEditToolTip">CheckEditToolTip</see> class.
        /// </summary>
        public CheckEditToolTip()
            : base()
        {
        }

        protected override void InitControls()
        {
            advControl = new CheckEdit();
            ((CheckEdit)advControl).CheckedChanged += new EventHandler(OnCheckedChanged);
            ((CheckEdit)advControl).Properties.AutoWidth = true;
            ((CheckEdit)advControl).Checked = false;
        }

        private void OnCheckedChanged(object sender, EventArgs e)
        {
            if (CheckedChanged != null)
                CheckedChanged(this, Checked);
        }

        public event Action<object, bool> CheckedChanged;

        public CheckStyles CheckStyle
        {
            get { return checkStyle; }
            set
            {
                if (advControl != null)
                {
                    checkStyle = value;
                    ((CheckEdit)advControl).Properties.CheckStyle = value;
                }
            }
        }

        public bool Checked
        {
            get { return advControl!= null && ((CheckEdit)advControl).Checked; }
            set 
            { 
                if(advControl != null)
                    ((CheckEdit)advControl).Checked = value; 
            }
        }
    }
    #endregion // Tooltip controls

    #region Custom control
    
    /// <summary>
    /// Base Hyperlink control. A <b>LabelControl</b>-based control which designed to display along with <b>PictureTipControl</b>. 
    /// </summary>
    [ToolboxItem(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class HyperLinkControl : LabelControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HyperLinkControl">HyperLinkControl</see> class.
        /// </summary>
        public HyperLinkControl()
        {
            Link = null;
            this.AutoSize = true;
            this.UseMnemonic = false;
        }

        private Color fontColor = SystemColors.ControlText;

        private Font ownedFont;

        private void ReplaceFont(FontStyle style)
        {
            Font previous = this.Font;
            this.Font = new Font(previous, style);
            if (ReferenceEquals(previous, ownedFont))
                previous.Dispose();
            ownedFont = this.Font;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (Link != null)
            {
                this.Cursor = Cursors.Hand;
                fontColor = this.ForeColor;
                this.ForeColor = Color.FromArgb(31, 71, 163);
                ReplaceFont(FontStyle.Underline);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (Link != null)
            {
                this.Cursor = Cursors.Default;
                this.ForeColor = fontColor;
                ReplaceFont(FontStyle.Regular);
            }

        }

        /// <summary>
        /// Gets or sets a <see cref="T:System.Uri">Uri</see> that represents the URL opened in the WEB browser.
        /// </summary>
        /// <value>
        /// A <see cref="T:System.Uri">Uri</see> that represents the URL opened in the WEB browser. 
        /// The default is <b>null</b>.
        /// </value>
        public Uri Link { get; set; }
    }

    /// <summary>
    /// Base Picture Tip control. A <b>ButtonControl</b>-based control which allows to display custom tips. 
    /// </summary>
    [ToolboxItem(false)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PictureTipControl : BaseButton
    {
        private Image picture;

        /// <summary>
        /// Gets or sets the image displayed by the <see cref="PictureTipControl">PictureTipControl</see>.
        /// </summary>
        /// <value>
        /// An <see cref="T:System.Drawing.Image">Image</see> displayed by the <see cref="PictureTipControl">PictureTipControl</see>. 
        /// The default is <b>null</b>.
        /// </value>
        public Image Picture
        {
            get { return picture; }
            set
            {
                if (picture != value)
                {
                    picture = value;
                    if (picture != null)
                    {
                        Size sz = picture.Size;
                        if (sz.Width > 32)
                            sz.Width = 32;
                        if (sz.Height > 32)
                            sz.Height = 32;
                        Size = sz;
                    }
                    Invalidate(false);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PictureTipControl">PictureTipControl</see> class.
        /// </summary>
        public PictureTipControl()
            : base()
        {
            this.Size = new Size(0, 0);
        }

        /// <summary>
        /// Paints the tool tip control.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs">PaintEventArgs</see> that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (picture != null)
            {
                e.Graphics.DrawImage(picture, 0, 0);
            }
        }
    }

    /// <summary>
    /// Represents the advanced TreeList control, which displays hierarchical data in columns, 
    /// and allows the end-user to edit, format, sort and filter the available data.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CustomDXTreeList : DevExpress.XtraTreeList.TreeList
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomDXTreeList">CustomDXTreeList</see> class.
        /// </summary>
        public CustomDXTreeList()
        { }

        protected override DevExpress.XtraTreeList.ViewInfo.TreeListViewInfo CreateViewInfo()
        {
            return new CustomDXTreeListViewInfo(this);
        }
    }
    /// <summary>
    /// Provides information about the visual appearance of <b>CustomDXTreeList</b> control.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CustomDXTreeListViewInfo : DevExpress.XtraTreeList.ViewInfo.TreeListViewInfo
    {
        /// <summary>
        ///  Initializes a new instance of the CustomDXTreeListViewInfo class.
        /// </summary>
        /// <param name="treeList">A System.Object representing the CustomDXTree to be used for initialization.</param>
        public CustomDXTreeListViewInfo(DevExpress.XtraTreeList.TreeList treeList)
            : base(treeList)
        {

        }
        /// <summary>
        /// Returns the location of the specified node.
        /// </summary>
        /// <param name="node">A <see cref="T:DevExpress.XtraTreeList.Nodes.TreeListNode">TreeListNode</see> object representing the node for which
        /// nodes left edge location should be determined.</param>
        /// <param name="top">The y-coordinate of the node</param>
        /// <returns>A Point object that determines the left edge location of a specified node.</returns>
        protected override System.Drawing.Point GetDataBoundsLocation(DevExpress.XtraTreeList.Nodes.TreeListNode node, int top)
        {
            Point dbLocation = base.GetDataBoundsLocation(node, top);
            if (System.Drawing.Size.Empty != RC.StateImageSize && -1 == node.StateImageIndex && node.Level == 1)
            {
                dbLocation.X -= RC.StateImageSize.Width;
            }
            dbLocation.X += DPIUtils.GetSizeFromDpiInt(8);
            return dbLocation;
        }

        /// <summary>
        /// Returns the location of the specified rows state image.
        /// </summary>
        /// <param name="ri">A RowInfo object representing the row for which state image
        /// location should be determined.</param>
        protected override void CalcStateImage(DevExpress.XtraTreeList.ViewInfo.RowInfo ri)
        {
            base.CalcStateImage(ri);
            if (System.Drawing.Size.Empty != RC.StateImageSize && -1 == ri.Node.StateImageIndex)
            {
                ri.StateImageLocation.X -= RC.StateImageSize.Width;
            }
        }
    }

   
    #endregion // Custom controls
}
