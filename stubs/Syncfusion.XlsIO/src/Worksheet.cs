// Stand-in for Syncfusion.XlsIO (paid licence, not used): worksheet and its pictures, written from
// this project's calls; the work is done by ClosedXML (IXLWorksheet). See README, "stubs/".
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    /// <summary>
    /// One worksheet. Rows and columns are counted from 1, as in the spreadsheet.
    /// </summary>
    public interface IWorksheet
    {
        /// <summary>
        /// The tab name. The spreadsheet's rules apply: at most 31 characters, none of : \ / ? * [ ],
        /// unique in the workbook; a name that breaks them is rejected with an ArgumentException.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// The whole sheet; its indexers give cells and ranges: Range[row, column],
        /// Range[firstRow, firstColumn, lastRow, lastColumn], Range["B6"] or Range["A1:C3"].
        /// </summary>
        IRange Range { get; }

        /// <summary>
        /// The columns from column 1 to the last column that holds a value or a format, indexed
        /// from 0: Columns[0] is column 1.
        /// </summary>
        IRange[] Columns { get; }

        IPictures Pictures { get; }

        /// <summary>
        /// Deletes the worksheet from its workbook; the sheets after it move one place forward.
        /// </summary>
        void Remove();
    }

    /// <summary>
    /// The pictures of a worksheet.
    /// </summary>
    public interface IPictures
    {
        /// <summary>
        /// Places the image over the cells from (topRow, leftColumn) to (bottomRow, rightColumn),
        /// both corners included, stretched to cover them.
        /// </summary>
        void AddPicture(int topRow, int leftColumn, int bottomRow, int rightColumn, Image image);
    }

    internal class Worksheet : IWorksheet, IPictures
    {
        private readonly IXLWorksheet _sheet;

        internal Worksheet(IXLWorksheet sheet)
        {
            _sheet = sheet;
        }

        public string Name
        {
            get { return _sheet.Name; }
            set { _sheet.Name = value; }
        }

        public IRange Range
        {
            get { return new Range(_sheet, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber, RangeKind.Cells); }
        }

        public IRange[] Columns
        {
            get
            {
                IXLColumn lastColumn = _sheet.LastColumnUsed(XLCellsUsedOptions.All);
                int count = lastColumn == null ? 0 : lastColumn.ColumnNumber();
                var columns = new IRange[count];
                for (int i = 0; i < count; i++)
                {
                    columns[i] = new Range(_sheet, 1, i + 1, XLHelper.MaxRowNumber, i + 1, RangeKind.EntireColumn);
                }

                return columns;
            }
        }

        public IPictures Pictures
        {
            get { return this; }
        }

        public void Remove()
        {
            _sheet.Delete();
        }

        public void AddPicture(int topRow, int leftColumn, int bottomRow, int rightColumn, Image image)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            var content = new MemoryStream();
            image.Save(content, ImageFormat.Png);
            content.Position = 0;

            // The picture's lower right corner sits at the top left of the cell after the last
            // covered row and column, so that the last row and column are covered whole.
            _sheet.AddPicture(content)
                .MoveTo(_sheet.Cell(topRow, leftColumn), _sheet.Cell(bottomRow + 1, rightColumn + 1));
        }
    }
}
