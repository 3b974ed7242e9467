#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using System.Web;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

#endregion

namespace MelraDex.Core.Services
{
	/// <summary>
	/// FixedUrlService provides business methods that are related to fixedUrl 
	/// data access.
	/// </summary>
	public class FixedUrlService : ServiceBase, IFixedUrlService
	{
		/// <summary>
		/// Get the related FixedUrl attributes
		/// </summary>
		/// <param name="fixedUrlId"></param>
		/// <returns>FixedUrlSettingCollection</returns>
		public FixedUrlSettingCollection GetFixedUrlSettings(int fixedUrlId)
		{
			var fixedUrlSettingDaoe = DaoFactory.CreateDao<IFixedUrlSettingDao>();
			return fixedUrlSettingDaoe.GetFixedUrlSettingsByFixedUrlId(fixedUrlId);
		}

		/// <summary>
		/// GetFixedUrlSettingByFixedUrlIdAndSettingKey
		/// </summary>
		/// <param name="fixedUrlId"></param>
		/// <param name="settingKey"></param>
		/// <param name="siteId"></param>
		/// <returns></returns>
		public FixedUrlSetting GetFixedUrlSettingByFixedUrlIdAndSettingKey(int fixedUrlId, string settingKey, int siteId)
		{
			var fixedUrlSettingDaoe = DaoFactory.CreateDao<IFixedUrlSettingDao>();
			return fixedUrlSettingDaoe.GetFixedUrlSettingByFixedUrlIdAndSettingKey(fixedUrlId, settingKey, siteId);
		}

		/// <summary>
		/// GetFixedUrl
		/// </summary>
		/// <param name="contentType"></param>
		/// <param name="contentId"></param>
		/// <returns></returns>
		public FixedUrl GetFixedUrl(ContentType contentType, int contentId)
		{
			var fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
			return fixedUrlDao.GetFixedUrl(contentType, contentId);
		}

		/// <summary>
		/// GetFixedUrlInformation
		/// </summary>
		/// <param name="contentType"></param>
		/// <param name="contentId"></param>
		/// <returns></returns>
		public FixedUrlInformation GetFixedUrlInformation(ContentType contentType, int contentId)
		{
			var fixedUrlInformation = new FixedUrlInformation();
			var fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
			var fixedUrl = fixedUrlDao.GetFixedUrl(contentType, contentId);
			fixedUrlInformation.FixedUrl = fixedUrl;
			if (fixedUrl != null)
			{
				var fixedUrlSettings = GetFixedUrlSettings(fixedUrl.Id);
				if (fixedUrlSettings.Count > 0)
				{
					fixedUrlInformation.FixedUrlSettingCollection.AddRange(fixedUrlSettings);
				}
			}
			return fixedUrlInformation;
		}


		/// <summary>
		/// GetFixedUrl
		/// </summary>
		/// <param name="fixedUrlId"></param>
		/// <returns>FixedUrl</returns>
		public FixedUrl GetFixedUrl(int fixedUrlId)
		{
			var fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
			return fixedUrlDao.GetById(fixedUrlId);
		}

		/// <summary>
		/// GetFixedUrl
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public FixedUrl GetFixedUrl(string url)
		{
			var fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
			return fixedUrlDao.GetFixedUrl(url);
		}

		/// <summary>
		/// GetLegacyFixedUrl
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public LegacyFixedUrl GetLegacyFixedUrl(string url)
		{
			var legacyFixedUrlDao = DaoFactory.CreateDao<ILegacyFixedUrlDao>();
			return legacyFixedUrlDao.GetLegacyFixedUrl(url);
		}


		/// <summary>
		/// Caps a url at 255 characters. An overlong url is cut to 254 characters, and to 253 if
		/// the cut ends on a dash, so no dangling separator remains. A trailing slash is then
		/// appended unless one is already there. A 300-character url therefore comes out at 254 or
		/// 255 characters. Urls of 255 characters or fewer are returned unchanged. A null url
		/// throws here.
		/// </summary>
		private static string GetFormatedFixedUrl(string url)
		{
			const int maxUrlLength = 255;
			if (url.Length > maxUrlLength)
			{
				url = url.Substring(0, maxUrlLength - 1);
				if (url.EndsWith("-", StringComparison.Ordinal))
				{
					url = url.Substring(0, maxUrlLength - 2);
				}
				url = VirtualPathUtility.AppendTrailingSlash(url);
			}

			return url;
		}


		/// <summary>
		/// SaveFixedUrl
		/// </summary>
		/// <param name="fixedUrl"></param>
		public void SaveFixedUrl(FixedUrl fixedUrl)
		{
			// Shorten the url before any comparison, so duplicate checks and the changed-url test
			// run against the value that will actually be stored.
			fixedUrl.Url = GetFormatedFixedUrl(fixedUrl.Url);

			// An Id above zero means an existing record. Zero or a negative Id is treated as a new
			// url.
			if (fixedUrl.Id > 0)
			{
				// Check if url is being changed
				var oldFixedUrl = GetFixedUrl(fixedUrl.Id);

				// Ordinal, case-sensitive comparison. A change of letter case alone counts as a
				// modified url and creates a legacy redirect.
				if (fixedUrl.Url != oldFixedUrl.Url) // Modified url
				{
					// Check if there exist a fixed url with the new given url
					if (GetFixedUrl(fixedUrl.Url) != null)
					{
						throw new ServiceException("Fixed url : '" + fixedUrl.Url + "' already exist.");
					}

					// get legacy fixed url from old url
					var legacyFixedUrl = GetLegacyFixedUrl(oldFixedUrl.Url);

					// If a legacy record for the old url already points to this same fixed url,
					// it is kept as it is and only the new url is written.
					if (legacyFixedUrl != null)
					{
						// The old url is already held as a legacy redirect for a different fixed
						// url, so it cannot be reused for this one.
						if (legacyFixedUrl.FixedUrlId != fixedUrl.Id)
						{
							// Check if there exist a legacy fixed url with the same url
							throw new ServiceException("Legacy fixed url : '" + oldFixedUrl.Url + "' already exist.");
						}
						DaoFactory.CreateDao<IFixedUrlDao>().Save(fixedUrl);
					}
					else
					{
						// If the url has been changed create a legacy fixed url from the old url
						var migratedLegacyFixedUrl = new LegacyFixedUrl { FixedUrlId = fixedUrl.Id, LegacyUrl = oldFixedUrl.Url, Enabled = true };

						// save fixed url and legacy fixed url
						SaveFixedUrl(fixedUrl, migratedLegacyFixedUrl);
					}
				}
				else
				{
					// simply save the fixed url
					var fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
					// Url unchanged, so no uniqueness check or legacy record is needed.
					fixedUrlDao.Save(fixedUrl);
				}
			}
			else
			{
				// Check if there exist a fixed url with the same url
				if (GetFixedUrl(fixedUrl.Url) != null)
				{
					// New urls must be unique. This is checked with a separate lookup before the
					// save, not inside the save itself.
					throw new ServiceException("Fixed url : '" + fixedUrl.Url + "' already exist.");
				}

				var fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
				fixedUrlDao.Save(fixedUrl);
			}
		}

		/// <summary>
		/// SaveFixedUrlInformation
		/// </summary>
		/// <param name="fixedUrlInformation"></param>
		public void SaveFixedUrlInformation(FixedUrlInformation fixedUrlInformation)
		{
			// Same url rules as SaveFixedUrl, with the settings saved too. When the url changes,
			// the url and its legacy redirect are written first, then the settings in the collection.
			var fixedUrl = fixedUrlInformation.FixedUrl;
			fixedUrl.Url = GetFormatedFixedUrl(fixedUrl.Url);
			var settingDao = DaoFactory.CreateDao<IFixedUrlSettingDao>();
			if (fixedUrl.Id > 0)
			{
				// Check if url is being changed
				var oldFixedUrl = GetFixedUrl(fixedUrl.Id);

				// Ordinal comparison, as in SaveFixedUrl, so a change in case alone counts as a
				// new url.
				if (fixedUrl.Url != oldFixedUrl.Url) // Modified url
				{
					// Check if there exist a fixed url with the new given url
					if (GetFixedUrl(fixedUrl.Url) != null)
					{
						throw new ServiceException("Fixed url : '" + fixedUrl.Url + "' already exist.");
					}

					// get legacy fixed url from old url
					var legacyFixedUrl = GetLegacyFixedUrl(oldFixedUrl.Url);

					// A legacy redirect for the old url that already belongs to this fixed url
					// is kept as it is, and only the url is saved.
					if (legacyFixedUrl != null)
					{
						if (legacyFixedUrl.FixedUrlId != fixedUrl.Id)
						{
							// Check if there exist a legacy fixed url with the same url
							throw new ServiceException("Legacy fixed url : '" + oldFixedUrl.Url + "' already exist.");
						}
						DaoFactory.CreateDao<IFixedUrlDao>().Save(fixedUrl);
					}
					else
					{
						// If the url has been changed create a legacy fixed url from the old url
						var migratedLegacyFixedUrl = new LegacyFixedUrl { FixedUrlId = fixedUrl.Id, LegacyUrl = oldFixedUrl.Url, Enabled = true };

						// save fixed url and legacy fixed url
						SaveFixedUrl(fixedUrl, migratedLegacyFixedUrl);
					}

					foreach (var item in fixedUrlInformation.FixedUrlSettingCollection)
					{
						settingDao.Save(item);
					}
				}
				else
				{
					// Save fixed url and fixed url settings in single transaction
					using (var scope = new TransactionScope())
					{
						// The url and its settings commit together. If any save throws, the scope
						// is disposed without Complete and everything rolls back.
						var fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
						fixedUrlDao.Save(fixedUrl);

						foreach (var item in fixedUrlInformation.FixedUrlSettingCollection)
						{
							settingDao.Save(item);
						}
						// Complete must stay last. Anything after it that throws would still leave
						// the transaction committed.
						scope.Complete();
					}
				}
			}
			else
			{
				// Check if there exist a fixed url with the same url
				if (GetFixedUrl(fixedUrl.Url) != null)
				{
					throw new ServiceException("Fixed url : '" + fixedUrl.Url + "' already exist.");
				}
				using (var scope = new TransactionScope())
				{
					var fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
					// The fixed url is saved first so that its Id is populated before the settings
					// are linked to it below.
					fixedUrlDao.Save(fixedUrl);

					foreach (var item in fixedUrlInformation.FixedUrlSettingCollection)
					{
						// New settings cannot know the parent Id in advance, so each one is
						// stamped here after the parent save.
						item.FixedUrlId = fixedUrl.Id;
						settingDao.Save(item);
					}
					// If any setting save fails, the new fixed url is also rolled back.
					scope.Complete();
				}
			}
		}

		/// <summary>
		/// SaveFixedUrl
		/// </summary>
		/// <param name="fixedUrl"></param>
		/// <param name="legacyFixedUrl"></param>
		private void SaveFixedUrl(FixedUrl fixedUrl, LegacyFixedUrl legacyFixedUrl)
		{
			// Writes the legacy redirect and then the renamed url. These two saves are not wrapped
			// in a TransactionScope here.
			var fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
			var legacyFixedUrlDao = DaoFactory.CreateDao<ILegacyFixedUrlDao>();

			// save legacy fixed url
			legacyFixedUrlDao.Save(legacyFixedUrl);
			// Save fixed url
			fixedUrlDao.Save(fixedUrl);

		}

		/// <summary>
		/// SaveFixedUrlSetting
		/// </summary>
		/// <param name="fixedUrlSetting"></param>
		public void SaveFixedUrlSetting(FixedUrlSetting fixedUrlSetting)
		{
			var fixedUrlSettingDaoe = DaoFactory.CreateDao<IFixedUrlSettingDao>();
			fixedUrlSettingDaoe.Save(fixedUrlSetting);
		}

		/// <summary>
		/// SaveFixedUrlSettings
		/// </summary>
		/// <param name="fixedUrlSettings"></param>
		public void SaveFixedUrlSettings(FixedUrlSettingCollection fixedUrlSettings)
		{
			var fixedUrlSettingDaoe = DaoFactory.CreateDao<IFixedUrlSettingDao>();
			// All settings in the collection commit together, or none do. An empty collection
			// commits nothing.
			using (var scope = new TransactionScope())
			{
				foreach (var fixedUrlSetting in fixedUrlSettings)
				{
					fixedUrlSettingDaoe.Save(fixedUrlSetting);
				}
				scope.Complete();
			}
		}

		/// <summary>
		/// DeleteFixedUrlSettings
		/// </summary>
		/// <param name="siteId"></param>
		public void DeleteFixedUrlSettings(int siteId)
		{
			var fixedUrlSettingDaoe = DaoFactory.CreateDao<IFixedUrlSettingDao>();
			fixedUrlSettingDaoe.DeleteFixedUrlSettings(siteId);
		}

		/// <summary>
		/// Get FixedUrlCollection for contentTypeId & ContentIdList
		/// </summary>
		/// <param name="contentTypeId"></param>
		/// <param name="contentIds"></param>
		/// <returns></returns>
		public FixedUrlCollection GetFixedUrls(ContentType contentTypeId, string contentIds)
		{
			var fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
			return fixedUrlDao.GetFixedUrls(contentTypeId, contentIds);
		}

		/// <summary>
		/// Gets a vanity url by a specified id
		/// </summary>
		/// <param name="vanityUrlId">
		/// A <see cref="System.Int32"/> that specifies the id of the vanity url
		/// </param>
		/// <returns>
		/// A <see cref="VanityUrl"/> that specifies the vanity url that matches the specified id
		/// </returns>
		public VanityUrl GetVanityUrl(int vanityUrlId)
		{
			var vanityUrlDao = DaoFactory.CreateDao<IVanityUrlDao>();
			return vanityUrlDao.GetById(vanityUrlId);
		}

		/// <summary>
		/// Saves the details of a vanity url
		/// </summary>
		/// <param name="vanityUrl">
		///		A <see cref="VanityUrl"/> that specifies the vanity url
		/// </param>
		public void SaveVanityUrl(VanityUrl vanityUrl)
		{
			var vanityUrlDao = DaoFactory.CreateDao<IVanityUrlDao>();
			vanityUrlDao.Save(vanityUrl);
		}

		/// <summary>
		/// Delete vanity url
		/// </summary>
		/// <param name="vanityUrlId"></param>
		public void DeleteVanityUrl(int vanityUrlId)
		{
			var vanityUrlDao = DaoFactory.CreateDao<IVanityUrlDao>();
			vanityUrlDao.DeleteById(vanityUrlId);
		}

		/// <summary>
		/// Delete vanity urls by siteId
		/// </summary>
		/// <param name="siteId"></param>
		public void DeleteVanityUrlBySiteId(int siteId)
		{
			var vanityUrlDao = DaoFactory.CreateDao<IVanityUrlDao>();
			vanityUrlDao.DeleteVanityUrlBySiteId(siteId);
		}

		/// <summary>
		/// Get vanity url by siteId and short url
		/// </summary>
		/// <param name="siteId"></param>
		/// <param name="shortUrl"></param>
		/// <returns></returns>
		public VanityUrl GetVanityUrlBySiteIdAndShortUrl(int siteId, string shortUrl)
		{
			var vanityUrlDao = DaoFactory.CreateDao<IVanityUrlDao>();
			return vanityUrlDao.GetVanityUrlBySiteIdAndShortUrl(siteId, shortUrl);
		}

		/// <summary>
		/// Get vanity urls by siteId
		/// </summary>
		/// <param name="siteId"></param>
		/// <param name="startIndex"></param>
		/// <param name="endIndex"></param>
		/// <returns></returns>
		public VanityUrlCollection GetVanityUrlsBySiteId(int siteId, int startIndex, int endIndex)
		{
			var vanityUrlDao = DaoFactory.CreateDao<IVanityUrlDao>();
			return vanityUrlDao.GetVanityUrlsBySiteIdList(siteId, startIndex, endIndex);
		}

		/// <summary>
		/// Get vanity informations by siteId
		/// </summary>
		/// <param name="siteId"></param>
		/// <param name="startIndex"></param>
		/// <param name="endIndex"></param>
		/// <returns></returns>
		public VanityInformationCollection GetVanityInformationBySiteId(int siteId, int startIndex, int endIndex)
		{
			var vanityUrlDao = DaoFactory.CreateDao<IVanityUrlDao>();
			return vanityUrlDao.GetVanityInformationBySiteIdList(siteId, startIndex, endIndex);
		}
	}
}
