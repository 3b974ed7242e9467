-- MelraDex site database, MariaDB stand-in for SQL Server (PLAN.md "Servers at run time").
-- Loaded by scripts/db.sh into database "melradex". Tables are created when missing; every procedure is
-- dropped and created again, so loading this file twice is harmless.
--
-- Every table has id, created, modified and enabled, the columns BaseDao<T> reads from every row; the
-- other columns carry the names that the DAO's PopulateEntityFromReader reads, so "SELECT t.*" returns
-- what a DAO needs. Procedure parameters carry the names the DAO passes (MySqlConnector matches them by
-- name, case-insensitively, with or without '@'); a procedure declares only parameters its DAO passes.
-- Inside procedures every column is qualified with its table alias, because an unqualified name that
-- equals a parameter name (id, name, value, ...) would mean the parameter.
--
-- Procedures written so far: procedure -> DAO method (service method) -> job
--   (jobs: a site lookup/context/offline, b canonical 301s, c robots.txt/sitemap, d fixed URL rewrite and
--    page rendering, e admin permissions and menu trimming, f lead deployment)
--   publicPlatform_GetHttpAliasList            -> HttpAliasDao.GetHttpAliasCollection (SiteService.GetSiteByHttpAlias, GetHttpAliasCollection) -> a
--   publicPlatform_GetHttpAliasListBySiteId    -> HttpAliasDao.GetHttpAliasCollectionBySiteId (UrlProvider.GetSiteUrl)          -> d
--   publicPlatform_GetHttpAliasDetail          -> HttpAliasDao.GetById                                                          -> a
--   adminPlatform_GetPrimaryHttpAlias          -> HttpAliasDao.GetPrimaryHttpAlias (RobotsTxtHandler, UrlProvider.GetSiteUrl)    -> c, d
--   publicPlatform_GetSiteDetail               -> SiteDao.GetById (SiteService.GetSite, GetSiteByHttpAlias; admin PageBase)     -> a, e
--   publicPlatform_GetSiteList                 -> SiteDao.SelectAll, GetSitesDictionary (SiteService.GetSiteList; CachingInterceptor clear-all) -> a, e
--   publicPlatform_GetSiteListSorted           -> SiteDao.GetSitesSorted (SiteService.GetSitesSorted, admin site list)          -> e
--   publicPlatform_GetSiteParameterBySiteIdParameterType -> SiteParameterDao.GetSiteParameter (ContextHandler offline, WwwHandler,
--                                                 SubhomeHandler, LeadDeploymentManager)                                         -> a, b, d, f
--   publicPlatform_GetSiteParameterBySiteIdList -> SiteParameterDao.GetSiteParametersBySiteId (SiteService.GetSiteParameterListBySiteId) -> a
--   publicPlatform_GetFixedUrlDetail           -> FixedUrlDao.GetById (FixedUrlService.GetFixedUrl(int): LegacyUrlHandler)      -> d
--   publicPlatform_GetFixedUrlByUrlDetail      -> FixedUrlDao.GetFixedUrl(url) (PasswordProtectedFixedUrlHandler, FixedUrlHandler,
--                                                 FixedGuidedBrowseHandler)                                                      -> d
--   publicPlatform_GetFixedUrlByContentTypeContentIdDetail -> FixedUrlDao.GetFixedUrl(contentType, contentId) (HomePageHandler,
--                                                 UrlProvider.GenerateNavigateUrl for the site map)                             -> d
--   publicPlatform_GetFixedUrlSettingsByFixedUrlIdList -> FixedUrlSettingDao.GetFixedUrlSettingsByFixedUrlId (FixedUrlHandler,
--                                                 BehindLeadHandler)                                                             -> d
--   publicPlatform_GetFixedUrlSettingByFixedUrlIdAndSettingKey -> FixedUrlSettingDao.GetFixedUrlSettingByFixedUrlIdAndSettingKey
--                                                 (PasswordProtectedFixedUrlHandler)                                             -> d
--   publicPlatform_GetLegacyFixedUrlByLegacyFixedUrl -> LegacyFixedUrlDao.GetLegacyFixedUrl (LegacyUrlHandler)                  -> d
--   adminVanityUrl_GetVanityUrlBySiteIdAndShortUrl -> VanityUrlDao.GetVanityUrlBySiteIdAndShortUrl (VanityUrlHandler)          -> d
--   publicPlatform_GetPageDetail               -> PageDao.GetById (PageService.GetPage: SiteContext.LoadPage)                   -> d
--   publicPlatform_GetPageBySiteIdPageName     -> PageDao.GetBySiteIdPageName (SiteService.GetPage: DefaultHandler, UserAuthenticationHandler) -> d
--   publicPlatform_GetPageIdBySiteIdPageName   -> PageDao.GetPageIdForSiteByName (PageService/SiteService.GetPageIdForSiteByName) -> d
--   publicPlatform_GetPagebySiteIdList         -> PageDao.GetPagesBySiteId (SiteContext.Pages, VPSiteMapProvider)               -> d
--   adminPlatform_GetPageParameterByPageIdList -> PageParameterDao.GetPageParameters (PageService.GetPageParameters, GetPageInformation) -> d
--   publicPlatform_GetPageParameterByPageIdParameterTypeIdDetail -> PageParameterDao.GetParameter (PageService/SiteService.GetPageParameter) -> d
--   publicModule_GetModuleInstanceByParentIdSiteIdPageIdList -> ModuleInstanceDao.GetModuleInstances(parent, site, page)
--                                                 (ModuleService.GetModuleInformationHierarchy)                                  -> d
--   adminPlatform_GetPageCommonModuleInstanceByPageIdList -> PageCommonModuleInstanceDao.GetPageCommonModuleInstanceList (same)  -> d
--   publicPlatform_GetModuleDetail             -> ModuleDao.GetById (same)                                                      -> d
--   publicPlatform_GetModuleInstanceSettingList -> ModuleInstanceSettingDao.GetModuleInstanceSettingsList (same)                -> d
--   publicPlatform_GetModuleInstanceDetail     -> ModuleInstanceDao.GetById (ModuleService.GetModuleInstance)                   -> d
--   adminPlatform_GetModuleSettingsByModuleNameAndValue -> ModuleInstanceDao.GetModuleInstancesBySettingNameAndValue
--                                                 (ContainerBase.PopulateDependentModules)                                       -> d
--   publicApplication_GetApplicationSettingBySettingNameDetail -> ApplicationSettingDao.GetApplicationSetting
--                                                 (ApplicationService.GetCacheRandomKey: SiteContext.CacheRandomKey)            -> d
--   adminCountry_GetCountryByIsoCodeDetail     -> CountryDao.GetCountryByIsoCode (UserDataHandler via LocationService)          -> d
--   publicPlatform_GetCountryDetail            -> CountryDao.GetById (LocationService.GetCountry: UserDataHandler, ExcelLeadGenerator) -> d, f
--   publicUser_GetUserDetail                   -> UserDao.GetById (UserService.GetUser(int))                                    -> e
--   adminUser_GetUserByAspNetUserIdList        -> UserDao.GetUserByAspNetUserId (UserService.GetUser(Guid), GetUserByAspNetUserId) -> e
--   adminUser_GetUserRoleByUserIdSiteIdList    -> UserRoleDao.GetUserRoles(userId, siteId) (UserService.GetUserRoles -> AdminContext.Create) -> e
--   adminUser_GetUserRoleByUserIdList          -> UserRoleDao.GetUserRoles(userId) (UserService.GetUserByAspNetUserId)          -> e
--   adminUser_GetRoleDetail                    -> RoleDao.GetById (UserService.GetRole, GetUserByAspNetUserId)                  -> e
--   adminUser_GetRoleList                      -> RoleDao.GetRoles (UserService.GetRolesList)                                   -> e
--   adminUser_GetSubsystemOperationByRoleIdList -> SubsystemOperationDao.GetSubsystemOperations (AdminContext.CreatePermissionTable) -> e
--   publicUser_GetSubsystemList                -> SubsystemDao.GetSubsystems (UserService.GetSubsystems)                        -> e
--   publicUser_GetOperationByRoleIdSubsystemIdList -> OperationDao.GetOperations(roleId, subsystemId) (UserService.GetOperations) -> e
--   publicUser_GetOperationBySubSystemIdList   -> OperationDao.GetOperations(subsystemId) (UserService.GetOperations)           -> e
--   adminLead_GetLeadDeployDataBySiteIdDetail  -> LeadDeployDataDao.GetLeadDeployData (LeadDeploymentManager.SiteLeadDeployData) -> f
--   adminLead_GetVendorIdBySiteIdLeadStatusList -> LeadDao.GetLeadVendorIds(siteId, statuses) (LeadDeploymentManager.Deploy)    -> f
--   adminLead_GetLeadByVendorIdLeadStatusList  -> LeadDao.GetLeads(vendorId, statuses) (LeadDeploymentManager.Deploy)           -> f
--   publicLead_GetLeadDetail                   -> LeadDao.GetById (LeadService.GetLead: Deploy(leadIds, ...))                   -> f
--   adminLead_UpdateLeadList                   -> LeadDao.UpdateLeadList (LeadService.UpdateLeadList: marks leads Deployed)     -> f
--   adminLead_GetLeadFieldByLeadIdList         -> LeadFieldDao.GetLeadFieldCollection (ExcelLeadGenerator custom fields)        -> f
--   publicLead_GetLeadFieldOptionList          -> LeadFieldOptionDao.GetLeadFieldOptions (FieldService.GetLeadFieldOptionInformationCollection) -> f
--   publicField_GetFieldDetail                 -> FieldDao.GetById (FieldService.GetField)                                      -> f
--   publicField_GetFieldOptionDetail           -> FieldOptionDao.GetById (FieldService.GetLeadFieldOptionInformationCollection) -> f
--   publicProduct_GetProductDetail             -> ProductDao.GetById (ProductService.GetProduct)                                -> f
--   publicProduct_GetVendorDetail              -> VendorDao.GetById (ProductService.GetVendor)                                  -> f
--   publicUser_GetPublicUserDetail             -> PublicUserDao.GetById (UserService.GetPublicUser)                             -> f
--   publicUser_GetPublicUserProfileByUserIdDetail -> PublicUserProfileDao.GetProfile (UserService.GetUserProfile)               -> f
--   adminContact_GetContactByEntityTypeEntityIdList -> ContactDao.GetContacts(entityType, entityId) (ContactService.GetEmailCollection) -> f
--   publicContact_GetEmailByContactIdList      -> EmailDao.GetEmailCollection(contactId) (ContactService.GetEmailCollection)    -> f

-- ---------------------------------------------------------------------------------------------------
-- Tables
-- ---------------------------------------------------------------------------------------------------

CREATE TABLE IF NOT EXISTS site (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_name VARCHAR(255) NOT NULL,
    homepage_id INT NULL,
    theme_name VARCHAR(255) NOT NULL DEFAULT '',
    media_url VARCHAR(255) NOT NULL DEFAULT '',
    header_image VARCHAR(255) NOT NULL DEFAULT '',
    site_type_id INT NOT NULL DEFAULT 0,
    code VARCHAR(50) NOT NULL,
    is_https TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS http_alias (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    http_alias_name VARCHAR(255) NOT NULL,
    is_primary TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_http_alias_site (site_id)
);

CREATE TABLE IF NOT EXISTS site_parameter (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    parameter_type_id INT NOT NULL,
    site_parameter_value TEXT NULL,
    KEY ix_site_parameter_site_type (site_id, parameter_type_id)
);

CREATE TABLE IF NOT EXISTS page (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    predefined_page_id INT NULL,
    parent_page_id INT NULL,
    page_name VARCHAR(255) NOT NULL,
    page_title VARCHAR(255) NOT NULL DEFAULT '',
    page_title_prefix VARCHAR(255) NOT NULL DEFAULT '',
    page_title_suffix VARCHAR(255) NOT NULL DEFAULT '',
    description_prefix VARCHAR(255) NOT NULL DEFAULT '',
    description_suffix VARCHAR(255) NOT NULL DEFAULT '',
    keywords VARCHAR(1000) NOT NULL DEFAULT '',
    template_name VARCHAR(255) NOT NULL DEFAULT '',
    sort_order INT NOT NULL DEFAULT 0,
    navigable TINYINT(1) NOT NULL DEFAULT 1,
    hidden TINYINT(1) NOT NULL DEFAULT 0,
    log_in_to_view TINYINT(1) NOT NULL DEFAULT 0,
    navigation_title VARCHAR(255) NOT NULL DEFAULT '',
    default_title_prefix VARCHAR(255) NOT NULL DEFAULT '',
    KEY ix_page_site_name (site_id, page_name)
);

CREATE TABLE IF NOT EXISTS page_parameter (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    page_id INT NOT NULL,
    parameter_type_id INT NOT NULL,
    parameter_value TEXT NULL,
    KEY ix_page_parameter_page (page_id)
);

CREATE TABLE IF NOT EXISTS fixed_url (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    fixed_url VARCHAR(255) NOT NULL,
    site_id INT NOT NULL,
    page_id INT NOT NULL,
    content_type_id INT NOT NULL,
    content_id INT NOT NULL,
    query_string VARCHAR(1000) NOT NULL DEFAULT '',
    include_in_sitemap TINYINT(1) NOT NULL DEFAULT 1,
    KEY ix_fixed_url_url (fixed_url),
    KEY ix_fixed_url_content (content_type_id, content_id)
);

CREATE TABLE IF NOT EXISTS fixed_url_setting (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    fixed_url_id INT NOT NULL,
    fixed_url_setting_key VARCHAR(255) NOT NULL,
    fixed_url_setting_value TEXT NULL,
    site_id INT NOT NULL,
    KEY ix_fixed_url_setting_fixed_url (fixed_url_id)
);

CREATE TABLE IF NOT EXISTS legacy_fixed_url (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    fixed_url_id INT NOT NULL,
    legacy_fixed_url VARCHAR(255) NOT NULL,
    query_string VARCHAR(1000) NOT NULL DEFAULT '',
    KEY ix_legacy_fixed_url_url (legacy_fixed_url)
);

CREATE TABLE IF NOT EXISTS vanity_url (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    short_url VARCHAR(255) NOT NULL,
    redirect_url VARCHAR(1000) NOT NULL,
    KEY ix_vanity_url_site_short (site_id, short_url)
);

CREATE TABLE IF NOT EXISTS module (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    module_name VARCHAR(255) NOT NULL,
    usercontrol_name VARCHAR(255) NOT NULL,
    is_container TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS module_instance (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    page_id INT NULL,
    module_id INT NOT NULL,
    title VARCHAR(255) NOT NULL DEFAULT '',
    title_link_url VARCHAR(1000) NOT NULL DEFAULT '',
    pane VARCHAR(255) NOT NULL DEFAULT '',
    sort_order SMALLINT NOT NULL DEFAULT 0,
    custom_css_class VARCHAR(255) NOT NULL DEFAULT '',
    parent_module_instance_id INT NULL,
    KEY ix_module_instance_site_page (site_id, page_id)
);

CREATE TABLE IF NOT EXISTS module_instance_setting (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    module_instance_id INT NOT NULL,
    name VARCHAR(255) NOT NULL,
    value TEXT NULL,
    KEY ix_module_instance_setting_instance (module_instance_id)
);

CREATE TABLE IF NOT EXISTS page_common_module_instance (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    page_id INT NOT NULL,
    module_instance_id INT NOT NULL,
    sort_order INT NOT NULL DEFAULT 0,
    deleted TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_page_common_module_instance_page (page_id)
);

CREATE TABLE IF NOT EXISTS application_setting (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    name VARCHAR(255) NOT NULL,
    value TEXT NULL,
    KEY ix_application_setting_name (name)
);

CREATE TABLE IF NOT EXISTS country (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    country_name VARCHAR(255) NOT NULL,
    iso_code CHAR(2) NOT NULL,
    flag1 BIGINT NOT NULL DEFAULT 0,
    flag2 BIGINT NOT NULL DEFAULT 0,
    flag3 BIGINT NOT NULL DEFAULT 0,
    flag4 BIGINT NOT NULL DEFAULT 0,
    culture_name VARCHAR(20) NOT NULL DEFAULT '',
    KEY ix_country_iso_code (iso_code)
);

-- admin users (UserDao); "user" is avoided as a table name
CREATE TABLE IF NOT EXISTS admin_user (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    aspnet_user_id CHAR(36) NULL,
    first_name VARCHAR(255) NOT NULL DEFAULT '',
    last_name VARCHAR(255) NOT NULL DEFAULT '',
    salutation_id INT NULL,
    email_html TINYINT(1) NOT NULL DEFAULT 1,
    is_supper_user TINYINT(1) NOT NULL DEFAULT 0,
    user_status_type_id INT NOT NULL DEFAULT 0,
    country_id INT NOT NULL DEFAULT 0,
    two_factor_enabled TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_admin_user_aspnet (aspnet_user_id)
);

CREATE TABLE IF NOT EXISTS role (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    name VARCHAR(255) NOT NULL
);

CREATE TABLE IF NOT EXISTS user_role (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    user_id INT NOT NULL,
    role_id INT NOT NULL,
    site_id INT NULL,
    KEY ix_user_role_user (user_id)
);

-- ids are the values of the AdminSubsystem and AdminOperation enums
CREATE TABLE IF NOT EXISTS subsystem (
    id INT NOT NULL PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    name VARCHAR(255) NOT NULL
);

CREATE TABLE IF NOT EXISTS operation (
    id INT NOT NULL PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    name VARCHAR(255) NOT NULL
);

CREATE TABLE IF NOT EXISTS subsystem_operation (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    subsystem_id INT NOT NULL,
    operation_id INT NOT NULL
);

CREATE TABLE IF NOT EXISTS role_to_subsystem_operation (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    role_id INT NOT NULL,
    subsystem_operation_id INT NOT NULL,
    KEY ix_role_to_subsystem_operation_role (role_id)
);

CREATE TABLE IF NOT EXISTS vendor (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    vendor_name VARCHAR(255) NOT NULL,
    `rank` INT NOT NULL DEFAULT 0,
    has_image TINYINT(1) NOT NULL DEFAULT 0,
    parent_vendor_id INT NULL,
    vendor_keywords VARCHAR(1000) NOT NULL DEFAULT '',
    internal_name VARCHAR(255) NOT NULL DEFAULT '',
    description TEXT NULL
);

CREATE TABLE IF NOT EXISTS product (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    product_Name VARCHAR(255) NOT NULL,
    `rank` INT NOT NULL DEFAULT 0,
    has_image TINYINT(1) NOT NULL DEFAULT 0,
    catalog_number VARCHAR(255) NOT NULL DEFAULT '',
    product_type INT NOT NULL DEFAULT 0,
    status INT NOT NULL DEFAULT 0,
    has_related TINYINT(1) NOT NULL DEFAULT 0,
    has_model TINYINT(1) NOT NULL DEFAULT 0,
    completeness INT NOT NULL DEFAULT 0,
    flag1 BIGINT NOT NULL DEFAULT 0,
    flag2 BIGINT NOT NULL DEFAULT 0,
    flag3 BIGINT NOT NULL DEFAULT 0,
    flag4 BIGINT NOT NULL DEFAULT 0,
    search_rank DOUBLE NOT NULL DEFAULT 0,
    search_content_modified TINYINT(1) NOT NULL DEFAULT 0,
    hidden TINYINT(1) NOT NULL DEFAULT 0,
    business_value INT NOT NULL DEFAULT 0,
    ignore_in_rapid TINYINT(1) NOT NULL DEFAULT 0,
    show_in_matrix TINYINT(1) NOT NULL DEFAULT 1,
    show_detail_page TINYINT(1) NOT NULL DEFAULT 1,
    default_rank INT NOT NULL DEFAULT 0,
    default_search_rank DOUBLE NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS contact (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    contact_entity_type_id INT NOT NULL,
    contact_entity_id INT NOT NULL,
    contact_type_id INT NOT NULL DEFAULT 0,
    country_flag1 BIGINT NOT NULL DEFAULT 0,
    country_flag2 BIGINT NOT NULL DEFAULT 0,
    country_flag3 BIGINT NOT NULL DEFAULT 0,
    country_flag4 BIGINT NOT NULL DEFAULT 0,
    KEY ix_contact_entity (contact_entity_type_id, contact_entity_id)
);

CREATE TABLE IF NOT EXISTS email (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    contact_type_id INT NOT NULL DEFAULT 0,
    email VARCHAR(255) NOT NULL
);

-- links a contact to its emails (ContactEmailDao: contact_email_id is the email's id)
CREATE TABLE IF NOT EXISTS contact_email (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    contact_id INT NOT NULL,
    contact_email_id INT NOT NULL,
    is_primary TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_contact_email_contact (contact_id)
);

CREATE TABLE IF NOT EXISTS public_user (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    email VARCHAR(255) NOT NULL,
    email_optout TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS public_user_profile (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    public_user_id INT NOT NULL,
    salutation INT NULL,
    first_name VARCHAR(255) NOT NULL DEFAULT '',
    last_name VARCHAR(255) NOT NULL DEFAULT '',
    address_line1 VARCHAR(255) NOT NULL DEFAULT '',
    address_line2 VARCHAR(255) NOT NULL DEFAULT '',
    city VARCHAR(255) NOT NULL DEFAULT '',
    state VARCHAR(255) NOT NULL DEFAULT '',
    country_id INT NULL,
    phone_number VARCHAR(50) NOT NULL DEFAULT '',
    postal_code VARCHAR(50) NOT NULL DEFAULT '',
    company VARCHAR(255) NOT NULL DEFAULT '',
    KEY ix_public_user_profile_user (public_user_id)
);

CREATE TABLE IF NOT EXISTS `lead` (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    public_user_id INT NULL,
    action_id INT NOT NULL DEFAULT 0,
    content_type_id INT NOT NULL,
    content_id INT NOT NULL,
    vendor_id INT NOT NULL,
    ip VARCHAR(50) NOT NULL DEFAULT '',
    ip_numeric BIGINT NOT NULL DEFAULT 0,
    lead_status_id INT NOT NULL,
    archived TINYINT(1) NOT NULL DEFAULT 0,
    group_id INT NULL,
    origin INT NULL,
    lead_form_id INT NULL,
    KEY ix_lead_vendor_status (vendor_id, lead_status_id),
    KEY ix_lead_site_status (site_id, lead_status_id)
);

CREATE TABLE IF NOT EXISTS lead_deploy_data (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    from_name VARCHAR(255) NOT NULL DEFAULT '',
    from_email VARCHAR(255) NOT NULL DEFAULT '',
    subject VARCHAR(255) NOT NULL DEFAULT '',
    body_text TEXT NULL,
    smtp_server VARCHAR(255) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS field (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NULL,
    content_type_id INT NULL,
    content_id INT NULL,
    action_id INT NULL,
    field_content_type_id INT NULL,
    field_type_id INT NOT NULL,
    predefined_field_id INT NULL,
    field_text VARCHAR(1000) NOT NULL DEFAULT '',
    field_description VARCHAR(1000) NOT NULL DEFAULT '',
    field_text_abbreviation VARCHAR(255) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS field_option (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    field_id INT NOT NULL,
    predefined_option_id INT NULL,
    option_value VARCHAR(1000) NOT NULL DEFAULT '',
    sort_order INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS lead_field (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    lead_id INT NOT NULL,
    field_id INT NOT NULL,
    field_value TEXT NULL,
    is_field_option TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_lead_field_lead (lead_id)
);

CREATE TABLE IF NOT EXISTS lead_field_option (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    lead_field_id INT NOT NULL,
    field_option_id INT NOT NULL,
    KEY ix_lead_field_option_lead_field (lead_field_id)
);

-- ---------------------------------------------------------------------------------------------------
-- Stored procedures
-- ---------------------------------------------------------------------------------------------------

DELIMITER //

-- Sites and their aliases ---------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS publicPlatform_GetHttpAliasList //
CREATE PROCEDURE publicPlatform_GetHttpAliasList()
BEGIN
    -- every alias of every site, enabled or not: SiteService checks Enabled itself
    SELECT h.* FROM http_alias h ORDER BY h.site_id, h.id;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetHttpAliasListBySiteId //
CREATE PROCEDURE publicPlatform_GetHttpAliasListBySiteId(IN id INT)
BEGIN
    SELECT h.* FROM http_alias h WHERE h.site_id = id ORDER BY h.is_primary DESC, h.id;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetHttpAliasDetail //
CREATE PROCEDURE publicPlatform_GetHttpAliasDetail(IN id INT)
BEGIN
    SELECT h.* FROM http_alias h WHERE h.id = id;
END //

DROP PROCEDURE IF EXISTS adminPlatform_GetPrimaryHttpAlias //
CREATE PROCEDURE adminPlatform_GetPrimaryHttpAlias(IN siteId INT)
BEGIN
    SELECT h.* FROM http_alias h WHERE h.site_id = siteId AND h.is_primary = 1 ORDER BY h.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetSiteDetail //
CREATE PROCEDURE publicPlatform_GetSiteDetail(IN id INT)
BEGIN
    -- disabled sites too: ContextHandler redirects them
    SELECT s.* FROM site s WHERE s.id = id;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetSiteList //
CREATE PROCEDURE publicPlatform_GetSiteList()
BEGIN
    SELECT s.* FROM site s ORDER BY s.id;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetSiteListSorted //
CREATE PROCEDURE publicPlatform_GetSiteListSorted()
BEGIN
    SELECT s.* FROM site s ORDER BY s.site_name, s.id;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetSiteParameterBySiteIdParameterType //
CREATE PROCEDURE publicPlatform_GetSiteParameterBySiteIdParameterType(IN siteId INT, IN parameterTypeId INT)
BEGIN
    SELECT p.* FROM site_parameter p
    WHERE p.site_id = siteId AND p.parameter_type_id = parameterTypeId
    ORDER BY p.id;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetSiteParameterBySiteIdList //
CREATE PROCEDURE publicPlatform_GetSiteParameterBySiteIdList(IN siteId INT)
BEGIN
    SELECT p.* FROM site_parameter p WHERE p.site_id = siteId ORDER BY p.parameter_type_id, p.id;
END //

-- Fixed, legacy and vanity URLs ---------------------------------------------------------------------

DROP PROCEDURE IF EXISTS publicPlatform_GetFixedUrlDetail //
CREATE PROCEDURE publicPlatform_GetFixedUrlDetail(IN id INT)
BEGIN
    SELECT f.* FROM fixed_url f WHERE f.id = id;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetFixedUrlByUrlDetail //
CREATE PROCEDURE publicPlatform_GetFixedUrlByUrlDetail(IN fixedUrl VARCHAR(255))
BEGIN
    -- fixed URLs are unique across sites (CrossSiteContentHandler serves another site's URL)
    SELECT f.* FROM fixed_url f WHERE f.fixed_url = fixedUrl ORDER BY f.id;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetFixedUrlByContentTypeContentIdDetail //
CREATE PROCEDURE publicPlatform_GetFixedUrlByContentTypeContentIdDetail(IN contentTypeId INT, IN contentId INT)
BEGIN
    SELECT f.* FROM fixed_url f
    WHERE f.content_type_id = contentTypeId AND f.content_id = contentId
    ORDER BY f.id;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetFixedUrlSettingsByFixedUrlIdList //
CREATE PROCEDURE publicPlatform_GetFixedUrlSettingsByFixedUrlIdList(IN fixedUrlId INT)
BEGIN
    SELECT s.* FROM fixed_url_setting s WHERE s.fixed_url_id = fixedUrlId ORDER BY s.id;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetFixedUrlSettingByFixedUrlIdAndSettingKey //
CREATE PROCEDURE publicPlatform_GetFixedUrlSettingByFixedUrlIdAndSettingKey(IN fixedUrlId INT, IN settingKey VARCHAR(255), IN siteId INT)
BEGIN
    SELECT s.* FROM fixed_url_setting s
    WHERE s.fixed_url_id = fixedUrlId AND s.fixed_url_setting_key = settingKey AND s.site_id = siteId
    ORDER BY s.id;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetLegacyFixedUrlByLegacyFixedUrl //
CREATE PROCEDURE publicPlatform_GetLegacyFixedUrlByLegacyFixedUrl(IN legacyFixedUrl VARCHAR(255))
BEGIN
    SELECT l.* FROM legacy_fixed_url l WHERE l.legacy_fixed_url = legacyFixedUrl ORDER BY l.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS adminVanityUrl_GetVanityUrlBySiteIdAndShortUrl //
CREATE PROCEDURE adminVanityUrl_GetVanityUrlBySiteIdAndShortUrl(IN siteId INT, IN shortUrl VARCHAR(255))
BEGIN
    -- disabled ones too: VanityUrlHandler checks Enabled itself
    SELECT v.* FROM vanity_url v WHERE v.site_id = siteId AND v.short_url = shortUrl ORDER BY v.id;
END //

-- Pages ---------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS publicPlatform_GetPageDetail //
CREATE PROCEDURE publicPlatform_GetPageDetail(IN id INT)
BEGIN
    SELECT p.* FROM page p WHERE p.id = id;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetPageBySiteIdPageName //
CREATE PROCEDURE publicPlatform_GetPageBySiteIdPageName(IN siteId INT, IN pageName VARCHAR(255))
BEGIN
    SELECT p.* FROM page p WHERE p.site_id = siteId AND p.page_name = pageName ORDER BY p.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetPageIdBySiteIdPageName //
CREATE PROCEDURE publicPlatform_GetPageIdBySiteIdPageName(IN siteId INT, IN pageName VARCHAR(255))
BEGIN
    SELECT p.id AS page_id FROM page p WHERE p.site_id = siteId AND p.page_name = pageName ORDER BY p.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetPagebySiteIdList //
CREATE PROCEDURE publicPlatform_GetPagebySiteIdList(IN siteId INT)
BEGIN
    -- all pages, enabled or not: VPSiteMapProvider filters on Enabled
    SELECT p.* FROM page p WHERE p.site_id = siteId ORDER BY p.parent_page_id, p.sort_order, p.id;
END //

DROP PROCEDURE IF EXISTS adminPlatform_GetPageParameterByPageIdList //
CREATE PROCEDURE adminPlatform_GetPageParameterByPageIdList(IN pageId INT)
BEGIN
    SELECT p.* FROM page_parameter p WHERE p.page_id = pageId ORDER BY p.parameter_type_id, p.id;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetPageParameterByPageIdParameterTypeIdDetail //
CREATE PROCEDURE publicPlatform_GetPageParameterByPageIdParameterTypeIdDetail(IN pageId INT, IN parameterTypeId INT)
BEGIN
    SELECT p.* FROM page_parameter p
    WHERE p.page_id = pageId AND p.parameter_type_id = parameterTypeId
    ORDER BY p.id LIMIT 1;
END //

-- Modules -------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS publicModule_GetModuleInstanceByParentIdSiteIdPageIdList //
CREATE PROCEDURE publicModule_GetModuleInstanceByParentIdSiteIdPageIdList(IN parentModuleInstanceId INT, IN siteId INT, IN pageId INT)
BEGIN
    -- the page's own instances plus the site's common ones (page_id NULL), under the given parent
    -- (NULL: the top level); disabled ones too, the containers skip them
    SELECT m.* FROM module_instance m
    WHERE m.site_id = siteId
      AND m.parent_module_instance_id <=> parentModuleInstanceId
      AND (m.page_id IS NULL OR m.page_id = pageId)
    ORDER BY m.pane, m.sort_order, m.id;
END //

DROP PROCEDURE IF EXISTS adminPlatform_GetPageCommonModuleInstanceByPageIdList //
CREATE PROCEDURE adminPlatform_GetPageCommonModuleInstanceByPageIdList(IN pageId INT)
BEGIN
    SELECT c.* FROM page_common_module_instance c WHERE c.page_id = pageId ORDER BY c.sort_order, c.id;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetModuleDetail //
CREATE PROCEDURE publicPlatform_GetModuleDetail(IN id INT)
BEGIN
    SELECT m.* FROM module m WHERE m.id = id;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetModuleInstanceDetail //
CREATE PROCEDURE publicPlatform_GetModuleInstanceDetail(IN id INT)
BEGIN
    SELECT m.* FROM module_instance m WHERE m.id = id;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetModuleInstanceSettingList //
CREATE PROCEDURE publicPlatform_GetModuleInstanceSettingList(IN id INT)
BEGIN
    SELECT s.* FROM module_instance_setting s WHERE s.module_instance_id = id ORDER BY s.id;
END //

DROP PROCEDURE IF EXISTS adminPlatform_GetModuleSettingsByModuleNameAndValue //
CREATE PROCEDURE adminPlatform_GetModuleSettingsByModuleNameAndValue(IN name VARCHAR(255), IN value TEXT)
BEGIN
    -- the module instances that have a setting with this name and value
    SELECT m.* FROM module_instance m
    WHERE EXISTS (SELECT 1 FROM module_instance_setting s
                  WHERE s.module_instance_id = m.id AND s.name = name AND s.value = value)
    ORDER BY m.id;
END //

-- Application settings and countries ----------------------------------------------------------------

DROP PROCEDURE IF EXISTS publicApplication_GetApplicationSettingBySettingNameDetail //
CREATE PROCEDURE publicApplication_GetApplicationSettingBySettingNameDetail(IN settingName VARCHAR(255))
BEGIN
    SELECT a.* FROM application_setting a WHERE a.name = settingName ORDER BY a.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS adminCountry_GetCountryByIsoCodeDetail //
CREATE PROCEDURE adminCountry_GetCountryByIsoCodeDetail(IN isoCode VARCHAR(10))
BEGIN
    SELECT c.* FROM country c WHERE c.iso_code = isoCode ORDER BY c.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetCountryDetail //
CREATE PROCEDURE publicPlatform_GetCountryDetail(IN id INT)
BEGIN
    SELECT c.* FROM country c WHERE c.id = id;
END //

-- Admin users, roles and permissions ----------------------------------------------------------------

DROP PROCEDURE IF EXISTS publicUser_GetUserDetail //
CREATE PROCEDURE publicUser_GetUserDetail(IN id INT)
BEGIN
    SELECT u.* FROM admin_user u WHERE u.id = id;
END //

DROP PROCEDURE IF EXISTS adminUser_GetUserByAspNetUserIdList //
CREATE PROCEDURE adminUser_GetUserByAspNetUserIdList(IN id CHAR(36))
BEGIN
    SELECT u.* FROM admin_user u WHERE u.aspnet_user_id = id ORDER BY u.id;
END //

DROP PROCEDURE IF EXISTS adminUser_GetUserRoleByUserIdSiteIdList //
CREATE PROCEDURE adminUser_GetUserRoleByUserIdSiteIdList(IN userId INT, IN siteId INT)
BEGIN
    -- no site: every role of the user; a site: its roles there and its roles for all sites
    SELECT r.* FROM user_role r
    WHERE r.user_id = userId
      AND (siteId IS NULL OR r.site_id IS NULL OR r.site_id = siteId)
    ORDER BY r.id;
END //

DROP PROCEDURE IF EXISTS adminUser_GetUserRoleByUserIdList //
CREATE PROCEDURE adminUser_GetUserRoleByUserIdList(IN userId INT)
BEGIN
    SELECT r.* FROM user_role r WHERE r.user_id = userId ORDER BY r.id;
END //

DROP PROCEDURE IF EXISTS adminUser_GetRoleDetail //
CREATE PROCEDURE adminUser_GetRoleDetail(IN id INT)
BEGIN
    SELECT r.* FROM role r WHERE r.id = id;
END //

DROP PROCEDURE IF EXISTS adminUser_GetRoleList //
CREATE PROCEDURE adminUser_GetRoleList()
BEGIN
    SELECT r.* FROM role r ORDER BY r.name, r.id;
END //

DROP PROCEDURE IF EXISTS adminUser_GetSubsystemOperationByRoleIdList //
CREATE PROCEDURE adminUser_GetSubsystemOperationByRoleIdList(IN roleId INT)
BEGIN
    SELECT so.* FROM subsystem_operation so
    JOIN role_to_subsystem_operation rso ON rso.subsystem_operation_id = so.id
    WHERE rso.role_id = roleId
    ORDER BY so.subsystem_id, so.operation_id;
END //

DROP PROCEDURE IF EXISTS publicUser_GetSubsystemList //
CREATE PROCEDURE publicUser_GetSubsystemList()
BEGIN
    SELECT s.* FROM subsystem s ORDER BY s.name;
END //

DROP PROCEDURE IF EXISTS publicUser_GetOperationByRoleIdSubsystemIdList //
CREATE PROCEDURE publicUser_GetOperationByRoleIdSubsystemIdList(IN roleId INT, IN subsystemId INT)
BEGIN
    SELECT o.* FROM operation o
    JOIN subsystem_operation so ON so.operation_id = o.id
    JOIN role_to_subsystem_operation rso ON rso.subsystem_operation_id = so.id
    WHERE rso.role_id = roleId AND so.subsystem_id = subsystemId
    ORDER BY o.id;
END //

DROP PROCEDURE IF EXISTS publicUser_GetOperationBySubSystemIdList //
CREATE PROCEDURE publicUser_GetOperationBySubSystemIdList(IN subsystemId INT)
BEGIN
    SELECT o.* FROM operation o
    JOIN subsystem_operation so ON so.operation_id = o.id
    WHERE so.subsystem_id = subsystemId
    ORDER BY o.id;
END //

-- Leads and their deployment ------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS adminLead_GetLeadDeployDataBySiteIdDetail //
CREATE PROCEDURE adminLead_GetLeadDeployDataBySiteIdDetail(IN siteId INT)
BEGIN
    SELECT d.* FROM lead_deploy_data d WHERE d.site_id = siteId ORDER BY d.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS adminLead_GetVendorIdBySiteIdLeadStatusList //
CREATE PROCEDURE adminLead_GetVendorIdBySiteIdLeadStatusList(IN siteId INT, IN leadStatus VARCHAR(1000))
BEGIN
    -- leadStatus: comma-separated LeadStatus values, e.g. "6" or "2,6"
    SELECT DISTINCT l.vendor_id FROM `lead` l
    WHERE l.site_id = siteId AND FIND_IN_SET(l.lead_status_id, leadStatus) > 0
    ORDER BY l.vendor_id;
END //

DROP PROCEDURE IF EXISTS adminLead_GetLeadByVendorIdLeadStatusList //
CREATE PROCEDURE adminLead_GetLeadByVendorIdLeadStatusList(IN vendorId INT, IN leadStatus VARCHAR(1000))
BEGIN
    -- leadStatus: comma-separated LeadStatus values, the DAO leaves a trailing comma ("6,")
    SELECT l.* FROM `lead` l
    WHERE l.vendor_id = vendorId AND FIND_IN_SET(l.lead_status_id, leadStatus) > 0
    ORDER BY l.created, l.id;
END //

DROP PROCEDURE IF EXISTS publicLead_GetLeadDetail //
CREATE PROCEDURE publicLead_GetLeadDetail(IN id INT)
BEGIN
    SELECT l.* FROM `lead` l WHERE l.id = id;
END //

DROP PROCEDURE IF EXISTS adminLead_UpdateLeadList //
CREATE PROCEDURE adminLead_UpdateLeadList(IN leadIds TEXT, IN leadStatus INT)
BEGIN
    -- leadIds: comma-separated lead ids, e.g. "3,7,12"
    UPDATE `lead` l SET l.lead_status_id = leadStatus, l.modified = NOW()
    WHERE FIND_IN_SET(l.id, leadIds) > 0;
END //

DROP PROCEDURE IF EXISTS adminLead_GetLeadFieldByLeadIdList //
CREATE PROCEDURE adminLead_GetLeadFieldByLeadIdList(IN leadId INT)
BEGIN
    SELECT f.* FROM lead_field f WHERE f.lead_id = leadId ORDER BY f.id;
END //

DROP PROCEDURE IF EXISTS publicLead_GetLeadFieldOptionList //
CREATE PROCEDURE publicLead_GetLeadFieldOptionList(IN leadFieldId INT)
BEGIN
    SELECT o.* FROM lead_field_option o WHERE o.lead_field_id = leadFieldId ORDER BY o.id;
END //

DROP PROCEDURE IF EXISTS publicField_GetFieldDetail //
CREATE PROCEDURE publicField_GetFieldDetail(IN id INT)
BEGIN
    SELECT f.* FROM field f WHERE f.id = id;
END //

DROP PROCEDURE IF EXISTS publicField_GetFieldOptionDetail //
CREATE PROCEDURE publicField_GetFieldOptionDetail(IN id INT)
BEGIN
    SELECT o.* FROM field_option o WHERE o.id = id;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetProductDetail //
CREATE PROCEDURE publicProduct_GetProductDetail(IN id INT)
BEGIN
    SELECT p.* FROM product p WHERE p.id = id;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetVendorDetail //
CREATE PROCEDURE publicProduct_GetVendorDetail(IN id INT)
BEGIN
    SELECT v.* FROM vendor v WHERE v.id = id;
END //

DROP PROCEDURE IF EXISTS publicUser_GetPublicUserDetail //
CREATE PROCEDURE publicUser_GetPublicUserDetail(IN id INT)
BEGIN
    SELECT u.* FROM public_user u WHERE u.id = id;
END //

DROP PROCEDURE IF EXISTS publicUser_GetPublicUserProfileByUserIdDetail //
CREATE PROCEDURE publicUser_GetPublicUserProfileByUserIdDetail(IN userId INT)
BEGIN
    SELECT p.* FROM public_user_profile p WHERE p.public_user_id = userId ORDER BY p.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS adminContact_GetContactByEntityTypeEntityIdList //
CREATE PROCEDURE adminContact_GetContactByEntityTypeEntityIdList(IN contactEntityTypeId INT, IN contactEntityId INT)
BEGIN
    SELECT c.* FROM contact c
    WHERE c.contact_entity_type_id = contactEntityTypeId AND c.contact_entity_id = contactEntityId
    ORDER BY c.id;
END //

DROP PROCEDURE IF EXISTS publicContact_GetEmailByContactIdList //
CREATE PROCEDURE publicContact_GetEmailByContactIdList(IN contactId INT)
BEGIN
    SELECT e.* FROM email e
    JOIN contact_email ce ON ce.contact_email_id = e.id
    WHERE ce.contact_id = contactId
    ORDER BY ce.is_primary DESC, e.id;
END //

DELIMITER ;

-- ==== Products and vendors, Excel import and exports, bulk updates, product sync (helper h8) ====
-- Procedures: procedure -> DAO method (service method) -> job
--   (jobs: 1 product catalogue, 2 products from Excel, 3 Excel exports and reports, 4 sponsored-product bulk
--    update, 5 product sync and Rapid jobs; a name over 64 characters is created under the shortened name that
--    the Enterprise Library stand-in calls, see stubs/.../GenericDatabase.cs)
--   adminProduct_AddVendor -> VendorDao.Save (ProductService.SaveVendorInformation) -> 1
--   adminProduct_UpdateVendor -> VendorDao.Save (ProductService.SaveVendorInformation) -> 1
--   adminPlatform_AddUrl -> UrlDao.Save (ProductService.SaveVendorInformation) -> 1
--   adminPlatform_UpdateUrl -> UrlDao.Save (ProductService.SaveVendorInformation) -> 1
--   adminContact_AddContact -> ContactDao.Save (ProductService.SaveVendorInformation) -> 1
--   adminContact_UpdateContact -> ContactDao.Save (ProductService.SaveVendorInformation) -> 1
--   adminContact_AddWebsite -> WebsiteDao.Save (ProductService.SaveVendorInformation) -> 1
--   adminContact_UpdateWebsite -> WebsiteDao.Save (ProductService.SaveVendorInformation) -> 1
--   adminContact_AddContactWebsite -> ContactWebsiteDao.Save (ProductService.SaveVendorInformation) -> 1
--   adminContact_UpdateContactWebsite -> ContactWebsiteDao.Save (ProductService.SaveVendorInformation) -> 1
--   adminPlatform_AddFixedUrl -> FixedUrlDao.Save (ProductService.SaveVendorInformation) -> 1
--   adminPlatform_UpdateFixedUrl -> FixedUrlDao.Save (ProductService.SaveVendorInformation) -> 1
--   publicContact_GetContactAddressByContactIdList -> ContactAddressDao.GetContactAddresses (ProductService.SaveVendorInformation) -> 1
--   publicContact_GetContactEmailByContactIdList -> ContactEmailDao.GetContactEmails (ProductService.SaveVendorInformation) -> 1
--   publicContact_GetContactPhoneByContactIdList -> ContactPhoneDao.GetContactPhones (ProductService.SaveVendorInformation) -> 1
--   publicContact_GetContactWebsiteByContactIdList -> ContactWebsiteDao.GetContactWebsites (ProductService.SaveVendorInformation) -> 1
--   adminProduct_AddProduct -> ProductDao.Save (ProductService.SaveProduct, SaveProductInformation) -> 1
--   adminProduct_UpdateProduct -> ProductDao.Save (ProductService.SaveProduct, SaveProductInformation) -> 1
--   adminProduct_UpdateProductContentModifiedStatus -> ProductDao.UpdateProductContentModifiedStatus (ProductService.SaveProduct, SaveProductInformation) -> 1
--   adminProduct_AddProductCategory -> ProductCategoryDao.Save (ProductService.SaveProductInformation) -> 1
--   adminProduct_UpdateProductCategory -> ProductCategoryDao.Save (ProductService.SaveProductInformation) -> 1
--   adminProduct_UpdateCategory -> CategoryDao.Save (ProductService.SaveProductInformation) -> 1
--   publicProduct_GetCategoryDetail -> CategoryDao.GetById (ProductService.SaveProductInformation) -> 1
--   adminProduct_IsEnabledProductsAvailable -> CategoryDao.IsEnabledProductsAvailable (ProductService.SaveProductInformation) -> 1
--   adminCategory_GetCategoryByRangeDisabledList -> CategoryDao.GetDisabledChildCategories (ProductService.SaveProductInformation) -> 1
--   adminProduct_GetCategoryByChildCategoryIdList -> CategoryDao.GetParentCategoriesByChildCategoryId (ProductService.SaveProductInformation) -> 1
--   adminProduct_AddProductVendor -> ProductVendorDao.Save (ProductService.SaveProductInformation) -> 1
--   adminProduct_UpdateProductVendor -> ProductVendorDao.Save (ProductService.SaveProductInformation) -> 1
--   adminLocation_AddContentLocation -> ContentLocationDao.Save (ProductService.SaveProductInformation) -> 1
--   adminLocation_UpdateContentLocation -> ContentLocationDao.Save (ProductService.SaveProductInformation) -> 1
--   adminProduct_AddProductVendorPrice -> ProductVendorPriceDao.Save (ProductService.SaveProductInformation) -> 1
--   adminProduct_UpdateProductVendorPrice -> ProductVendorPriceDao.Save (ProductService.SaveProductInformation) -> 1
--   adminLocation_AddContentLocation -> ContentLocationDao.Save (ProductService.SaveProductInformation) -> 1
--   adminLocation_UpdateContentLocation -> ContentLocationDao.Save (ProductService.SaveProductInformation) -> 1
--   publicProduct_GetProductVendorByProductIdList -> ProductVendorDao.GetProductVendorsByProductId (ProductService.SaveProductInformation) -> 1
--   publicProduct_GetProductVendorDetail -> ProductVendorDao.GetById (ProductService.SaveProductInformation) -> 1
--   adminProduct_GetVendorSettingsTemplateByCategoryAndVendorIdByTopSortOrder (adminProduct_GetVendorSettingsTemplateByCategoryAndVend_0bdc7515) -> VendorSettingsTemplateDao.GetVendorSettingsTemplate (ProductService.SaveVendorInformation) -> 1
--   adminLocation_GetContentLocationByContentTypeIdContentIdList -> ContentLocationDao.GetContentLocations (ProductService.SaveProductInformation) -> 1
--   adminRegion_GetDefaultRegionDetail -> RegionDao.GetDefaultRegion (ProductService.SaveProductInformation) -> 1
--   adminProduct_AddProductToProduct -> ProductToProductDao.Save (ProductService.SaveProductInformation) -> 1
--   adminProduct_UpdateProductToProduct -> ProductToProductDao.Save (ProductService.SaveProductInformation) -> 1
--   adminProduct_GetProductToProductByProductIdList -> ProductToProductDao.GetProductToProductByProductId (ProductService.SaveProductInformation) -> 1
--   publicProduct_GetProductByChildProductIdList -> ProductDao.GetParentProducts (ProductService.GetParentProducts) -> 1
--   publicProduct_GetProductByCategoryIdList -> ProductDao.GetProductsByCategoryId (ProductService.GetProductsByCategoryId) -> 1
--   adminCitation_AddCitation -> CitationDao.Save (CitationService.SaveCitation, GetCitationsByProductId...) -> 1
--   adminCitation_UpdateCitation -> CitationDao.Save (CitationService.SaveCitation, GetCitationsByProductId...) -> 1
--   adminCitation_GetCitationByProductId -> CitationDao.GetCitationsByProductId (CitationService.SaveCitation, GetCitationsByProductId...) -> 1
--   adminCitation_GetCitationByProductIdDoiPubMedId -> CitationDao.GetCitationsByProductIdDoiPubMedId (CitationService.SaveCitation, GetCitationsByProductId...) -> 1
--   adminUploadedProduct_AddUploadedProduct -> UploadedProductDao.Save (ProductService.SaveUploadedProductInformation, SaveUploadedProductByBatchId) -> 2
--   adminUploadedProduct_UpdateUploadedProduct -> UploadedProductDao.Save (ProductService.SaveUploadedProductInformation, SaveUploadedProductByBatchId) -> 2
--   adminUploadedProduct_AddUploadedProductCategory -> UploadedProductCategoryDao.Save (ProductService.SaveUploadedProductInformation, SaveUploadedProductByBatchId) -> 2
--   adminUploadedProduct_AddUploadedProductSpecification -> UploadedProductSpecificationDao.Save (ProductService.SaveUploadedProductInformation, SaveUploadedProductByBatchId) -> 2
--   adminUploadedProduct_GetUploadedProductListByBatchId -> UploadedProductDao.GetUploadedProductCollectionByBatchId (ProductService.SaveUploadedProductInformation, SaveUploadedProductByBatchId) -> 2
--   adminUploadedProduct_DeleteUploadedProduct -> UploadedProductDao.DeleteById (ProductService.SaveUploadedProductInformation, SaveUploadedProductByBatchId) -> 2
--   adminUploadedProduct_GetUploadedProductCategoryByUploadedProductIdList (adminUploadedProduct_GetUploadedProductCategoryByUpload_ebfea063) -> UploadedProductCategoryDao.GetUploadedProductCategories (ProductService.SaveUploadedProductInformation, SaveUploadedProductByBatchId) -> 2
--   adminUploadedProduct_GetUploadedProductSpecListByuploadedProductId (adminUploadedProduct_GetUploadedProductSpecListByupload_811426f2) -> UploadedProductSpecificationDao.GetUploadedProductSpecificationCollection (ProductService.SaveUploadedProductInformation, SaveUploadedProductByBatchId) -> 2
--   adminUploadedProduct_DeleteUploadedProductCategory -> UploadedProductCategoryDao.DeleteById (ProductService.SaveUploadedProductInformation, SaveUploadedProductByBatchId) -> 2
--   adminPlatform_GetDefaultCurrency -> CurrencyDao.GetDefaultCurrency (ProductService.SaveUploadedProductInformation, SaveUploadedProductByBatchId) -> 2
--   publicProduct_GetSpecificationTypeBySiteId -> SpecificationTypeDao.GetSpecificationTypesBySiteId (ProductService.SaveUploadedProductInformation, SaveUploadedProductByBatchId) -> 2
--   adminProduct_GetProductCompressionGroupsBySiteId -> ProductCompressionGroupDao.GetProductCompressionGroupsBySiteId (ProductService.SaveUploadedProductInformation, SaveUploadedProductByBatchId) -> 2
--   adminProduct_AddProductParameter -> ProductParameterDao.Save (ProductService.SaveUploadedProductInformation, SaveUploadedProductByBatchId) -> 2
--   adminProduct_UpdateProductParameter -> ProductParameterDao.Save (ProductService.SaveUploadedProductInformation, SaveUploadedProductByBatchId) -> 2
--   adminProduct_AddProductUrl -> ProductUrlDao.Save (ProductService.SaveExcelProducts) -> 2
--   adminProduct_UpdateProductUrl -> ProductUrlDao.Save (ProductService.SaveExcelProducts) -> 2
--   publicProduct_GetProductUrlByProductIdList -> ProductUrlDao.GetProductUrls (ProductService.SaveExcelProducts) -> 2
--   adminProduct_GetProductDisplayStatusByProductId -> ProductDisplayStatusDao.GetProductDisplayStatusListByProductId (ProductService.SaveExcelProducts) -> 2
--   adminProduct_GetVendorByCategoryIdList -> VendorDao.GetVendorsByCategoryId (ProductService.CreateProductExcelReport) -> 3
--   adminProduct_GetProductCountByCategoryId -> CategoryDao.GetProductsCountByCategoryId (ProductService.CreateProductExcelReport) -> 3
--   adminProduct_GetCategoryProductModelCount -> CategoryDao.GetCategoryModelCount (ProductService.CreateProductExcelReport) -> 3
--   adminProduct_GetOfflineProductCountBySiteIdVendorIdCategoryId -> VendorDao.GetOfflineProductCountBySiteIdVendorIdCategoryId (ProductService.CreateProductExcelReport) -> 3
--   adminProduct_GetProductByCategoryIdVendorIdSiteIdList -> ProductDao.GetProductsByCategoryIdVendorId (ProductService.CreateProductExcelReport) -> 3
--   adminProduct_GetSpecificationTypeListByVendorIdCategoryIdSiteId -> SpecificationTypeDao.GetSpecificationTypesByVendorIdCategoryId (ProductService.CreateProductExcelReport) -> 3
--   publicProduct_GetProductCategoryByProductIdCategoryIdDetail -> ProductCategoryDao.GetByProductIdAndCategoryId (ProductService.CreateProductExcelReport) -> 3
--   publicProduct_GetProductVendorByProductIdVendorIdDetail -> ProductVendorDao.GetProductVendor (ProductService.CreateProductExcelReport) -> 3
--   publicProduct_GetProductVendorPriceByProductVendorIdList -> ProductVendorPriceDao.GetProductVendorPrices (ProductService.CreateProductExcelReport) -> 3
--   adminProduct_GetModelByProductIdList -> ModelDao.GetModelsByProductId (ProductService.CreateProductExcelReport) -> 3
--   publicProduct_GetSpecificationByContentTypeIdContentIdSpecificationTypeDetail (publicProduct_GetSpecificationByContentTypeIdContentIdS_5ab847d8) -> SpecificationDao.GetSpecification (ProductService.CreateProductExcelReport) -> 3
--   publicProduct_GetSpecificationByContentTypeIdContentIdSpecTypeIdDetail (publicProduct_GetSpecificationByContentTypeIdContentIdS_92dfd287) -> SpecificationDao.GetSpecification (ProductService.CreateProductExcelReport) -> 3
--   publicProduct_GetProductByVendorIdList -> ProductDao.GetProductsByVendorId (ProductService.CreateProductExcelForVendor) -> 3
--   adminProduct_GetProductPriceCurrencyByContentTypeContentId -> CurrencyDao.GetProductPriceCurrencyByContentTypeContentId (ProductService.CreateProductExcelForVendor) -> 3
--   adminProduct_GetProductSearchGroupsByContentTypeContentId -> SearchGroupDao.GetProductSearchGroupsByContentTypeContentIds (ProductService.CreateProductExcelForVendor) -> 3
--   adminProduct_GetContentSpecificationTypesByContentTypeContentId -> SpecificationTypeDao.GetContentSpecificationTypeCollectionByContentTypeContentId (ProductService.CreateProductExcelForVendor) -> 3
--   adminProduct_GetSpecificationTypeBySpecificationTypeDetail -> SpecificationTypeDao.GetSpecificationType (ProductService.CreateProductExcelForVendor) -> 3
--   publicAction_GetActionsBySiteId -> ActionDao.GetActionsBySiteId (ProductService.CreateProductExcelForVendor) -> 3
--   publicSearchCategory_GetSearchOptionsByProductIdsList -> SearchOptionDao.GetSearchOptionsByProductIds (SearchCategoryService.ExportSearchOptionsToExcel) -> 3
--   adminProduct_GetProductVendorPriceByProductIdList -> ProductVendorPriceDao.GetProductVendorPriceCollectionByProductIdList (ProductService.CreateProductExcelForVendor) -> 3
--   adminProduct_GetContentSpecificationsByContentTypeContentIdList -> SpecificationDao.GetContentSpecificationsByContentTypeContentIdList (ProductService.CreateProductExcelForVendor) -> 3
--   publicAction_GetActionContentByContentTypeIdContentIdsList -> ActionContentDao.GetActionContentList (ProductService.CreateProductExcelForVendor) -> 3
--   adminAction_GetVendorLevelActionContentByContentTypeIdProductModelIdList (adminAction_GetVendorLevelActionContentByContentTypeIdP_8dbb987f) -> ActionContentDao.GetVendorLevelActionContentInformation (ProductService.CreateProductExcelForVendor) -> 3
--   adminAction_GetCategoryLevelActionContentByContentTypeIdProductModelIdList (adminAction_GetCategoryLevelActionContentByContentTypeI_0f7d4f6d) -> ActionContentDao.GetCategoryLevelActionContentInformation (ProductService.CreateProductExcelForVendor) -> 3
--   adminProduct_GetCategoryByProductIdList -> CategoryDao.GetCategoriesByProductId (ProductService.CreateProductExcelForVendor) -> 3
--   adminProduct_GetProductCompressionGroupsByProductID -> ProductCompressionGroupDao.GetProductCompressionGroups (ProductService.CreateProductExcelForVendor) -> 3
--   publicSearchCategory_GetSearchGroupDetail -> SearchGroupDao.GetById (SearchCategoryService.ExportSearchOptionsToExcel) -> 3
--   publicSearchCategory_GetSearchOptionsByGroupIdWithPagingList -> SearchOptionDao.GetSearchOptionsBySearchGroupIdWithPaging (SearchCategoryService.ExportSearchOptionsToExcel) -> 3
--   publicSearchCategory_GetSearchOptionToSearchOptionsByChildOptionIdList (publicSearchCategory_GetSearchOptionToSearchOptionsByCh_fe44dacd) -> SearchOptionToSearchOptionDao.GetSearchOptionToSearchOptionsByChildOptionId (SearchCategoryService.ExportSearchOptionsToExcel) -> 3
--   publicSearchCategory_GetSearchOptions -> SearchOptionDao.GetSearchOptions (SearchCategoryService.ExportSearchOptionsToExcel) -> 3
--   adminSpiderManagement_GetIPAddressByIPDetail -> RequestIPAddressDao.GetRequestIPAddress (SpiderManagementService.CreateSpiderDetailExcelReport) -> 3
--   adminSpiderManagement_GetIpGroupDetail -> RequestIPGroupDao.GetById (SpiderManagementService.CreateSpiderDetailExcelReport) -> 3
--   adminProduct_AddProductDisplayStatus -> ProductDisplayStatusDao.Save (ProductService.SaveProductDisplayStatus (SaveExcelProducts)) -> 4
--   AdminProduct_AddSponsoredProduct -> SponsoredProductDao.SponsoredProductInsert (SponsoredProductBulkUpdateService.SponsoredProductBulkUpdateInsert) -> 4
--   AdminProduct_GetSponsoredProductListForFile -> SponsoredProductDao.GetSponsoredProductListForFile (SponsoredProductBulkUpdateService.GetSponsoredProductListForFile) -> 4
--   adminProduct_RemoveAllFutureDisplayStatuses -> SponsoredProductDao.RemoveAllFutureDisplayStatuses (SponsoredProductBulkUpdateService.CompleteDataUpdate) -> 4
--   AdminProduct_CloseProductDisplayStatuses -> SponsoredProductDao.CloseProductDisplayStatuses (ProductService.SaveProductDisplayStatus (SaveExcelProducts)) -> 4
--   AdminProduct_InsertDisplayStatuses -> SponsoredProductDao.InsertDisplayStatuses (SponsoredProductBulkUpdateService.CompleteDataUpdate) -> 4
--   AdminProduct_UpdateFeaturedPromtionAndDemotion -> SponsoredProductDao.UpdatedFeaturedPromtionAndDemotion (SponsoredProductBulkUpdateService.CompleteDataUpdate) -> 4
--   adminProduct_ProductSyncPopulateData -> ProductDao.GetUpdatedProductHierarchyForSyncService (ProductService.GetProductHierarchyForSyncService) -> 5
--   adminProduct_RestoreProduct -> ProductDao.RestoreProductFromMongo (ProductSyncService.SaveProduct) -> 5
--   adminProduct_RestoreProductVendorPrice -> ProductVendorPriceDao.RestoreProductVendorPrice (ProductSyncService.SaveProduct) -> 5
--   adminArchivedProduct_GetArchivedProductByProductId -> ArchivedProductDao.GetArchivedProductByProductId (ProductSyncService.SaveProduct) -> 5
--   adminArchivedProduct_DeleteArchivedProducts -> ArchivedProductDao.RemoveArchivedProduct (ProductSyncService.SaveProduct) -> 5
--   adminRapidJob_AddRapidJob -> RapidJobDao.Save (RapidJobService.AddNewRapidJobWithTask) -> 5
--   adminRapidTask_AddRapidTask -> RapidTaskDao.Save (RapidJobService.AddNewRapidJobWithTask) -> 5
--   publicRapidJob_GetRapidJob -> RapidJobDao.GetById (RapidJobService.GetRapidJob: reads the job back) -> 5
--   adminRapidJob_GetRapidTasksByRapidJobId -> RapidTaskDao.GetRapidTasksByRapidJobId (RapidJobService.GetRapidTasksByRapidJobId: reads the task back) -> 5
--   adminRapidJob_ProcessQueuedRapidJobForProductionPush -> RapidJobDao.ProcessQueuedRapidJobForProductionPush (RapidJobService.ProcessQueuedRapidJobForProductionPush) -> 5
-- Tables (created when missing; other sections may create the same ones): url, website, contact_address,
-- contact_phone, contact_website, category, category_parent, product_to_category, product_to_vendor,
-- product_vendor_price, vendor_settings_template(_to_category), region, content_location, product_to_product,
-- citation, uploaded_product(_category, _specification), currency, specification_type, product_compression_group,
-- product_parameter, product_url, product_display_status, model, specification, search_group, search_option,
-- product_search_option, action, action_content, product_compression_group_to_product,
-- search_option_to_search_option, request_ip_address, request_ip_group, sponsored_product, archived_product,
-- rapid_job, rapid_task; product gets parent_product_id and legacy_content_id.

CREATE TABLE IF NOT EXISTS url (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    url_name VARCHAR(1000) NULL,
    url VARCHAR(1000) NULL,
    url_type_id INT NOT NULL DEFAULT 0,
    new_window TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS website (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    contact_type_id INT NOT NULL DEFAULT 0,
    website VARCHAR(1000) NULL,
    url INT NULL
);

-- links a contact to its addresses, phones and websites (contact_*_id is the linked row's id)
CREATE TABLE IF NOT EXISTS contact_address (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    contact_id INT NOT NULL,
    contact_address_id INT NOT NULL,
    is_primary TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_contact_address_contact (contact_id)
);

CREATE TABLE IF NOT EXISTS contact_phone (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    contact_id INT NOT NULL,
    contact_phone_id INT NOT NULL,
    is_primary TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_contact_phone_contact (contact_id)
);

CREATE TABLE IF NOT EXISTS contact_website (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    contact_id INT NOT NULL,
    contact_website_id INT NOT NULL,
    is_primary TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_contact_website_contact (contact_id)
);

CREATE TABLE IF NOT EXISTS category (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    category_name VARCHAR(255) NOT NULL,
    category_type_id INT NOT NULL DEFAULT 0,
    description TEXT NULL,
    short_name VARCHAR(255) NULL,
    specification TEXT NULL,
    is_search_category TINYINT(1) NOT NULL DEFAULT 0,
    is_displayed TINYINT(1) NOT NULL DEFAULT 1,
    matrix_type INT NOT NULL DEFAULT 0,
    product_count INT NOT NULL DEFAULT 0,
    auto_generated TINYINT(1) NOT NULL DEFAULT 0,
    hidden TINYINT(1) NOT NULL DEFAULT 0,
    has_image TINYINT(1) NOT NULL DEFAULT 0,
    url_id INT NULL,
    sort_order INT NOT NULL DEFAULT 0
);

-- category tree: category_id is the parent, sub_category_id the child
CREATE TABLE IF NOT EXISTS category_parent (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    category_id INT NOT NULL,
    sub_category_id INT NOT NULL,
    KEY ix_category_parent_sub (sub_category_id)
);

-- ProductCategory: a product in a category
CREATE TABLE IF NOT EXISTS product_to_category (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    product_id INT NOT NULL,
    category_id INT NOT NULL,
    KEY ix_product_to_category_product (product_id),
    KEY ix_product_to_category_category (category_id)
);

-- ProductVendor: a vendor (manufacturer or seller) of a product
CREATE TABLE IF NOT EXISTS product_to_vendor (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    product_id INT NOT NULL,
    vendor_id INT NOT NULL,
    is_manufacturer TINYINT(1) NOT NULL DEFAULT 0,
    is_seller TINYINT(1) NOT NULL DEFAULT 0,
    show_get_quote TINYINT(1) NOT NULL DEFAULT 0,
    lead_enabled TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_product_to_vendor_product (product_id),
    KEY ix_product_to_vendor_vendor (vendor_id)
);

CREATE TABLE IF NOT EXISTS product_vendor_price (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    product_to_vendor_id INT NOT NULL,
    currency_id INT NOT NULL,
    price DECIMAL(19,4) NOT NULL DEFAULT 0,
    country_flag1 BIGINT NOT NULL DEFAULT 0,
    country_flag2 BIGINT NOT NULL DEFAULT 0,
    country_flag3 BIGINT NOT NULL DEFAULT 0,
    country_flag4 BIGINT NOT NULL DEFAULT 0,
    KEY ix_product_vendor_price_product_to_vendor (product_to_vendor_id)
);

CREATE TABLE IF NOT EXISTS vendor_settings_template (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    vendor_id INT NOT NULL,
    vendor_settings_template_name VARCHAR(255) NOT NULL,
    sort_order INT NOT NULL DEFAULT 0
);

-- the categories a vendor settings template applies to
CREATE TABLE IF NOT EXISTS vendor_settings_template_to_category (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    vendor_settings_template_id INT NOT NULL,
    category_id INT NOT NULL
);

-- a region is a set of countries (flag1..flag4: country bit masks)
CREATE TABLE IF NOT EXISTS region (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NULL,
    name VARCHAR(255) NOT NULL,
    type INT NOT NULL DEFAULT 0,
    flag1 BIGINT NOT NULL DEFAULT 0,
    flag2 BIGINT NOT NULL DEFAULT 0,
    flag3 BIGINT NOT NULL DEFAULT 0,
    flag4 BIGINT NOT NULL DEFAULT 0,
    description TEXT NULL,
    is_default TINYINT(1) NOT NULL DEFAULT 0
);

-- where a content item (product, product URL, price, vendor, ...) is shown
CREATE TABLE IF NOT EXISTS content_location (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    content_id INT NOT NULL,
    content_type_id INT NOT NULL,
    exclude TINYINT(1) NOT NULL DEFAULT 0,
    site_id INT NOT NULL,
    location_id INT NOT NULL,
    location_type_id INT NOT NULL,
    KEY ix_content_location_content (content_type_id, content_id)
);


-- ProductToProduct: a related (child) product of a parent product
CREATE TABLE IF NOT EXISTS product_to_product (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    parent_product_id INT NOT NULL,
    product_id INT NOT NULL,
    sort_order INT NOT NULL DEFAULT 0,
    KEY ix_product_to_product_product (product_id)
);

CREATE TABLE IF NOT EXISTS citation (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    product_id INT NOT NULL,
    title VARCHAR(1000) NULL,
    journal_name VARCHAR(1000) NULL,
    published_date DATETIME NOT NULL,
    ralneren_url VARCHAR(1000) NULL,
    article_url VARCHAR(1000) NULL,
    doi VARCHAR(255) NULL,
    authors TEXT NULL,
    pubmed_url VARCHAR(1000) NULL,
    pubmed_id VARCHAR(255) NULL,
    KEY ix_citation_product (product_id)
);

-- staged rows of a product upload (UploadProduct), their categories and specifications
CREATE TABLE IF NOT EXISTS uploaded_product (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    batch_id VARCHAR(255) NULL,
    temp_product_id INT NOT NULL DEFAULT 0,
    vendor_id INT NOT NULL DEFAULT 0,
    item_name VARCHAR(255) NULL,
    catalog_number VARCHAR(255) NULL,
    price DECIMAL(19,4) NOT NULL DEFAULT 0,
    url VARCHAR(1000) NULL,
    uploaded_file_name VARCHAR(255) NULL,
    site_id INT NOT NULL,
    product_type INT NOT NULL DEFAULT 0,
    uploaded_parent_product_id INT NOT NULL DEFAULT 0,
    is_temp_parent_product_id TINYINT(1) NOT NULL DEFAULT 0,
    child_product_on_db VARCHAR(1000) NULL,
    child_product_on_excel VARCHAR(1000) NULL,
    product_compression_name VARCHAR(255) NULL,
    product_compression_group VARCHAR(255) NULL,
    KEY ix_uploaded_product_batch (batch_id)
);

CREATE TABLE IF NOT EXISTS uploaded_product_category (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    category_id INT NOT NULL,
    uploaded_product_id INT NOT NULL,
    KEY ix_uploaded_product_category_product (uploaded_product_id)
);

CREATE TABLE IF NOT EXISTS uploaded_product_specification (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    product_upload_id INT NOT NULL,
    specification_name VARCHAR(255) NULL,
    specification_value TEXT NULL,
    KEY ix_uploaded_product_specification_product (product_upload_id)
);

CREATE TABLE IF NOT EXISTS currency (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    description VARCHAR(255) NOT NULL,
    international_symbol VARCHAR(10) NOT NULL,
    local_Symbol VARCHAR(10) NOT NULL DEFAULT '',
    is_default TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS specification_type (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    spec_type VARCHAR(255) NOT NULL,
    validation_expression VARCHAR(1000) NOT NULL DEFAULT '',
    site_id INT NOT NULL,
    search_enabled TINYINT(1) NOT NULL DEFAULT 0,
    is_visible TINYINT(1) NOT NULL DEFAULT 1,
    is_expanded_view TINYINT(1) NOT NULL DEFAULT 0,
    display_empty TINYINT(1) NOT NULL DEFAULT 0,
    auto_truncate_elastic_search TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS product_compression_group (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    group_name VARCHAR(255) NOT NULL,
    group_title VARCHAR(255) NOT NULL DEFAULT '',
    show_in_matrix TINYINT(1) NOT NULL DEFAULT 1,
    show_product_count TINYINT(1) NOT NULL DEFAULT 0,
    expand_products TINYINT(1) NOT NULL DEFAULT 0,
    site_id INT NOT NULL,
    is_default TINYINT(1) NOT NULL DEFAULT 0,
    sort_order INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS product_parameter (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    product_id INT NOT NULL,
    parameter_type_id INT NOT NULL,
    product_parameter_value TEXT NULL,
    KEY ix_product_parameter_product (product_id)
);

-- a product's URL (ProductUrl: the url row it points to, country flags where it applies)
CREATE TABLE IF NOT EXISTS product_url (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    product_id INT NOT NULL,
    url_id INT NOT NULL,
    country_flag1 BIGINT NOT NULL DEFAULT 0,
    country_flag2 BIGINT NOT NULL DEFAULT 0,
    country_flag3 BIGINT NOT NULL DEFAULT 0,
    country_flag4 BIGINT NOT NULL DEFAULT 0,
    KEY ix_product_url_product (product_id)
);

-- a product's featured period (start/end date) with its rank or search rank meanwhile
CREATE TABLE IF NOT EXISTS product_display_status (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    product_id INT NOT NULL,
    start_date DATETIME NULL,
    end_date DATETIME NULL,
    search_rank DOUBLE NOT NULL DEFAULT 0,
    new_rank INT NULL,
    KEY ix_product_display_status_product (product_id)
);

CREATE TABLE IF NOT EXISTS model (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    name VARCHAR(255) NOT NULL,
    product_id INT NOT NULL,
    display_order INT NOT NULL DEFAULT 0,
    catalog_number VARCHAR(255) NULL,
    KEY ix_model_product (product_id)
);

-- a specification value of a product, model or vendor (content_type_id, content_id) of a specification type
CREATE TABLE IF NOT EXISTS specification (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    content_type_id INT NOT NULL,
    content_id INT NOT NULL,
    spec_type_id INT NOT NULL,
    specification TEXT NULL,
    display_options INT NOT NULL DEFAULT 0,
    sort_order SMALLINT NOT NULL DEFAULT 0,
    KEY ix_specification_content (content_type_id, content_id)
);

CREATE TABLE IF NOT EXISTS search_group (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    parent_search_group_id INT NULL,
    name VARCHAR(255) NOT NULL,
    description TEXT NULL,
    add_options_automatically TINYINT(1) NOT NULL DEFAULT 0,
    prefix_text VARCHAR(255) NULL,
    suffix_text VARCHAR(255) NULL,
    search_enabled TINYINT(1) NOT NULL DEFAULT 1,
    locked TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS search_option (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    search_group_id INT NOT NULL,
    name VARCHAR(255) NOT NULL,
    sort_order INT NOT NULL DEFAULT 0,
    KEY ix_search_option_group (search_group_id)
);

-- ProductSearchOption: a search option set on a product
CREATE TABLE IF NOT EXISTS product_search_option (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    product_id INT NOT NULL,
    search_option_id INT NOT NULL,
    locked TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_product_search_option_product (product_id)
);

CREATE TABLE IF NOT EXISTS action (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    action_type INT NOT NULL DEFAULT 0,
    name VARCHAR(255) NOT NULL,
    title VARCHAR(255) NOT NULL DEFAULT '',
    landing_page_id INT NULL,
    alternate_link_text VARCHAR(255) NOT NULL DEFAULT '',
    KEY ix_action_site (site_id)
);

-- ActionContent: an action (request a quote, buy, ...) offered on a content item
CREATE TABLE IF NOT EXISTS action_content (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    action_id INT NOT NULL,
    content_type_id INT NOT NULL,
    content_id INT NOT NULL,
    default_action TINYINT(1) NOT NULL DEFAULT 0,
    sort_order INT NOT NULL DEFAULT 0,
    KEY ix_action_content_content (content_type_id, content_id)
);

CREATE TABLE IF NOT EXISTS product_compression_group_to_product (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    product_id INT NOT NULL,
    product_compression_group_id INT NOT NULL,
    KEY ix_product_compression_group_to_product_product (product_id)
);

-- SearchOptionToSearchOption: an option (child_option_id) under an option of the parent group (parent_option_id)
CREATE TABLE IF NOT EXISTS search_option_to_search_option (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    child_option_id INT NOT NULL,
    parent_option_id INT NOT NULL,
    KEY ix_search_option_to_search_option_child (child_option_id)
);

CREATE TABLE IF NOT EXISTS request_ip_address (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    ip_address VARCHAR(50) NOT NULL,
    ip_numeric BIGINT NOT NULL DEFAULT 0,
    ip_group_id INT NULL,
    blocked_status INT NOT NULL DEFAULT 0,
    description VARCHAR(1000) NOT NULL DEFAULT '',
    country VARCHAR(255) NOT NULL DEFAULT '',
    owner VARCHAR(255) NOT NULL DEFAULT '',
    access_code VARCHAR(255) NOT NULL DEFAULT '',
    KEY ix_request_ip_address_ip (ip_address)
);

CREATE TABLE IF NOT EXISTS request_ip_group (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    name VARCHAR(255) NOT NULL,
    description VARCHAR(1000) NOT NULL DEFAULT ''
);

-- staged rows of a sponsored-product file (SponsoredProduct)
CREATE TABLE IF NOT EXISTS sponsored_product (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    source_file_name VARCHAR(255) NOT NULL,
    product_id INT NOT NULL DEFAULT 0,
    catalog_number VARCHAR(255) NULL,
    featured_status INT NOT NULL DEFAULT 0,
    search_rank DOUBLE NULL,
    start_date DATETIME NOT NULL,
    end_date DATETIME NOT NULL,
    vendor_id INT NOT NULL,
    process_status VARCHAR(50) NOT NULL DEFAULT '',
    KEY ix_sponsored_product_file (source_file_name)
);

-- a restored product keeps its archived parent and legacy content ids (adminProduct_RestoreProduct, the sync data)
ALTER TABLE product ADD COLUMN IF NOT EXISTS parent_product_id INT NULL;
ALTER TABLE product ADD COLUMN IF NOT EXISTS legacy_content_id INT NULL;

-- a product taken out of the catalogue, until the sync service restores it
CREATE TABLE IF NOT EXISTS archived_product (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    product_id INT NOT NULL,
    site_id INT NOT NULL,
    vendor_id INT NOT NULL DEFAULT 0,
    product_name VARCHAR(255) NOT NULL DEFAULT '',
    catalog_number VARCHAR(255) NOT NULL DEFAULT '',
    is_restore TINYINT(1) NOT NULL DEFAULT 0,
    is_restore_error TINYINT(1) NOT NULL DEFAULT 0,
    restore_disabled TINYINT(1) NOT NULL DEFAULT 0,
    quantity VARCHAR(255) NULL,
    restore_hidden TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_archived_product_product (product_id)
);

-- a Rapid product-data job of a vendor and its tasks
CREATE TABLE IF NOT EXISTS rapid_job (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    vendor_id INT NOT NULL,
    rapid_status_id INT NOT NULL,
    rapid_state_id INT NOT NULL,
    data_file_name VARCHAR(1000) NULL,
    rule_file VARCHAR(1000) NULL,
    order_by INT NOT NULL DEFAULT 0,
    emails VARCHAR(1000) NULL,
    is_error TINYINT(1) NOT NULL DEFAULT 0,
    error_message TEXT NULL,
    site_id INT NOT NULL,
    is_warning TINYINT(1) NOT NULL DEFAULT 0,
    warning_message TEXT NULL
);

CREATE TABLE IF NOT EXISTS rapid_task (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    rapid_job_id INT NOT NULL,
    rapid_status_id INT NOT NULL,
    rapid_task_type_id INT NOT NULL,
    start_time DATETIME NULL,
    end_time DATETIME NULL,
    is_error TINYINT(1) NOT NULL DEFAULT 0,
    error_message TEXT NULL,
    report_path VARCHAR(1000) NULL,
    KEY ix_rapid_task_job (rapid_job_id)
);

-- ---------------------------------------------------------------------------------------------------

DELIMITER //

DROP PROCEDURE IF EXISTS adminProduct_AddVendor //
CREATE PROCEDURE adminProduct_AddVendor(IN enabled TINYINT(1), IN siteId INT, IN vendorName VARCHAR(255), IN `rank` INT,
    IN hasImage TINYINT(1), IN parentVendorId INT, IN keywords VARCHAR(1000), IN internalName VARCHAR(255),
    IN description TEXT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO vendor (created, modified, enabled, site_id, vendor_name, `rank`, has_image, parent_vendor_id, vendor_keywords, internal_name, description)
    VALUES (created, created, enabled, siteId, vendorName, `rank`, hasImage, parentVendorId, IFNULL(keywords, ''), IFNULL(internalName, ''), description);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminProduct_UpdateVendor //
CREATE PROCEDURE adminProduct_UpdateVendor(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN siteId INT,
    IN vendorName VARCHAR(255), IN `rank` INT, IN hasImage TINYINT(1), IN parentVendorId INT, IN keywords VARCHAR(1000),
    IN internalName VARCHAR(255), IN description TEXT)
BEGIN
    SET modified = NOW();
    UPDATE vendor v SET v.modified = modified, v.enabled = enabled, v.site_id = siteId, v.vendor_name = vendorName,
        v.`rank` = `rank`, v.has_image = hasImage, v.parent_vendor_id = parentVendorId, v.vendor_keywords = IFNULL(keywords, ''),
        v.internal_name = IFNULL(internalName, ''), v.description = description
    WHERE v.id = id;
END //

DROP PROCEDURE IF EXISTS adminPlatform_AddUrl //
CREATE PROCEDURE adminPlatform_AddUrl(IN enabled TINYINT(1), IN urlName VARCHAR(1000), IN urlText VARCHAR(1000), IN urlTypeId INT, IN newWindow TINYINT(1), OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO url (created, modified, enabled, url_name, url, url_type_id, new_window)
    VALUES (created, created, enabled, urlName, urlText, urlTypeId, newWindow);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminPlatform_UpdateUrl //
CREATE PROCEDURE adminPlatform_UpdateUrl(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN urlName VARCHAR(1000), IN urlText VARCHAR(1000), IN urlTypeId INT, IN newWindow TINYINT(1))
BEGIN
    SET modified = NOW();
    UPDATE url u SET u.modified = modified, u.enabled = enabled, u.url_name = urlName, u.url = urlText, u.url_type_id = urlTypeId, u.new_window = newWindow
    WHERE u.id = id;
END //

DROP PROCEDURE IF EXISTS adminContact_AddContact //
CREATE PROCEDURE adminContact_AddContact(IN enabled TINYINT(1), IN contactEntityTypeId INT, IN contactEntityId INT, IN contactTypeId INT, IN countryFlag1 BIGINT, IN countryFlag2 BIGINT, IN countryFlag3 BIGINT, IN countryFlag4 BIGINT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO contact (created, modified, enabled, contact_entity_type_id, contact_entity_id, contact_type_id, country_flag1, country_flag2, country_flag3, country_flag4)
    VALUES (created, created, enabled, contactEntityTypeId, contactEntityId, contactTypeId, countryFlag1, countryFlag2, countryFlag3, countryFlag4);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminContact_UpdateContact //
CREATE PROCEDURE adminContact_UpdateContact(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN contactEntityTypeId INT, IN contactEntityId INT, IN contactTypeId INT, IN countryFlag1 BIGINT, IN countryFlag2 BIGINT, IN countryFlag3 BIGINT, IN countryFlag4 BIGINT)
BEGIN
    SET modified = NOW();
    UPDATE contact c SET c.modified = modified, c.enabled = enabled, c.contact_entity_type_id = contactEntityTypeId, c.contact_entity_id = contactEntityId, c.contact_type_id = contactTypeId, c.country_flag1 = countryFlag1, c.country_flag2 = countryFlag2, c.country_flag3 = countryFlag3, c.country_flag4 = countryFlag4
    WHERE c.id = id;
END //

DROP PROCEDURE IF EXISTS adminContact_AddWebsite //
CREATE PROCEDURE adminContact_AddWebsite(IN enabled TINYINT(1), IN contactTypeId INT, IN website VARCHAR(1000), IN url INT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO website (created, modified, enabled, contact_type_id, website, url)
    VALUES (created, created, enabled, contactTypeId, website, url);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminContact_UpdateWebsite //
CREATE PROCEDURE adminContact_UpdateWebsite(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN contactTypeId INT, IN website VARCHAR(1000), IN url INT)
BEGIN
    SET modified = NOW();
    UPDATE website w SET w.modified = modified, w.enabled = enabled, w.contact_type_id = contactTypeId, w.website = website, w.url = url
    WHERE w.id = id;
END //

DROP PROCEDURE IF EXISTS adminContact_AddContactWebsite //
CREATE PROCEDURE adminContact_AddContactWebsite(IN enabled TINYINT(1), IN contactId INT, IN websiteId INT, IN isPrimary TINYINT(1), OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO contact_website (created, modified, enabled, contact_id, contact_website_id, is_primary)
    VALUES (created, created, enabled, contactId, websiteId, isPrimary);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminContact_UpdateContactWebsite //
CREATE PROCEDURE adminContact_UpdateContactWebsite(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN contactId INT, IN websiteId INT, IN isPrimary TINYINT(1))
BEGIN
    SET modified = NOW();
    UPDATE contact_website cw SET cw.modified = modified, cw.enabled = enabled, cw.contact_id = contactId, cw.contact_website_id = websiteId, cw.is_primary = isPrimary
    WHERE cw.id = id;
END //

DROP PROCEDURE IF EXISTS adminPlatform_AddFixedUrl //
CREATE PROCEDURE adminPlatform_AddFixedUrl(IN enabled TINYINT(1), IN fixedUrl VARCHAR(255), IN siteId INT, IN pageId INT, IN contentTypeId INT, IN contentId INT, IN queryString VARCHAR(1000), IN includeInSitemap TINYINT(1), OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO fixed_url (created, modified, enabled, fixed_url, site_id, page_id, content_type_id, content_id, query_string, include_in_sitemap)
    VALUES (created, created, enabled, fixedUrl, siteId, pageId, contentTypeId, contentId, IFNULL(queryString, ''), includeInSitemap);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminPlatform_UpdateFixedUrl //
CREATE PROCEDURE adminPlatform_UpdateFixedUrl(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN fixedUrl VARCHAR(255), IN siteId INT, IN pageId INT, IN contentTypeId INT, IN contentId INT, IN queryString VARCHAR(1000), IN includeInSitemap TINYINT(1))
BEGIN
    SET modified = NOW();
    UPDATE fixed_url f SET f.modified = modified, f.enabled = enabled, f.fixed_url = fixedUrl, f.site_id = siteId, f.page_id = pageId, f.content_type_id = contentTypeId, f.content_id = contentId, f.query_string = IFNULL(queryString, ''), f.include_in_sitemap = includeInSitemap
    WHERE f.id = id;
END //

DROP PROCEDURE IF EXISTS publicContact_GetContactAddressByContactIdList //
CREATE PROCEDURE publicContact_GetContactAddressByContactIdList(IN contactId INT)
BEGIN
    SELECT ca.* FROM contact_address ca WHERE ca.contact_id = contactId ORDER BY ca.id;
END //

DROP PROCEDURE IF EXISTS publicContact_GetContactEmailByContactIdList //
CREATE PROCEDURE publicContact_GetContactEmailByContactIdList(IN contactId INT)
BEGIN
    SELECT ce.* FROM contact_email ce WHERE ce.contact_id = contactId ORDER BY ce.id;
END //

DROP PROCEDURE IF EXISTS publicContact_GetContactPhoneByContactIdList //
CREATE PROCEDURE publicContact_GetContactPhoneByContactIdList(IN contactId INT)
BEGIN
    SELECT cp.* FROM contact_phone cp WHERE cp.contact_id = contactId ORDER BY cp.id;
END //

DROP PROCEDURE IF EXISTS publicContact_GetContactWebsiteByContactIdList //
CREATE PROCEDURE publicContact_GetContactWebsiteByContactIdList(IN contactId INT)
BEGIN
    SELECT cw.* FROM contact_website cw WHERE cw.contact_id = contactId ORDER BY cw.id;
END //

DROP PROCEDURE IF EXISTS adminProduct_AddProduct //
CREATE PROCEDURE adminProduct_AddProduct(IN enabled TINYINT(1), IN siteId INT, IN productName VARCHAR(255), IN `rank` INT, IN hasImage TINYINT(1), IN catalogNumber VARCHAR(255), IN productType INT, IN status INT, IN hasRelated TINYINT(1), IN hasModel TINYINT(1), IN completeness INT, IN flag1 BIGINT, IN flag2 BIGINT, IN flag3 BIGINT, IN flag4 BIGINT, IN searchRank DOUBLE, IN searchContentModified TINYINT(1), IN hidden TINYINT(1), IN businessValue INT, IN ignoreInRapid TINYINT(1), IN showInMatrix TINYINT(1), IN showDetailPage TINYINT(1), IN defaultRank INT, IN defaultSearchRank DOUBLE, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO product (created, modified, enabled, site_id, product_Name, `rank`, has_image, catalog_number, product_type, status, has_related, has_model, completeness, flag1, flag2, flag3, flag4, search_rank, search_content_modified, hidden, business_value, ignore_in_rapid, show_in_matrix, show_detail_page, default_rank, default_search_rank)
    VALUES (created, created, enabled, siteId, productName, `rank`, hasImage, IFNULL(catalogNumber, ''), productType, status, hasRelated, hasModel, completeness, flag1, flag2, flag3, flag4, searchRank, searchContentModified, hidden, businessValue, ignoreInRapid, showInMatrix, showDetailPage, defaultRank, defaultSearchRank);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminProduct_UpdateProduct //
CREATE PROCEDURE adminProduct_UpdateProduct(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN siteId INT, IN productName VARCHAR(255), IN `rank` INT, IN hasImage TINYINT(1), IN catalogNumber VARCHAR(255), IN productType INT, IN status INT, IN hasRelated TINYINT(1), IN hasModel TINYINT(1), IN completeness INT, IN flag1 BIGINT, IN flag2 BIGINT, IN flag3 BIGINT, IN flag4 BIGINT, IN searchRank DOUBLE, IN searchContentModified TINYINT(1), IN hidden TINYINT(1), IN businessValue INT, IN ignoreInRapid TINYINT(1), IN showInMatrix TINYINT(1), IN showDetailPage TINYINT(1), IN defaultRank INT, IN defaultSearchRank DOUBLE)
BEGIN
    SET modified = NOW();
    UPDATE product p SET p.modified = modified, p.enabled = enabled, p.site_id = siteId, p.product_Name = productName, p.`rank` = `rank`, p.has_image = hasImage, p.catalog_number = IFNULL(catalogNumber, ''), p.product_type = productType, p.status = status, p.has_related = hasRelated, p.has_model = hasModel, p.completeness = completeness, p.flag1 = flag1, p.flag2 = flag2, p.flag3 = flag3, p.flag4 = flag4, p.search_rank = searchRank, p.search_content_modified = searchContentModified, p.hidden = hidden, p.business_value = businessValue, p.ignore_in_rapid = ignoreInRapid, p.show_in_matrix = showInMatrix, p.show_detail_page = showDetailPage, p.default_rank = defaultRank, p.default_search_rank = defaultSearchRank
    WHERE p.id = id;
END //

DROP PROCEDURE IF EXISTS adminProduct_UpdateProductContentModifiedStatus //
CREATE PROCEDURE adminProduct_UpdateProductContentModifiedStatus(IN productList TEXT, IN contentModofied TINYINT(1))
BEGIN
    UPDATE product p SET p.search_content_modified = contentModofied, p.modified = NOW()
    WHERE FIND_IN_SET(p.id, REPLACE(productList, ' ', '')) > 0;
END //

DROP PROCEDURE IF EXISTS adminProduct_AddProductCategory //
CREATE PROCEDURE adminProduct_AddProductCategory(IN enabled TINYINT(1), IN productId INT, IN categoryId INT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO product_to_category (created, modified, enabled, product_id, category_id)
    VALUES (created, created, enabled, productId, categoryId);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminProduct_UpdateProductCategory //
CREATE PROCEDURE adminProduct_UpdateProductCategory(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN productId INT, IN categoryId INT)
BEGIN
    SET modified = NOW();
    UPDATE product_to_category pc SET pc.modified = modified, pc.enabled = enabled, pc.product_id = productId, pc.category_id = categoryId
    WHERE pc.id = id;
END //

DROP PROCEDURE IF EXISTS adminProduct_UpdateCategory //
CREATE PROCEDURE adminProduct_UpdateCategory(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN siteId INT, IN categoryName VARCHAR(255), IN categoryTypeId INT, IN description TEXT, IN shortName VARCHAR(255), IN specification TEXT, IN isSearchCategory TINYINT(1), IN isDisplayed TINYINT(1), IN matrixType INT, IN productCount INT, IN autoGenerated TINYINT(1), IN hidden TINYINT(1), IN hasImage TINYINT(1), IN urlId INT, IN sort_order INT)
BEGIN
    SET modified = NOW();
    UPDATE category c SET c.modified = modified, c.enabled = enabled, c.site_id = siteId, c.category_name = categoryName, c.category_type_id = categoryTypeId, c.description = description, c.short_name = shortName, c.specification = specification, c.is_search_category = isSearchCategory, c.is_displayed = isDisplayed, c.matrix_type = matrixType, c.product_count = productCount, c.auto_generated = autoGenerated, c.hidden = hidden, c.has_image = hasImage, c.url_id = urlId, c.sort_order = sort_order
    WHERE c.id = id;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetCategoryDetail //
CREATE PROCEDURE publicProduct_GetCategoryDetail(IN id INT)
BEGIN
    SELECT c.* FROM category c WHERE c.id = id;
END //

DROP PROCEDURE IF EXISTS adminProduct_IsEnabledProductsAvailable //
CREATE PROCEDURE adminProduct_IsEnabledProductsAvailable(IN leafCategoryId INT, OUT boolean_val TINYINT(1))
BEGIN
    SET boolean_val = EXISTS (SELECT 1 FROM product_to_category pc JOIN product p ON p.id = pc.product_id
                              WHERE pc.category_id = leafCategoryId AND pc.enabled = 1 AND p.enabled = 1);
END //

-- the disabled categories from categoryId down to the listed leaves (the leaves included)
DROP PROCEDURE IF EXISTS adminCategory_GetCategoryByRangeDisabledList //
CREATE PROCEDURE adminCategory_GetCategoryByRangeDisabledList(IN categoryId INT, IN leafCategoryIds TEXT)
BEGIN
    WITH RECURSIVE below (id) AS (
        SELECT categoryId
        UNION
        SELECT cp.sub_category_id FROM category_parent cp JOIN below b ON cp.category_id = b.id
    ), above (id) AS (
        SELECT c.id FROM category c WHERE FIND_IN_SET(c.id, REPLACE(leafCategoryIds, ' ', '')) > 0
        UNION
        SELECT cp.category_id FROM category_parent cp JOIN above a ON cp.sub_category_id = a.id
    )
    SELECT c.* FROM category c
    WHERE c.enabled = 0 AND c.id IN (SELECT b.id FROM below b) AND c.id IN (SELECT a.id FROM above a);
END //

DROP PROCEDURE IF EXISTS adminProduct_GetCategoryByChildCategoryIdList //
CREATE PROCEDURE adminProduct_GetCategoryByChildCategoryIdList(IN childCategoryId INT)
BEGIN
    SELECT c.* FROM category c JOIN category_parent cp ON cp.category_id = c.id
    WHERE cp.sub_category_id = childCategoryId ORDER BY c.id;
END //

DROP PROCEDURE IF EXISTS adminProduct_AddProductVendor //
CREATE PROCEDURE adminProduct_AddProductVendor(IN enabled TINYINT(1), IN productId INT, IN vendorId INT, IN isManufacturer TINYINT(1), IN isSeller TINYINT(1), IN showGetQuote TINYINT(1), IN leadEnabled TINYINT(1), OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO product_to_vendor (created, modified, enabled, product_id, vendor_id, is_manufacturer, is_seller, show_get_quote, lead_enabled)
    VALUES (created, created, enabled, productId, vendorId, isManufacturer, isSeller, showGetQuote, leadEnabled);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminProduct_UpdateProductVendor //
CREATE PROCEDURE adminProduct_UpdateProductVendor(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN productId INT, IN vendorId INT, IN isManufacturer TINYINT(1), IN isSeller TINYINT(1), IN showGetQuote TINYINT(1), IN leadEnabled TINYINT(1))
BEGIN
    SET modified = NOW();
    UPDATE product_to_vendor pv SET pv.modified = modified, pv.enabled = enabled, pv.product_id = productId, pv.vendor_id = vendorId, pv.is_manufacturer = isManufacturer, pv.is_seller = isSeller, pv.show_get_quote = showGetQuote, pv.lead_enabled = leadEnabled
    WHERE pv.id = id;
END //

DROP PROCEDURE IF EXISTS adminProduct_AddProductVendorPrice //
CREATE PROCEDURE adminProduct_AddProductVendorPrice(IN enabled TINYINT(1), IN productVendorId INT, IN currencyId INT, IN price DECIMAL(19,4), IN countryFlag1 BIGINT, IN countryFlag2 BIGINT, IN countryFlag3 BIGINT, IN countryFlag4 BIGINT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO product_vendor_price (created, modified, enabled, product_to_vendor_id, currency_id, price, country_flag1, country_flag2, country_flag3, country_flag4)
    VALUES (created, created, enabled, productVendorId, currencyId, price, countryFlag1, countryFlag2, countryFlag3, countryFlag4);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminProduct_UpdateProductVendorPrice //
CREATE PROCEDURE adminProduct_UpdateProductVendorPrice(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN productVendorId INT, IN currencyId INT, IN price DECIMAL(19,4), IN countryFlag1 BIGINT, IN countryFlag2 BIGINT, IN countryFlag3 BIGINT, IN countryFlag4 BIGINT)
BEGIN
    SET modified = NOW();
    UPDATE product_vendor_price pp SET pp.modified = modified, pp.enabled = enabled, pp.product_to_vendor_id = productVendorId, pp.currency_id = currencyId, pp.price = price, pp.country_flag1 = countryFlag1, pp.country_flag2 = countryFlag2, pp.country_flag3 = countryFlag3, pp.country_flag4 = countryFlag4
    WHERE pp.id = id;
END //

DROP PROCEDURE IF EXISTS adminLocation_AddContentLocation //
CREATE PROCEDURE adminLocation_AddContentLocation(IN enabled TINYINT(1), IN contentId INT, IN contentTypeId INT, IN exclude TINYINT(1), IN locationId INT, IN siteId INT, IN locationTypeId INT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO content_location (created, modified, enabled, content_id, content_type_id, exclude, location_id, site_id, location_type_id)
    VALUES (created, created, enabled, contentId, contentTypeId, exclude, locationId, siteId, locationTypeId);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminLocation_UpdateContentLocation //
CREATE PROCEDURE adminLocation_UpdateContentLocation(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN contentId INT, IN contentTypeId INT, IN exclude TINYINT(1), IN locationId INT, IN siteId INT, IN locationTypeId INT)
BEGIN
    SET modified = NOW();
    UPDATE content_location cl SET cl.modified = modified, cl.enabled = enabled, cl.content_id = contentId, cl.content_type_id = contentTypeId, cl.exclude = exclude, cl.location_id = locationId, cl.site_id = siteId, cl.location_type_id = locationTypeId
    WHERE cl.id = id;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetProductVendorByProductIdList //
CREATE PROCEDURE publicProduct_GetProductVendorByProductIdList(IN id INT)
BEGIN
    SELECT pv.* FROM product_to_vendor pv WHERE pv.product_id = id ORDER BY pv.id;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetProductVendorDetail //
CREATE PROCEDURE publicProduct_GetProductVendorDetail(IN id INT)
BEGIN
    SELECT pv.* FROM product_to_vendor pv WHERE pv.id = id;
END //

-- adminProduct_GetVendorSettingsTemplateByCategoryAndVendorIdByTopSortOrder: the vendor's template for one of
-- the categories, the one with the highest sort order
DROP PROCEDURE IF EXISTS adminProduct_GetVendorSettingsTemplateByCategoryAndVend_0bdc7515 //
CREATE PROCEDURE adminProduct_GetVendorSettingsTemplateByCategoryAndVend_0bdc7515(IN vendorId INT, IN categoryIds TEXT)
BEGIN
    SELECT t.* FROM vendor_settings_template t
    WHERE t.vendor_id = vendorId AND t.enabled = 1
      AND EXISTS (SELECT 1 FROM vendor_settings_template_to_category tc
                  WHERE tc.vendor_settings_template_id = t.id AND FIND_IN_SET(tc.category_id, REPLACE(categoryIds, ' ', '')) > 0)
    ORDER BY t.sort_order DESC, t.id DESC
    LIMIT 1;
END //

DROP PROCEDURE IF EXISTS adminLocation_GetContentLocationByContentTypeIdContentIdList //
CREATE PROCEDURE adminLocation_GetContentLocationByContentTypeIdContentIdList(IN contentTypeId INT, IN contentId INT)
BEGIN
    SELECT cl.* FROM content_location cl
    WHERE cl.content_type_id = contentTypeId AND cl.content_id = contentId ORDER BY cl.id;
END //

DROP PROCEDURE IF EXISTS adminRegion_GetDefaultRegionDetail //
CREATE PROCEDURE adminRegion_GetDefaultRegionDetail()
BEGIN
    SELECT r.* FROM region r WHERE r.is_default = 1 ORDER BY r.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS adminProduct_AddProductToProduct //
CREATE PROCEDURE adminProduct_AddProductToProduct(IN enabled TINYINT(1), IN parentProductId INT, IN productId INT, IN sortOrder INT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO product_to_product (created, modified, enabled, parent_product_id, product_id, sort_order)
    VALUES (created, created, enabled, parentProductId, productId, sortOrder);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminProduct_UpdateProductToProduct //
CREATE PROCEDURE adminProduct_UpdateProductToProduct(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN parentProductId INT, IN productId INT, IN sortOrder INT)
BEGIN
    SET modified = NOW();
    UPDATE product_to_product pp SET pp.modified = modified, pp.enabled = enabled, pp.parent_product_id = parentProductId, pp.product_id = productId, pp.sort_order = sortOrder
    WHERE pp.id = id;
END //

-- the related products of a parent product
DROP PROCEDURE IF EXISTS adminProduct_GetProductToProductByProductIdList //
CREATE PROCEDURE adminProduct_GetProductToProductByProductIdList(IN productId INT)
BEGIN
    SELECT pp.* FROM product_to_product pp WHERE pp.parent_product_id = productId ORDER BY pp.sort_order, pp.id;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetProductByChildProductIdList //
CREATE PROCEDURE publicProduct_GetProductByChildProductIdList(IN productId INT)
BEGIN
    SELECT p.* FROM product p JOIN product_to_product pp ON pp.parent_product_id = p.id
    WHERE pp.product_id = productId ORDER BY pp.sort_order, p.id;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetProductByCategoryIdList //
CREATE PROCEDURE publicProduct_GetProductByCategoryIdList(IN id INT)
BEGIN
    SELECT p.* FROM product p JOIN product_to_category pc ON pc.product_id = p.id
    WHERE pc.category_id = id
    ORDER BY p.`rank`, p.id;
END //

DROP PROCEDURE IF EXISTS adminCitation_AddCitation //
CREATE PROCEDURE adminCitation_AddCitation(IN enabled TINYINT(1), IN productId INT, IN title VARCHAR(1000), IN journalName VARCHAR(1000), IN publishedDate DATETIME, IN ralnerenUrl VARCHAR(1000), IN articleUrl VARCHAR(1000), IN doi VARCHAR(255), IN authors TEXT, IN pubmedUrl VARCHAR(1000), IN pubmedId VARCHAR(255), OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO citation (created, modified, enabled, product_id, title, journal_name, published_date, ralneren_url, article_url, doi, authors, pubmed_url, pubmed_id)
    VALUES (created, created, enabled, productId, title, journalName, publishedDate, ralnerenUrl, articleUrl, doi, authors, pubmedUrl, pubmedId);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminCitation_UpdateCitation //
CREATE PROCEDURE adminCitation_UpdateCitation(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN productId INT, IN title VARCHAR(1000), IN journalName VARCHAR(1000), IN publishedDate DATETIME, IN ralnerenUrl VARCHAR(1000), IN articleUrl VARCHAR(1000), IN doi VARCHAR(255), IN authors TEXT, IN pubmedUrl VARCHAR(1000), IN pubmedId VARCHAR(255))
BEGIN
    SET modified = NOW();
    UPDATE citation ci SET ci.modified = modified, ci.enabled = enabled, ci.product_id = productId, ci.title = title, ci.journal_name = journalName, ci.published_date = publishedDate, ci.ralneren_url = ralnerenUrl, ci.article_url = articleUrl, ci.doi = doi, ci.authors = authors, ci.pubmed_url = pubmedUrl, ci.pubmed_id = pubmedId
    WHERE ci.id = id;
END //

DROP PROCEDURE IF EXISTS adminCitation_GetCitationByProductId //
CREATE PROCEDURE adminCitation_GetCitationByProductId(IN productId INT)
BEGIN
    SELECT ci.* FROM citation ci WHERE ci.product_id = productId ORDER BY ci.published_date DESC, ci.id;
END //

DROP PROCEDURE IF EXISTS adminCitation_GetCitationByProductIdDoiPubMedId //
CREATE PROCEDURE adminCitation_GetCitationByProductIdDoiPubMedId(IN productId INT, IN doi VARCHAR(255), IN pubMedId VARCHAR(255))
BEGIN
    SELECT ci.* FROM citation ci
    WHERE ci.product_id = productId AND (ci.doi = doi OR ci.pubmed_id = pubMedId)
    ORDER BY ci.id;
END //

DROP PROCEDURE IF EXISTS adminUploadedProduct_AddUploadedProduct //
CREATE PROCEDURE adminUploadedProduct_AddUploadedProduct(IN enabled TINYINT(1), IN batch_id VARCHAR(255), IN temp_product_id INT, IN vendor_id INT, IN item_name VARCHAR(255), IN catalog_number VARCHAR(255), IN price DECIMAL(19,4), IN url VARCHAR(1000), IN file_name VARCHAR(255), IN site_id INT, IN product_type INT, IN uploaded_parent_product_id INT, IN is_temp_parent_product_id TINYINT(1), IN child_product_on_db VARCHAR(1000), IN child_product_on_excel VARCHAR(1000), IN product_compression_name VARCHAR(255), IN product_compression_group VARCHAR(255), OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO uploaded_product (created, modified, enabled, batch_id, temp_product_id, vendor_id, item_name, catalog_number, price, url, uploaded_file_name, site_id, product_type, uploaded_parent_product_id, is_temp_parent_product_id, child_product_on_db, child_product_on_excel, product_compression_name, product_compression_group)
    VALUES (created, created, enabled, batch_id, temp_product_id, vendor_id, item_name, catalog_number, price, url, file_name, site_id, product_type, uploaded_parent_product_id, is_temp_parent_product_id, child_product_on_db, child_product_on_excel, product_compression_name, product_compression_group);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminUploadedProduct_UpdateUploadedProduct //
CREATE PROCEDURE adminUploadedProduct_UpdateUploadedProduct(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN batch_id VARCHAR(255), IN temp_product_id INT, IN vendor_id INT, IN item_name VARCHAR(255), IN catalog_number VARCHAR(255), IN price DECIMAL(19,4), IN url VARCHAR(1000), IN file_name VARCHAR(255), IN site_id INT, IN product_type INT, IN uploaded_parent_product_id INT, IN is_temp_parent_product_id TINYINT(1), IN child_product_on_db VARCHAR(1000), IN child_product_on_excel VARCHAR(1000), IN product_compression_name VARCHAR(255), IN product_compression_group VARCHAR(255))
BEGIN
    SET modified = NOW();
    UPDATE uploaded_product u SET u.modified = modified, u.enabled = enabled, u.batch_id = batch_id, u.temp_product_id = temp_product_id, u.vendor_id = vendor_id, u.item_name = item_name, u.catalog_number = catalog_number, u.price = price, u.url = url, u.uploaded_file_name = file_name, u.site_id = site_id, u.product_type = product_type, u.uploaded_parent_product_id = uploaded_parent_product_id, u.is_temp_parent_product_id = is_temp_parent_product_id, u.child_product_on_db = child_product_on_db, u.child_product_on_excel = child_product_on_excel, u.product_compression_name = product_compression_name, u.product_compression_group = product_compression_group
    WHERE u.id = id;
END //

DROP PROCEDURE IF EXISTS adminUploadedProduct_AddUploadedProductCategory //
CREATE PROCEDURE adminUploadedProduct_AddUploadedProductCategory(IN enabled TINYINT(1), IN categoryId INT, IN uploadedProductId INT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO uploaded_product_category (created, modified, enabled, category_id, uploaded_product_id)
    VALUES (created, created, enabled, categoryId, uploadedProductId);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminUploadedProduct_AddUploadedProductSpecification //
CREATE PROCEDURE adminUploadedProduct_AddUploadedProductSpecification(IN enabled TINYINT(1), IN product_upload_id INT, IN specification_name VARCHAR(255), IN specification_value TEXT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO uploaded_product_specification (created, modified, enabled, product_upload_id, specification_name, specification_value)
    VALUES (created, created, enabled, product_upload_id, specification_name, specification_value);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminUploadedProduct_GetUploadedProductListByBatchId //
CREATE PROCEDURE adminUploadedProduct_GetUploadedProductListByBatchId(IN batchId VARCHAR(255))
BEGIN
    SELECT u.* FROM uploaded_product u WHERE u.batch_id = batchId ORDER BY u.id;
END //

DROP PROCEDURE IF EXISTS adminUploadedProduct_DeleteUploadedProduct //
CREATE PROCEDURE adminUploadedProduct_DeleteUploadedProduct(IN id INT)
BEGIN
    DELETE u FROM uploaded_product u WHERE u.id = id;
END //

-- adminUploadedProduct_GetUploadedProductCategoryByUploadedProductIdList
DROP PROCEDURE IF EXISTS adminUploadedProduct_GetUploadedProductCategoryByUpload_ebfea063 //
CREATE PROCEDURE adminUploadedProduct_GetUploadedProductCategoryByUpload_ebfea063(IN uploadedProductId INT)
BEGIN
    SELECT uc.* FROM uploaded_product_category uc WHERE uc.uploaded_product_id = uploadedProductId ORDER BY uc.id;
END //

-- adminUploadedProduct_GetUploadedProductSpecListByuploadedProductId
DROP PROCEDURE IF EXISTS adminUploadedProduct_GetUploadedProductSpecListByupload_811426f2 //
CREATE PROCEDURE adminUploadedProduct_GetUploadedProductSpecListByupload_811426f2(IN uploadedProductId INT)
BEGIN
    SELECT us.* FROM uploaded_product_specification us WHERE us.product_upload_id = uploadedProductId ORDER BY us.id;
END //

DROP PROCEDURE IF EXISTS adminUploadedProduct_DeleteUploadedProductCategory //
CREATE PROCEDURE adminUploadedProduct_DeleteUploadedProductCategory(IN id INT)
BEGIN
    DELETE uc FROM uploaded_product_category uc WHERE uc.id = id;
END //

DROP PROCEDURE IF EXISTS adminPlatform_GetDefaultCurrency //
CREATE PROCEDURE adminPlatform_GetDefaultCurrency()
BEGIN
    SELECT c.* FROM currency c WHERE c.is_default = 1 ORDER BY c.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetSpecificationTypeBySiteId //
CREATE PROCEDURE publicProduct_GetSpecificationTypeBySiteId(IN id INT)
BEGIN
    SELECT st.* FROM specification_type st WHERE st.site_id = id ORDER BY st.spec_type, st.id;
END //

DROP PROCEDURE IF EXISTS adminProduct_GetProductCompressionGroupsBySiteId //
CREATE PROCEDURE adminProduct_GetProductCompressionGroupsBySiteId(IN siteId INT)
BEGIN
    SELECT g.* FROM product_compression_group g WHERE g.site_id = siteId ORDER BY g.sort_order, g.id;
END //

DROP PROCEDURE IF EXISTS adminProduct_AddProductParameter //
CREATE PROCEDURE adminProduct_AddProductParameter(IN enabled TINYINT(1), IN productId INT, IN parameterTypeId INT, IN productParameterValue TEXT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO product_parameter (created, modified, enabled, product_id, parameter_type_id, product_parameter_value)
    VALUES (created, created, enabled, productId, parameterTypeId, productParameterValue);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminProduct_UpdateProductParameter //
CREATE PROCEDURE adminProduct_UpdateProductParameter(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN productId INT, IN parameterTypeId INT, IN productParameterValue TEXT)
BEGIN
    SET modified = NOW();
    UPDATE product_parameter pp SET pp.modified = modified, pp.enabled = enabled, pp.product_id = productId, pp.parameter_type_id = parameterTypeId, pp.product_parameter_value = productParameterValue
    WHERE pp.id = id;
END //

DROP PROCEDURE IF EXISTS adminProduct_AddProductUrl //
CREATE PROCEDURE adminProduct_AddProductUrl(IN enabled TINYINT(1), IN productId INT, IN urlId INT, IN countryFlag1 BIGINT, IN countryFlag2 BIGINT, IN countryFlag3 BIGINT, IN countryFlag4 BIGINT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO product_url (created, modified, enabled, product_id, url_id, country_flag1, country_flag2, country_flag3, country_flag4)
    VALUES (created, created, enabled, productId, urlId, countryFlag1, countryFlag2, countryFlag3, countryFlag4);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminProduct_UpdateProductUrl //
CREATE PROCEDURE adminProduct_UpdateProductUrl(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN productId INT, IN urlId INT, IN countryFlag1 BIGINT, IN countryFlag2 BIGINT, IN countryFlag3 BIGINT, IN countryFlag4 BIGINT)
BEGIN
    SET modified = NOW();
    UPDATE product_url pu SET pu.modified = modified, pu.enabled = enabled, pu.product_id = productId, pu.url_id = urlId, pu.country_flag1 = countryFlag1, pu.country_flag2 = countryFlag2, pu.country_flag3 = countryFlag3, pu.country_flag4 = countryFlag4
    WHERE pu.id = id;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetProductUrlByProductIdList //
CREATE PROCEDURE publicProduct_GetProductUrlByProductIdList(IN productId INT)
BEGIN
    SELECT pu.* FROM product_url pu WHERE pu.product_id = productId ORDER BY pu.id;
END //

DROP PROCEDURE IF EXISTS adminProduct_GetProductDisplayStatusByProductId //
CREATE PROCEDURE adminProduct_GetProductDisplayStatusByProductId(IN productId INT)
BEGIN
    SELECT ds.* FROM product_display_status ds WHERE ds.product_id = productId ORDER BY ds.id;
END //

-- the vendors of the category's products
DROP PROCEDURE IF EXISTS adminProduct_GetVendorByCategoryIdList //
CREATE PROCEDURE adminProduct_GetVendorByCategoryIdList(IN id INT)
BEGIN
    SELECT v.* FROM vendor v
    WHERE v.id IN (SELECT pv.vendor_id FROM product_to_vendor pv JOIN product_to_category pc ON pc.product_id = pv.product_id
                   WHERE pc.category_id = id)
    ORDER BY v.vendor_name, v.id;
END //

-- productStatus: 0 disabled, 1 enabled, 2 all (ProductStatus); the count is returned as INT (the DAO casts it to int)
DROP PROCEDURE IF EXISTS adminProduct_GetProductCountByCategoryId //
CREATE PROCEDURE adminProduct_GetProductCountByCategoryId(IN categoryId INT, IN productStatus INT)
BEGIN
    DECLARE productCount INT;
    SELECT COUNT(*) INTO productCount FROM product p JOIN product_to_category pc ON pc.product_id = p.id
    WHERE pc.category_id = categoryId AND (productStatus = 2 OR p.enabled = productStatus);
    SELECT productCount;
END //

-- the models of the category's products on the site (an INT count)
DROP PROCEDURE IF EXISTS adminProduct_GetCategoryProductModelCount //
CREATE PROCEDURE adminProduct_GetCategoryProductModelCount(IN siteId INT, IN categoryId INT)
BEGIN
    DECLARE modelCount INT;
    SELECT COUNT(*) INTO modelCount FROM model m JOIN product p ON p.id = m.product_id
    JOIN product_to_category pc ON pc.product_id = p.id
    WHERE pc.category_id = categoryId AND p.site_id = siteId;
    SELECT modelCount;
END //

-- the disabled products of the vendor in the category on the site (an INT count)
DROP PROCEDURE IF EXISTS adminProduct_GetOfflineProductCountBySiteIdVendorIdCategoryId //
CREATE PROCEDURE adminProduct_GetOfflineProductCountBySiteIdVendorIdCategoryId(IN siteId INT, IN vendorId INT, IN categoryId INT)
BEGIN
    DECLARE productCount INT;
    SELECT COUNT(*) INTO productCount FROM product p
    WHERE p.site_id = siteId AND p.enabled = 0
      AND p.id IN (SELECT pc.product_id FROM product_to_category pc WHERE pc.category_id = categoryId)
      AND p.id IN (SELECT pv.product_id FROM product_to_vendor pv WHERE pv.vendor_id = vendorId);
    SELECT productCount;
END //

DROP PROCEDURE IF EXISTS adminProduct_GetProductByCategoryIdVendorIdSiteIdList //
CREATE PROCEDURE adminProduct_GetProductByCategoryIdVendorIdSiteIdList(IN categoryId INT, IN vendorId INT, IN siteId INT)
BEGIN
    SELECT p.* FROM product p
    WHERE p.site_id = siteId
      AND p.id IN (SELECT pc.product_id FROM product_to_category pc WHERE pc.category_id = categoryId)
      AND p.id IN (SELECT pv.product_id FROM product_to_vendor pv WHERE pv.vendor_id = vendorId)
    ORDER BY p.product_Name, p.id;
END //

-- the specification types used by the vendor's products in the category (of enabled products only when liveProductsOnly)
DROP PROCEDURE IF EXISTS adminProduct_GetSpecificationTypeListByVendorIdCategoryIdSiteId //
CREATE PROCEDURE adminProduct_GetSpecificationTypeListByVendorIdCategoryIdSiteId(IN vendorId INT, IN categoryId INT, IN siteId INT,
    IN liveProductsOnly TINYINT(1))
BEGIN
    SELECT st.* FROM specification_type st
    WHERE st.site_id = siteId
      AND st.id IN (SELECT s.spec_type_id FROM specification s JOIN product p ON p.id = s.content_id
                    WHERE s.content_type_id = 2 AND (liveProductsOnly = 0 OR p.enabled = 1)
                      AND p.id IN (SELECT pc.product_id FROM product_to_category pc WHERE pc.category_id = categoryId)
                      AND p.id IN (SELECT pv.product_id FROM product_to_vendor pv WHERE pv.vendor_id = vendorId))
    ORDER BY st.spec_type, st.id;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetProductCategoryByProductIdCategoryIdDetail //
CREATE PROCEDURE publicProduct_GetProductCategoryByProductIdCategoryIdDetail(IN productId INT, IN categoryId INT)
BEGIN
    SELECT pc.* FROM product_to_category pc WHERE pc.product_id = productId AND pc.category_id = categoryId ORDER BY pc.id;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetProductVendorByProductIdVendorIdDetail //
CREATE PROCEDURE publicProduct_GetProductVendorByProductIdVendorIdDetail(IN productId INT, IN vendorId INT)
BEGIN
    SELECT pv.* FROM product_to_vendor pv WHERE pv.product_id = productId AND pv.vendor_id = vendorId ORDER BY pv.id;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetProductVendorPriceByProductVendorIdList //
CREATE PROCEDURE publicProduct_GetProductVendorPriceByProductVendorIdList(IN productVendorId INT)
BEGIN
    SELECT pp.* FROM product_vendor_price pp WHERE pp.product_to_vendor_id = productVendorId ORDER BY pp.id;
END //

DROP PROCEDURE IF EXISTS adminProduct_GetModelByProductIdList //
CREATE PROCEDURE adminProduct_GetModelByProductIdList(IN productId INT)
BEGIN
    SELECT m.* FROM model m WHERE m.product_id = productId ORDER BY m.display_order, m.id;
END //

-- publicProduct_GetSpecificationByContentTypeIdContentIdSpecificationTypeDetail: by the type's name
DROP PROCEDURE IF EXISTS publicProduct_GetSpecificationByContentTypeIdContentIdS_5ab847d8 //
CREATE PROCEDURE publicProduct_GetSpecificationByContentTypeIdContentIdS_5ab847d8(IN contentTypeId INT, IN contentId INT,
    IN specificationType VARCHAR(255))
BEGIN
    SELECT s.* FROM specification s JOIN specification_type st ON st.id = s.spec_type_id
    WHERE s.content_type_id = contentTypeId AND s.content_id = contentId AND st.spec_type = specificationType
    ORDER BY s.id LIMIT 1;
END //

-- publicProduct_GetSpecificationByContentTypeIdContentIdSpecTypeIdDetail
DROP PROCEDURE IF EXISTS publicProduct_GetSpecificationByContentTypeIdContentIdS_92dfd287 //
CREATE PROCEDURE publicProduct_GetSpecificationByContentTypeIdContentIdS_92dfd287(IN contentTypeId INT, IN contentId INT, IN specTypeId INT)
BEGIN
    SELECT s.* FROM specification s
    WHERE s.content_type_id = contentTypeId AND s.content_id = contentId AND s.spec_type_id = specTypeId
    ORDER BY s.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetProductByVendorIdList //
CREATE PROCEDURE publicProduct_GetProductByVendorIdList(IN vendorId INT)
BEGIN
    SELECT p.* FROM product p
    WHERE p.id IN (SELECT pv.product_id FROM product_to_vendor pv WHERE pv.vendor_id = vendorId)
    ORDER BY p.product_Name, p.id;
END //

-- the currencies of the prices of a vendor's (contentType 6) or a category's (1) products
DROP PROCEDURE IF EXISTS adminProduct_GetProductPriceCurrencyByContentTypeContentId //
CREATE PROCEDURE adminProduct_GetProductPriceCurrencyByContentTypeContentId(IN contentType INT, IN contentId INT)
BEGIN
    SELECT c.* FROM currency c
    WHERE c.id IN (SELECT pp.currency_id FROM product_vendor_price pp JOIN product_to_vendor pv ON pv.id = pp.product_to_vendor_id
                   WHERE (contentType = 6 AND pv.vendor_id = contentId)
                      OR (contentType = 1 AND pv.product_id IN (SELECT pc.product_id FROM product_to_category pc WHERE pc.category_id = contentId)))
    ORDER BY c.id;
END //

-- the search groups of the options set on a vendor's (contentType 6) or a category's (1) products
DROP PROCEDURE IF EXISTS adminProduct_GetProductSearchGroupsByContentTypeContentId //
CREATE PROCEDURE adminProduct_GetProductSearchGroupsByContentTypeContentId(IN contentType INT, IN contentId INT)
BEGIN
    SELECT g.* FROM search_group g
    WHERE g.id IN (SELECT so.search_group_id FROM search_option so JOIN product_search_option ps ON ps.search_option_id = so.id
                   WHERE (contentType = 6 AND ps.product_id IN (SELECT pv.product_id FROM product_to_vendor pv WHERE pv.vendor_id = contentId))
                      OR (contentType = 1 AND ps.product_id IN (SELECT pc.product_id FROM product_to_category pc WHERE pc.category_id = contentId)))
    ORDER BY g.name, g.id;
END //

-- adminProduct_GetContentSpecificationTypesByContentTypeContentId: the specification types used by the products
-- (itemContentType 2) or their models (21) of a vendor (contentType 6) or a category (1)
DROP PROCEDURE IF EXISTS adminProduct_GetContentSpecificationTypesByContentTypeContentId //
CREATE PROCEDURE adminProduct_GetContentSpecificationTypesByContentTypeContentId(IN contentType INT, IN contentId INT, IN itemContentType INT)
BEGIN
    SELECT st.* FROM specification_type st
    WHERE st.id IN (
        SELECT s.spec_type_id FROM specification s
        WHERE s.content_type_id = itemContentType
          AND ((itemContentType = 2 AND s.content_id IN (
                    SELECT p.id FROM product p
                    WHERE (contentType = 6 AND p.id IN (SELECT pv.product_id FROM product_to_vendor pv WHERE pv.vendor_id = contentId))
                       OR (contentType = 1 AND p.id IN (SELECT pc.product_id FROM product_to_category pc WHERE pc.category_id = contentId))))
            OR (itemContentType = 21 AND s.content_id IN (
                    SELECT m.id FROM model m
                    WHERE (contentType = 6 AND m.product_id IN (SELECT pv.product_id FROM product_to_vendor pv WHERE pv.vendor_id = contentId))
                       OR (contentType = 1 AND m.product_id IN (SELECT pc.product_id FROM product_to_category pc WHERE pc.category_id = contentId))))))
    ORDER BY st.spec_type, st.id;
END //

DROP PROCEDURE IF EXISTS adminProduct_GetSpecificationTypeBySpecificationTypeDetail //
CREATE PROCEDURE adminProduct_GetSpecificationTypeBySpecificationTypeDetail(IN siteId INT, IN specificationType VARCHAR(255))
BEGIN
    SELECT st.* FROM specification_type st WHERE st.site_id = siteId AND st.spec_type = specificationType ORDER BY st.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS publicAction_GetActionsBySiteId //
CREATE PROCEDURE publicAction_GetActionsBySiteId(IN siteId INT)
BEGIN
    SELECT a.* FROM action a WHERE a.site_id = siteId ORDER BY a.name, a.id;
END //

-- the search options set on the products, each row with its product_id
DROP PROCEDURE IF EXISTS publicSearchCategory_GetSearchOptionsByProductIdsList //
CREATE PROCEDURE publicSearchCategory_GetSearchOptionsByProductIdsList(IN productIds TEXT)
BEGIN
    SELECT so.*, ps.product_id FROM search_option so JOIN product_search_option ps ON ps.search_option_id = so.id
    WHERE FIND_IN_SET(ps.product_id, REPLACE(productIds, ' ', '')) > 0
    ORDER BY ps.product_id, so.sort_order, so.id;
END //

-- the prices of the products, each row with its product_id
DROP PROCEDURE IF EXISTS adminProduct_GetProductVendorPriceByProductIdList //
CREATE PROCEDURE adminProduct_GetProductVendorPriceByProductIdList(IN productIds TEXT)
BEGIN
    SELECT pp.*, pv.product_id FROM product_vendor_price pp JOIN product_to_vendor pv ON pv.id = pp.product_to_vendor_id
    WHERE FIND_IN_SET(pv.product_id, REPLACE(productIds, ' ', '')) > 0
    ORDER BY pv.product_id, pp.id;
END //

-- the specifications of the listed items (products or models: itemContentType) of a vendor or category
DROP PROCEDURE IF EXISTS adminProduct_GetContentSpecificationsByContentTypeContentIdList //
CREATE PROCEDURE adminProduct_GetContentSpecificationsByContentTypeContentIdList(IN contentType INT, IN itemContentIdList TEXT,
    IN itemContentType INT, IN categoryId INT)
BEGIN
    SELECT s.* FROM specification s
    WHERE s.content_type_id = itemContentType AND FIND_IN_SET(s.content_id, REPLACE(itemContentIdList, ' ', '')) > 0
    ORDER BY s.content_id, s.sort_order, s.id;
END //

DROP PROCEDURE IF EXISTS publicAction_GetActionContentByContentTypeIdContentIdsList //
CREATE PROCEDURE publicAction_GetActionContentByContentTypeIdContentIdsList(IN contentTypeId INT, IN contentIds TEXT)
BEGIN
    SELECT ac.* FROM action_content ac
    WHERE ac.content_type_id = contentTypeId AND FIND_IN_SET(ac.content_id, REPLACE(contentIds, ' ', '')) > 0
    ORDER BY ac.content_id, ac.sort_order, ac.id;
END //

-- adminAction_GetVendorLevelActionContentByContentTypeIdProductModelIdList: the actions of the manufacturers
-- (content type 6) of the listed products (contentType 2) or models (21), each row with its item_id
DROP PROCEDURE IF EXISTS adminAction_GetVendorLevelActionContentByContentTypeIdP_8dbb987f //
CREATE PROCEDURE adminAction_GetVendorLevelActionContentByContentTypeIdP_8dbb987f(IN contentType INT, IN contentIds TEXT)
BEGIN
    SELECT ac.*, items.item_id FROM action_content ac
    JOIN (SELECT p.id AS item_id, p.id AS product_id FROM product p
          WHERE contentType = 2 AND FIND_IN_SET(p.id, REPLACE(contentIds, ' ', '')) > 0
          UNION ALL
          SELECT m.id, m.product_id FROM model m
          WHERE contentType = 21 AND FIND_IN_SET(m.id, REPLACE(contentIds, ' ', '')) > 0) items
    JOIN product_to_vendor pv ON pv.product_id = items.product_id AND pv.is_manufacturer = 1
    WHERE ac.content_type_id = 6 AND ac.content_id = pv.vendor_id
    ORDER BY items.item_id, ac.sort_order, ac.id;
END //

-- adminAction_GetCategoryLevelActionContentByContentTypeIdProductModelIdList: the actions of the categories
-- (content type 1) of the listed products (contentType 2) or models (21), each row with its item_id
DROP PROCEDURE IF EXISTS adminAction_GetCategoryLevelActionContentByContentTypeI_0f7d4f6d //
CREATE PROCEDURE adminAction_GetCategoryLevelActionContentByContentTypeI_0f7d4f6d(IN contentType INT, IN contentIds TEXT)
BEGIN
    SELECT ac.*, items.item_id FROM action_content ac
    JOIN (SELECT p.id AS item_id, p.id AS product_id FROM product p
          WHERE contentType = 2 AND FIND_IN_SET(p.id, REPLACE(contentIds, ' ', '')) > 0
          UNION ALL
          SELECT m.id, m.product_id FROM model m
          WHERE contentType = 21 AND FIND_IN_SET(m.id, REPLACE(contentIds, ' ', '')) > 0) items
    JOIN product_to_category pc ON pc.product_id = items.product_id
    WHERE ac.content_type_id = 1 AND ac.content_id = pc.category_id
    ORDER BY items.item_id, ac.sort_order, ac.id;
END //

DROP PROCEDURE IF EXISTS adminProduct_GetCategoryByProductIdList //
CREATE PROCEDURE adminProduct_GetCategoryByProductIdList(IN productId INT)
BEGIN
    SELECT c.* FROM category c JOIN product_to_category pc ON pc.category_id = c.id
    WHERE pc.product_id = productId ORDER BY c.category_name, c.id;
END //

DROP PROCEDURE IF EXISTS adminProduct_GetProductCompressionGroupsByProductID //
CREATE PROCEDURE adminProduct_GetProductCompressionGroupsByProductID(IN productID INT)
BEGIN
    SELECT g.* FROM product_compression_group g JOIN product_compression_group_to_product gp ON gp.product_compression_group_id = g.id
    WHERE gp.product_id = productID ORDER BY g.sort_order, g.id;
END //

DROP PROCEDURE IF EXISTS publicSearchCategory_GetSearchGroupDetail //
CREATE PROCEDURE publicSearchCategory_GetSearchGroupDetail(IN id INT)
BEGIN
    SELECT g.* FROM search_group g WHERE g.id = id;
END //

-- rows startIndex..endIndex (from 1, by sort order) of the group's options whose name contains searchText
DROP PROCEDURE IF EXISTS publicSearchCategory_GetSearchOptionsByGroupIdWithPagingList //
CREATE PROCEDURE publicSearchCategory_GetSearchOptionsByGroupIdWithPagingList(IN groupId INT, IN searchText VARCHAR(255),
    IN startIndex INT, IN endIndex INT, OUT totalCount INT)
BEGIN
    SELECT COUNT(*) INTO totalCount FROM search_option so
    WHERE so.search_group_id = groupId AND so.name LIKE CONCAT('%', IFNULL(searchText, ''), '%');
    SELECT numbered.* FROM (
        SELECT so.*, ROW_NUMBER() OVER (ORDER BY so.sort_order, so.name, so.id) AS row_index FROM search_option so
        WHERE so.search_group_id = groupId AND so.name LIKE CONCAT('%', IFNULL(searchText, ''), '%')) numbered
    WHERE numbered.row_index BETWEEN startIndex AND endIndex
    ORDER BY numbered.row_index;
END //

-- publicSearchCategory_GetSearchOptionToSearchOptionsByChildOptionIdList
DROP PROCEDURE IF EXISTS publicSearchCategory_GetSearchOptionToSearchOptionsByCh_fe44dacd //
CREATE PROCEDURE publicSearchCategory_GetSearchOptionToSearchOptionsByCh_fe44dacd(IN childOptionId INT, OUT totalCount INT)
BEGIN
    SELECT COUNT(*) INTO totalCount FROM search_option_to_search_option oo WHERE oo.child_option_id = childOptionId;
    SELECT oo.* FROM search_option_to_search_option oo WHERE oo.child_option_id = childOptionId ORDER BY oo.id;
END //

DROP PROCEDURE IF EXISTS publicSearchCategory_GetSearchOptions //
CREATE PROCEDURE publicSearchCategory_GetSearchOptions(IN optionIds TEXT)
BEGIN
    SELECT so.* FROM search_option so WHERE FIND_IN_SET(so.id, REPLACE(IFNULL(optionIds, ''), ' ', '')) > 0 ORDER BY so.sort_order, so.id;
END //

DROP PROCEDURE IF EXISTS adminSpiderManagement_GetIPAddressByIPDetail //
CREATE PROCEDURE adminSpiderManagement_GetIPAddressByIPDetail(IN ip VARCHAR(50))
BEGIN
    SELECT a.* FROM request_ip_address a WHERE a.ip_address = ip ORDER BY a.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS adminSpiderManagement_GetIpGroupDetail //
CREATE PROCEDURE adminSpiderManagement_GetIpGroupDetail(IN id INT)
BEGIN
    SELECT g.* FROM request_ip_group g WHERE g.id = id;
END //

DROP PROCEDURE IF EXISTS adminProduct_AddProductDisplayStatus //
CREATE PROCEDURE adminProduct_AddProductDisplayStatus(IN enabled TINYINT(1), IN productId INT, IN startDate DATETIME, IN endDate DATETIME, IN SearchRank DOUBLE, IN newRank INT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO product_display_status (created, modified, enabled, product_id, start_date, end_date, search_rank, new_rank)
    VALUES (created, created, enabled, productId, startDate, endDate, SearchRank, newRank);
    SET id = LAST_INSERT_ID();
END //

-- SponsoredProductDao.SponsoredProductInsert passes the dates as text (DateTime.ToString() of the process culture:
-- "12/31/2026 13:05:00" invariant, "12/31/2026 1:05:00 PM" en-US)
DROP PROCEDURE IF EXISTS AdminProduct_AddSponsoredProduct //
CREATE PROCEDURE AdminProduct_AddSponsoredProduct(IN sourceFileName VARCHAR(255), IN productId INT, IN catalogNumber VARCHAR(255),
    IN featuredStatus INT, IN searchRank DOUBLE, IN startDate VARCHAR(50), IN endDate VARCHAR(50), IN vendorId INT)
BEGIN
    INSERT INTO sponsored_product (source_file_name, product_id, catalog_number, featured_status, search_rank, start_date, end_date, vendor_id)
    VALUES (sourceFileName, IFNULL(productId, 0), catalogNumber, featuredStatus, searchRank,
        STR_TO_DATE(startDate, IF(startDate LIKE '%M', '%m/%d/%Y %h:%i:%s %p', '%m/%d/%Y %H:%i:%s')),
        STR_TO_DATE(endDate, IF(endDate LIKE '%M', '%m/%d/%Y %h:%i:%s %p', '%m/%d/%Y %H:%i:%s')),
        vendorId);
END //

DROP PROCEDURE IF EXISTS AdminProduct_GetSponsoredProductListForFile //
CREATE PROCEDURE AdminProduct_GetSponsoredProductListForFile(IN fileName VARCHAR(255))
BEGIN
    SELECT sp.* FROM sponsored_product sp WHERE sp.source_file_name = fileName ORDER BY sp.id;
END //

-- the display statuses of the vendor's products that have not started yet
DROP PROCEDURE IF EXISTS adminProduct_RemoveAllFutureDisplayStatuses //
CREATE PROCEDURE adminProduct_RemoveAllFutureDisplayStatuses(IN vendorId INT)
BEGIN
    DELETE ds FROM product_display_status ds
    WHERE ds.start_date > NOW()
      AND ds.product_id IN (SELECT pv.product_id FROM product_to_vendor pv WHERE pv.vendor_id = vendorId);
END //

-- the running display statuses of the vendor's products end now
DROP PROCEDURE IF EXISTS AdminProduct_CloseProductDisplayStatuses //
CREATE PROCEDURE AdminProduct_CloseProductDisplayStatuses(IN vendorId INT)
BEGIN
    UPDATE product_display_status ds SET ds.end_date = NOW(), ds.modified = NOW()
    WHERE ds.start_date <= NOW() AND (ds.end_date IS NULL OR ds.end_date > NOW())
      AND ds.product_id IN (SELECT pv.product_id FROM product_to_vendor pv WHERE pv.vendor_id = vendorId);
END //

-- a display status for each row of the file that names a product and was not set aside (process_status)
DROP PROCEDURE IF EXISTS AdminProduct_InsertDisplayStatuses //
CREATE PROCEDURE AdminProduct_InsertDisplayStatuses(IN fileName VARCHAR(255))
BEGIN
    INSERT INTO product_display_status (product_id, start_date, end_date, search_rank, new_rank)
    SELECT sp.product_id, sp.start_date, sp.end_date, IFNULL(sp.search_rank, 0), NULLIF(sp.featured_status, 0)
    FROM sponsored_product sp
    WHERE sp.source_file_name = fileName AND sp.product_id > 0 AND sp.process_status = '';
END //

-- the file's products take the rank and search rank of their running display status, or go back to their defaults
DROP PROCEDURE IF EXISTS AdminProduct_UpdateFeaturedPromtionAndDemotion //
CREATE PROCEDURE AdminProduct_UpdateFeaturedPromtionAndDemotion(IN fileName VARCHAR(255))
BEGIN
    UPDATE product p
    LEFT JOIN product_display_status ds ON ds.product_id = p.id AND ds.start_date <= NOW() AND ds.end_date > NOW()
    SET p.`rank` = IFNULL(ds.new_rank, p.default_rank),
        p.search_rank = IF(ds.id IS NULL OR ds.search_rank = 0, p.default_search_rank, ds.search_rank),
        p.search_content_modified = 1, p.modified = NOW()
    WHERE p.id IN (SELECT sp.product_id FROM sponsored_product sp WHERE sp.source_file_name = fileName);
END //

-- A product and its rows for the sync service (ProductSyncDto reads the sets in this order). Multimedia items,
-- action URLs and content-to-content links have no tables here: their sets are empty.
DROP PROCEDURE IF EXISTS adminProduct_ProductSyncPopulateData //
CREATE PROCEDURE adminProduct_ProductSyncPopulateData(IN product_id INT)
BEGIN
    SELECT p.*, p.id AS product_id FROM product p WHERE p.id = product_id;
    SELECT ci.* FROM citation ci WHERE ci.product_id = product_id ORDER BY ci.id;
    SELECT m.*, m.id AS model_id FROM model m WHERE m.product_id = product_id ORDER BY m.id;
    SELECT gp.* FROM product_compression_group_to_product gp WHERE gp.product_id = product_id ORDER BY gp.id;
    SELECT ds.*, 1 AS include FROM product_display_status ds WHERE ds.product_id = product_id ORDER BY ds.id;
    SELECT NULL AS id FROM DUAL WHERE FALSE;
    SELECT NULL AS id FROM DUAL WHERE FALSE;
    SELECT pp.* FROM product_parameter pp WHERE pp.product_id = product_id ORDER BY pp.id;
    SELECT pc.*, c.category_name FROM product_to_category pc JOIN category c ON c.id = pc.category_id
    WHERE pc.product_id = product_id ORDER BY pc.id;
    SELECT ptp.* FROM product_to_product ptp WHERE ptp.parent_product_id = product_id ORDER BY ptp.id;
    SELECT pu.*, pu.id AS product_url_id FROM product_url pu WHERE pu.product_id = product_id ORDER BY pu.id;
    SELECT pv.*, pv.id AS product_to_vendor_id FROM product_to_vendor pv WHERE pv.product_id = product_id ORDER BY pv.id;
    SELECT pr.*, pr.id AS product_vendor_price_id FROM product_vendor_price pr JOIN product_to_vendor pv ON pv.id = pr.product_to_vendor_id
    WHERE pv.product_id = product_id ORDER BY pr.id;
    SELECT NULL AS id FROM DUAL WHERE FALSE;
    SELECT f.*, f.id AS fixed_url_id FROM fixed_url f WHERE f.content_type_id = 2 AND f.content_id = product_id ORDER BY f.id;
    SELECT fs.*, fs.id AS fixed_url_setting_id FROM fixed_url_setting fs JOIN fixed_url f ON f.id = fs.fixed_url_id
    WHERE f.content_type_id = 2 AND f.content_id = product_id ORDER BY fs.id;
    SELECT l.*, l.id AS legacy_fixed_url_id FROM legacy_fixed_url l JOIN fixed_url f ON f.id = l.fixed_url_id
    WHERE f.content_type_id = 2 AND f.content_id = product_id ORDER BY l.id;
    SELECT s.*, s.id AS specification_id, st.spec_type AS spec_type_name FROM specification s
    JOIN specification_type st ON st.id = s.spec_type_id
    WHERE s.content_type_id = 2 AND s.content_id = product_id ORDER BY s.id;
    SELECT ps.*, so.name AS search_option_name FROM product_search_option ps JOIN search_option so ON so.id = ps.search_option_id
    WHERE ps.product_id = product_id ORDER BY ps.id;
    SELECT NULL AS id FROM DUAL WHERE FALSE;
    SELECT NULL AS id FROM DUAL WHERE FALSE;
    SELECT ac.* FROM action_content ac WHERE ac.content_type_id = 2 AND ac.content_id = product_id ORDER BY ac.id;
    SELECT cl.*, cl.id AS content_location_id FROM content_location cl WHERE cl.content_type_id = 2 AND cl.content_id = product_id ORDER BY cl.id;
END //

-- the archived product comes back under its own id, created time, parent and legacy content ids
DROP PROCEDURE IF EXISTS adminProduct_RestoreProduct //
CREATE PROCEDURE adminProduct_RestoreProduct(IN enabled TINYINT(1), IN siteId INT, IN productName VARCHAR(255), IN `rank` INT,
    IN hasImage TINYINT(1), IN catalogNumber VARCHAR(255), IN productType INT, IN status INT, IN hasRelated TINYINT(1),
    IN hasModel TINYINT(1), IN completeness INT, IN flag1 BIGINT, IN flag2 BIGINT, IN flag3 BIGINT, IN flag4 BIGINT,
    IN searchRank DOUBLE, IN searchContentModified TINYINT(1), IN hidden TINYINT(1), IN businessValue INT,
    IN ignoreInRapid TINYINT(1), IN showInMatrix TINYINT(1), IN showDetailPage TINYINT(1), IN defaultRank INT,
    IN defaultSearchRank DOUBLE, IN productId INT, IN parentProductId INT, IN legacyContentId INT, IN created DATETIME)
BEGIN
    INSERT INTO product (id, created, modified, enabled, site_id, product_Name, `rank`, has_image, catalog_number, product_type,
        status, has_related, has_model, completeness, flag1, flag2, flag3, flag4, search_rank, search_content_modified, hidden,
        business_value, ignore_in_rapid, show_in_matrix, show_detail_page, default_rank, default_search_rank,
        parent_product_id, legacy_content_id)
    VALUES (productId, IFNULL(created, NOW()), NOW(), enabled, siteId, productName, `rank`, hasImage, IFNULL(catalogNumber, ''),
        productType, status, hasRelated, hasModel, completeness, flag1, flag2, flag3, flag4, searchRank, searchContentModified,
        hidden, businessValue, ignoreInRapid, showInMatrix, showDetailPage, defaultRank, defaultSearchRank,
        parentProductId, legacyContentId);
END //

DROP PROCEDURE IF EXISTS adminProduct_RestoreProductVendorPrice //
CREATE PROCEDURE adminProduct_RestoreProductVendorPrice(IN enabled TINYINT(1), IN productVendorId INT, IN currencyId INT,
    IN price DECIMAL(19,4), IN countryFlag1 BIGINT, IN countryFlag2 BIGINT, IN countryFlag3 BIGINT, IN countryFlag4 BIGINT,
    IN productVendorPriceId INT, IN created DATETIME)
BEGIN
    INSERT INTO product_vendor_price (id, created, modified, enabled, product_to_vendor_id, currency_id, price,
        country_flag1, country_flag2, country_flag3, country_flag4)
    VALUES (productVendorPriceId, IFNULL(created, NOW()), NOW(), enabled, productVendorId, currencyId, price,
        countryFlag1, countryFlag2, countryFlag3, countryFlag4);
END //

DROP PROCEDURE IF EXISTS adminArchivedProduct_GetArchivedProductByProductId //
CREATE PROCEDURE adminArchivedProduct_GetArchivedProductByProductId(IN productId INT)
BEGIN
    SELECT a.* FROM archived_product a WHERE a.product_id = productId ORDER BY a.id;
END //

DROP PROCEDURE IF EXISTS adminArchivedProduct_DeleteArchivedProducts //
CREATE PROCEDURE adminArchivedProduct_DeleteArchivedProducts(IN productId INT)
BEGIN
    DELETE a FROM archived_product a WHERE a.product_id = productId;
END //

DROP PROCEDURE IF EXISTS adminRapidJob_AddRapidJob //
CREATE PROCEDURE adminRapidJob_AddRapidJob(IN enabled TINYINT(1), IN vendor_id INT, IN rapid_status_id INT, IN rapid_state_id INT, IN data_file_name VARCHAR(1000), IN rule_file VARCHAR(1000), IN order_by INT, IN emails VARCHAR(1000), IN is_error TINYINT(1), IN error_message TEXT, IN site_id INT, IN is_warning TINYINT(1), IN warning_message TEXT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO rapid_job (created, modified, enabled, vendor_id, rapid_status_id, rapid_state_id, data_file_name, rule_file, order_by, emails, is_error, error_message, site_id, is_warning, warning_message)
    VALUES (created, created, enabled, vendor_id, rapid_status_id, rapid_state_id, data_file_name, rule_file, order_by, emails, is_error, error_message, site_id, is_warning, warning_message);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminRapidTask_AddRapidTask //
CREATE PROCEDURE adminRapidTask_AddRapidTask(IN enabled TINYINT(1), IN rapid_job_id INT, IN rapid_status_id INT, IN rapid_task_type_id INT, IN start_time DATETIME, IN end_time DATETIME, IN is_error TINYINT(1), IN error_message TEXT, IN report_path VARCHAR(1000), OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO rapid_task (created, modified, enabled, rapid_job_id, rapid_status_id, rapid_task_type_id, start_time, end_time, is_error, error_message, report_path)
    VALUES (created, created, enabled, rapid_job_id, rapid_status_id, rapid_task_type_id, start_time, end_time, is_error, error_message, report_path);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS publicRapidJob_GetRapidJob //
CREATE PROCEDURE publicRapidJob_GetRapidJob(IN id INT)
BEGIN
    SELECT rj.* FROM rapid_job rj WHERE rj.id = id;
END //

DROP PROCEDURE IF EXISTS adminRapidJob_GetRapidTasksByRapidJobId //
CREATE PROCEDURE adminRapidJob_GetRapidTasksByRapidJobId(IN rapidJobId INT)
BEGIN
    SELECT rt.* FROM rapid_task rt WHERE rt.rapid_job_id = rapidJobId ORDER BY rt.id;
END //

-- the next queued job (status Queue 2) in the ProductionPush state (2), by order, is taken: it goes InProgress (3)
DROP PROCEDURE IF EXISTS adminRapidJob_ProcessQueuedRapidJobForProductionPush //
CREATE PROCEDURE adminRapidJob_ProcessQueuedRapidJobForProductionPush()
BEGIN
    DECLARE jobId INT DEFAULT NULL;
    SELECT rj.id INTO jobId FROM rapid_job rj
    WHERE rj.enabled = 1 AND rj.rapid_state_id = 2 AND rj.rapid_status_id = 2
    ORDER BY rj.order_by, rj.id LIMIT 1 FOR UPDATE;
    IF jobId IS NOT NULL THEN
        UPDATE rapid_job rj SET rj.rapid_status_id = 3, rj.modified = NOW() WHERE rj.id = jobId;
    END IF;
    SELECT rj.* FROM rapid_job rj WHERE rj.id = jobId;
END //

DELIMITER ;
