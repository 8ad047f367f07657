// Stand-in for the Excel interop (Microsoft.Office.Interop.Excel) that the insurance import (006)
// drives. It is not Excel and no COM: it reads the workbook file with ExcelDataReader and offers
// the members the import calls: the application, workbooks, sheets by index or name, used range
// and cells.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ExcelDataReader;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public bool DisplayAlerts { get; set; }
        public bool ScreenUpdating { get; set; }
        public Workbooks Workbooks { get; private set; }

        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        /// <summary>Reads every sheet of the workbook file; the other arguments are Excel's options.</summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword,
            object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter,
            object AddToMru, object Local, object CorruptLoad)
        {
            List<Worksheet> sheets = new List<Worksheet>();
            using (FileStream stream = File.Open(Filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    List<object[]> rows = new List<object[]>();
                    while (reader.Read())
                        rows.Add(Enumerable.Range(0, reader.FieldCount).Select(reader.GetValue).ToArray());
                    sheets.Add(new Worksheet(reader.Name, rows));
                }
                while (reader.NextResult());
            }
            return new Workbook(new Sheets(sheets));
        }
    }

    public class Workbook
    {
        internal Workbook(Sheets sheets)
        {
            Worksheets = sheets;
        }

        public Sheets Worksheets { get; private set; }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
        }
    }

    public class Sheets
    {
        private readonly List<Worksheet> sheets;

        internal Sheets(List<Worksheet> sheets)
        {
            this.sheets = sheets;
        }

        public int Count
        {
            get { return sheets.Count; }
        }

        /// <summary>A sheet by its 1-based index or by its name.</summary>
        public object this[object index]
        {
            get { return index is string ? sheets.Single(s => s.Name == (string)index) : sheets[Convert.ToInt32(index) - 1]; }
        }
    }

    public class Worksheet
    {
        private readonly List<object[]> rows;

        internal Worksheet(string name, List<object[]> rows)
        {
            Name = name;
            this.rows = rows;
            Cells = new Range(this, 1, 1, rows.Count, rows.Count == 0 ? 0 : rows.Max(r => r.Length));
        }

        public string Name { get; private set; }
        public Range Cells { get; private set; }

        /// <summary>From A1 to the last row and column that hold a value.</summary>
        public Range UsedRange
        {
            get { return Cells; }
        }

        internal object Value(int row, int column)
        {
            return row <= rows.Count && column <= rows[row - 1].Length ? rows[row - 1][column - 1] : null;
        }
    }

    /// <summary>A block of cells; indexing it gives one cell, counted from its top-left corner.</summary>
    public class Range
    {
        private readonly Worksheet sheet;
        private readonly int row, column, rowCount, columnCount;
        private readonly string counted;

        internal Range(Worksheet sheet, int row, int column, int rowCount, int columnCount, string counted = "Cells")
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
            this.rowCount = rowCount;
            this.columnCount = columnCount;
            this.counted = counted;
        }

        public object this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(sheet, row + Convert.ToInt32(RowIndex) - 1, column + Convert.ToInt32(ColumnIndex) - 1, 1, 1); }
        }

        public Range Rows
        {
            get { return new Range(sheet, row, column, rowCount, columnCount, "Rows"); }
        }

        public Range Columns
        {
            get { return new Range(sheet, row, column, rowCount, columnCount, "Columns"); }
        }

        /// <summary>The number of cells, or of rows or columns when the range came from Rows or Columns.</summary>
        public int Count
        {
            get { return counted == "Rows" ? rowCount : counted == "Columns" ? columnCount : rowCount * columnCount; }
        }

        /// <summary>The value of the block's top-left cell.</summary>
        public object Value2
        {
            get { return sheet.Value(row, column); }
        }
    }
}
