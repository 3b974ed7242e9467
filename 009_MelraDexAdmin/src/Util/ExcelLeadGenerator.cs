/*
 * Builds one Excel workbook of leads for one vendor and returns the saved file path, or an empty
 * string when nothing was written. GenerateLead drives the work: it writes a fixed header row,
 * then writes one row for each product behind each lead that has a user. Each row takes contact
 * details from the user's profile and answers to custom lead questions. Each distinct question
 * gets its own column, added to the right of the thirteen fixed columns the first time it appears.
 * If no row was written, the workbook is closed, the target path is deleted and the lead ids are
 * logged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using MelraDex.Core;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;
using MelraDex.Core.Services;
using Syncfusion.XlsIO;
using File = System.IO.File;

namespace MelraDex.Admin.Util
{
	internal class ExcelLeadGenerator : ILeadGenerator
	{
		private LeadService _leadService = ServiceFactory.CreateService<LeadService>();
		private UserService _userService = ServiceFactory.CreateService<UserService>();
		private ProductService _productService = ServiceFactory.CreateService<ProductService>();
		private LocationService _locationService = ServiceFactory.CreateService<LocationService>();
		private FieldService _fieldService = ServiceFactory.CreateService<FieldService>();

		/// <summary>
		/// A Product lead resolves to a one-item collection, or to null if the product is not
		/// found. A Category lead resolves to every product in that category. Any other content
		/// type returns null, and GenerateLead then writes no row for that lead.
		/// </summary>
		private ProductCollection GetProducts(ContentType contentType, int contentId)
		{
			ProductCollection products = null;

			if (contentType == ContentType.Product)
			{
				Product product = _productService.GetProduct(contentId);

				if (product != null)
				{
					products = new ProductCollection();
					products.Add(product);
				}
			}
			else if (contentType == ContentType.Category)
			{
				products = _productService.GetProductsByCategoryId(contentId);
			}

			return products;
		}

		private Field GetField(int fieldId)
		{
			return _fieldService.GetField(fieldId);
		}

		private Country GetCountry(int countryId)
		{
			return _locationService.GetCountry(countryId);
		}

		private Vendor GetVendor(int vendorId)
		{
			return _productService.GetVendor(vendorId);
		}

		private LeadFieldCollection GetCustomLeadFields(int leadId)
		{
			return _leadService.GetLeadFields(leadId);
		}

		/// <summary>
		/// Builds the name "Leads_&lt;formatted vendor
		/// name&gt;_&lt;vendorId&gt;_&lt;timestamp&gt;.xls" from the local time in yyyyMMddTHHmmss
		/// form, so files for the same vendor differ by time. It needs GetVendor to return a
		/// vendor.
		/// </summary>
		private string GetFilePath(int vendorId, string directoryPath)
		{
			string vendorName = GetVendor(vendorId).Name;
			string fileName = "Leads_" + StringHelper.FormatFileName(vendorName) + "_" + vendorId.ToString() + "_" + DateTime.Now.ToString("yyyyMMddTHHmmss", CultureInfo.InvariantCulture) + ".xls";
			return Path.Combine(directoryPath, fileName);
		}

		/// <summary>
		/// Row 1 holds the thirteen fixed columns that SetUserDetails and GenerateLead fill by
		/// index. Custom question headers are later added from column 14 onward by
		/// SetCustomLeadFields.
		/// </summary>
		private static void SetWorkSheetHeaderRow(IWorksheet worksheet)
		{
			worksheet.Range[1, 1].EntireRow.CellStyle.Font.Bold = true;
			worksheet.Range[1, 1].EntireRow.CellStyle.HorizontalAlignment = ExcelHAlign.HAlignCenter; 

			// Pre-defined header
			worksheet.Range[1, 1].ColumnWidth = 10;
			worksheet.Range[1, 1].Text = "Date";
			worksheet.Range[1, 2].ColumnWidth = 25;
			worksheet.Range[1, 2].Text = "Product";
			worksheet.Range[1, 3].ColumnWidth = 15;
			worksheet.Range[1, 3].Text = "Catalog Number";
			worksheet.Range[1, 4].ColumnWidth = 25;
			worksheet.Range[1, 4].Text = "Contact Name";
			worksheet.Range[1, 5].ColumnWidth = 25;
			worksheet.Range[1, 5].Text = "Email";
			worksheet.Range[1, 6].ColumnWidth = 25;
			worksheet.Range[1, 6].Text = "Company / Institution";
			worksheet.Range[1, 7].ColumnWidth = 15;
			worksheet.Range[1, 7].Text = "Address1";
			worksheet.Range[1, 8].ColumnWidth = 15;
			worksheet.Range[1, 8].Text = "Address2";
			worksheet.Range[1, 9].ColumnWidth = 15;
			worksheet.Range[1, 9].Text = "City";
			worksheet.Range[1, 10].ColumnWidth = 15;
			worksheet.Range[1, 10].Text = "State";
			worksheet.Range[1, 11].ColumnWidth = 15;
			worksheet.Range[1, 11].Text = "Postal Code";
			// "@" is Excel's text number format. Here it is set on the header cells for postal
			// code and phone.
			worksheet.Range[1, 11].CellStyle.NumberFormat = "@";
			worksheet.Range[1, 12].ColumnWidth = 15;
			worksheet.Range[1, 12].Text = "Country";
			worksheet.Range[1, 13].ColumnWidth = 15;
			worksheet.Range[1, 13].CellStyle.NumberFormat = "@";
			worksheet.Range[1, 13].Text = "Phone";
		}

		/// <summary>
		/// Email is written if the user exists, and the profile columns 4 and 6–13 only if a
		/// profile exists. Either part can be missing independently, which leaves its cells blank.
		/// Country is looked up by id, and its cell stays blank if the id or the country is
		/// missing.
		/// </summary>
		private void SetUserDetails(int userId, IWorksheet worksheet, int rowIndex)
		{
			PublicUser user = _userService.GetPublicUser(userId);
			PublicUserProfile profile = _userService.GetUserProfile(userId);

			if (user != null)
			{
				worksheet.Range[rowIndex, 5].Text = user.Email; // Email
			}

			if (profile != null)
			{
				worksheet.Range[rowIndex, 4].Text = profile.FirstName + " " + profile.LastName; // Contact name
				worksheet.Range[rowIndex, 6].Text = profile.Company; // Company
				worksheet.Range[rowIndex, 7].Text = profile.AddressLine1; // Address 1
				worksheet.Range[rowIndex, 8].Text = profile.AddressLine2; // Address 2
				worksheet.Range[rowIndex, 9].Text = profile.City; // City
				worksheet.Range[rowIndex, 10].Text = profile.State; // State
				worksheet.Range[rowIndex, 11].Text = profile.PostalCode; // Postal Code.

				if (profile.CountryId.HasValue)
				{
					Country country = GetCountry(profile.CountryId.Value);
					if (country != null)
					{
						worksheet.Range[rowIndex, 12].Text = country.Name; // Country
					}
				}

				worksheet.Range[rowIndex, 13].Text = profile.PhoneNumber; // Phone number
			}
		}

		/// <summary>
		/// customLeadFieldQuestions maps a field id to its column and is shared across all rows of
		/// the workbook. The first time a field id is seen, its text becomes a header at
		/// columnIndex and the ref counter advances. Later rows reuse that column. For example, if
		/// field 7 first appears at column 14 and field 3 at column 15, every later answer to field
		/// 7 lands in column 14.
		/// </summary>
		private void SetCustomLeadFields(int leadId, Dictionary<int, int> customLeadFieldQuestions, IWorksheet worksheet, int rowIndex, ref int columnIndex)
		{
			LeadFieldCollection leadFields = GetCustomLeadFields(leadId);

			foreach (LeadField leadField in leadFields)
			{
				Field field = GetField(leadField.FieldId);

				if (field != null)
				{
					if (!customLeadFieldQuestions.ContainsKey(field.Id))
					{
						worksheet.Range[1, columnIndex].EntireColumn.ColumnWidth = 25;
						worksheet.Range[1, columnIndex].Text = field.FieldText;
						customLeadFieldQuestions.Add(field.Id, columnIndex);
						columnIndex++;
					}

					int fieldColumnIndex = customLeadFieldQuestions[field.Id];

					if (!leadField.IsFieldOption)
					{
						worksheet.Range[rowIndex, fieldColumnIndex].Text = leadField.FieldValue;
					}
					else
					{
						LeadFieldOptionInformationCollection leadFieldOptionInformationCollection = _fieldService.GetLeadFieldOptionInformationCollection(leadField.Id);
						StringBuilder fieldValue = new StringBuilder();

						foreach (LeadFieldOptionInformation leadFieldOption in leadFieldOptionInformationCollection)
						{
							if (leadFieldOption != null && !string.IsNullOrEmpty(leadFieldOption.FieldOption.FieldOptionValue))
							{
								// Options are joined with " ," between them: the options "Red" and
								// "Blue" become "Red ,Blue". A separator is skipped when the text
								// so far already ends in a comma. Options with an empty value are
								// left out.
								if (fieldValue.Length > 0 && !fieldValue.ToString().EndsWith(",", StringComparison.Ordinal))
								{
									fieldValue.Append(" ,");
								}

								fieldValue.Append(leadFieldOption.FieldOption.FieldOptionValue);
							}
						}

						worksheet.Range[rowIndex, fieldColumnIndex].Text = fieldValue.ToString();
					}
				}
			}
		}

		/// <summary>
		/// Builds a log message listing the lead ids joined by ", ". It then releases the workbook
		/// and tries to delete the file path. A failed delete is logged separately, and the summary
		/// message is logged in either case.
		/// </summary>
		private static void HandleEmptyFile(LeadCollection leads, int vendorId, string fileSavePath, ExcelEngine excelEngine, IWorkbook workbook)
		{
			StringBuilder logMessage = new StringBuilder();
			logMessage.Append("Created lead report for vendor : " + vendorId.ToString() + " is empty. ");
			logMessage.Append("Lead ids are : ");

			for (int i = 0; i < leads.Count; i++)
			{
				if (i > 0)
				{
					logMessage.Append(", ");
				}

				logMessage.Append(leads[i].Id.ToString(CultureInfo.InvariantCulture));
			}

			logMessage.Append(". Did not send the report to vendor. ");

			// The workbook and engine are released before the delete is attempted.
			workbook.Close();
			excelEngine.Dispose();

			try
			{
				File.Delete(fileSavePath);
				logMessage.Append("Creted file deleted.");
			}
			catch (IOException ioException)
			{
				Log.Error(ioException, "Empty lead file '" + fileSavePath + "' deletion failed due to IO exception.");
			}
			catch (UnauthorizedAccessException unauthorizedException)
			{
				Log.Error(unauthorizedException, "Empty lead file '" + fileSavePath + "' deletion failed due to lack of required permission.");
			}
			catch (ArgumentException argumentException)
			{
				Log.Error(argumentException, "empty lead file '" + fileSavePath + "' deletion failed due to invalid arguments.");
			}
			catch (NotSupportedException notSupportedException)
			{
				Log.Error(notSupportedException, "Empty lead file '" + fileSavePath + "' deletion failed due to not supported path naming convention.");
			}

			Log.Error(logMessage.ToString());
		}

		public string GenerateLead(int vendorId, LeadCollection leads, string fileSaveDirectoryPath)
		{
			string excelFilePath = string.Empty;

			// With no leads, no path is built and the empty string is returned.
			if (leads.Count > 0)
			{
				excelFilePath = GetFilePath(vendorId, fileSaveDirectoryPath);

				ExcelEngine excelEngine = null;
				IWorkbook workbook = null;
				excelEngine = new ExcelEngine();
				workbook = excelEngine.Excel.Workbooks.Create();
				IWorksheet worksheet = workbook.Worksheets[0];
				SetWorkSheetHeaderRow(worksheet);

				int rowIndex = 2;
				// Column 14 is the first column after the thirteen fixed header columns.
				// SetCustomLeadFields advances this counter by ref as it adds new question
				// columns.
				int customLeadFieldStartColumnIndex = 14;
				Dictionary<int, int> customLeadFieldQuestions = new Dictionary<int, int>();

				foreach (Lead lead in leads)
				{
					ProductCollection products = GetProducts(lead.ContentType, lead.ContentId);

					if (products != null)
					{
						// Leads without a user id are skipped entirely. A lead with several
						// products, as from a category, produces one row per product, and each of
						// those rows repeats the same contact and custom-field values.
						if (lead.UserId.HasValue)
						{
							foreach (Product product in products)
							{
								worksheet.Range[rowIndex, 1].EntireRow.CellStyle.VerticalAlignment = ExcelVAlign.VAlignTop;
								worksheet.Range[rowIndex, 1].Text = lead.Created.ToShortDateString(); // Date

								if (product != null)
								{
									worksheet.Range[rowIndex, 2].Text = product.Name; // Product
									worksheet.Range[rowIndex, 3].Text = product.CatalogNumber; // Catalog Number						
								}

								SetUserDetails(lead.UserId.Value, worksheet, rowIndex);
								SetCustomLeadFields(lead.Id, customLeadFieldQuestions, worksheet, rowIndex, ref customLeadFieldStartColumnIndex);

								rowIndex++;
							}
						}
					}
				}

				// rowIndex still being 2 means no data row was written below the header.
				if (rowIndex == 2)
				{
					// There is no row available in to write result. Threfore no file is created.
					HandleEmptyFile(leads, vendorId, excelFilePath, excelEngine, workbook);
					excelFilePath = string.Empty;
				}
				else
				{
					workbook.SaveAs(excelFilePath);
					workbook.Close();
					excelEngine.Dispose();
				}
			}

			return excelFilePath;
		}
	}
}
