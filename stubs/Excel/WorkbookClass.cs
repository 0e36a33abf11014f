// Stand-in for the Excel object model (Microsoft.Office.Interop.Excel / Office core), written over ClosedXML:
// Workbooks, Workbook (one XLWorkbook each, with its colour palette), its Sheets and its window.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public class WorkbooksClass : Workbooks
    {
        private readonly ApplicationClass app;

        internal WorkbooksClass(ApplicationClass app)
        {
            this.app = app;
        }

        public int Count { get { return this.app.books.Count; } }

        /// <summary>1-based position, or the book's name (with or without its extension).</summary>
        public Workbook this[object Index]
        {
            get
            {
                string name = Index as string;
                WorkbookClass book = name == null
                    ? this.app.books.ElementAtOrDefault(Convert.ToInt32(Index) - 1)
                    : this.app.books.FirstOrDefault(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase))
                      ?? this.app.books.FirstOrDefault(b => string.Equals(System.IO.Path.GetFileNameWithoutExtension(b.Name), name, StringComparison.OrdinalIgnoreCase));
                if (book == null)
                    throw new COMException("Subscript out of range", RangeClass.DISP_E_BADINDEX);
                return book;
            }
        }

        /// <summary>A new book "Book{n}" with one worksheet "Sheet1"; it becomes the active book.</summary>
        public Workbook Add(object Template = null)
        {
            // Template is ignored here, unlike Excel, which bases the new book on the given
            // template file or sheet type.
            XLWorkbook xl = new XLWorkbook();
            xl.AddWorksheet("Sheet1");
            WorkbookClass book = new WorkbookClass(this.app, xl, "Book" + ++this.app.newBookCount, string.Empty);
            this.app.books.Add(book);
            this.app.Activate(book, this.app.OnNewWorkbook);
            return book;
        }

        /// <summary>Loads the .xlsx; the book becomes active with its active (or first visible) sheet and A1 selected.</summary>
        public Workbook Open(string Filename)
        {
            string fullName = System.IO.Path.GetFullPath(Filename);
            // Only files that ClosedXML can load open here, while Excel also opens .xls, .csv and
            // other formats.
            WorkbookClass book = new WorkbookClass(this.app, new XLWorkbook(fullName), System.IO.Path.GetFileName(fullName), System.IO.Path.GetDirectoryName(fullName));
            this.app.books.Add(book);
            this.app.Activate(book, this.app.OnWorkbookOpen);
            return book;
        }
    }

    public class WorkbookClass : Workbook
    {
        internal readonly ApplicationClass app;
        internal readonly XLWorkbook book;
        internal readonly List<WorksheetClass> sheets = new List<WorksheetClass>();
        internal readonly WindowClass window;
        internal WorksheetClass activeSheet;
        /// <summary>The 56 colours of the palette, Excel's default ones (ClosedXML's indexed colours 8 to 63) to begin with.</summary>
        internal readonly System.Drawing.Color[] Palette = Enumerable.Range(8, 56).Select(i => XLColor.FromIndex(i).Color).ToArray();
        private string name;
        private string path;
        private int sheetCount;

        internal WorkbookClass(ApplicationClass app, XLWorkbook book, string name, string path)
        {
            this.app = app;
            this.book = book;
            this.name = name;
            this.path = path;
            this.sheets.AddRange(book.Worksheets.Select(ws => new WorksheetClass(this, ws)));
            this.sheetCount = this.sheets.Count;
            this.activeSheet = this.sheets.FirstOrDefault(s => s.ws.TabActive && s.ws.Visibility == XLWorksheetVisibility.Visible)
                ?? this.sheets.First(s => s.ws.Visibility == XLWorksheetVisibility.Visible);
            this.SetTabs();
            this.window = new WindowClass(this);
            this.Saved = true;
        }

        public Application Application { get { return this.app; } }
        public string Name { get { return this.name; } }
        public string Path { get { return this.path; } }
        public bool Saved { get; set; }
        /// <summary>Whether the book is opened with a password; a host or a test sets it.</summary>
        public bool HasPassword { get; set; }
        /// <summary>
        /// Always false in this stub, whereas Excel reports true for a shared workbook.
        /// </summary>
        public bool MultiUserEditing { get { return false; } }
        public bool Final { get; set; }
        public Sheets Worksheets { get { return new SheetsClass(this, null); } }
        /// <summary>
        /// This stub gives each book exactly one window; Excel can show a book in several.
        /// </summary>
        public Windows Windows { get { return new WindowsClass(new List<WindowClass> { this.window }); } }
        public object ActiveSheet { get { return this.activeSheet; } }
        public Microsoft.Office.Core.OfficeThemeClass Theme { get { return new Microsoft.Office.Core.OfficeThemeClass(this.book.Theme); } }

        /// <summary>The palette colour at Index (1 to 56) as an RGB number.</summary>
        public object get_Colors(object Index = null)
        {
            return (double)System.Drawing.ColorTranslator.ToOle(this.Palette[Convert.ToInt32(Index) - 1]);
        }

        public void Activate()
        {
            this.app.Activate(this);
        }

        public void SaveAs(object Filename = null)
        {
            string fullName = System.IO.Path.GetFullPath((string)Filename);
            this.book.SaveAs(fullName);
            this.name = System.IO.Path.GetFileName(fullName);
            this.path = System.IO.Path.GetDirectoryName(fullName);
            this.Saved = true;
        }

        /// <summary>Closes without saving; WorkbookBeforeClose may cancel. Another open book becomes active.</summary>
        public void Close(object SaveChanges = null)
        {
            // SaveChanges is ignored, so the book is never saved on close, unlike Excel, which
            // saves when SaveChanges is true.
            if (this.app.OnWorkbookBeforeClose(this))
                return;
            this.app.books.Remove(this);
            if (this.app.activeBook == this)
                this.app.Activate(this.app.books.LastOrDefault());
            if (this.app.clipboard != null && this.app.clipboard.sheet.book == this)
                this.app.clipboard = null;
            this.book.Dispose();
        }

        internal IEnumerable<WorksheetClass> Ordered()
        {
            return this.sheets.OrderBy(s => s.ws.Position);
        }

        internal void Touch()
        {
            this.Saved = false;
        }

        /// <summary>The next free "Sheet{n}" name.</summary>
        internal string NextSheetName()
        {
            string result;
            do
                result = "Sheet" + ++this.sheetCount;
            while (this.sheets.Any(s => string.Equals(s.ws.Name, result, StringComparison.OrdinalIgnoreCase)));
            return result;
        }

        internal void ActivateSheet(WorksheetClass sheet)
        {
            if (sheet == this.activeSheet)
                return;
            bool events = this.app.activeBook == this;
            if (events)
                this.app.OnSheetDeactivate(this.activeSheet);
            this.activeSheet = sheet;
            this.SetTabs();
            if (events)
                this.app.OnSheetActivate(sheet);
        }

        private void SetTabs()
        {
            foreach (WorksheetClass s in this.sheets)
            {
                s.ws.TabActive = s == this.activeSheet;
                s.ws.TabSelected = s == this.activeSheet;
            }
        }
    }

    public class SheetsClass : Sheets
    {
        private readonly WorkbookClass book;
        private readonly List<WorksheetClass> only;

        /// <summary>All sheets of the book in tab order, or only the given ones (the selected sheets of a window).</summary>
        internal SheetsClass(WorkbookClass book, List<WorksheetClass> only)
        {
            this.book = book;
            this.only = only;
        }

        private List<WorksheetClass> List { get { return this.only ?? this.book.Ordered().ToList(); } }

        public int Count { get { return this.List.Count; } }

        public object this[object Index]
        {
            get
            {
                string name = Index as string;
                WorksheetClass sheet = name == null
                    ? this.List.ElementAtOrDefault(Convert.ToInt32(Index) - 1)
                    : this.List.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
                if (sheet == null)
                    throw new COMException("Subscript out of range", RangeClass.DISP_E_BADINDEX);
                return sheet;
            }
        }

        /// <summary>Inserts one new worksheet before the active sheet (or after After) and activates it.</summary>
        public object Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            // Before, Count and Type are ignored: one worksheet goes before the active sheet
            // unless After is given, unlike Excel, which honours Before and can add Count sheets.
            int position = RangeClass.Missing(After) ? this.book.activeSheet.Index : ((WorksheetClass)After).Index + 1;
            WorksheetClass sheet = new WorksheetClass(this.book, this.book.book.AddWorksheet(this.book.NextSheetName(), position));
            this.book.sheets.Add(sheet);
            this.book.Touch();
            sheet.Activate();
            return sheet;
        }

        public IEnumerator GetEnumerator()
        {
            return this.List.GetEnumerator();
        }
    }

    public class WindowClass : Window
    {
        private readonly WorkbookClass book;
        private XlWindowState windowState = XlWindowState.xlNormal;

        internal WindowClass(WorkbookClass book)
        {
            this.book = book;
            this.Visible = true;
        }

        public object ActiveSheet { get { return this.book.activeSheet; } }
        /// <summary>
        /// Only the active sheet is counted as selected here, while Excel returns every sheet
        /// grouped in the window.
        /// </summary>
        public Sheets SelectedSheets { get { return new SheetsClass(this.book, new List<WorksheetClass> { this.book.activeSheet }); } }
        public bool Visible { get; set; }
        /// <summary>
        /// Always 0 here, unlike Excel, which returns the window's handle.
        /// </summary>
        public int Hwnd { get { return 0; } }

        /// <summary>A change of state raises WindowResize.</summary>
        public XlWindowState WindowState
        {
            get { return this.windowState; }
            set
            {
                if (value == this.windowState)
                    return;
                this.windowState = value;
                this.book.app.OnWindowResize(this.book);
            }
        }

        public object Activate()
        {
            this.book.Activate();
            return true;
        }
    }

    public class WindowsClass : Windows
    {
        private readonly List<WindowClass> windows;

        internal WindowsClass(List<WindowClass> windows)
        {
            this.windows = windows;
        }

        public int Count { get { return this.windows.Count; } }

        /// <summary>1-based position.</summary>
        public Window this[object Index]
        {
            get
            {
                WindowClass window = this.windows.ElementAtOrDefault(Convert.ToInt32(Index) - 1);
                if (window == null)
                    throw new COMException("Subscript out of range", RangeClass.DISP_E_BADINDEX);
                return window;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return this.windows.GetEnumerator();
        }
    }
}
