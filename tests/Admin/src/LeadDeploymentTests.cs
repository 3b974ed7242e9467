/*
 * Runs one lead deployment of site 1 against the shared MariaDB database, with a local SMTP sink
 * catching the mail, then reads the captured .eml files back. It checks the recipients, the
 * subject, the attached workbook's header and rows, and the lead statuses left behind.
 * PresentLeads puts four leads back to status 6 before and after the run, so the test can be
 * repeated, and LeadSchedulerTests reuses it for the same purpose. Receivers and Attachment parse
 * the raw text the sink wrote: its X-Receiver envelope lines and the base64 body of the part whose
 * name holds an .xls file name.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Configuration;
using System.Text.RegularExpressions;
using ClosedXML.Excel;
using MelraDex.Admin.Util;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Lead deployment of the demo site (site 1 of the seed) on the MariaDB stand-in.
    /// </summary>
    [Collection("MariaDB")]
    public class LeadDeploymentTests
    {
        private const string VendorAddress = "leads@acme.example";
        private const string CopyAddress = "lead-copies@demo.example";
        /// <summary>
        /// Status 6 is the waiting state the deployment picks up. The statement is run before the
        /// deployment, and again afterwards so the next test finds the same state.
        /// </summary>
        internal const string PresentLeads = "UPDATE `lead` SET lead_status_id = 6 WHERE id IN (1, 2, 4, 3000)";

        [Fact]
        public void DeployMailsEachVendorItsLeadFileAndMarksTheLeadsDeployed()
        {
            // leads 1 and 2 and category lead 3000 of vendor 1 (with a contact) and lead 4 of vendor 2 (no contact) wait
            // as Presented (6)
            MariaDb.Execute(PresentLeads);
            try
            {
                DeployAndCheck();
            }
            finally
            {
                // This runs in finally, so a failed assertion still leaves leads 1, 2 and 3000
                // waiting again instead of at status 7.
                MariaDb.Execute(PresentLeads);
            }
        }

        private static void DeployAndCheck()
        {
            var smtp = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
            // A GUID in the folder name gives each run an empty folder, so only this deployment's
            // mail is counted by Assert.Single.
            string pickup = Path.Combine(Path.GetTempPath(), "melradex-admin-tests-pickup-" + Guid.NewGuid().ToString("N"));

            List<string> messages;
            // The sink listens on the port that the config's SMTP network section names, which is
            // where the deployment's mail client connects.
            using (var sink = new SmtpSink(smtp.Network.Port, pickup))
            {
                new LeadDeploymentManager(1).Deploy();
                // The files are read while the sink still runs; the folder is deleted only after
                // Dispose has stopped its thread.
                messages = Directory.GetFiles(pickup, "*.eml").Select(File.ReadAllText).ToList();
            }
            Directory.Delete(pickup, true);

            // vendor 1: one mail to its contact (and the site's copy address) with its two leads
            string vendorMail = Assert.Single(messages, m => Receivers(m).Contains(VendorAddress));
            // The receivers are sorted ordinally, so the order of the RCPT commands doesn't
            // matter; "lead-copies…" comes first because '-' sorts before 's'.
            Assert.Equal(new[] { CopyAddress, VendorAddress }, Receivers(vendorMail).OrderBy(r => r, StringComparer.Ordinal));
            Assert.Contains("Subject: New leads from the demo site", vendorMail);
            string fileName;
            using (var workbook = new XLWorkbook(new MemoryStream(Attachment(vendorMail, out fileName))))
            {
                Assert.StartsWith("Leads_", fileName);
                Assert.Contains("_1_", fileName);
                IXLWorksheet sheet = workbook.Worksheet(1);
                Assert.Equal(new[] { "Date", "Product", "Catalog Number", "Contact Name", "Email", "Company / Institution",
                    "Address1", "Address2", "City", "State", "Postal Code", "Country", "Phone", "Purchase timeframe", "Interests" },
                    Enumerable.Range(1, 15).Select(c => sheet.Cell(1, c).GetString()));
                Assert.False(sheet.Cell(2, 1).IsEmpty());
                // Column 1 holds the date, which changes from run to run, so row 2 is compared
                // from column 2 to column 15 only.
                Assert.Equal(new[] { "Centrifuge X100", "CX-100", "Jane Buyer", "jane.buyer@example.com", "Springfield University",
                    "1 Lab Road", "", "Springfield", "IL", "62701", "United States", "555-0100", "3 months", "Centrifuges ,Pipettes" },
                    Enumerable.Range(2, 14).Select(c => sheet.Cell(2, c).GetString()));
                // Row 3 is the vendor's second lead; only its purchase timeframe differs from row
                // 2 in a way that is checked.
                Assert.Equal("6 months", sheet.Cell(3, 14).GetString());
                // the category lead: a row for each product of the category
                Assert.Equal(new[] { "Centrifuge X100", "CX-100", "Pipette P20", "P-20" },
                    new[] { sheet.Cell(4, 2), sheet.Cell(4, 3), sheet.Cell(5, 2), sheet.Cell(5, 3) }.Select(c => c.GetString()));
                Assert.Equal("Jane Buyer", sheet.Cell(5, 4).GetString());
                // An empty product cell in row 6 shows there are exactly four data rows: two leads
                // plus two rows for the category lead.
                Assert.True(sheet.Cell(6, 2).IsEmpty());
            }

            // vendor 2 has no contact: no mail is sent for its lead, not even the site's copy, and the lead keeps waiting
            Assert.Single(messages);
            // Status 7 marks a deployed lead; lead 4 keeps status 6 because its vendor was never
            // mailed.
            Assert.Equal(3L, Convert.ToInt64(MariaDb.Scalar("SELECT COUNT(*) FROM `lead` WHERE id IN (1, 2, 3000) AND lead_status_id = 7")));
            Assert.Equal(6L, Convert.ToInt64(MariaDb.Scalar("SELECT lead_status_id FROM `lead` WHERE id = 4")));
        }

        private static IEnumerable<string> Receivers(string message)
        {
            // The sink ends each header with CRLF. With Multiline, $ matches before \n only, so
            // the \r is matched outside the group and is left out of the address.
            return Regex.Matches(message, "^X-Receiver: (.*)\r$", RegexOptions.Multiline).Cast<Match>().Select(m => m.Groups[1].Value);
        }

        // the base64 body of the message's attachment part
        private static byte[] Attachment(string message, out string fileName)
        {
            // The boundary comes from the Content-Type parameter, quoted or not.
            string boundary = Regex.Match(message, "boundary=\"?([^\";\r\n]+)\"?").Groups[1].Value;
            // Splitting on "--" plus the boundary yields the preamble, each MIME part and the
            // closing text. Only a part that names an .xls file and has a blank line after its
            // headers is taken.
            foreach (string part in message.Split(new[] { "--" + boundary }, StringSplitOptions.None))
            {
                Match name = Regex.Match(part, "name=\"?([^\";\r\n]+\\.xls)\"?");
                // The part's headers end at the first blank line. IndexOf gives -1 when there is
                // none, which the body > 0 test rejects.
                int body = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (name.Success && body > 0)
                {
                    fileName = name.Groups[1].Value;
                    // Base64 bodies are wrapped over several lines, so all whitespace is removed
                    // before decoding.
                    return Convert.FromBase64String(Regex.Replace(part.Substring(body), "\\s", string.Empty));
                }
            }
            throw new InvalidDataException("The mail has no lead file.");
        }
    }
}
