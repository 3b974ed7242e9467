/*
 * Serves spider and bot traffic management: most members pass straight through to DAOs for IP
 * addresses, user agents, IP groups, spider settings and spider page views, and two of them wrap
 * multi-table writes in a transaction. GetSpiderInformation fetches traffic-analysis JSON from a
 * remote service and keeps the result in _analysisData. GetCurrentTrafficAnalysisData reads that
 * cached value, so it needs a prior GetSpiderInformation call on the same instance. The Excel part
 * groups the analysis data by site and writes one worksheet per site, with one row per fixed URL
 * under each requesting IP. The finished workbook is saved to a temp folder and its physical path
 * is returned.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Transactions;
using System.Web;
using Newtonsoft.Json;
using NLog;
using Syncfusion.XlsIO;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Dto;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;
using MelraDex.Core.Web.Dto.TemplatesDownload;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Implements ISpiderService on top of ServiceBase, which supplies the Log used in
    /// GetSpiderInformation.
    /// </summary>
    public class SpiderManagementService : ServiceBase, ISpiderService
    {
        /// <summary>
        /// Product and site services are created once per instance; the Excel report uses them for
        /// the workbook version and for site names.
        /// </summary>
        private readonly ProductService _productService = ServiceFactory.CreateService<ProductService>();
        private readonly SiteService _siteService = ServiceFactory.CreateService<SiteService>();
        /// <summary>
        /// Holds the result of the last GetSpiderInformation call; it stays null on a new instance
        /// until that call runs.
        /// </summary>
        private TrafficAnalysisDto _analysisData;

        #region Constants

        /// <summary>
        /// App-relative folder handed to PathHelper.EnsurePhysicalPath when the spider report file
        /// is saved.
        /// </summary>
        public const string FileSaveVirtualPath = "~/Platform/Excel/Temp";

        /// <summary>
        /// Column header texts for the per-site report sheets; the report builds its header arrays
        /// from these, so their order sets the column layout.
        /// </summary>
        public const string IpAddressHeader = "IP Address";
        public const string FixedURLHeader = "Fixed URL";
        public const string FixedUrlCountHeader = "Count";
        public const string UserAgentsHeader = "User Agents";
        public const string LatestTimeStamp = "Latest Time Stamp";
        public const string CountForSiteHeader = "Count For Site";
        public const string TotalCountHeader = "Total Count";
        public const string IpGroupHeader = "Ip Group";
        public const string DescriptionHeader = "Description";
        public const string IpNumericHeader = "IP numeric";
        /// <summary>
        /// Start of every saved spider report file name.
        /// </summary>
        public const string FileNamePrefix = "Spider_Activity_";

        #endregion

        #region ISpiderService Implementation

        public IPAddressCollection GetIPAddressCollection(BlockedStatus blockedStatus)
        {
            return DaoFactory.CreateDao<IRequestIPAddressDao>().GetIPCollectionByType(blockedStatus);
        }

        public IPAddressCollection GetAllIPAddressCollection()
        {
            return DaoFactory.CreateDao<IRequestIPAddressDao>().GetAllIPAddresses();
        }

        public RequestIPAddress GetIPAddress(int id)
        {
            return DaoFactory.CreateDao<IRequestIPAddressDao>().GetById(id);
        }

        public void DeleteIPAddressById(int id)
        {
            DaoFactory.CreateDao<IRequestIPAddressDao>().DeleteById(id);
        }

        public void SaveIPAddress(RequestIPAddress ipAddress)
        {
            DaoFactory.CreateDao<IRequestIPAddressDao>().SaveAndClearAllSiteCache(ipAddress);
        }

        public UserAgent GetUserAgent(int id)
        {
            return DaoFactory.CreateDao<IUserAgentDao>().GetById(id);
        }

        public void DeleteUserAgentById(int id)
        {
            DaoFactory.CreateDao<IUserAgentDao>().DeleteById(id);
        }

        public void SaveUserAgent(UserAgent userAgent)
        {
            DaoFactory.CreateDao<IUserAgentDao>().Save(userAgent);
        }

        public RequestIPGroup GetRequestIPGroup(int id)
        {
            return DaoFactory.CreateDao<IRequestIPGroupDao>().GetById(id);
        }

        public void DeleteRequestIPGroupById(int id)
        {
            // The ambient transaction makes both deletes commit together; if either throws,
            // Complete is skipped and the scope rolls back.
            using (var ts = new TransactionScope())
            {
                // Settings for the group are deleted before the group row itself, so nothing is
                // left pointing at a removed group.
                DaoFactory.CreateDao<ISpiderSettingDao>().DeleteSpiderSettingBySpiderIpGroupId(id);
                DaoFactory.CreateDao<IRequestIPGroupDao>().DeleteById(id);
                ts.Complete();
            }
        }

        public void SaveIPAddressGroup(RequestIPGroup requestIPGroup, SpiderSettingCollection settingCollection)
        {
            var spiderSettingDao = DaoFactory.CreateDao<ISpiderSettingDao>();
            using (var ts = new TransactionScope())
            {
                // The group is saved first so that its Id can be stamped on each setting below; an
                // empty settings collection saves only the group.
                DaoFactory.CreateDao<IRequestIPGroupDao>().Save(requestIPGroup);
                foreach (SpiderSetting item in settingCollection)
                {
                    // Every setting is reassigned to this group, whatever IpGroupId it carried
                    // before.
                    item.IpGroupId = requestIPGroup.Id;
                    spiderSettingDao.Save(item);
                }
                ts.Complete();
            }
        }

        public Dictionary<string,RequestIPAddress> GetRequestIPAddresses()
        {
            return DaoFactory.CreateDao<IRequestIPAddressDao>().GetRequestIPAddresses();
        }

        public UserAgentCollection GetAllUserAgents()
        {
            return DaoFactory.CreateDao<IUserAgentDao>().GetAllUserAgents();
        }

        public IPGroupCollection GetAllIPAddressGroups()
        {
            return DaoFactory.CreateDao<IRequestIPGroupDao>().GetAllIPAddressGroups();
        }

        public IPAddressCollection GetIPAddressesByGroup(int groupId)
        {
            return DaoFactory.CreateDao<IRequestIPAddressDao>().GetIPCollectionByGroup(groupId);
            
        }

        public IPAddressGroupCountCollection GetIPAddressesGroupCount(int pageSize, int pageIndex, string sortBy, string sortOrder)
        {
            return DaoFactory.CreateDao<IRequestIPGroupDao>().GetIPAddressGroupCount(pageSize, pageIndex, sortBy, sortOrder);
        }

        public IPAddressGroupCountCollection GetIPAddressesGroupCountWithPaging(int pageSize, int pageIndex)
        {
            return DaoFactory.CreateDao<IRequestIPGroupDao>().GetIPAddressGroupCountWithPaging(pageSize, pageIndex);
        }

        public IPAddressCollection GetIPAddressesUngrouped(int pageSize, int pageIndex, string sortBy, string sortOrder)
        {
            return DaoFactory.CreateDao<IRequestIPAddressDao>().GetIPCollectionUngrouped(pageSize, pageIndex, sortBy, sortOrder);
        }

        public IPAddressCollection GetIPAddressesUngroupedWithPaging(int pageSize, int pageIndex)
        {
            return DaoFactory.CreateDao<IRequestIPAddressDao>().GetIPCollectionUngroupedWithPaging(pageSize, pageIndex);
        }

        public IPAddressCollection GetIPCollectionByGroupWithPagingSorting(int groupId, int pageSize, int pageIndex, string sortBy, string sortOrder)
        {
            return DaoFactory.CreateDao<IRequestIPAddressDao>().GetIPCollectionByGroupWithPagingSorting(groupId, pageSize, pageIndex, sortBy, sortOrder);
        }

        public IPAddressCollection GetIPCollectionByGroupWithPaging(int groupId, int pageSize, int pageIndex)
        {
            return DaoFactory.CreateDao<IRequestIPAddressDao>().GetIPCollectionByGroupWithPaging(groupId, pageSize, pageIndex);            
        }

        public RequestIPAddress GetRequestIPAddress(string ip)
        {
            return DaoFactory.CreateDao<IRequestIPAddressDao>().GetRequestIPAddress(ip);
        }

        public SpiderSettingCollection GetSpiderSettingByGroupId(int ipGroupId)
        {
            return DaoFactory.CreateDao<ISpiderSettingDao>().GetSpiderSettingByGroupId(ipGroupId);
        }

        public IPAddressCollection GetIPCollectionByStatusDateGroupWithPaging(BlockedStatus blockedStatus, int ipGroupId, DateTime? startDate, DateTime? endDate, int pageIndex, int pageSize, string ipAddress, long ipNumeric)
        {
            return DaoFactory.CreateDao<IRequestIPAddressDao>().GetIPCollectionByStatusDateGroupWithPaging(blockedStatus, ipGroupId, startDate, endDate, pageIndex, pageSize, ipAddress, ipNumeric);
        }

        public string GetAccessDeniedErrorCode(BlockedCategory blockedCategory, string ipAddress, int siteId)
        {
            var errorCode = new StringBuilder();
            // Builds "category-ipnumber-timestamp-site". D3 zero-pads to at least three digits, so
            // category 7 gives "007" and site 42 gives "042", while site 1234 stays "1234".
            errorCode.Append(((int)blockedCategory).ToString("D3", CultureInfo.InvariantCulture));
            errorCode.Append("-");
            errorCode.Append(IPAddressHelper.IPAddressToNumber(ipAddress));
            errorCode.Append("-");
            // The timestamp uses the server's local time at 14 digits, so two codes for the same
            // IP and site differ only when made in different seconds.
            errorCode.Append(System.DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture));
            errorCode.Append("-");
            errorCode.Append(siteId.ToString("D3", CultureInfo.InvariantCulture));

            return errorCode.ToString();
        }

        public void SaveSpiderPageView(SpiderPageView pageViewInfo)
        {
            DaoFactory.CreateDao<ISpiderPageViewDao>().Save(pageViewInfo);
        }

        public Dictionary<string, int> GetSpiderViewsBySliderWindowAndThreshold(DateTime timeInterval, int pageViewThreshold)
        {
            return DaoFactory.CreateDao<ISpiderPageViewDao>().GetSpiderViewsBySliderWindowAndThreshold(timeInterval,
                                                                                                    pageViewThreshold);
        }

        public void DeleteSpiderPageViewsByDateTime(DateTime expirationTime)
        {
            DaoFactory.CreateDao<ISpiderPageViewDao>().DeleteSpiderPageViewsByDateTime(expirationTime);
        }

        public TrafficAnalysisDto GetSpiderInformation()
        {
            // The endpoint comes from the app setting with a fixed path appended; a missing
            // setting leaves only the path.
            var request =
               WebRequest.Create(string.Concat(ConfigurationManager.AppSettings["MelraDex.SpiderService.WcfService.BaseUrl"], "/ajax/RetrieveTrafficAnalysisInformation"));
            // The cache is reset before the request, so an empty response body returns an empty
            // DTO and a failed request still leaves the previous data cleared.
            _analysisData = new TrafficAnalysisDto();
            Stream stream = null;
            try
            {
                var response = request.GetResponse();
                var analysisDataJson = string.Empty;
                stream = response.GetResponseStream();
                using (var sr = new StreamReader(stream))
                {
                    analysisDataJson = sr.ReadToEnd();
                }
                // An empty body skips deserialization and keeps the empty DTO made above.
                if (!string.IsNullOrEmpty(analysisDataJson))
                {
                    _analysisData = JsonConvert.DeserializeObject<TrafficAnalysisDto>(analysisDataJson);
                }
            }
            catch (WebException webException)
            {
                // Only WebException is logged before being rethrown; other failures, such as bad
                // JSON, propagate without logging.
                Log.Error(webException);
                throw;
            }
            finally
            {
                // The StreamReader has already disposed this stream on the normal path; disposing
                // a stream a second time is allowed.
                if (stream != null) stream.Dispose();
            }
            return _analysisData;
        }

        public Stream SerializeTrafficAnalysisDto(TrafficAnalysisDto trafficAnalysisData)
        {
            // Serializes with default Json.NET settings into UTF-8 bytes; the new MemoryStream
            // starts at position 0 and the caller must dispose it.
            var analysisDataJson = JsonConvert.SerializeObject(trafficAnalysisData);
            return new MemoryStream(Encoding.UTF8.GetBytes(analysisDataJson));
        }

        public Dictionary<string, RequestFixedUrlInformation> GetCurrentTrafficAnalysisData(string ipAddress)
        {
            // Looks up the cached analysis by exact string match on the IP and takes the first
            // match; it returns null when nothing matches.
            var requestInformation = _analysisData.Requests.Where(ipDetails => ipDetails.IPAddress == ipAddress).FirstOrDefault();
            return requestInformation != null ? requestInformation.FixedUrlInfo : null;
        }

        #endregion

        #region Spider Excel

        public Dictionary<int, List<RequestInformationDto>> CategorizeSpiderDetailsBySite(TrafficAnalysisDto requestData)
        {
            // Maps each site id to the requests that touched it; the same request object can
            // appear under several sites.
            var spiderDetailsForSite = new Dictionary<int, List<RequestInformationDto>>();
            foreach (RequestInformationDto requestInformation in requestData.Requests)
            {
                // A request is filed once under each distinct site its fixed URLs belong to. For
                // example, URLs in sites 3, 3 and 5 put it in the lists for 3 and 5.
                foreach (int siteId in requestInformation.FixedUrlInfo.Values.Select(x => x.SiteId).Distinct())
                {
                    if (spiderDetailsForSite.ContainsKey(siteId))
                    {
                        List<RequestInformationDto> dataForSite = spiderDetailsForSite[siteId];
                        // Keeps a request from being listed twice under one site if the same entry
                        // occurs more than once in Requests.
                        if (!dataForSite.Contains(requestInformation))
                        {
                            dataForSite.Add(requestInformation);
                        }
                    }
                    else
                    {
                        var dataForSite = new List<RequestInformationDto> { requestInformation };
                        spiderDetailsForSite.Add(siteId, dataForSite);
                    }
                }
            }
            return spiderDetailsForSite;
        }

        /// <summary>
        /// Polpulates most of the header columns for Template reports
        /// </summary>
        /// <param name="worksheet"> Excel worksheet </param>
        /// <param name="column"> originalcolumn number </param>
        /// <param name="row"> original row value</param>
        /// <param name="headers"> Column headers to be inserted</param>
        /// <returns> returns column value</returns>
        private int PopulateInformationColumnHeaders(IWorksheet worksheet, int column, int row, string[] headers)
        {
            // The lambda increments the captured parameter, so the return value is one past the
            // last header written; starting at 1 with six headers fills columns 1 to 6 and returns
            // 7.
            headers.ToList().ForEach(x => PopulateColumnHeaders(worksheet, x, row, column++));
            return column;
        }


        /// <summary>
        /// Polpulates header columns for Template reports
        /// </summary>
        /// <param name="worksheet"> Excel worksheet </param>
        /// <param name="column"> originalcolumn number </param>
        /// <param name="row"> original row value</param>
        /// <param name="headerValue"> Column headers to be inserted</param>
        private void PopulateColumnHeaders(IWorksheet worksheet, string headerValue, int row, int column)
        {
            // Header cells are bold and set their column to width 15; a later date cell in the
            // same column widens it to 30.
            worksheet.Range[row, column].Value = headerValue;
            worksheet.Range[row, column].CellStyle.Font.Bold = true;
            worksheet.Range[row, column].ColumnWidth = 15;
        }

        /// <summary>
        /// Populates column values for strings
        /// </summary>
        /// <param name="worksheet"> Excel worksheet </param>
        /// <param name="content"> Content</param>
        /// <param name="column"> originalcolumn number </param>
        /// <param name="row"> original row value</param>
        private void PopulateRowValue(IWorksheet worksheet, string content, int row, int column)
        {
            // Text values are left-aligned, and the column width is left as set by the header.
            worksheet.Range[row, column].Value = content;
            worksheet.Range[row, column].HorizontalAlignment = ExcelHAlign.HAlignLeft;
        }

        /// <summary>
        /// Populates row values for dates
        /// </summary>
        /// <param name="worksheet">Excel worksheet</param>
        /// <param name="content"> content of type Date</param>
        /// <param name="column"> original column number </param>
        /// <param name="row"> original row number</param>
        private void PopulateRowValue(IWorksheet worksheet, DateTime content, int row, int column)
        {
            // Writes a real date value with a display format, and widens the column to 30 so the
            // date fits.
            worksheet.Range[row, column].DateTime = content;
            worksheet.Range[row, column].NumberFormat = "MM/dd/yyyy hh:mm:ss";
            worksheet.Range[row, column].HorizontalAlignment = ExcelHAlign.HAlignLeft;
            worksheet.Range[row, column].ColumnWidth = 30;
        }

        /// <summary>
        /// Builds one sheet per site and returns the physical path of the saved file; the
        /// ExcelEngine is disposed after the save.
        /// </summary>
        public string CreateSpiderDetailExcelReport(ExcelDownloadInformation excelDownloadInformation, TrafficAnalysisDto requestData)
        {
            using (var engine = new ExcelEngine())
            {
                var workbook = engine.Excel.Workbooks.Create();
                // The workbook's file version follows the requested download format.
                workbook.Version = _productService.GetExcelVersion(excelDownloadInformation.ExcelFormat);

                var spiderDetailsForSite = new Dictionary<int, List<RequestInformationDto>>();
                spiderDetailsForSite = CategorizeSpiderDetailsBySite(requestData);

                // Sites with the most requesting IPs get their sheets first.
                foreach (var site in spiderDetailsForSite.OrderByDescending(d => d.Value.Count))
                {
                    string siteName = _siteService.GetSite(site.Key).Name;
                    IWorksheet excelWorksheet = workbook.Worksheets.Create(siteName);
                    string[] regularHeaders = new[] { IpAddressHeader, IpNumericHeader, IpGroupHeader, DescriptionHeader, TotalCountHeader, CountForSiteHeader };
                    string[] aggregationHeaders = new[] { FixedURLHeader, FixedUrlCountHeader, UserAgentsHeader, LatestTimeStamp };

                    int column = 1;
                    int row = 1;

                    // Aggregation columns start right after the six regular headers, so at column
                    // 7.
                    int aggregationStartColumn = regularHeaders.Length + 1;
                    // Resolves to 5, the Total Count column; for IPs with no stored record, rows
                    // jump here and leave the group and description cells blank.
                    int countForSiteColumnIndex = Array.IndexOf(regularHeaders, TotalCountHeader) + 1;

                    column = PopulateInformationColumnHeaders(excelWorksheet, column, row, regularHeaders);
                    column = PopulateInformationColumnHeaders(excelWorksheet, column, row, aggregationHeaders);

                    // Within a site, IPs with the highest overall request count come first, and
                    // each one triggers a database lookup below.
                    foreach (RequestInformationDto requestDetails in site.Value.OrderByDescending(x => x.Count))
                    {
                        RequestIPAddress ipDetails = GetRequestIPAddress(requestDetails.IPAddress);
                        ++row;
                        column = 1;
                        PopulateRowValue(excelWorksheet, requestDetails.IPAddress, row, column++);
                        // For an IP with no stored record, the numeric form goes into column 2,
                        // then the column jumps to 5, leaving columns 3 and 4 empty.
                        if (ipDetails == null)
                        {
                            var ipNumeric = IPAddressHelper.IPAddressToNumber(requestDetails.IPAddress).ToString(CultureInfo.InvariantCulture);
                            PopulateRowValue(excelWorksheet, ipNumeric, row, column++);
                            column = countForSiteColumnIndex;
                        }
                        else
                        {
                            // A stored value of 0 is treated as not yet computed and is filled in
                            // from the address; the change stays in memory and is not saved here.
                            if (ipDetails.IPNumeric == 0)
                            {
                                ipDetails.IPNumeric = IPAddressHelper.IPAddressToNumber(ipDetails.IPAddress);
                            }
                            PopulateRowValue(excelWorksheet, ipDetails.IPNumeric.ToString(CultureInfo.InvariantCulture), row, column++);
                            // The group name goes into column 3 only when a group is assigned; the
                            // column still advances, so the description always lands in column 4.
                            if (ipDetails.RequestIPGroupId.HasValue)
                            {
                                RequestIPGroup ipGroup = GetRequestIPGroup(ipDetails.RequestIPGroupId.Value);
                                PopulateRowValue(excelWorksheet, ipGroup.Name, row, column);
                            }
                            ++column;
                            PopulateRowValue(excelWorksheet, ipDetails.Description, row, column++);
                        }

                        // Column 5 holds the IP's request count across all sites, and column 6,
                        // written next, holds the sum for this site only.
                        PopulateRowValue(excelWorksheet, requestDetails.Count.ToString(CultureInfo.InvariantCulture), row, column++);
                        // Only fixed URLs for the current site are kept; this lazy query is run
                        // twice, once for the sum and once for the ordering.
                        var rows = requestDetails.FixedUrlInfo.Values.Where(d => d.SiteId == site.Key);
                        int siteCount = rows.Sum(d => d.Count);

                        PopulateRowValue(excelWorksheet, siteCount.ToString(CultureInfo.InvariantCulture), row, column++);
                        // Each fixed URL takes its own row in columns 7 to 10, most-requested
                        // first. The row++ in the date call moves down after each URL, so after
                        // the loop row is one past the last URL row. The ++row for the next IP
                        // then leaves one blank row between IP blocks.
                        foreach (var fixedUrlDetails in rows.OrderByDescending(x => x.Count))
                        {
                            column = aggregationStartColumn;
                            PopulateRowValue(excelWorksheet, fixedUrlDetails.FixedUrl, row, column++);
                            PopulateRowValue(excelWorksheet, fixedUrlDetails.Count.ToString(CultureInfo.InvariantCulture), row, column++);
                            PopulateRowValue(excelWorksheet, StringHelper.GetCommaSeparatedString(fixedUrlDetails.UserAgents), row, column++);
                            PopulateRowValue(excelWorksheet, fixedUrlDetails.TimeStamp, row++, column++);
                        }
                    }
                }

                // The three default sheets from Workbooks.Create() sit ahead of the site sheets,
                // which Worksheets.Create appends, so removing index 0 three times strips them.
                workbook.Worksheets[0].Remove(); // remove default sheet

                workbook.Worksheets[0].Remove(); // remove default sheet

                workbook.Worksheets[0].Remove(); // remove default sheet

                // Converts the temp virtual folder into a physical file path named with the spider
                // prefix and the requested format.
                var outputFileName = PathHelper.EnsurePhysicalPath(FileNamePrefix, excelDownloadInformation.ExcelFormat, false, FileSaveVirtualPath, "ProdcutTemplateExcelReport");

                try
                {
                    // Only an access-denied failure is wrapped, as a MelraDexException that names
                    // the path; other save errors propagate unchanged.
                    workbook.SaveAs(outputFileName);
                }
                catch (UnauthorizedAccessException)
                {
                    string errorMessage = "User does not have permission to save excel files to path : ";
                    errorMessage += outputFileName;
                    throw new MelraDexException(errorMessage);
                }
                return outputFileName;
            }
        }

        #endregion
    }
}
