// Stand-in for the Excel object model (Microsoft.Office.Interop.Excel / Office core), written over ClosedXML:
// the Application - its open workbooks, what is active and selected, its settings, the clipboard and its events,
// its input box and the built-in dialogue that edits a palette colour.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using HarmonyLib;

namespace Microsoft.Office.Interop.Excel
{
    public class ApplicationClass : Application
    {
        internal readonly List<WorkbookClass> books = new List<WorkbookClass>();
        internal WorkbookClass activeBook;
        internal RangeClass clipboard;
        internal int newBookCount;
        internal object findWhat;
        internal XlFindLookIn findLookIn = XlFindLookIn.xlFormulas;
        internal XlLookAt findLookAt = XlLookAt.xlPart;
        internal XlSearchOrder findOrder = XlSearchOrder.xlByRows;
        internal bool findMatchCase;
        private object statusBar = false;

        /// <summary>Under Mono Marshal.ReleaseComObject throws for any managed object; Excel's objects here are managed, so
        /// it (and FinalReleaseComObject) returns 0 for them, as for a released COM object.</summary>
        static ApplicationClass()
        {
            Harmony harmony = new Harmony("Microsoft.Office.Interop.Excel.ReleaseComObject");
            HarmonyMethod prefix = new HarmonyMethod(typeof(ApplicationClass).GetMethod("ReleasePrefix", BindingFlags.NonPublic | BindingFlags.Static));
            harmony.Patch(typeof(Marshal).GetMethod("ReleaseComObject", new[] { typeof(object) }), prefix);
            harmony.Patch(typeof(Marshal).GetMethod("FinalReleaseComObject", new[] { typeof(object) }), prefix);
        }

        private static bool ReleasePrefix(object __0, ref int __result)
        {
            // A true result lets Marshal's own method run. For any other managed object, .NET's
            // Marshal throws ArgumentException, while this prefix returns 0 without calling it.
            if (__0 == null || Marshal.IsComObject(__0))
                return true;
            __result = 0;
            return false;
        }

        public ApplicationClass()
        {
            this.Workbooks = new WorkbooksClass(this);
            this.WorksheetFunction = new WorksheetFunctionClass();
            this.LanguageSettings = new Microsoft.Office.Core.LanguageSettingsClass();
            this.FindFormat = new CellFormatClass();
            this.AutoCorrect = new AutoCorrectClass();
            this.Ready = true;
            this.ScreenUpdating = true;
            this.DisplayAlerts = true;
            this.EnableEvents = true;
            this.Interactive = true;
            this.Calculation = XlCalculation.xlCalculationAutomatic;
            this.ReferenceStyle = XlReferenceStyle.xlA1;
        }

        #region Properties
        public string Name { get { return "Microsoft Excel"; } }
        /// <summary>
        /// Version, Build and Hwnd are fixed in this stub. Excel reports its installed version and
        /// build and the handle of its main window.
        /// </summary>
        public string Version { get { return "16.0"; } }
        public int Build { get { return 4266; } }
        public int Hwnd { get { return 0; } }
        /// <summary>False while a cell is in edit mode; a host or a test sets it.</summary>
        public bool Ready { get; set; }
        public bool UserControl { get; set; }
        public Workbooks Workbooks { get; private set; }
        public Workbook ActiveWorkbook { get { return this.activeBook; } }
        public object ActiveSheet { get { return this.activeBook == null ? null : this.activeBook.activeSheet; } }
        public Window ActiveWindow { get { return this.activeBook == null ? null : this.activeBook.window; } }
        public object Selection { get { return this.activeBook == null ? null : this.activeBook.activeSheet.selection; } }
        public WorksheetFunction WorksheetFunction { get; private set; }
        public Microsoft.Office.Core.LanguageSettings LanguageSettings { get; private set; }
        public bool ScreenUpdating { get; set; }
        public bool DisplayAlerts { get; set; }
        public bool EnableEvents { get; set; }
        public bool Interactive { get; set; }
        public XlCalculation Calculation { get; set; }
        public bool DisplayClipboardWindow { get; set; }
        public XlReferenceStyle ReferenceStyle { get; set; }
        public CellFormatClass FindFormat { get; private set; }
        public AutoCorrectClass AutoCorrect { get; private set; }
        /// <summary>
        /// Only stored here. Excel changes the mouse pointer when this is set.
        /// </summary>
        public XlMousePointer Cursor { get; set; }
        public Dialogs Dialogs { get { return new DialogsClass(this); } }

        /// <summary>A text while the add-in shows one; false gives the bar back to Excel.</summary>
        public object StatusBar
        {
            get { return this.statusBar; }
            set { this.statusBar = value is bool || value == null ? (object)false : value.ToString(); }
        }

        /// <summary>xlCopy while a copied range waits on the clipboard; 0 (false) empties it.</summary>
        public XlCutCopyMode CutCopyMode
        {
            get { return this.clipboard == null ? 0 : XlCutCopyMode.xlCopy; }
            set { if (value == 0) this.clipboard = null; }
        }
        #endregion

        #region Methods
        public Range get_Range(object Cell1, object Cell2 = null)
        {
            return this.ActiveSheetOrFail().get_Range(Cell1, Cell2);
        }

        public Range Union(Range Arg1, Range Arg2)
        {
            RangeClass first = (RangeClass)Arg1, second = (RangeClass)Arg2;
            List<RangeClass.Rect> rects = first.Rects().ToList();
            if (second != null)
            {
                RangeClass.SameSheet(first, second);
                rects.AddRange(second.Rects());
            }
            return new RangeClass(first.sheet, RangeClass.Merge(rects));
        }

        public Range Intersect(Range Arg1, Range Arg2)
        {
            RangeClass first = (RangeClass)Arg1, second = (RangeClass)Arg2;
            List<RangeClass.Rect> rects = first.Rects().ToList();
            if (second != null)
            {
                RangeClass.SameSheet(first, second);
                rects = rects.SelectMany(a => second.Rects().Select(b => a.Intersect(b))).Where(x => !x.IsEmpty).ToList();
            }
            return rects.Count == 0 ? null : new RangeClass(first.sheet, RangeClass.Merge(rects));
        }

        /// <summary>Converts a reference (or several, comma separated) between the A1 and R1C1 styles.</summary>
        public object ConvertFormula(object Formula, XlReferenceStyle FromReferenceStyle, object ToReferenceStyle = null, object ToAbsolute = null, object RelativeTo = null)
        {
            string text = Convert.ToString(Formula);
            bool equals = text.StartsWith("=");
            WorksheetClass sheet = this.ActiveSheetOrFail();
            RangeClass rel = RelativeTo as RangeClass ?? (RangeClass)sheet.Cells[1, 1];
            // Excel converts the references inside any formula, but here the whole text, without
            // its "=", is parsed as references.
            RangeClass range = sheet.ParseRange(equals ? text.Substring(1) : text, FromReferenceStyle == XlReferenceStyle.xlR1C1, rel.Row, rel.Column);
            // With ToAbsolute omitted, the result here is absolute (1, as xlAbsolute), whereas
            // Excel leaves each reference's type unchanged.
            int absolute = RangeClass.Missing(ToAbsolute) ? 1 : Convert.ToInt32(ToAbsolute);
            XlReferenceStyle to = RangeClass.Missing(ToReferenceStyle) ? FromReferenceStyle : (XlReferenceStyle)Convert.ToInt32(ToReferenceStyle);
            return (equals ? "=" : "") + range.AddressOf(absolute == 1 || absolute == 2, absolute == 1 || absolute == 3, to, false, rel);
        }

        /// <summary>Asks for a value in a dialogue: Type 8 gives the Range its address names, 1 a number, others the text;
        /// Cancel gives false.</summary>
        public object InputBox(string Prompt, object Title = null, object Default = null, object Left = null, object Top = null,
            object HelpFile = null, object HelpContextID = null, object Type = null)
        {
            using (Form form = new Form())
            {
                TextBox box = new TextBox { Dock = DockStyle.Top, Text = RangeClass.Missing(Default) ? string.Empty : Convert.ToString(Default) };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
                Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = ok.Height };
                buttons.Controls.AddRange(new Control[] { ok, cancel });
                form.Controls.AddRange(new Control[] { box, new Label { Dock = DockStyle.Top, Text = Prompt }, buttons });
                form.Text = RangeClass.Missing(Title) ? this.Name : Convert.ToString(Title);
                form.ClientSize = new Size(320, 90);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                if (!RangeClass.Missing(Left) && !RangeClass.Missing(Top))
                {
                    form.StartPosition = FormStartPosition.Manual;
                    // Left and Top are taken as pixels here, while Excel gives them in points.
                    form.Location = new Point(Convert.ToInt32(Left), Convert.ToInt32(Top));
                }
                if (form.ShowDialog() != DialogResult.OK)
                    return false;
                // Only 8 and 1 are honoured. Excel's other types (0 formula, 4 logical, 16 error,
                // 64 array) and their sums, such as 9, come back as text here.
                int type = RangeClass.Missing(Type) ? 2 : Convert.ToInt32(Type);
                if (type == 8)
                    return this.get_Range(box.Text.TrimStart('='));
                return type == 1 ? (object)Convert.ToDouble(box.Text) : box.Text;
            }
        }
        #endregion

        #region Host API
        /// <summary>Raises WorkbookOpen again, for an add-in created after the workbook was opened.</summary>
        public void RaiseWorkbookOpen(Workbook Wb)
        {
            this.Fire(this.WorkbookOpen, Wb);
        }

        public void RaiseWorkbookActivate(Workbook Wb)
        {
            this.Fire(this.WorkbookActivate, Wb);
        }

        public void RaiseWindowActivate(Workbook Wb, Window Wn)
        {
            this.Fire(this.WindowActivate, Wb, Wn);
        }
        #endregion

        #region Events
        public event AppEvents_NewWorkbookEventHandler NewWorkbook;
        public event AppEvents_WorkbookOpenEventHandler WorkbookOpen;
        public event AppEvents_WorkbookActivateEventHandler WorkbookActivate;
        public event AppEvents_WorkbookBeforeCloseEventHandler WorkbookBeforeClose;
        public event AppEvents_SheetActivateEventHandler SheetActivate;
        public event AppEvents_SheetDeactivateEventHandler SheetDeactivate;
        public event AppEvents_WindowActivateEventHandler WindowActivate;
        public event AppEvents_WindowDeactivateEventHandler WindowDeactivate;
        public event AppEvents_WindowResizeEventHandler WindowResize;

        /// <summary>Calls each handler on its own, as COM does: a failing handler neither stops the others nor reaches the
        /// code that caused the event. Returns the arguments, which by-ref parameters may have changed.</summary>
        private object[] Fire(Delegate handlers, params object[] args)
        {
            if (handlers == null || !this.EnableEvents)
                return args;
            foreach (Delegate handler in handlers.GetInvocationList())
            {
                try
                {
                    handler.DynamicInvoke(args);
                }
                catch (TargetInvocationException e)
                {
                    Console.Error.WriteLine(e.InnerException);
                }
            }
            return args;
        }

        internal void OnNewWorkbook(WorkbookClass book) { this.Fire(this.NewWorkbook, book); }
        internal void OnWorkbookOpen(WorkbookClass book) { this.Fire(this.WorkbookOpen, book); }
        internal void OnSheetActivate(WorksheetClass sheet) { this.Fire(this.SheetActivate, sheet); }
        internal void OnSheetDeactivate(WorksheetClass sheet) { this.Fire(this.SheetDeactivate, sheet); }
        internal void OnWindowResize(WorkbookClass book) { this.Fire(this.WindowResize, book, book.window); }

        internal bool OnWorkbookBeforeClose(WorkbookClass book)
        {
            return (bool)this.Fire(this.WorkbookBeforeClose, book, false)[1];
        }
        #endregion

        /// <summary>Makes the book the active one, raising the deactivation of the old and the activation of the new;
        /// opened raises the book's WorkbookOpen or NewWorkbook once it is active, before its activation events.</summary>
        internal void Activate(WorkbookClass book, Action<WorkbookClass> opened = null)
        {
            if (book == this.activeBook)
                return;
            WorkbookClass old = this.activeBook;
            if (old != null)
                this.Fire(this.WindowDeactivate, old, old.window);
            this.activeBook = book;
            if (book != null)
            {
                if (opened != null)
                    opened(book);
                this.Fire(this.WorkbookActivate, book);
                this.Fire(this.WindowActivate, book, book.window);
            }
        }

        internal WorksheetClass ActiveSheetOrFail()
        {
            if (this.activeBook == null)
                throw new COMException("There is no active worksheet.", RangeClass.E_FAIL);
            return this.activeBook.activeSheet;
        }
    }

    public class CellFormatClass
    {
        public object MergeCells { get; set; }

        public void Clear()
        {
            this.MergeCells = null;
        }
    }

    public class DialogsClass : Dialogs
    {
        private readonly ApplicationClass app;

        internal DialogsClass(ApplicationClass app)
        {
            this.app = app;
        }

        /// <summary>
        /// The index is ignored, so every dialog obtained here acts as xlDialogEditColor, while
        /// Excel shows the built-in dialog that the index names.
        /// </summary>
        public Dialog this[XlBuiltInDialog Index] { get { return new DialogClass(this.app); } }
    }

    public class DialogClass : Dialog
    {
        private readonly ApplicationClass app;

        internal DialogClass(ApplicationClass app)
        {
            this.app = app;
        }

        /// <summary>xlDialogEditColor: edits the colour at palette index Args[0] of the active workbook; true on OK.</summary>
        public bool Show(params object[] Args)
        {
            WorkbookClass book = this.app.activeBook;
            int index = Convert.ToInt32(Args[0]);
            using (ColorDialog dialog = new ColorDialog { Color = book.Palette[index - 1], FullOpen = true })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;
                book.Palette[index - 1] = dialog.Color;
                book.Touch();
                return true;
            }
        }
    }

    public class AutoCorrectClass
    {
        public bool AutoExpandListRange { get; set; } = true;
    }
}
