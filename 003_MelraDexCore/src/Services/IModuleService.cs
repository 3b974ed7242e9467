/*
 * Declares the operations on modules, the instances placed on pages, and each instance's settings.
 * Instances can be looked up by id, page, site, module name, parent instance, or a setting's name
 * and value. A page's edits and deletions can be saved together in one batch call, and a hierarchy
 * of module information can be read and saved per site and page.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services
{
	public interface IModuleService
	{
		void DeleteModuleInstance(int moduleInstanceId);
		/// <summary>
		/// Two delete variants exist: one removes only the instance, the other also removes its
		/// settings.
		/// </summary>
		void DeleteModuleInstanceAndSettings(int moduleInstanceId);
		void DeleteModuleInstanceListBySiteId(int siteId);
		void DeleteModuleInstanceSetting(ModuleInstanceSetting moduleInstanceSetting);
		void DeleteModuleInstanceSettingListBySiteId(int siteId);
		void DeleteModuleInstanceSettings(int moduleInstanceId);
		void DeleteModuleInstanceSettings(int pageId, string moduleName);
		ModuleCollection GetAllModules();
		Module GetModule(int moduleId);
		Module GetModule(string userControlName);
		ModuleInstance GetModuleInstance(int moduleInstanceId);
		ModuleInstanceCollection GetModuleInstanceByPageId(int pageId);
		ModuleInstanceCollection GetModuleInstances(string moduleName, int siteId);
		ModuleInstanceSettingsCollection GetModuleInstanceSettings(int moduleInstanceId);
		ModuleInstanceCollection GetModuleInstancesForPage(int siteId, int pageId);
		ModuleCollection GetModulesForPredefinedPage(int predefinedPageId);
		ModuleInstanceCollection GetSiteModuleInstances(int siteId);
		void SaveModule(Module module);
		void SaveModuleInstance(ModuleInstance instance);
		void SaveModuleInstanceSetting(ModuleInstanceSetting moduleInstanceSetting);
		void SaveModuleInstanceSettings(ModuleInstanceSettingsCollection settings);
		ModuleInformationCollection GetModuleInformationHierarchy(int siteId, int pageId);
		/// <summary>
		/// parentModuleInstanceId and pageId are nullable, so a caller may pass null for either;
		/// the interface does not define what null matches.
		/// </summary>
		ModuleInstanceCollection GetModuleInstances(int? parentModuleInstanceId, int siteId, int? pageId);
		/// <summary>
		/// Both the instances to save and the ids to delete go in one call, with pageId nullable
		/// alongside the required siteId.
		/// </summary>
		void SavePageModuleInstances(UIModuleInstance[] moduleInstances, int[] deletedModuleInstances, int? pageId, int siteId);
		void DeletePageCommonModuleInstanceList(int siteId);
		void SaveModuleInformationCollection(ModuleInformationCollection moduleInformationCollection);
		/// <summary>
		/// The match is on a setting's name and value, both passed as strings.
		/// </summary>
		ModuleInstanceCollection GetModuleInstancesBySettingNameAndValue(string name, string value);
	}
}
