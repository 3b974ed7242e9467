using System;
using System.Drawing;
using System.Globalization;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;

namespace MelraDex.Core.Helpers
{
    using System.Text;
    using Syncfusion.XlsIO;
    using MelraDex.Core.Properties;

    /// <summary>
    /// Helpers that lay out shared spreadsheet parts such as the summary header and the
    /// search-option columns.
    /// </summary>
    public class ExcelUtility
    {
       public const string CustomizedText = "Customized";

        /// <summary>
        /// This function renders the Header for the excel sheet containing information about the site
        /// and the person who created report
        /// </summary>
        /// <param name="workSheet">Excel worksheet</param>
        /// <param name="siteName">Name of the Site</param>
        /// <param name="createdDate">The date on which the report was created</param>
        /// <param name="user">UserName of the person who created the repoprt</param>
        /// <param name="title">Title for the excel file</param>
        public void RenderSummaryHeader(IWorksheet workSheet, string siteName, DateTime createdDate, string user, string title)
        {

            // Rename for first sheet
            workSheet.Name = "Summary";
            //Set white background
            workSheet.Range[1, 1, 100, 100].BorderInside(ExcelLineStyle.Thin, Color.White);
            // narrow first column
            workSheet.Range["A1"].ColumnWidth = 2;

            // Variable for description message
            StringBuilder message = new StringBuilder();

            // Insert CN.jpg
            workSheet.Pictures.AddPicture(2, 2, 5, 6, Resources.CN);

            //Append Description
            message.Append("Generated on " + createdDate.ToString("D", DateTimeFormatInfo.CurrentInfo));

            //Append user if passed
            if (!string.IsNullOrEmpty(user))
            {
                // The by-clause is left out when no user is given, so the line reads "Generated on
                // <date>."
                message.Append(" by " + user);
            }
            message.Append(".");

            // Populate title of Site
            workSheet.Range["B6"].CellStyle.Font.Bold = true;
            // The site name goes in B6, below the logo, which spans rows 2 to 5 and columns 2 to
            // 6.
            workSheet.Range["B6"].CellStyle.Font.Size = 12;
            workSheet.Range["B6"].Value = siteName;

            // Populate Generated on
            workSheet.Range["B7"].CellStyle.Font.Italic = true;
            // The date uses the current thread culture's long date pattern, so the text varies by
            // server locale.
            workSheet.Range["B7"].CellStyle.Font.Size = 10;
            workSheet.Range["B7"].CellStyle.Font.Color = ExcelKnownColors.Grey_80_percent;
            workSheet.Range["B7"].Value = message.ToString();

            // Populate tile
            workSheet.Range["B9"].CellStyle.Font.Bold = true;
            workSheet.Range["B9"].CellStyle.Font.Size = 16;
            workSheet.Range["B9"].CellStyle.Font.Underline = ExcelUnderline.Single;
            // title must not be null, or ToString throws.
            workSheet.Range["B9"].Value = title.ToString();

        }

        /// <summary>
        /// Names the sheet after the search group and writes six headers in columns 1 to 6. Excel
        /// caps sheet names at 31 characters, so longer names are cut to fit, and bans some
        /// symbols, so unusual group names may be rejected on assignment.
        /// </summary>
        public void PrepareSearchOptionsExcel(IWorksheet workSheet, SearchGroup searchGroup)
        {
            var i = 1;
            var productService = ServiceFactory.CreateService<ProductService>();
            // Prepare the spreadsheet
            var sheetName = string.Format("Search Options for {0}({1})", searchGroup.Name, searchGroup.Id);
            workSheet.Name = sheetName.Length > 31 ? sheetName.Substring(0, 31) : sheetName;
            productService.PopulateColumnHeader(workSheet, i++, "Id");
            productService.PopulateColumnHeader(workSheet, i++, "Name");
            productService.PopulateColumnHeader(workSheet, i++, "Sort Order");
            productService.PopulateColumnHeader(workSheet, i++, "Enabled");
            productService.PopulateColumnHeader(workSheet, i++, "Parent Group");
            // The last header uses i without incrementing it, because no column follows.
            productService.PopulateColumnHeader(workSheet, i, "Parent Options");

            
        }
    }
}
