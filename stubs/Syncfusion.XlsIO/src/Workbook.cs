// Stand-in for Syncfusion.XlsIO (paid licence, not used): workbook and its worksheet list, written
// from this project's calls; the work is done by ClosedXML (XLWorkbook). See README, "stubs/".
using System;
using System.IO;
using ClosedXML.Excel;

namespace Syncfusion.XlsIO
{
    /// <summary>
    /// A workbook: its worksheets, the format asked for, saving and closing.
    /// </summary>
    public interface IWorkbook
    {
        IWorksheets Worksheets { get; }

        /// <summary>
        /// The format asked for. The stand-in keeps the value only: the file written is always in
        /// the Office Open XML (xlsx) format, which ClosedXML writes.
        /// </summary>
        ExcelVersion Version { get; set; }

        /// <summary>
        /// Writes the workbook to the file, replacing a file already there.
        /// </summary>
        void SaveAs(string fileName);

        /// <summary>
        /// Releases the workbook; it can't be used afterwards.
        /// </summary>
        void Close();
    }

    /// <summary>
    /// The worksheets of a workbook, in tab order, indexed from 0.
    /// </summary>
    public interface IWorksheets
    {
        IWorksheet this[int index] { get; }

        /// <summary>
        /// Adds an empty worksheet with the given name after the last one.
        /// </summary>
        IWorksheet Create(string name);
    }

    internal class Workbook : IWorkbook, IWorksheets
    {
        private readonly ExcelApplication _application;
        private XLWorkbook _book;

        internal Workbook(ExcelApplication application, XLWorkbook book, ExcelVersion version)
        {
            _application = application;
            _book = book;
            Version = version;
        }

        public ExcelVersion Version { get; set; }

        public IWorksheets Worksheets
        {
            get { return this; }
        }

        public IWorksheet this[int index]
        {
            get
            {
                if (index < 0 || index >= Book.Worksheets.Count)
                {
                    throw new ArgumentOutOfRangeException("index", index, "The workbook has " + Book.Worksheets.Count + " worksheet(s).");
                }

                // ClosedXML counts sheet positions from 1.
                return new Worksheet(Book.Worksheet(index + 1));
            }
        }

        public IWorksheet Create(string name)
        {
            return new Worksheet(Book.AddWorksheet(name));
        }

        public void SaveAs(string fileName)
        {
            // The workbook is built in memory first: a workbook that can't be written leaves no
            // half-written file behind, and only file-system errors come from the write itself.
            byte[] content;
            using (var buffer = new MemoryStream())
            {
                try
                {
                    Book.SaveAs(buffer);
                }
                catch (Exception exception)
                {
                    throw new ExcelWorkbookNotSavedException("The workbook could not be saved to '" + fileName + "': " + exception.Message, exception);
                }

                content = buffer.ToArray();
            }

            File.WriteAllBytes(fileName, content);
        }

        public void Close()
        {
            if (_book != null)
            {
                _book.Dispose();
                _book = null;
                _application.Forget(this);
            }
        }

        private XLWorkbook Book
        {
            get
            {
                if (_book == null)
                {
                    throw new ObjectDisposedException("IWorkbook", "The workbook has been closed.");
                }

                return _book;
            }
        }
    }
}
