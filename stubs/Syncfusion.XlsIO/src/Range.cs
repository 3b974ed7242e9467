// Stand-in for Syncfusion.XlsIO (paid licence, not used): cells and ranges of a worksheet, written
// from this project's calls; the work is done by ClosedXML (IXLCell, IXLRange). See README, "stubs/".
using System;
using System.Drawing;
using System.Globalization;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    /// <summary>
    /// A cell, a block of cells, or whole rows or columns of a worksheet. Rows and columns are
    /// counted from 1. Reading a value reads the first cell; writing one writes every cell.
    /// </summary>
    public interface IRange
    {
        /// <summary>
        /// The cell at (row, column) of the worksheet.
        /// </summary>
        IRange this[int row, int column] { get; }

        /// <summary>
        /// The block from (row, column) to (lastRow, lastColumn) of the worksheet.
        /// </summary>
        IRange this[int row, int column, int lastRow, int lastColumn] { get; }

        /// <summary>
        /// The cell or block at an A1-style address of the worksheet, e.g. "B6" or "A1:C3".
        /// </summary>
        IRange this[string name] { get; }

        /// <summary>
        /// The value as text. Written text is taken as it would be typed into a cell: "=..." is a
        /// formula, a leading apostrophe keeps the rest as text, a plain number ("12", "12.5") is
        /// stored as a number, TRUE / FALSE as a logical value, anything else as text. Cells in
        /// text format ("@") keep every value as text. Read back: a formula as "=...", a number in
        /// invariant notation, a logical value as TRUE / FALSE, a date in the current culture, an
        /// empty cell as "".
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// The text shown. Written text is always stored as text, without conversion.
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// The cell's date and time (DateTime.MinValue when the cell holds no date).
        /// </summary>
        DateTime DateTime { get; set; }

        /// <summary>
        /// The number format code, e.g. "@" for text or "MM/dd/yyyy hh:mm:ss".
        /// </summary>
        string NumberFormat { get; set; }

        /// <summary>
        /// Horizontal alignment of the cells (write only here).
        /// </summary>
        ExcelHAlign HorizontalAlignment { set; }

        /// <summary>
        /// Width of the range's columns, in characters.
        /// </summary>
        double ColumnWidth { get; set; }

        /// <summary>
        /// The whole rows that the range spans.
        /// </summary>
        IRange EntireRow { get; }

        /// <summary>
        /// The whole columns that the range spans.
        /// </summary>
        IRange EntireColumn { get; }

        IStyle CellStyle { get; }

        /// <summary>
        /// Draws the borders between the range's cells (not around it) in the given line style and
        /// colour.
        /// </summary>
        void BorderInside(ExcelLineStyle borderLine, Color borderColor);
    }

    /// <summary>
    /// The format of a range's cells.
    /// </summary>
    public interface IStyle
    {
        IFont Font { get; }

        /// <summary>
        /// Fill (background) colour of the cells (write only here).
        /// </summary>
        ExcelKnownColors ColorIndex { set; }

        string NumberFormat { get; set; }

        /// <summary>
        /// Horizontal alignment of the cells (write only here).
        /// </summary>
        ExcelHAlign HorizontalAlignment { set; }

        /// <summary>
        /// Vertical alignment of the cells (write only here).
        /// </summary>
        ExcelVAlign VerticalAlignment { set; }
    }

    /// <summary>
    /// The font of a range's cells.
    /// </summary>
    public interface IFont
    {
        bool Bold { get; set; }

        bool Italic { get; set; }

        /// <summary>
        /// Size in points.
        /// </summary>
        double Size { get; set; }

        /// <summary>
        /// Font colour (write only here).
        /// </summary>
        ExcelKnownColors Color { set; }

        /// <summary>
        /// Underline style (write only here).
        /// </summary>
        ExcelUnderline Underline { set; }
    }

    internal enum RangeKind
    {
        Cells,
        EntireRow,
        EntireColumn
    }

    internal class Range : IRange, IStyle, IFont
    {
        private const string TextFormat = "@";
        private const int TextFormatId = 49;

        private readonly IXLWorksheet _sheet;
        private readonly int _row;
        private readonly int _column;
        private readonly int _lastRow;
        private readonly int _lastColumn;
        private readonly RangeKind _kind;

        internal Range(IXLWorksheet sheet, int row, int column, int lastRow, int lastColumn, RangeKind kind)
        {
            if (row < 1 || column < 1 || lastRow < row || lastColumn < column
                || lastRow > XLHelper.MaxRowNumber || lastColumn > XLHelper.MaxColumnNumber)
            {
                throw new ArgumentOutOfRangeException("row", string.Format(CultureInfo.InvariantCulture,
                    "Invalid range: rows {0} to {1}, columns {2} to {3} (rows and columns count from 1).", row, lastRow, column, lastColumn));
            }

            _sheet = sheet;
            _row = row;
            _column = column;
            _lastRow = lastRow;
            _lastColumn = lastColumn;
            _kind = kind;
        }

        public IRange this[int row, int column]
        {
            get { return new Range(_sheet, row, column, row, column, RangeKind.Cells); }
        }

        public IRange this[int row, int column, int lastRow, int lastColumn]
        {
            get { return new Range(_sheet, row, column, lastRow, lastColumn, RangeKind.Cells); }
        }

        public IRange this[string name]
        {
            get
            {
                IXLRangeAddress address = _sheet.Range(name).RangeAddress;
                return new Range(_sheet, address.FirstAddress.RowNumber, address.FirstAddress.ColumnNumber,
                    address.LastAddress.RowNumber, address.LastAddress.ColumnNumber, RangeKind.Cells);
            }
        }

        public string Value
        {
            get { return ReadValue(FirstCell); }
            set
            {
                foreach (IXLCell cell in Cells.Cells())
                {
                    WriteValue(cell, value);
                }
            }
        }

        public string Text
        {
            get
            {
                IXLCell cell = FirstCell;
                if (cell.DataType == XLDataType.DateTime)
                {
                    // Shown as Value shows it: ClosedXML's formatter printed dates as serial numbers.
                    return ReadValue(cell);
                }

                if (cell.HasFormula || cell.DataType != XLDataType.Text)
                {
                    try
                    {
                        return cell.GetFormattedString();
                    }
                    catch (Exception)
                    {
                        // A format the formatter can't apply: show the plain value instead.
                        return ReadValue(cell);
                    }
                }

                return cell.GetString();
            }
            set
            {
                foreach (IXLCell cell in Cells.Cells())
                {
                    cell.SetValue<string>(value ?? string.Empty);
                }
            }
        }

        public DateTime DateTime
        {
            get
            {
                IXLCell cell = FirstCell;
                return cell.DataType == XLDataType.DateTime && !cell.IsEmpty() ? cell.GetDateTime() : DateTime.MinValue;
            }
            set
            {
                foreach (IXLCell cell in Cells.Cells())
                {
                    cell.SetValue<DateTime>(value);
                }
            }
        }

        public string NumberFormat
        {
            get { return Style.NumberFormat.Format; }
            set { Style.NumberFormat.Format = value; }
        }

        public ExcelHAlign HorizontalAlignment
        {
            set
            {
                switch (value)
                {
                    case ExcelHAlign.HAlignCenter:
                        Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                        break;
                    default:
                        Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left;
                        break;
                }
            }
        }

        public ExcelVAlign VerticalAlignment
        {
            // VAlignTop is the one value this project uses.
            set { Style.Alignment.Vertical = XLAlignmentVerticalValues.Top; }
        }

        public double ColumnWidth
        {
            get { return _sheet.Column(_column).Width; }
            set { _sheet.Columns(_column, _lastColumn).Width = value; }
        }

        public IRange EntireRow
        {
            get { return new Range(_sheet, _row, 1, _lastRow, XLHelper.MaxColumnNumber, RangeKind.EntireRow); }
        }

        public IRange EntireColumn
        {
            get { return new Range(_sheet, 1, _column, XLHelper.MaxRowNumber, _lastColumn, RangeKind.EntireColumn); }
        }

        public IStyle CellStyle
        {
            get { return this; }
        }

        public IFont Font
        {
            get { return this; }
        }

        public ExcelKnownColors ColorIndex
        {
            set { Style.Fill.BackgroundColor = XLColor.FromIndex((int)value); }
        }

        public bool Bold
        {
            get { return Style.Font.Bold; }
            set { Style.Font.Bold = value; }
        }

        public bool Italic
        {
            get { return Style.Font.Italic; }
            set { Style.Font.Italic = value; }
        }

        public double Size
        {
            get { return Style.Font.FontSize; }
            set { Style.Font.FontSize = value; }
        }

        ExcelKnownColors IFont.Color
        {
            set { Style.Font.FontColor = XLColor.FromIndex((int)value); }
        }

        public ExcelUnderline Underline
        {
            // Single is the one value this project uses.
            set { Style.Font.Underline = XLFontUnderlineValues.Single; }
        }

        public void BorderInside(ExcelLineStyle borderLine, Color borderColor)
        {
            IXLBorder border = Style.Border;
            // Thin is the one line style this project uses.
            border.InsideBorder = XLBorderStyleValues.Thin;
            border.InsideBorderColor = XLColor.FromColor(borderColor);
        }

        private IXLRange Cells
        {
            get { return _sheet.Range(_row, _column, _lastRow, _lastColumn); }
        }

        private IXLCell FirstCell
        {
            get { return _sheet.Cell(_row, _column); }
        }

        /// <summary>
        /// Whole rows and columns take the format as row or column format, so that cells written
        /// later get it too.
        /// </summary>
        private IXLStyle Style
        {
            get
            {
                switch (_kind)
                {
                    case RangeKind.EntireRow:
                        return _sheet.Rows(_row, _lastRow).Style;
                    case RangeKind.EntireColumn:
                        return _sheet.Columns(_column, _lastColumn).Style;
                    default:
                        return Cells.Style;
                }
            }
        }

        private static string ReadValue(IXLCell cell)
        {
            if (cell.HasFormula)
            {
                return "=" + cell.FormulaA1;
            }

            if (cell.IsEmpty())
            {
                return string.Empty;
            }

            switch (cell.DataType)
            {
                case XLDataType.Number:
                    return cell.GetDouble().ToString(CultureInfo.InvariantCulture);
                case XLDataType.Boolean:
                    return cell.GetBoolean() ? "TRUE" : "FALSE";
                case XLDataType.DateTime:
                    DateTime date = cell.GetDateTime();
                    return date.TimeOfDay == TimeSpan.Zero ? date.ToShortDateString() : date.ToString(CultureInfo.CurrentCulture);
                case XLDataType.TimeSpan:
                    return cell.GetTimeSpan().ToString();
                default:
                    return cell.GetString();
            }
        }

        private static void WriteValue(IXLCell cell, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                cell.SetValue<string>(string.Empty);
                return;
            }

            if (cell.Style.NumberFormat.Format == TextFormat || cell.Style.NumberFormat.NumberFormatId == TextFormatId)
            {
                cell.SetValue<string>(value);
                return;
            }

            if (value[0] != '\'' && cell.Style.IncludeQuotePrefix)
            {
                cell.Style.IncludeQuotePrefix = false;
            }

            if (value.Length > 1 && value[0] == '=')
            {
                cell.FormulaA1 = value.Substring(1);
                return;
            }

            if (value[0] == '\'')
            {
                cell.SetValue<string>(value.Substring(1));
                cell.Style.IncludeQuotePrefix = true;
                return;
            }

            // Only a number written in its plain form becomes a number, so that text such as
            // "00123" or "1.50" keeps its exact characters.
            double number;
            if (double.TryParse(value, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out number)
                && number.ToString(CultureInfo.InvariantCulture) == value)
            {
                cell.SetValue<double>(number);
                return;
            }

            if (string.Equals(value, "TRUE", StringComparison.OrdinalIgnoreCase) || string.Equals(value, "FALSE", StringComparison.OrdinalIgnoreCase))
            {
                cell.SetValue<bool>(string.Equals(value, "TRUE", StringComparison.OrdinalIgnoreCase));
                return;
            }

            cell.SetValue<string>(value);
        }
    }
}
