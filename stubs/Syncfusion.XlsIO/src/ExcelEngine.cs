// Stand-in for Syncfusion.XlsIO (paid licence, not used): the engine, application and workbook list,
// written from this project's calls; the work is done by ClosedXML. See README, "stubs/".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    /// <summary>
    /// Entry point: holds the application whose workbooks it creates or opens, and closes them all
    /// when disposed.
    /// </summary>
    public class ExcelEngine : IDisposable
    {
        private readonly ExcelApplication _application = new ExcelApplication();

        /// <summary>
        /// The application that creates and opens workbooks.
        /// </summary>
        public IApplication Excel
        {
            get { return _application; }
        }

        /// <summary>
        /// Closes every workbook that this engine created or opened and still holds open.
        /// </summary>
        public void Dispose()
        {
            _application.CloseAll();
        }
    }

    /// <summary>
    /// The spreadsheet application of an <see cref="ExcelEngine"/>.
    /// </summary>
    public interface IApplication
    {
        IWorkbooks Workbooks { get; }
    }

    /// <summary>
    /// The workbooks of an application.
    /// </summary>
    public interface IWorkbooks
    {
        /// <summary>
        /// A new workbook with three empty worksheets, named Sheet1 to Sheet3.
        /// </summary>
        IWorkbook Create();

        /// <summary>
        /// A new workbook with the given number of empty worksheets, named Sheet1, Sheet2...
        /// </summary>
        IWorkbook Create(int sheetsQuantity);

        /// <summary>
        /// Reads the workbook stored in a file. Only the Office Open XML formats (xlsx, xlsm) can
        /// be read; any other content fails with the reader's exception.
        /// </summary>
        IWorkbook Open(string fileName, ExcelOpenType openType);
    }

    internal class ExcelApplication : IApplication, IWorkbooks
    {
        private const int DefaultSheetCount = 3;

        private readonly List<Workbook> _workbooks = new List<Workbook>();

        public IWorkbooks Workbooks
        {
            get { return this; }
        }

        public IWorkbook Create()
        {
            return Create(DefaultSheetCount);
        }

        public IWorkbook Create(int sheetsQuantity)
        {
            if (sheetsQuantity < 1)
            {
                throw new ArgumentOutOfRangeException("sheetsQuantity", "A workbook needs at least one worksheet.");
            }

            var book = new XLWorkbook();
            for (int i = 1; i <= sheetsQuantity; i++)
            {
                book.AddWorksheet("Sheet" + i.ToString(CultureInfo.InvariantCulture));
            }

            return Register(new Workbook(this, book, ExcelVersion.Excel97to2003));
        }

        public IWorkbook Open(string fileName, ExcelOpenType openType)
        {
            // The file is read whole first, so it is not held open (and can be moved or deleted)
            // while the workbook is in use.
            var content = new MemoryStream(File.ReadAllBytes(fileName));
            var book = new XLWorkbook(content);
            return Register(new Workbook(this, book, ExcelVersion.Excel2007));
        }

        internal void Forget(Workbook workbook)
        {
            _workbooks.Remove(workbook);
        }

        internal void CloseAll()
        {
            foreach (Workbook workbook in _workbooks.ToArray())
            {
                workbook.Close();
            }
        }

        private Workbook Register(Workbook workbook)
        {
            _workbooks.Add(workbook);
            return workbook;
        }
    }
}
