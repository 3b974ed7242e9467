// Stand-in for Syncfusion.XlsIO (paid licence, not used): the enumerations this project passes,
// written from this project's calls; the work is done by ClosedXML. See README, "stubs/".
namespace Syncfusion.XlsIO
{
    /// <summary>
    /// File format asked of a workbook. The stand-in records it; ClosedXML always writes the
    /// Office Open XML (xlsx) format, whatever the value.
    /// </summary>
    public enum ExcelVersion
    {
        Excel97to2003,
        Excel2007
    }

    /// <summary>
    /// How a file is opened. Automatic: the format is taken from the file's content.
    /// </summary>
    public enum ExcelOpenType
    {
        Automatic
    }

    /// <summary>
    /// Horizontal alignment of a cell.
    /// </summary>
    public enum ExcelHAlign
    {
        HAlignLeft,
        HAlignCenter
    }

    /// <summary>
    /// Vertical alignment of a cell.
    /// </summary>
    public enum ExcelVAlign
    {
        VAlignTop
    }

    /// <summary>
    /// Underline of a font.
    /// </summary>
    public enum ExcelUnderline
    {
        Single
    }

    /// <summary>
    /// Line style of a cell border.
    /// </summary>
    public enum ExcelLineStyle
    {
        Thin
    }

    /// <summary>
    /// Colours of the spreadsheet's indexed palette; each value is its palette index.
    /// </summary>
    public enum ExcelKnownColors
    {
        Grey_25_percent = 22,
        Lime = 50,
        Grey_40_percent = 55,
        Grey_80_percent = 63
    }
}
