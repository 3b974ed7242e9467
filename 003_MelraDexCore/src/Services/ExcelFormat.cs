/*
 * Spreadsheet formats: None 0, then Xls 1 and Xlsx 2 implicitly.
 */
namespace MelraDex.Core.Services
{
    public enum ExcelFormat
    {
        None = 0, 
        Xls, 
        Xlsx
    }
}
