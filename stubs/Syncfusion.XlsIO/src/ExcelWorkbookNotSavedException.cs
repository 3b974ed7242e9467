// Stand-in for Syncfusion.XlsIO (paid licence, not used): the error raised when a workbook cannot be
// written, written from this project's calls; the work is done by ClosedXML. See README, "stubs/".
using System;

namespace Syncfusion.XlsIO
{
    /// <summary>
    /// Raised by <see cref="IWorkbook.SaveAs"/> when the workbook itself cannot be written (for
    /// example a workbook left without any worksheet). Errors of the file system (no permission,
    /// missing folder) are not wrapped: they reach the caller as they are.
    /// </summary>
    [Serializable]
    public class ExcelWorkbookNotSavedException : Exception
    {
        public ExcelWorkbookNotSavedException(string message)
            : base(message)
        {
        }

        public ExcelWorkbookNotSavedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
