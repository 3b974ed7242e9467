using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web.UI.WebControls;
using MelraDex.Core.Collections;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Helpers;
using MelraDex.Core.Services;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.UI.Articles
{
	/// <summary>
	/// Article List Setting Helper Class.
	/// </summary>
	public static class ArticleListSettingsHelper
	{

		/// <summary>
		/// Delimiter that is used in multiselect and checkbox list settings.
		/// </summary>
		public const char PipelineDelimiter = '|';

		/// <summary>
		/// Special Delimiter for custom property.
		/// </summary>
		public const string SpecialDelimiter = "[spd]";

		/// <summary>
		/// Comma Delimiter that is used in multiple selections in custom property drop down.
		/// </summary>
		public const char CommaDelimiter = ',';

		/// <summary>
		/// Underscore Delimiter.
		/// </summary>
		public const char UnderscoreDelimiter = '_';

		/// <summary>
		/// Id associated with "None" option on the grouping page.
		/// </summary>
		public const string GroupByNoneId = "-1";

		/// <summary>
		/// Id associated with "Article Id" option on the sorting page.
		/// </summary>
		public const string DefaultSortById = "6";

		/// <summary>
		/// Key prefix for custom property.
		/// </summary>
		public const string CustomPropertyKeyPrefix = "c_";

		/// <summary>
		/// Returns a delimited list of id's used to store data.
		/// </summary>
		public static string GetSettingValue(List<string> settingItems)
		{
			// Ids are joined with '|' in input order; an empty list gives an empty string. For
			// example, ["1", "c_12"] gives "1|c_12".
			string returnValue = string.Empty;
			foreach (string idValue in settingItems)
			{
				// An empty first id adds no delimiter, so the next id joins directly to it. For
				// example, ["", "3"] gives "3" rather than "|3".
				if (!string.IsNullOrEmpty(returnValue))
				{
					returnValue += PipelineDelimiter.ToString();
				}
				returnValue += idValue;
			}
			return returnValue;
		}

		/// <summary>
		/// Returns a delimited list of id's used to store data.
		/// </summary>
		public static string GetSettingValue(ListBox settingListBox)
		{
			List<string> settingItems = new List<string>();
			foreach (ListItem li in settingListBox.Items)
			{
				//include this value to the list
				settingItems.Add(li.Value);
			}
			return GetSettingValue(settingItems);
		}

		/// <summary>
		/// Gets the article list display settings.
		/// </summary>
		/// <param name="displaySettings">The display settings.</param>
		/// <returns></returns>
		public static NameValueCollection GetArticleListDisplaySettings(string displaySettings)
		{
			ArticleListSettingName settingNameDelegate = new ArticleListSettingName(ArticleListSettingsHelper.GetArticleListDisplaySettingName);
			return GetSettingValues(displaySettings, settingNameDelegate);
		}

		/// <summary>
		/// Gets the article list sorting settings.
		/// </summary>
		/// <param name="displaySettings">The display settings.</param>
		/// <returns></returns>
		public static NameValueCollection GetArticleListSortingSettings(string displaySettings)
		{
			ArticleListSettingName settingNameDelegate = new ArticleListSettingName(ArticleListSettingsHelper.GetSortingParameterSettingName);
			return GetSettingValues(displaySettings, settingNameDelegate);
		}

		/// <summary>
		/// Gets the setting names with ids.
		/// </summary>
		/// <param name="settingValue">The setting value.</param>
		/// <param name="settingListBox">The setting list box.</param>
		/// <param name="getSettingName">Gets the setting with name.</param>
		public static void SetSettingValue(string settingValue, ListControl settingListBox, ArticleListSettingName getSettingName)
		{
			// The control is cleared first, so its items always mirror the stored string, in
			// stored order, with names resolved by the delegate.
			settingListBox.Items.Clear();
			NameValueCollection tmpSettings = GetSettingValues(settingValue, getSettingName);
			foreach (string key in tmpSettings.AllKeys)
			{
				settingListBox.Items.Add(new ListItem(tmpSettings[key], key));
			}
		}

		/// <summary>
		/// Gets the Values in the given setting.
		/// </summary>
		/// <param name="settingValue">The setting value.</param>
		/// <param name="getSettingName">Gets the setting with name.</param>
		/// <returns></returns>
		public static NameValueCollection GetSettingValues(string settingValue, ArticleListSettingName getSettingName)
		{
			NameValueCollection returnValues = new NameValueCollection();

			// The service is created even when the setting string is empty; it is only used for
			// "c_" tokens.
			ArticleService service = ServiceFactory.CreateService<ArticleService>();

			// split up the string based on our delimiter
			if (!string.IsNullOrEmpty(settingValue))
			{
				string[] tempSettings = settingValue.Split(PipelineDelimiter);

				foreach (string tempValue in tempSettings)
				{
					int tempInt;

					// Numeric tokens are enum ids. They are re-keyed through int.ToString, so
					// "007" is stored under "7". Tokens that are neither numeric nor "c_"-prefixed
					// are silently ignored.
					if (int.TryParse(tempValue, out tempInt))
					{
						// NameValueCollection.Add merges duplicate keys into one comma-joined
						// value, so a repeated id gives one entry whose name appears twice.
						returnValues.Add(tempInt.ToString(CultureInfo.InvariantCulture), getSettingName(tempInt));
					}
					else if (tempValue.StartsWith(CustomPropertyKeyPrefix, System.StringComparison.Ordinal))
					{
						string strKey = string.Empty;
						// Replace strips every "c_" in the token, not only the prefix, so
						// "c_12,c_13" becomes "12,13". A token of just "c_" leaves an empty key
						// and is skipped.
						string strCustomPropertyKey = tempValue.Replace(CustomPropertyKeyPrefix, string.Empty);
						if (!string.IsNullOrEmpty(strCustomPropertyKey))
						{
							// int.Parse throws FormatException if any comma-separated piece is not
							// a plain integer, so a malformed custom token fails the whole call.
							List<int> cusomPropertyIdList = strCustomPropertyKey.Split(CommaDelimiter).Select(int.Parse).ToList();
							CustomPropertyCollection customProperties = service.GetCustomProperties(cusomPropertyIdList);

							foreach (CustomProperty customProperty in customProperties)
							{
								// The key is rebuilt from the properties the service returned, in
								// their returned order, so ids it did not find drop out of the
								// key. For example, stored "c_12,c_99" with only 12 found gives
								// "c_12".
								strKey += CustomPropertyKeyPrefix + customProperty.Id.ToString(CultureInfo.InvariantCulture) + CommaDelimiter; // c_12,c_13
							}
							strKey = StringHelper.RemoveEndingComma(strKey);

							// When none of the ids resolve, the token is dropped from the result.
							// The label always comes from the first returned property, even when
							// the key lists several.
							if (customProperties != null && customProperties.Count > 0)
							{
								returnValues.Add(strKey, customProperties[0].PropertyName);
							}
						}
					}
				}
			}

			return returnValues;
		}

		/// <summary>
		/// Returns the Display Setting Name.
		/// </summary>
		/// <param name="settingId">Setting Id.</param>
		/// <returns></returns>
		public static string GetArticleListDisplaySettingName(int settingId)
		{
			return EnumHelper.ArticleListDisplaySettings((ArticleListDisplaySetting)settingId);
		}

		/// <summary>
		/// Returns the Sorting Parameter Setting Name.
		/// </summary>
		/// <param name="settingId">Setting Id.</param>
		/// <returns></returns>
		public static string GetSortingParameterSettingName(int settingId)
		{
			return EnumHelper.GetArticleListSortingParameters((ArticleSort)settingId);
		}

		/// <summary>
		/// Get Live article list display items along with Custom Properties Identified with an Custom Ids.
		/// </summary>
		/// <param name="articleTypeIdList">Article Type Id list.</param>
		public static NameValueCollection GetArticleListDisplayItems(List<int> articleTypeIdList)
		{
			NameValueCollection nameValueCollection = new NameValueCollection();

			foreach (int enumValue in System.Enum.GetValues(typeof(ArticleListDisplaySetting)))
			{
				string setting = enumValue.ToString(CultureInfo.InvariantCulture);
				string displayItem = EnumHelper.ArticleListDisplaySettings((ArticleListDisplaySetting)enumValue);
				nameValueCollection.Add(setting, displayItem);
			}

			FillCustomProperties(articleTypeIdList, nameValueCollection);

			return nameValueCollection;
		}

		/// <summary>
		/// Get article list display items.
		/// </summary>
		public static NameValueCollection GetArticleListDisplayItems()
		{
			NameValueCollection nameValueCollection = new NameValueCollection();

			foreach (int enumValue in System.Enum.GetValues(typeof(ArticleListDisplaySetting)))
			{
				string setting = enumValue.ToString(CultureInfo.InvariantCulture);
				string displayItem = EnumHelper.ArticleListDisplaySettings((ArticleListDisplaySetting)enumValue);
				nameValueCollection.Add(setting, displayItem);
			}

			return nameValueCollection;
		}
		/// <summary>
		/// Get article list display items for randomized articles, without the video length item.
		/// </summary>
		public static NameValueCollection GetArticleListDisplayItemsForRandomizedArticles()
		{
			NameValueCollection nameValueCollection = new NameValueCollection();

			foreach (int enumValue in System.Enum.GetValues(typeof(ArticleListDisplaySetting)))
			{
				string setting = enumValue.ToString(CultureInfo.InvariantCulture);
				string displayItem = EnumHelper.ArticleListDisplaySettings((ArticleListDisplaySetting)enumValue);

				if (enumValue != Convert.ToInt32(ArticleListDisplaySetting.VideoLength, CultureInfo.InvariantCulture))
				{
					nameValueCollection.Add(setting, displayItem);
				}
			}
			return nameValueCollection;
		}

		/// <summary>
		/// Gets default the article list display setting value.
		/// </summary>
		/// <returns></returns>
		public static string GetDefaultArticleListDisplaySettingValue()
		{
			// The default display setting is "1|4", two ArticleListDisplaySetting ids.
			return GetSettingValue(new List<string> {
													    1.ToString(CultureInfo.InvariantCulture),
													    4.ToString(CultureInfo.InvariantCulture)
												    });
		}

		/// <summary>
		/// Determines whether [is valid display setting].
		/// </summary>
		/// <param name="articleListDisplaySettings">The article list display settings.</param>
		/// <param name="articleListDisplaySetting">The article list display setting.</param>
		/// <param name="status">if set to <c>true</c> [status].</param>
		/// <returns>
		/// 	<c>true</c> if [is valid display setting] [the specified article list display settings]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsValidDisplaySetting(ArticleListDisplaySettingCollection articleListDisplaySettings, ArticleListDisplaySetting articleListDisplaySetting, bool status)
		{
			bool isValid = true;

			// A true status always passes. A false status fails when the setting is already in the
			// collection.
			if (!status)
			{
				foreach (ArticleListDisplaySetting articleListDisplaySetting1 in articleListDisplaySettings)
				{
					if (articleListDisplaySetting1 == articleListDisplaySetting)
					{
						isValid = false;
					}
				}
			}
			return isValid;
		}

		/// <summary>
		/// Gets the custom property key.
		/// </summary>
		/// <param name="customPropertyId">The custom property id.</param>
		/// <returns></returns>
		private static string GetCustomPropertyKey(int customPropertyId)
		{
			return CustomPropertyKeyPrefix + customPropertyId.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Gets the custom property id list from custom property string.
		/// </summary>
		/// <param name="customPropertyKey">Delimited custom property keys.</param>
		/// <returns>Return a list of integer.</returns>
		public static List<int> GetCustomPropertyIdList(string customPropertyKey)
		{
			List<int> customPropertyIdList = new List<int>();
			// As in GetSettingValues, every "c_" is removed, and a non-integer piece makes
			// int.Parse throw.
			string strCustomPropertyKey = customPropertyKey.Replace(CustomPropertyKeyPrefix, string.Empty);

			if (!string.IsNullOrEmpty(strCustomPropertyKey))
			{
				customPropertyIdList = strCustomPropertyKey.Split(CommaDelimiter).Select(int.Parse).ToList();
			}
			return customPropertyIdList;
		}

		/// <summary>
		/// Get List Sorting parameters id, value pair for dropdown list.
		/// </summary>
		/// <param name="articleTypeIdList">Article Type Id list</param>
		public static NameValueCollection GetListSortingParameters(List<int> articleTypeIdList)
		{
			NameValueCollection nameValueCollection = new NameValueCollection();

			foreach (int enumValue in System.Enum.GetValues(typeof(ArticleSort)))
			{
				string setting = enumValue.ToString(CultureInfo.InvariantCulture);
				string displayItem = EnumHelper.GetArticleListSortingParameters((ArticleSort)enumValue);
				nameValueCollection.Add(setting, displayItem);
			}

			FillCustomProperties(articleTypeIdList, nameValueCollection);

			return nameValueCollection;
		}

		/// <summary>
		/// Fill the name value collection with associated custom properties.
		/// </summary>
		/// <param name="articleTypeIdList">Article Type Id list.</param>
		/// <param name="nameValueCollection">Setting collection.</param>
		private static void FillCustomProperties(List<int> articleTypeIdList, NameValueCollection nameValueCollection)
		{
			ContentService contentService = ServiceFactory.CreateService<ContentService>();
			ArticleService articleService = ServiceFactory.CreateService<ArticleService>();

			// Fill custom properties.
			if (articleTypeIdList != null && articleTypeIdList.Count > 0)
			{
				foreach (int articleTypeId in articleTypeIdList)
				{
					// Rating-type properties are left out of the directly attached properties
					// only. Properties from associated article types below are added without that
					// filter.
					foreach (CustomProperty customProperty in GetCustomProperties(Convert.ToInt32(articleTypeId)).Where(c => c.PropertyDataType != EnumHelper.GetCustomPropertyDataType(CustomPropertyDataType.Rating)))
					{
						string key = GetCustomPropertyKey(customProperty.Id);
						// AllKeys.Contains keeps each property once even when several article
						// types share it. The first name seen wins, and keys already in the
						// collection, such as enum ids or "-1", are never overwritten.
						if (!nameValueCollection.AllKeys.Contains(key))
						{
							nameValueCollection.Add(key, customProperty.PropertyName);
						}
					}

					// Properties of article types linked to this one are offered too.
					// GetArticleType is used without a null check, so the id has to exist.
					var articleType = articleService.GetArticleType(articleTypeId);
					var contentToContentCollection = contentService.GetContentToContentByContentTypes(
					  articleType.SiteId, ContentType.ArticleType, ContentType.ArticleType, articleTypeId);

					if (contentToContentCollection.Count > 0)
					{
						foreach (ContentToContent contentToContent in contentToContentCollection)
						{
							foreach (CustomProperty customProperty in GetCustomProperties(contentToContent.AssociatedContentId))
							{
								string key = GetCustomPropertyKey(customProperty.Id);
								if (!nameValueCollection.AllKeys.Contains(key))
								{
									nameValueCollection.Add(key, customProperty.PropertyName);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Get List Grouping parameters id, value pair for dropdown list.
		/// </summary>
		/// <param name="articleTypeIdList">Article Type Id list.</param>
		public static NameValueCollection GetListGroupingParameters(List<int> articleTypeIdList)
		{
			NameValueCollection nameValueCollection = new NameValueCollection();
			
			// "None" is added before the properties so it stays the first grouping option.
			nameValueCollection.Add(GroupByNoneId, "None");
			FillCustomProperties(articleTypeIdList, nameValueCollection);

			return nameValueCollection;
		}

		/// <summary>
		/// Get List Filter parameters id, value pair for dropdown list.
		/// </summary>
		/// <param name="articleTypeIdList">Article Type Id list.</param>
		public static NameValueCollection GetListFilterParameters(List<int> articleTypeIdList)
		{
			NameValueCollection nameValueCollection = new NameValueCollection();
			FillCustomProperties(articleTypeIdList, nameValueCollection);

			return nameValueCollection;
		}

		/// <summary>
		/// Gets the custom properties.
		/// </summary>
		/// <param name="articleTypeId">The article type id.</param>
		/// <returns></returns>
		public static CustomPropertyCollection GetCustomProperties(int articleTypeId)
		{
			ArticleService articleService = ServiceFactory.CreateService<ArticleService>();

			// With no custom-property parameter stored for the type, an empty collection is
			// returned rather than null.
			ArticleTypeParameter articleTypeParameter = articleService.GetArticleTypeParameter(Convert.ToInt32(articleTypeId), ParameterType.ArticleTypeCustomProperty);
			CustomPropertyCollection customProperties = new CustomPropertyCollection();

			if (articleTypeParameter != null)
			{
				List<int> customPropertyList = CustomPropertySettingsHelper.GetCustomPropertyIds(articleTypeParameter.Value);
				customProperties = articleService.GetCustomProperties(customPropertyList);
			}

			return customProperties;
		}

		/// <summary>
		/// Gets the article types associated with the given article type.
		/// </summary>
		/// <param name="articleTypeId">The article type id.</param>
		/// <returns></returns>
		public static ArticleTypeCollection GetAssociatedArticleTypes(int articleTypeId)
		{
			ArticleService articleService = ServiceFactory.CreateService<ArticleService>();
			ContentService contentService = ServiceFactory.CreateService<ContentService>();

			ArticleTypeCollection associatedArticleTypes = new ArticleTypeCollection();
			ArticleType currentArticleType = articleService.GetArticleType(articleTypeId);

			// GetArticleType is used without a null check, so the id has to exist. Each linked id
			// is looked up and added as returned.
			ContentToContentCollection associatedContents = contentService.GetContentToContentByContentTypes(
					currentArticleType.SiteId, ContentType.ArticleType, ContentType.ArticleType, currentArticleType.Id);

			foreach (ContentToContent associatedContent in associatedContents)
			{
				associatedArticleTypes.Add(articleService.GetArticleType(associatedContent.AssociatedContentId));
			}
			return associatedArticleTypes;
		}

		/// <summary>
		/// Get SortOrder from SortingParameter string or set to default
		/// </summary>
		/// <param name="sort">Current SortingParameter value</param>
		/// <param name="defaultSort">The default SortOrder</param>
		public static SortOrder GetSortOrder(string sort, SortOrder defaultSort)
		{
			var returnValue = defaultSort;
			if (sort != null)
			{
				string[] settings = sort.Split(PipelineDelimiter);
				// A stored value of "sortBy|order" carries the order after the pipe. A bare id
				// keeps the default, and a non-integer order makes int.Parse throw.
				if (settings.Length > 1)
				{
					returnValue = (SortOrder)int.Parse(settings[1], CultureInfo.InvariantCulture);
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Get SortBy parameter from SortingParameter string or set to default
		/// </summary>
		/// <param name="sort">Current SortingParameter value</param>
		/// <param name="defaultValue">The default value for SortBy parameter</param>
		public static string GetSortByParameter(string sort, string defaultValue)
		{
			// The fallback order is the caller's default, then "6". A non-null sort string always
			// wins, even an empty one, which gives "".
			var returnValue = DefaultSortById;
			if (defaultValue != null)
			{
				returnValue = defaultValue;
			}
			if (sort != null)
			{
				returnValue = sort.Split(PipelineDelimiter)[0];
			}
			return returnValue;
		}

		/// <summary>
		/// Get SortingParammeter string
		/// </summary>
		/// <param name="sortByParameter">Sort By Parammeter Id</param>
		/// <param name="sortOrder">Sort Order</param>
		public static string GetSortingParameterWithSortOrder(string sortByParameter, SortOrder sortOrder)
		{
			// This is the inverse of GetSortByParameter and GetSortOrder. For example, "c_12" with
			// order 1 gives "c_12|1".
			return sortByParameter + PipelineDelimiter + ((int)sortOrder).ToString();
		}

		/// <summary>
		/// Determines whether [is custom property associated] [the specified custom property id].
		/// </summary>
		/// <param name="customPropertyId">The custom property id.</param>
		/// <param name="siteId"> Id of site. </param>
		public static bool IsCustomPropertyAssociated(int customPropertyId, int siteId)
		{
			ModuleService moduleService = ServiceFactory.CreateService<ModuleService>();

			string key = CustomPropertyKeyPrefix + customPropertyId.ToString(CultureInfo.InvariantCulture);

			foreach (ModuleInstance moduleInstance in moduleService.GetModuleInstances("ArticleList", siteId))
			{
				foreach (var customPropertySetting in moduleService.GetModuleInstanceSettings(moduleInstance.Id).Where(lcp => lcp.Name == "ArticleListGroupByItem" ||
					lcp.Name == "ArticleListDefaultSortByItem"
					|| lcp.Name == "ArticleListSortingParameters"
					|| lcp.Name == "ArticleListCustomFilterParameters"
					|| lcp.Name == "ArticleListCustomFilterByParameterValue").ToList())
				{
					// For a single value the key is matched anywhere. For a list, it must be
					// followed by '|', so "c_12" is not matched by "c_123|". A key in the last
					// list item must follow a '|' and end the value.
					if (customPropertySetting.Value.IndexOf(PipelineDelimiter) < 0)
					{
						if (customPropertySetting.Value.IndexOf(key, System.StringComparison.Ordinal) >= 0)
						{
							return true;
						}
					}
					else
					{
						if (customPropertySetting.Value.IndexOf(key + PipelineDelimiter, System.StringComparison.Ordinal) >= 0
							|| customPropertySetting.Value.EndsWith(PipelineDelimiter + key, System.StringComparison.Ordinal))
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Determines whether the specified customPropertyKey is exist or not.
		/// </summary>
		/// <param name="customPropertyKey">The custom property key.</param>
		/// <param name="properties">The properties.</param>
		public static bool IsCustomPropertyExist(string customPropertyKey, CustomPropertyCollection properties)
		{
			bool isExist = false;
			if (customPropertyKey.StartsWith(CustomPropertyKeyPrefix, System.StringComparison.Ordinal))
			{
				List<int> customPropertyIdList = GetCustomPropertyIdList(customPropertyKey);
				foreach (int customPropertyId in customPropertyIdList)
				{
					CustomProperty customProperty = properties.SingleOrDefault(property => property.Id == customPropertyId);
					if (customProperty != null)
					{
						isExist = true;
						break;
					}
				}
			}
			return isExist;
		}

		/// <summary>
		/// get the default custom propertie filter
		/// </summary>
		/// <param name="customProperty">custom property string</param>
		/// <param name="values">selected value</param>
		/// <returns>string</returns>
		public static string GetDefaultFilterByCustomProperty(string customProperty, string values)
		{
			return customProperty + PipelineDelimiter + values;
		}

		/// <summary>
		/// Splits the default custom property filter setting.
		/// </summary>
		/// <param name="setting">setting likr 3000|a,c,f. </param>
		/// <returns> string with seperator |</returns>
		public static string[] GetDefaultFilterByCustomProperty(string setting)
		{
			// The custom-property part before the first '|' is at index 0. Value lists are
			// comma-joined, so they stay in one piece.
			return setting.Split(PipelineDelimiter);
		}

		/// <summary>
		/// Get GroupBy parameter from GroupingParameter string or set to default
		/// </summary>
		/// <param name="group">Current GroupingParameter value</param>
		public static string GetGroupByParameter(string group)
		{
			var returnValue = GroupByNoneId;
			if (group != null)
			{
				returnValue = group.Split(PipelineDelimiter)[0];
			}
			return returnValue;
		}

		/// <summary>
		/// Get SortOrder from GroupingParameter string or set to default
		/// </summary>
		/// <param name="group">Current GroupingParameter value</param>
		/// <param name="defaultSort">The default SortOrder</param>
		public static SortOrder GetGroupByFieldSortOrder(string group, SortOrder defaultSort)
		{
			var returnValue = defaultSort;
			if (group != null)
			{
				string[] settings = group.Split(PipelineDelimiter);
				if (settings.Length > 1)
				{
					returnValue = (SortOrder)int.Parse(settings[1], CultureInfo.InvariantCulture);
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Get GroupingParammeter string
		/// </summary>
		/// <param name="groupingParameter">Grouping Parammeter Id</param>
		/// <param name="sortOrder">Sort Order</param>
		public static string GetGroupingParameterWithSortOrder(string groupingParameter, SortOrder sortOrder)
		{
			return groupingParameter + PipelineDelimiter + ((int)sortOrder).ToString();
		}

		/// <summary>
		/// Converts value list string to integer list.
		/// </summary>
		/// <param name="idList">id (comma separated list of values).</param>
		/// <returns></returns>
		public static List<int> ToIntList(string idList)
		{
			string[] idListStringArray = idList.Split(CommaDelimiter);
			var idListValue = new List<int>();
			foreach (string idString in idListStringArray)
			{
				// Blank pieces such as trailing commas are skipped. Non-blank pieces are parsed as
				// given, so surrounding spaces are passed on to int.Parse.
				if (!string.IsNullOrEmpty(idString.Trim()))
				{
					idListValue.Add(int.Parse(idString, CultureInfo.InvariantCulture));
				}
			}
			return idListValue;
		}

		/// <summary>
		/// check custom property is assigned for sorting, display setting etc for this module
		/// </summary>
		/// <param name="articleListSettings">ModuleInstanceSetting </param>
		/// <returns>true false</returns>
		public static bool CheckCustomPropertyAssignments(ModuleInstanceSettingsCollection articleListSettings)
		{
			bool result = false;
			foreach (ModuleInstanceSetting moduleInstanceSetting in articleListSettings.Where(lcp => lcp.Name == "ArticleListGroupByItem" ||
				lcp.Name == "ArticleListDefaultSortByItem"
				|| lcp.Name == "ArticleListSortingParameters"
				|| lcp.Name == "ArticleListCustomFilterParameters"
				|| lcp.Name == "ArticleListDisplaySettings"
				|| lcp.Name == "ArticleListCustomFilterByParameterValue").ToList())
			{
				// Both branches run the same test, so a setting counts as assigned when any
				// watched value contains "c_" anywhere.
				if (moduleInstanceSetting.Value.IndexOf(PipelineDelimiter) < 0)
				{
					if (moduleInstanceSetting.Value.IndexOf(CustomPropertyKeyPrefix, System.StringComparison.Ordinal) >= 0)
					{
						result = true;
						break;
					}
				}
				else
				{
					if (moduleInstanceSetting.Value.IndexOf(CustomPropertyKeyPrefix, System.StringComparison.Ordinal) >= 0)
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Gets the comma delimited article id string.
		/// </summary>
		/// <param name="articleInformationCollection">The article information collection.</param>
		/// <returns></returns>
		public static string GetArticleIdString(ListArticleInformationCollection articleInformationCollection)
		{
			var articleIdStringBuilder = new StringBuilder();
			foreach (var articleInformation in articleInformationCollection)
			{
				// A comma goes before each id and the first one is removed afterwards. For
				// example, ids 5 and 8 give "5,8", and an empty collection gives "".
				articleIdStringBuilder.Append(',');
				articleIdStringBuilder.Append(articleInformation.Article.Id.ToString(CultureInfo.InvariantCulture));
			}
			if (articleIdStringBuilder.Length > 0)
			{
				articleIdStringBuilder.Remove(0, 1);
			}
			return articleIdStringBuilder.ToString();
		}
	}

	/// <summary>
	/// Author Display Settings Class
	/// </summary>
	public static class AuthorDisplaySettings
	{
		/// <summary>
		/// Display Parameter Format
		/// </summary>
		private const string DisplayParameter = "{0}|{1}|{2}";

		/// <summary>
		/// Returns the formatted settings string
		/// </summary>
		/// <param name="authorDisplaySettings">Author Display Setting Collection</param>
		public static string GetAuthorDisplaySettingValue(AuthorDataItemCollection authorDisplaySettings)
		{
			var strBuilder = new StringBuilder();
			for (int i = 0; i < authorDisplaySettings.Count; i++)
			{
				// Each item is written as "id|true|position" with a 1-based position, and items
				// are joined by commas. For example, two items give "3|true|1,7|true|2".
				strBuilder.Append(string.Format(CultureInfo.InvariantCulture, DisplayParameter, (int)authorDisplaySettings[i], "true", i + 1));
				if (i != (authorDisplaySettings.Count - 1))
				{
					strBuilder.Append(",");
				}
			}
			return strBuilder.ToString();
		}

		/// <summary>
		/// Returns the Author display setting based on the setting string the formated string is divided by "," only active ones are returned
		/// </summary>
		/// <param name="displaySettings">setting string</param>
		public static AuthorDataItemCollection GetAuthorDisplaySetting(string displaySettings)
		{
			var settings = new AuthorDataItemCollection();
			if (!string.IsNullOrEmpty(displaySettings))
			{
				string[] displayinfo = displaySettings.Split(',');
				foreach (string str in displayinfo)
				{
					string[] s = str.Split('|');
					// Only items flagged "true", in any case, are kept. The position field is
					// ignored. A piece with no '|' makes s[1] throw IndexOutOfRangeException.
					if (s[1].ToLowerInvariant() == "true")
					{
						settings.Add((AuthorDataItem)Convert.ToInt32(s[0], CultureInfo.InvariantCulture));
					}
				}
			}

			return settings;
		}
	}


	/// <summary>
	/// Custom Property Settings Helper Class.
	/// </summary>
	public static class CustomPropertySettingsHelper
	{

		/// <summary>
		/// Delimiter that is used in comma delimited string.
		/// </summary>
		private static char delimiter = ',';

		/// <summary>
		/// Gets string of customPropertyIdList.
		/// </summary>
		/// <param name="customPropertiesCheckBoxList">The custom properties check box list.</param>
		public static string GetCustomPropertyIdList(CheckBoxList customPropertiesCheckBoxList)
		{
			StringBuilder sb = new StringBuilder();

			foreach (ListItem ArticleListCustomProperty in customPropertiesCheckBoxList.Items)
			{
				if (ArticleListCustomProperty.Selected)
				{
					if (sb.Length != 0)
					{
						sb.Append(delimiter);
					}
					sb.Append(ArticleListCustomProperty.Value);
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Gets string array of customPropertyIdList
		/// </summary>
		/// <param name="customPropertyIdList">The comma delimited string.</param>
		public static string[] GetCustomPropertyIdList(string customPropertyIdList)
		{
			// Pieces are returned unparsed, and an empty input gives a single empty piece.
			return customPropertyIdList.Split(delimiter);
		}

		/// <summary>
		/// Gets integer list of customPropertyids
		/// </summary>
		/// <param name="customPropertyIdList">The comma delimited string.</param>
		public static List<int> GetCustomPropertyIds(string customPropertyIdList)
		{
			var customPropertyIds = new List<int>();

			if (!string.IsNullOrEmpty(customPropertyIdList))
			{
				foreach (string customPropertyId in customPropertyIdList.Split(delimiter))
				{
					// Every comma piece must be a valid integer. An empty piece, such as from
					// "1,,2", makes Convert.ToInt32 throw.
					customPropertyIds.Add(Convert.ToInt32(customPropertyId, CultureInfo.InvariantCulture));
				}
			}

			return customPropertyIds;
		}
	}

	/// <summary>
	/// CustomTagAttribute
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public sealed class CustomTagAttribute : Attribute
	{
		/// <summary>
		/// The tag name
		/// </summary>
		private string _tagName;

		/// <summary>
		/// Initializes a new instance of the <see cref="CustomTagAttribute"/> class.
		/// </summary>
		/// <param name="tagName">Name of the tag.</param>
		public CustomTagAttribute(string tagName)
		{
			_tagName = tagName;
		}

		/// <summary>
		/// Gets the name of the tag.
		/// </summary>
		/// <value>The name of the tag.</value>
		public string TagName
		{
			get
			{
				return _tagName;
			}
		}
	}
}
