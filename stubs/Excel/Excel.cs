// Stand-in for Microsoft Excel (its interop assembly): reads and writes workbook files through NPOI,
// for running on Linux. Only the members the program uses are here, behaving as Excel's do.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel;

public enum XlFileFormat { xlWorkbookNormal = -4143, xlOpenXMLWorkbook = 51 }
public enum XlSaveAsAccessMode { xlNoChange = 1, xlShared = 2, xlExclusive = 3 }

public class Application
{
    public Workbooks Workbooks { get; } = new Workbooks();
    public Sheets Worksheets => Workbooks.Active.Worksheets; // of the active workbook
    public void Quit() { }
}

public class Workbooks
{
    internal Workbook Active;

    // The optional arguments (UpdateLinks, ReadOnly, ... CorruptLoad) are not used.
    public Workbook Open(string Filename, object a1 = null, object a2 = null, object a3 = null, object a4 = null,
        object a5 = null, object a6 = null, object a7 = null, object a8 = null, object a9 = null, object a10 = null,
        object a11 = null, object a12 = null, object a13 = null, object a14 = null)
    {
        using (var fs = new FileStream(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            return Active = new Workbook(WorkbookFactory.Create(fs));
    }

    // A new workbook with one worksheet, "Sheet1".
    public Workbook Add(object Template = null)
    {
        var wb = new HSSFWorkbook();
        wb.CreateSheet("Sheet1");
        return Active = new Workbook(wb);
    }
}

public class Workbook
{
    internal readonly IWorkbook Book;
    readonly Dictionary<string, ICellStyle> styles = new Dictionary<string, ICellStyle>();
    internal Workbook(IWorkbook book) { Book = book; }

    public Sheets Sheets => new Sheets(this);
    public Sheets Worksheets => Sheets;

    // Writes the workbook in the format it has (a new one: .xls); the other arguments are not used.
    public void SaveAs(object Filename, object FileFormat = null, object a2 = null, object a3 = null, object a4 = null,
        object a5 = null, XlSaveAsAccessMode AccessMode = XlSaveAsAccessMode.xlNoChange, object a7 = null,
        object a8 = null, object a9 = null, object a10 = null, object a11 = null)
    {
        string name = (string)Filename;
        if (!name.Substring(name.LastIndexOfAny(new[] { '/', '\\' }) + 1).Contains("."))
            name += Book is HSSFWorkbook ? ".xls" : ".xlsx";
        using (var fs = new FileStream(name, FileMode.Create, FileAccess.Write))
            Book.Write(fs);
    }

    public void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null)
    {
        if (SaveChanges is bool save && save && Filename is string) SaveAs(Filename);
        Book.Close();
    }

    // Gives the cell a copy of its style changed by `change`; copies are shared among cells alike.
    internal void Restyle(ICell cell, string key, Action<ICellStyle> change)
    {
        key = cell.CellStyle.Index + key;
        if (!styles.TryGetValue(key, out var made))
        {
            made = styles[key] = Book.CreateCellStyle();
            made.CloneStyleFrom(cell.CellStyle);
            change(made);
        }
        cell.CellStyle = made;
    }
}

public class Sheets
{
    readonly Workbook wb;
    internal Sheets(Workbook wb) { this.wb = wb; }

    // By name or by 1-based position, as Excel's.
    public dynamic this[object Index]
    {
        get
        {
            var s = Index is string n ? wb.Book.GetSheet(n)
                : Convert.ToInt32(Index) is int i && i >= 1 && i <= wb.Book.NumberOfSheets ? wb.Book.GetSheetAt(i - 1) : null;
            if (s == null) throw new COMException("Invalid index.", unchecked((int)0x8002000B));
            return new Worksheet(wb, s);
        }
    }

    // A new worksheet before the active one; it becomes the active sheet.
    public object Add(object Before = null, object After = null, object Count = null, object Type = null)
    {
        IWorkbook b = wb.Book;
        int at = b.ActiveSheetIndex, n = b.NumberOfSheets + 1;
        while (b.GetSheet("Sheet" + n) != null) n++;
        var sheet = b.CreateSheet("Sheet" + n);
        b.SetSheetOrder(sheet.SheetName, at);
        var ws = new Worksheet(wb, sheet);
        ws.Activate();
        return ws;
    }
}

public class Worksheet
{
    internal readonly Workbook Wb;
    internal readonly ISheet Sheet;
    internal Worksheet(Workbook wb, ISheet sheet) { Wb = wb; Sheet = sheet; }

    int Index => Wb.Book.GetSheetIndex(Sheet);

    public string Name
    {
        get => Sheet.SheetName;
        set => Wb.Book.SetSheetName(Index, value);
    }

    public void Activate()
    {
        int i = Index;
        for (int k = 0; k < Wb.Book.NumberOfSheets; k++) Wb.Book.GetSheetAt(k).IsSelected = k == i;
        Wb.Book.SetActiveSheet(i);
    }

    Range All(int kind) => new Range(this, 1, 1, Wb.Book.SpreadsheetVersion.MaxRows, Wb.Book.SpreadsheetVersion.MaxColumns, kind);
    public Range Cells => All(0);
    public Range Columns => All(2);

    // From the first to the last used row and column; A1 on an empty sheet.
    public Range UsedRange
    {
        get
        {
            int c1 = int.MaxValue, c2 = 0;
            for (int r = Sheet.FirstRowNum; r <= Sheet.LastRowNum; r++)
            {
                var row = Sheet.GetRow(r);
                if (row == null || row.FirstCellNum < 0) continue;
                c1 = Math.Min(c1, row.FirstCellNum + 1);
                c2 = Math.Max(c2, (int)row.LastCellNum);
            }
            if (c2 == 0) c1 = c2 = 1;
            return new Range(this, Sheet.FirstRowNum + 1, c1, Sheet.LastRowNum + 1, c2, 0);
        }
    }
}

public class Range
{
    readonly Worksheet ws;
    readonly int r1, c1, r2, c2, kind; // 1-based bounds; kind: 0 cells, 1 rows, 2 columns
    internal Range(Worksheet ws, int r1, int c1, int r2, int c2, int kind)
    { this.ws = ws; this.r1 = r1; this.c1 = c1; this.r2 = r2; this.c2 = c2; this.kind = kind; }

    public int Row => r1;
    public Range Rows => new Range(ws, r1, c1, r2, c2, 1);
    public int Count => kind == 1 ? r2 - r1 + 1 : kind == 2 ? c2 - c1 + 1 : (r2 - r1 + 1) * (c2 - c1 + 1);

    // Cells[row, column] is one cell; Columns[n, Missing] is the n-th column.
    public dynamic this[object RowIndex, object ColumnIndex = null]
    {
        get => At(RowIndex, ColumnIndex);
        set => At(RowIndex, ColumnIndex).Value = (object)value;
    }

    Range At(object RowIndex, object ColumnIndex)
    {
        int i = Convert.ToInt32(RowIndex) - 1;
        if (kind == 2 && (ColumnIndex == null || ColumnIndex is Missing))
            return new Range(ws, r1, c1 + i, r2, c1 + i, 2);
        int j = Convert.ToInt32(ColumnIndex) - 1;
        return new Range(ws, r1 + i, c1 + j, r1 + i, c1 + j, 0);
    }

    internal ICell Cell(bool create)
    {
        var row = ws.Sheet.GetRow(r1 - 1) ?? (create ? ws.Sheet.CreateRow(r1 - 1) : null);
        return row?.GetCell(c1 - 1) ?? (create ? row.CreateCell(c1 - 1) : null);
    }

    // The top-left cell's value: a number as double (a date as DateTime), text as string, empty as null.
    public object Value
    {
        get
        {
            var cell = Cell(false);
            if (cell == null) return null;
            var type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    return DateUtil.IsCellDateFormatted(cell) ? (object)cell.DateCellValue : cell.NumericCellValue;
                case CellType.String: return cell.StringCellValue;
                case CellType.Boolean: return cell.BooleanCellValue;
                case CellType.Error: return unchecked((int)0x800A07D0) + cell.ErrorCellValue;
                default: return null;
            }
        }
        set
        {
            var cell = Cell(true);
            switch (value)
            {
                case null: case "": cell.SetCellType(CellType.Blank); break;
                case string s: cell.SetCellValue(s); break;
                case bool b: cell.SetCellValue(b); break;
                case DateTime t: cell.SetCellValue(t); break;
                default: cell.SetCellValue(Convert.ToDouble(value, CultureInfo.InvariantCulture)); break;
            }
        }
    }

    public Font Font => new Font(this);

    // In characters of the default font, as Excel's; stored with Excel's padding of 5 pixels (7-pixel digits).
    public object ColumnWidth
    {
        get => Math.Round(ws.Sheet.GetColumnWidth(c1 - 1) / 256.0 - 5 / 7.0, 2);
        set
        {
            int w = (int)((Math.Round(Convert.ToDouble(value) * 7) + 5) / 7 * 256);
            for (int c = c1; c <= c2; c++) ws.Sheet.SetColumnWidth(c - 1, w);
        }
    }

    internal Workbook Wb => ws.Wb;
}

public class Font
{
    readonly Range range;
    internal Font(Range range) { this.range = range; }

    // Of the range's top-left cell (the program sets it on single cells).
    public object Bold
    {
        get
        {
            var cell = range.Cell(false);
            return cell != null && cell.CellStyle.GetFont(range.Wb.Book).IsBold;
        }
        set
        {
            bool b = Convert.ToBoolean(value);
            IWorkbook book = range.Wb.Book;
            range.Wb.Restyle(range.Cell(true), "b" + b, st =>
            {
                IFont old = st.GetFont(book), font = book.CreateFont();
                font.FontName = old.FontName;
                font.FontHeight = old.FontHeight;
                font.Color = old.Color;
                font.IsBold = b;
                st.SetFont(font);
            });
        }
    }
}
