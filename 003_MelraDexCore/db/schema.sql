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

-- ==== Lead capture, e-mail, bulk e-mail campaigns, data reset (helper h10) ====
-- procedure -> DAO method (service method) -> job
--   (jobs: 5 lead capture, 6 e-mail through SMTP/SES, 7 bulk e-mail campaigns, 9 data reset and site delete;
--    6 (EmailService.SendMail, EmailRegisteredUser, EmailResetPassword, SendLeadConfirmationEmail) needs no more
--    procedures than the site, alias, site parameter and user ones above and those of 5)
--   publicProduct_GetProductByProductIdStringList -> ProductDao.GetProducts(productIds) (LeadFormService.SetQueryStringValues) -> 5
--   publicProduct_GetProductVendorByProductIdList -> ProductVendorDao.GetProductVendorsByProductId (ProductService: Submit) -> 5
--   publicLead_GetLeadFormByActionIdContentTypeContentIdDetail -> LeadFormDao.GetLeadForm (LeadService.GetLeadForm: Submit) -> 5
--   publicUser_GetPublicUserBySiteIdEmailDetail -> PublicUserDao.GetPublicUser(siteId, email) (UserService.GetPublicUser: Submit) -> 5
--   publicUser_AddPublicUser                   -> PublicUserDao.Save (UserService.SavePublicUser: LeadService.SaveLeadInformation) -> 5
--   publicUser_AddPublicUserProfile            -> PublicUserProfileDao.Save (UserService.SavePublicUserProfile: same)  -> 5
--   adminLead_AddLead, adminLead_UpdateLead    -> LeadDao.Save (LeadService.SaveLead: same; the group id is saved second) -> 5
--   adminLead_AddLeadField                     -> LeadFieldDao.Save (LeadService.SaveLeadFieldInformation)            -> 5
--   adminLead_AddLeadFieldOption               -> LeadFieldOptionDao.Save (same)                                      -> 5
--   publicProduct_GetVendorParametersByVendorIdList -> VendorParameterDao.GetVendorParametersByVendorId (Submit: vendor API queue) -> 5
--   publicProduct_GetVendorByProductIdManufacturerDetail -> VendorDao.GetManufacturer (LeadEntityInformation.ItemVendor in the
--                                                 lead confirmation template)                                     -> 5
--   publicAction_GetActionDetail               -> ActionDao.GetById (LeadService.GetAction: Submit's thank-you URL)   -> 5
--   adminLead_AddLeadDeploySchedule, adminLead_UpdateLeadDeploySchedule -> LeadDeployScheduleDao.Save (LeadService.SaveLeadSchedule) -> 5
--   publicLead_GetLeadDeployScheduleBySiteIdList -> LeadDeployScheduleDao.GetLeadSchedules(siteId) (LeadService.GetLeadDeploySchedules) -> 5
--   adminBulkEmail_AddCampaign, adminBulkEmail_UpdateCampaign -> CampaignDao.Save (BulkEmailService.SaveCampaign, DuplicateCampaign,
--                                                 CreateNextCampaign, SendCampaignStatusChangeEmail)                   -> 7
--   adminBulkEmail_GetCampaignDetail           -> CampaignDao.GetById (BulkEmailService.GetCampaign, DuplicateCampaign)  -> 7
--   adminBulkEmail_GetCampaignTypeDetail       -> CampaignTypeDao.GetById (BulkEmailService.GetCampaignType: SaveCampaignFixedUrl,
--                                                 CreateNextCampaign, SendCampaignStatusChangeEmail)                   -> 7
--   adminBulkEmail_GetSegmentConditionDetail   -> SegmentConditionDao.GetById (BulkEmailService.GetSegmentCondition)      -> 7
--   adminBulkEmail_AddCampaignLog              -> CampaignLogDao.Save (BulkEmailService.LogCampaignEvent)                -> 7
--   adminBulkEmail_GetCampaignUserByCampaignIdList -> CampaignUserDao.GetCampaignUsers (GetCampaignUsers: DuplicateCampaign, owner mails) -> 7
--   adminBulkEmail_AddCampaignUser             -> CampaignUserDao.Save (BulkEmailService.SaveCampaignUser, DuplicateCampaign) -> 7
--   publicBulkEmail_GetCampaignSegmentsByCampaignIdList -> CampaignSegmentDao.GetCampaignSegmentsByCampaignId (DuplicateCampaign) -> 7
--   adminArticle_GetCrossSiteContentToContentByContentTypeIdContentIdList -> ContentToContentDao.GetContentToContentByAssociated-
--                                                 ContentTypeIdContentId (ContentService.GetContentToContentCollection: DuplicateCampaign) -> 7
--   publicContact_GetUserEmailByUserIdList     -> EmailDao.GetUserEmails (ContactService.GetUserEmails: campaign owner mails) -> 7
--   adminScheduler_GetScheduleDetail           -> ScheduleDao.GetById (SchedulerService.GetSchedule: NextCampaignScheduledDate,
--                                                 CreateNextCampaign, SendCampaignStatusChangeEmail)                   -> 7
--   adminScheduler_GetDailyScheduleByScheduleId -> DailyScheduleDao.GetDailySchedule (SchedulerService: NextCampaignScheduledDate) -> 7
--   9: DataResetService.ResetSiteData, each "...BySiteId" delete of its services, in its order (AdvertisementService,
--      AnalyticsService, TaskService.ResetTasks, LifeCycleService, ContentCommentService, LeadService.DeleteLeadsForSite,
--      ContentService, AssociationService, TaxonomyService, EmailActionService, FileService):
--      adminPlatform_DeleteAdvertisementSlotBySiteIdList, adminAnalytics_DeletePageClickthroughsBySiteIdList,
--      adminPlatform_DeleteAdvertisementTypeBySiteIdList, adminAnalytics_DeleteContentPageViewBySiteIdList,
--      adminArticle_DeleteArticleCommentBySiteIdList, adminLead_DeleteLeadFieldOptionBySiteIdList,
--      adminLead_DeleteLeadFieldBySiteIdList, adminLead_DeleteLeadBySiteIdList,
--      adminField_DeleteFieldOptionMappingsBySite, adminField_DeleteFieldMappingsBySite,
--      adminField_DeleteFieldOptionBySiteIdList, adminField_DeleteFieldBySiteIdList,
--      adminLead_DeleteLeadFormBySiteIdList, adminForm_DeleteFormBySiteIdList,
--      adminPlatform_DeleteContentToContentAutoBySiteId, adminAnalytics_DeleteContentPageViewSummaryBySiteIdList,
--      adminBulkEmail_DeleteClickUrlsForSiteList, adminBulkEmail_DeleteCampaignStatisticBySiteIdList,
--      adminBulkEmail_DeleteCampaignLogsBySiteIdList, adminBulkEmail_DeleteCampaignRecipientsBySiteIdList,
--      adminScheduler_DeleteWeeklyScheduleBySiteIdList, adminScheduler_DeleteOnetimeScheduleBySiteIdList,
--      adminScheduler_DeleteMonthlyScheduleBySiteIdList, adminScheduler_DeleteDailyScheduleBySiteIdList,
--      adminBulkEmail_DeleteCampaignContentDataBySiteIdList, adminBulkEmail_DeleteCampaignUserBySiteIdList,
--      adminBulkEmail_DeleteCampaignContentBySiteIdList, adminBulkEmail_DeleteCampaignSegmentsBySiteIdList,
--      adminBulkEmail_DeleteCampaignBySiteIdList, adminPlatform_DeleteFilesList,
--      adminPlatform_DeleteLegacyFixedUrlBySiteIdList, adminVanityUrl_DeleteVanityUrlBySiteId,
--      adminContentRating_DeleteContentRatingsBySiteId, adminPlatform_DeleteContentMetadataBySiteIdList,
--      adminProduct_GetProductDisplayStatusBySiteId (LifeCycleService: the rows it then deletes one by one) -> 9
--      A procedure whose rows no table of the schema holds yet is "DO 0". The tables and procedures of other sections that
--      the reset reaches (task..task_history, content_to_content_setting, content_tag, tag, advertisement_slot,
--      page_click_through, content_page_view, content_rating, content_metadata; the scheduler, content-to-content and tag
--      deletes) are written here as they are there.

-- Tables also created by other sections (action, product_to_vendor, lead_deploy_schedule, content_to_content) and the
-- procedures publicUser_AddPublicUser, publicProduct_GetProductVendorByProductIdList, adminLead_UpdateLeadDeploySchedule
-- are written here as they are there.
-- Lead types (ActionDao)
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

CREATE TABLE IF NOT EXISTS lead_form (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NULL,
    content_id INT NULL,
    content_type_id INT NULL,
    action_id INT NULL,
    definition TEXT NULL,
    confirmation_email_body TEXT NULL,
    confirmation_email_subject VARCHAR(1000) NOT NULL DEFAULT '',
    thank_you_msg TEXT NULL,
    user_logged TINYINT(1) NOT NULL DEFAULT 0,
    title VARCHAR(255) NOT NULL DEFAULT '',
    confirmation_email_template TEXT NULL
);

CREATE TABLE IF NOT EXISTS vendor_parameter (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    vendor_id INT NOT NULL,
    parameter_type_id INT NOT NULL,
    vendor_parameter_value TEXT NULL,
    KEY ix_vendor_parameter_vendor (vendor_id)
);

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

-- LeadDeployScheduleDao reads these column names as they are
CREATE TABLE IF NOT EXISTS lead_deploy_schedule (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    siteId INT NOT NULL,
    weekday INT NOT NULL,
    `time` VARCHAR(5) NOT NULL,
    lastEndTime DATETIME NULL,
    KEY ix_lead_deploy_schedule_site (siteId)
);

CREATE TABLE IF NOT EXISTS campaign (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    campaign_type_id INT NOT NULL,
    name VARCHAR(255) NOT NULL DEFAULT '',
    from_name VARCHAR(255) NOT NULL DEFAULT '',
    from_email VARCHAR(255) NOT NULL DEFAULT '',
    subject VARCHAR(1000) NOT NULL DEFAULT '',
    preheader_text VARCHAR(1000) NOT NULL DEFAULT '',
    private TINYINT(1) NOT NULL DEFAULT 0,
    html_template_id INT NOT NULL DEFAULT 0,
    text_template_id INT NULL,
    status INT NOT NULL DEFAULT 0,
    notified_status INT NOT NULL DEFAULT 0,
    sent_email_reminder TINYINT(1) NOT NULL DEFAULT 0,
    provider_campaign_id VARCHAR(255) NULL,
    campaign_deployed_date DATETIME NULL,
    campaign_scheduled_date DATETIME NULL,
    special_comments TEXT NULL,
    campaign_rescheduled_date DATETIME NULL,
    recipients_capped INT NOT NULL DEFAULT 0,
    locked TINYINT(1) NOT NULL DEFAULT 0,
    locked_timestamp DATETIME NULL,
    error_state TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_campaign_site (site_id)
);

CREATE TABLE IF NOT EXISTS campaign_type (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    bulk_email_type_id INT NOT NULL DEFAULT 0,
    name VARCHAR(255) NOT NULL DEFAULT '',
    vendor_specific TINYINT(1) NOT NULL DEFAULT 0,
    site_content_driven TINYINT(1) NOT NULL DEFAULT 0,
    unique_per_user TINYINT(1) NOT NULL DEFAULT 0,
    recurring TINYINT(1) NOT NULL DEFAULT 0,
    emails_per_user INT NULL,
    site_id INT NOT NULL,
    email_provider_id INT NOT NULL DEFAULT 0,
    from_name VARCHAR(255) NOT NULL DEFAULT '',
    from_email VARCHAR(255) NOT NULL DEFAULT '',
    subject VARCHAR(1000) NOT NULL DEFAULT '',
    schedule_id INT NULL,
    recipients_capped_enabled TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS segment_condition (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    segment_field_id INT NOT NULL,
    operator INT NOT NULL DEFAULT 0,
    value TEXT NULL
);

CREATE TABLE IF NOT EXISTS campaign_log (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    campaign_id INT NOT NULL,
    event VARCHAR(255) NULL,
    severity VARCHAR(50) NULL,
    provider_id VARCHAR(255) NULL,
    status INT NOT NULL DEFAULT 0,
    message TEXT NULL,
    timestamp DATETIME NOT NULL,
    KEY ix_campaign_log_campaign (campaign_id)
);

CREATE TABLE IF NOT EXISTS campaign_user (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    campaign_id INT NOT NULL,
    user_id INT NOT NULL,
    KEY ix_campaign_user_campaign (campaign_id)
);

CREATE TABLE IF NOT EXISTS campaign_segment (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    campaign_id INT NOT NULL,
    segment_id INT NOT NULL,
    KEY ix_campaign_segment_campaign (campaign_id)
);

CREATE TABLE IF NOT EXISTS content_to_content (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    content_type_id INT NOT NULL,
    content_id INT NOT NULL,
    associated_site_id INT NOT NULL,
    associated_content_type_id INT NOT NULL,
    associated_content_id INT NOT NULL,
    sort_order INT NOT NULL DEFAULT 0,
    KEY ix_content_to_content_content (content_type_id, content_id),
    KEY ix_content_to_content_associated (associated_content_type_id, associated_content_id)
);

CREATE TABLE IF NOT EXISTS schedule (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    schedule_type_id INT NOT NULL,
    time_zone_id VARCHAR(255) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS daily_schedule (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    schedule_id INT NOT NULL,
    time DATETIME NOT NULL,
    start_date DATETIME NOT NULL,
    end_date DATETIME NOT NULL,
    recurrence_interval INT NOT NULL
);

CREATE TABLE IF NOT EXISTS task (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    task_name VARCHAR(255) NOT NULL,
    site_id INT NULL,
    last_run_time DATETIME NULL,
    status VARCHAR(1000) NOT NULL DEFAULT '',
    task_type INT NOT NULL DEFAULT 0,
    notification_emails VARCHAR(1000) NOT NULL DEFAULT '',
    email_notification_setting INT NOT NULL DEFAULT 0,
    KEY ix_task_site (site_id)
);

CREATE TABLE IF NOT EXISTS task_setting (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    task_id INT NOT NULL,
    setting_name VARCHAR(255) NOT NULL,
    setting_value TEXT NULL,
    KEY ix_task_setting_task (task_id)
);

CREATE TABLE IF NOT EXISTS `trigger` (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    task_id INT NOT NULL,
    trigger_name VARCHAR(255) NOT NULL,
    trigger_type INT NOT NULL DEFAULT 0,
    KEY ix_trigger_task (task_id)
);

CREATE TABLE IF NOT EXISTS trigger_setting (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    trigger_id INT NOT NULL,
    setting_name VARCHAR(255) NOT NULL,
    setting_value TEXT NULL,
    KEY ix_trigger_setting_trigger (trigger_id)
);

CREATE TABLE IF NOT EXISTS task_history (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    task_id INT NOT NULL,
    trigger_id INT NOT NULL,
    start_time DATETIME NOT NULL,
    end_time DATETIME NOT NULL,
    status VARCHAR(1000) NOT NULL DEFAULT '',
    status_message TEXT NULL,
    status_code INT NOT NULL DEFAULT 0,
    KEY ix_task_history_task (task_id)
);

CREATE TABLE IF NOT EXISTS content_to_content_setting (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    content_to_content_id INT NOT NULL,
    setting_name VARCHAR(255) NOT NULL,
    setting_value TEXT NULL,
    KEY ix_content_to_content_setting_link (content_to_content_id)
);

CREATE TABLE IF NOT EXISTS content_tag (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    content_type_id INT NOT NULL,
    content_id INT NOT NULL,
    KEY ix_content_tag_content (content_type_id, content_id)
);

CREATE TABLE IF NOT EXISTS tag (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    content_tag_id INT NOT NULL,
    tag VARCHAR(255) NOT NULL,
    user_id INT NOT NULL DEFAULT 0,
    is_public_user TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_tag_content_tag (content_tag_id),
    KEY ix_tag_tag (tag)
);

CREATE TABLE IF NOT EXISTS advertisement_slot (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    advertisement_type_id INT NOT NULL,
    vendor_id INT NOT NULL,
    url_id INT NOT NULL,
    description TEXT NULL,
    start_date DATETIME NOT NULL,
    end_date DATETIME NULL,
    impression_target INT NULL,
    KEY ix_advertisement_slot_type (advertisement_type_id)
);

CREATE TABLE IF NOT EXISTS page_click_through (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    url_id INT NOT NULL,
    vendor_id INT NOT NULL,
    time_stamp DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    ip VARCHAR(50) NOT NULL DEFAULT '',
    ip_numeric BIGINT NOT NULL DEFAULT 0,
    KEY ix_page_click_through_vendor (vendor_id)
);

CREATE TABLE IF NOT EXISTS content_page_view (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    page_id INT NOT NULL DEFAULT 0,
    vendor_id INT NULL,
    time_stamp DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    content_type_id INT NOT NULL,
    content_id INT NOT NULL,
    ip VARCHAR(50) NOT NULL DEFAULT '',
    ip_numeric BIGINT NULL,
    KEY ix_content_page_view_content (content_type_id, content_id)
);

CREATE TABLE IF NOT EXISTS content_rating (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    content_type_id INT NOT NULL,
    content_id INT NOT NULL,
    rating DECIMAL(9,4) NOT NULL DEFAULT 0,
    rating_count INT NOT NULL DEFAULT 0,
    KEY ix_content_rating_content (content_type_id, content_id)
);

CREATE TABLE IF NOT EXISTS content_metadata (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    content_type_id INT NOT NULL,
    content_id INT NOT NULL,
    keywords VARCHAR(1000) NOT NULL DEFAULT '',
    title_tag VARCHAR(255) NOT NULL DEFAULT '',
    description VARCHAR(1000) NOT NULL DEFAULT '',
    noindex VARCHAR(50) NOT NULL DEFAULT '',
    referrer_policy_id INT NOT NULL DEFAULT 0,
    KEY ix_content_metadata_content (content_type_id, content_id)
);

DELIMITER //

DROP PROCEDURE IF EXISTS publicProduct_GetProductByProductIdStringList //
CREATE PROCEDURE publicProduct_GetProductByProductIdStringList(IN productIds TEXT)
BEGIN
    -- productIds: comma-separated product ids
    SELECT p.* FROM product p WHERE FIND_IN_SET(p.id, REPLACE(productIds, ' ', '')) > 0 ORDER BY p.id;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetProductVendorByProductIdList //
CREATE PROCEDURE publicProduct_GetProductVendorByProductIdList(IN id INT)
BEGIN
    SELECT pv.* FROM product_to_vendor pv WHERE pv.product_id = id ORDER BY pv.id;
END //

DROP PROCEDURE IF EXISTS publicLead_GetLeadFormByActionIdContentTypeContentIdDetail //
CREATE PROCEDURE publicLead_GetLeadFormByActionIdContentTypeContentIdDetail(IN actionId INT, IN contentTypeId INT, IN contentId INT, IN userLogged TINYINT(1))
BEGIN
    SELECT f.* FROM lead_form f
    WHERE f.action_id = actionId AND f.content_type_id = contentTypeId AND f.content_id = contentId
      AND f.user_logged = userLogged AND f.enabled = 1
    ORDER BY f.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS publicUser_GetPublicUserBySiteIdEmailDetail //
CREATE PROCEDURE publicUser_GetPublicUserBySiteIdEmailDetail(IN siteId INT, IN email VARCHAR(255))
BEGIN
    SELECT u.* FROM public_user u WHERE u.site_id = siteId AND u.email = email ORDER BY u.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS publicUser_AddPublicUser //
CREATE PROCEDURE publicUser_AddPublicUser(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1), IN siteId INT,
    IN email VARCHAR(255), IN emailOptout TINYINT(1))
BEGIN
    SET created = NOW();
    INSERT INTO public_user (created, modified, enabled, site_id, email, email_optout)
    VALUES (created, created, enabled, siteId, email, emailOptout);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS publicUser_AddPublicUserProfile //
CREATE PROCEDURE publicUser_AddPublicUserProfile(IN enabled TINYINT(1), IN publicUserId INT, IN salutation INT,
    IN firstName VARCHAR(255), IN lastname VARCHAR(255), IN addressLine1 VARCHAR(255), IN addressLine2 VARCHAR(255),
    IN city VARCHAR(255), IN state VARCHAR(255), IN countryId INT, IN phoneNumber VARCHAR(50), IN postalCode VARCHAR(50),
    IN company VARCHAR(255), OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO public_user_profile (created, modified, enabled, public_user_id, salutation, first_name, last_name,
        address_line1, address_line2, city, state, country_id, phone_number, postal_code, company)
    VALUES (created, created, enabled, publicUserId, salutation, IFNULL(firstName, ''), IFNULL(lastname, ''),
        IFNULL(addressLine1, ''), IFNULL(addressLine2, ''), IFNULL(city, ''), IFNULL(state, ''), countryId,
        IFNULL(phoneNumber, ''), IFNULL(postalCode, ''), IFNULL(company, ''));
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminLead_AddLead //
CREATE PROCEDURE adminLead_AddLead(IN enabled TINYINT(1), IN siteId INT, IN publicUserId INT, IN actionId INT,
    IN contentTypeId INT, IN contentId INT, IN vendorId INT, IN ip VARCHAR(50), IN ipNumeric BIGINT, IN leadStatusId INT,
    IN archived TINYINT(1), IN groupId INT, IN origin INT, IN leadFormId INT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO `lead` (created, modified, enabled, site_id, public_user_id, action_id, content_type_id, content_id,
        vendor_id, ip, ip_numeric, lead_status_id, archived, group_id, origin, lead_form_id)
    VALUES (created, created, enabled, siteId, publicUserId, actionId, contentTypeId, contentId,
        vendorId, IFNULL(ip, ''), ipNumeric, leadStatusId, archived, groupId, origin, leadFormId);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminLead_UpdateLead //
CREATE PROCEDURE adminLead_UpdateLead(IN id INT, IN enabled TINYINT(1), IN siteId INT, IN publicUserId INT, IN actionId INT,
    IN contentTypeId INT, IN contentId INT, IN vendorId INT, IN ip VARCHAR(50), IN ipNumeric BIGINT, IN leadStatusId INT,
    IN archived TINYINT(1), IN groupId INT, IN origin INT, IN leadFormId INT, OUT modified DATETIME)
BEGIN
    SET modified = NOW();
    UPDATE `lead` l SET l.modified = modified, l.enabled = enabled, l.site_id = siteId, l.public_user_id = publicUserId,
        l.action_id = actionId, l.content_type_id = contentTypeId, l.content_id = contentId, l.vendor_id = vendorId,
        l.ip = IFNULL(ip, ''), l.ip_numeric = ipNumeric, l.lead_status_id = leadStatusId, l.archived = archived,
        l.group_id = groupId, l.origin = origin, l.lead_form_id = leadFormId
    WHERE l.id = id;
END //

DROP PROCEDURE IF EXISTS adminLead_AddLeadField //
CREATE PROCEDURE adminLead_AddLeadField(IN enabled TINYINT(1), IN leadId INT, IN fieldId INT, IN fieldValue TEXT,
    IN isFieldOption TINYINT(1), OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO lead_field (created, modified, enabled, lead_id, field_id, field_value, is_field_option)
    VALUES (created, created, enabled, leadId, fieldId, fieldValue, isFieldOption);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminLead_AddLeadFieldOption //
CREATE PROCEDURE adminLead_AddLeadFieldOption(IN enabled TINYINT(1), IN leadFieldId INT, IN fieldOptionId INT,
    OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO lead_field_option (created, modified, enabled, lead_field_id, field_option_id)
    VALUES (created, created, enabled, leadFieldId, fieldOptionId);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS publicProduct_GetVendorParametersByVendorIdList //
CREATE PROCEDURE publicProduct_GetVendorParametersByVendorIdList(IN vendorId INT)
BEGIN
    SELECT p.* FROM vendor_parameter p WHERE p.vendor_id = vendorId ORDER BY p.id;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetVendorByProductIdManufacturerDetail //
CREATE PROCEDURE publicProduct_GetVendorByProductIdManufacturerDetail(IN productId INT)
BEGIN
    SELECT v.* FROM vendor v
    JOIN product_to_vendor pv ON pv.vendor_id = v.id
    WHERE pv.product_id = productId AND pv.is_manufacturer = 1
    ORDER BY pv.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS publicAction_GetActionDetail //
CREATE PROCEDURE publicAction_GetActionDetail(IN id INT)
BEGIN
    SELECT a.* FROM action a WHERE a.id = id;
END //

DROP PROCEDURE IF EXISTS adminLead_AddLeadDeploySchedule //
CREATE PROCEDURE adminLead_AddLeadDeploySchedule(IN enabled TINYINT(1), IN siteId INT, IN weekday INT, IN time VARCHAR(50),
    IN lastEndTime DATETIME, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO lead_deploy_schedule (created, modified, enabled, siteId, weekday, time, lastEndTime)
    VALUES (created, created, enabled, siteId, weekday, time, lastEndTime);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminLead_UpdateLeadDeploySchedule //
CREATE PROCEDURE adminLead_UpdateLeadDeploySchedule(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN siteId INT,
    IN weekday INT, IN `time` VARCHAR(5), IN lastEndTime DATETIME)
BEGIN
    SET modified = NOW();
    UPDATE lead_deploy_schedule s
    SET s.enabled = enabled, s.siteId = siteId, s.weekday = weekday, s.`time` = `time`, s.lastEndTime = lastEndTime,
        s.modified = modified
    WHERE s.id = id;
END //

DROP PROCEDURE IF EXISTS publicLead_GetLeadDeployScheduleBySiteIdList //
CREATE PROCEDURE publicLead_GetLeadDeployScheduleBySiteIdList(IN siteId INT)
BEGIN
    SELECT s.* FROM lead_deploy_schedule s WHERE s.siteId = siteId ORDER BY s.weekday, s.time, s.id;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_AddCampaign //
CREATE PROCEDURE adminBulkEmail_AddCampaign(IN enabled TINYINT(1), IN siteId INT, IN campaignTypeId INT, IN name VARCHAR(255),
    IN fromName VARCHAR(255), IN fromEmail VARCHAR(255), IN subject VARCHAR(1000), IN preheaderText VARCHAR(1000),
    IN private TINYINT(1), IN htmlTemplateId INT, IN textTemplateId INT, IN status INT, IN notifiedStatus INT,
    IN sentEmailReminder TINYINT(1), IN providerCampaignId VARCHAR(255), IN campaignDeployedDate DATETIME,
    IN campaignScheduledDate DATETIME, IN specialComments TEXT, IN campaignRescheduledDate DATETIME, IN recipientsCapped INT,
    IN locked TINYINT(1), IN lockedTimestamp DATETIME, IN errorState TINYINT(1), OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO campaign (created, modified, enabled, site_id, campaign_type_id, name, from_name, from_email, subject,
        preheader_text, private, html_template_id, text_template_id, status, notified_status, sent_email_reminder,
        provider_campaign_id, campaign_deployed_date, campaign_scheduled_date, special_comments, campaign_rescheduled_date,
        recipients_capped, locked, locked_timestamp, error_state)
    VALUES (created, created, enabled, siteId, campaignTypeId, IFNULL(name, ''), IFNULL(fromName, ''), IFNULL(fromEmail, ''),
        IFNULL(subject, ''), IFNULL(preheaderText, ''), private, htmlTemplateId, textTemplateId, status, notifiedStatus,
        sentEmailReminder, providerCampaignId, campaignDeployedDate, campaignScheduledDate, specialComments,
        campaignRescheduledDate, recipientsCapped, locked, lockedTimestamp, errorState);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_UpdateCampaign //
CREATE PROCEDURE adminBulkEmail_UpdateCampaign(IN id INT, IN enabled TINYINT(1), IN siteId INT, IN campaignTypeId INT,
    IN name VARCHAR(255), IN fromName VARCHAR(255), IN fromEmail VARCHAR(255), IN subject VARCHAR(1000),
    IN preheaderText VARCHAR(1000), IN private TINYINT(1), IN htmlTemplateId INT, IN textTemplateId INT, IN status INT,
    IN notifiedStatus INT, IN sentEmailReminder TINYINT(1), IN providerCampaignId VARCHAR(255), IN campaignDeployedDate DATETIME,
    IN campaignScheduledDate DATETIME, IN specialComments TEXT, IN campaignRescheduledDate DATETIME, IN recipientsCapped INT,
    IN locked TINYINT(1), IN lockedTimestamp DATETIME, IN errorState TINYINT(1), OUT modified DATETIME)
BEGIN
    SET modified = NOW();
    UPDATE campaign c SET c.modified = modified, c.enabled = enabled, c.site_id = siteId, c.campaign_type_id = campaignTypeId,
        c.name = IFNULL(name, ''), c.from_name = IFNULL(fromName, ''), c.from_email = IFNULL(fromEmail, ''),
        c.subject = IFNULL(subject, ''), c.preheader_text = IFNULL(preheaderText, ''), c.private = private,
        c.html_template_id = htmlTemplateId, c.text_template_id = textTemplateId, c.status = status,
        c.notified_status = notifiedStatus, c.sent_email_reminder = sentEmailReminder, c.provider_campaign_id = providerCampaignId,
        c.campaign_deployed_date = campaignDeployedDate, c.campaign_scheduled_date = campaignScheduledDate,
        c.special_comments = specialComments, c.campaign_rescheduled_date = campaignRescheduledDate,
        c.recipients_capped = recipientsCapped, c.locked = locked, c.locked_timestamp = lockedTimestamp, c.error_state = errorState
    WHERE c.id = id;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_GetCampaignDetail //
CREATE PROCEDURE adminBulkEmail_GetCampaignDetail(IN id INT)
BEGIN
    SELECT c.* FROM campaign c WHERE c.id = id;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_GetCampaignTypeDetail //
CREATE PROCEDURE adminBulkEmail_GetCampaignTypeDetail(IN id INT)
BEGIN
    SELECT t.* FROM campaign_type t WHERE t.id = id;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_GetSegmentConditionDetail //
CREATE PROCEDURE adminBulkEmail_GetSegmentConditionDetail(IN id INT)
BEGIN
    SELECT sc.* FROM segment_condition sc WHERE sc.id = id;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_AddCampaignLog //
CREATE PROCEDURE adminBulkEmail_AddCampaignLog(IN enabled TINYINT(1), IN campaignId INT, IN event VARCHAR(255),
    IN severity VARCHAR(50), IN providerId VARCHAR(255), IN status INT, IN message TEXT, IN timestamp DATETIME,
    OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO campaign_log (created, modified, enabled, campaign_id, event, severity, provider_id, status, message, timestamp)
    VALUES (created, created, enabled, campaignId, event, severity, providerId, status, message, timestamp);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_GetCampaignUserByCampaignIdList //
CREATE PROCEDURE adminBulkEmail_GetCampaignUserByCampaignIdList(IN campaignId INT)
BEGIN
    SELECT cu.* FROM campaign_user cu WHERE cu.campaign_id = campaignId ORDER BY cu.id;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_AddCampaignUser //
CREATE PROCEDURE adminBulkEmail_AddCampaignUser(IN enabled TINYINT(1), IN campaignId INT, IN userId INT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO campaign_user (created, modified, enabled, campaign_id, user_id) VALUES (created, created, enabled, campaignId, userId);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS publicBulkEmail_GetCampaignSegmentsByCampaignIdList //
CREATE PROCEDURE publicBulkEmail_GetCampaignSegmentsByCampaignIdList(IN campaignId INT)
BEGIN
    SELECT cs.* FROM campaign_segment cs WHERE cs.campaign_id = campaignId ORDER BY cs.id;
END //

-- the DAO's name shortened to MariaDB's 64 characters as GenericDatabase (stubs/) calls it
DROP PROCEDURE IF EXISTS adminArticle_GetCrossSiteContentToContentByContentTypeI_a0bafe03 //
CREATE PROCEDURE adminArticle_GetCrossSiteContentToContentByContentTypeI_a0bafe03(IN contentTypeId INT, IN contentIds TEXT,
    IN associatedContentTypeId INT)
BEGIN
    -- contentIds: comma-separated content ids; every site
    SELECT cc.* FROM content_to_content cc
    WHERE cc.content_type_id = contentTypeId AND cc.associated_content_type_id = associatedContentTypeId
      AND FIND_IN_SET(cc.content_id, REPLACE(contentIds, ' ', '')) > 0
    ORDER BY cc.sort_order, cc.id;
END //

DROP PROCEDURE IF EXISTS publicContact_GetUserEmailByUserIdList //
CREATE PROCEDURE publicContact_GetUserEmailByUserIdList(IN userIdList TEXT)
BEGIN
    -- userIdList: comma-separated admin user ids; their contacts (ContactEntityType.User = 1) and emails
    SELECT e.* FROM email e
    JOIN contact_email ce ON ce.contact_email_id = e.id
    JOIN contact c ON c.id = ce.contact_id
    WHERE c.contact_entity_type_id = 1 AND FIND_IN_SET(c.contact_entity_id, REPLACE(userIdList, ' ', '')) > 0
    ORDER BY c.contact_entity_id, ce.is_primary DESC, e.id;
END //

DROP PROCEDURE IF EXISTS adminScheduler_GetScheduleDetail //
CREATE PROCEDURE adminScheduler_GetScheduleDetail(IN id INT)
BEGIN
    SELECT s.* FROM schedule s WHERE s.id = id;
END //

DROP PROCEDURE IF EXISTS adminScheduler_GetDailyScheduleByScheduleId //
CREATE PROCEDURE adminScheduler_GetDailyScheduleByScheduleId(IN scheduleId INT)
BEGIN
    SELECT d.* FROM daily_schedule d WHERE d.schedule_id = scheduleId ORDER BY d.id LIMIT 1;
END //


-- Data reset (9) ---------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS adminScheduler_DeleteTriggerSettingBySiteIdList //
CREATE PROCEDURE adminScheduler_DeleteTriggerSettingBySiteIdList(IN siteId INT)
BEGIN
    DELETE s FROM trigger_setting s JOIN `trigger` g ON g.id = s.trigger_id JOIN task t ON t.id = g.task_id
    WHERE t.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminScheduler_DeleteTaskHistoryBySiteIdList //
CREATE PROCEDURE adminScheduler_DeleteTaskHistoryBySiteIdList(IN siteId INT)
BEGIN
    DELETE h FROM task_history h JOIN task t ON t.id = h.task_id WHERE t.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminScheduler_DeleteTriggerBySiteIdList //
CREATE PROCEDURE adminScheduler_DeleteTriggerBySiteIdList(IN siteId INT)
BEGIN
    DELETE g FROM `trigger` g JOIN task t ON t.id = g.task_id WHERE t.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminScheduler_DeleteTaskSettingBySiteIdList //
CREATE PROCEDURE adminScheduler_DeleteTaskSettingBySiteIdList(IN siteId INT)
BEGIN
    DELETE s FROM task_setting s JOIN task t ON t.id = s.task_id WHERE t.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminScheduler_DeleteTaskBySiteIdList //
CREATE PROCEDURE adminScheduler_DeleteTaskBySiteIdList(IN siteId INT)
BEGIN
    DELETE t FROM task t WHERE t.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeleteContentToContentSettingBySiteIdList //
CREATE PROCEDURE adminPlatform_DeleteContentToContentSettingBySiteIdList(IN siteId INT)
BEGIN
    DELETE s FROM content_to_content_setting s
    JOIN content_to_content c ON c.id = s.content_to_content_id
    WHERE c.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeleteContentToContentBySiteIdList //
CREATE PROCEDURE adminPlatform_DeleteContentToContentBySiteIdList(IN siteId INT)
BEGIN
    DELETE c FROM content_to_content c WHERE c.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminTag_DeleteContentTagBySiteId //
CREATE PROCEDURE adminTag_DeleteContentTagBySiteId(IN siteId INT)
BEGIN
    DELETE ct FROM content_tag ct WHERE ct.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminTag_DeleteTagBySiteId //
CREATE PROCEDURE adminTag_DeleteTagBySiteId(IN siteId INT)
BEGIN
    -- ResetTaxonomy deletes the site's content tags first, so the site's tags are those left without one too
    DELETE t FROM tag t LEFT JOIN content_tag ct ON ct.id = t.content_tag_id
    WHERE ct.id IS NULL OR ct.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeleteAdvertisementSlotBySiteIdList //
CREATE PROCEDURE adminPlatform_DeleteAdvertisementSlotBySiteIdList(IN siteId INT)
BEGIN
    -- the site's vendors' slots
    DELETE a FROM advertisement_slot a JOIN vendor v ON v.id = a.vendor_id WHERE v.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminAnalytics_DeletePageClickthroughsBySiteIdList //
CREATE PROCEDURE adminAnalytics_DeletePageClickthroughsBySiteIdList(IN siteId INT)
BEGIN
    DELETE c FROM page_click_through c WHERE c.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeleteAdvertisementTypeBySiteIdList //
CREATE PROCEDURE adminPlatform_DeleteAdvertisementTypeBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminAnalytics_DeleteContentPageViewBySiteIdList //
CREATE PROCEDURE adminAnalytics_DeleteContentPageViewBySiteIdList(IN siteId INT)
BEGIN
    DELETE v FROM content_page_view v WHERE v.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminArticle_DeleteArticleCommentBySiteIdList //
CREATE PROCEDURE adminArticle_DeleteArticleCommentBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminLead_DeleteLeadFieldOptionBySiteIdList //
CREATE PROCEDURE adminLead_DeleteLeadFieldOptionBySiteIdList(IN siteId INT)
BEGIN
    DELETE o FROM lead_field_option o JOIN lead_field f ON f.id = o.lead_field_id JOIN `lead` l ON l.id = f.lead_id WHERE l.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminLead_DeleteLeadFieldBySiteIdList //
CREATE PROCEDURE adminLead_DeleteLeadFieldBySiteIdList(IN siteId INT)
BEGIN
    DELETE f FROM lead_field f JOIN `lead` l ON l.id = f.lead_id WHERE l.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminLead_DeleteLeadBySiteIdList //
CREATE PROCEDURE adminLead_DeleteLeadBySiteIdList(IN siteId INT)
BEGIN
    DELETE l FROM `lead` l WHERE l.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminField_DeleteFieldOptionMappingsBySite //
CREATE PROCEDURE adminField_DeleteFieldOptionMappingsBySite(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminField_DeleteFieldMappingsBySite //
CREATE PROCEDURE adminField_DeleteFieldMappingsBySite(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminField_DeleteFieldOptionBySiteIdList //
CREATE PROCEDURE adminField_DeleteFieldOptionBySiteIdList(IN siteId INT)
BEGIN
    DELETE o FROM field_option o JOIN field f ON f.id = o.field_id WHERE f.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminField_DeleteFieldBySiteIdList //
CREATE PROCEDURE adminField_DeleteFieldBySiteIdList(IN siteId INT)
BEGIN
    DELETE f FROM field f WHERE f.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminLead_DeleteLeadFormBySiteIdList //
CREATE PROCEDURE adminLead_DeleteLeadFormBySiteIdList(IN siteId INT)
BEGIN
    DELETE f FROM lead_form f WHERE f.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminForm_DeleteFormBySiteIdList //
CREATE PROCEDURE adminForm_DeleteFormBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeleteContentToContentAutoBySiteId //
CREATE PROCEDURE adminPlatform_DeleteContentToContentAutoBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminAnalytics_DeleteContentPageViewSummaryBySiteIdList //
CREATE PROCEDURE adminAnalytics_DeleteContentPageViewSummaryBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteClickUrlsForSiteList //
CREATE PROCEDURE adminBulkEmail_DeleteClickUrlsForSiteList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteCampaignStatisticBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteCampaignStatisticBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteCampaignLogsBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteCampaignLogsBySiteIdList(IN siteId INT)
BEGIN
    DELETE g FROM campaign_log g JOIN campaign c ON c.id = g.campaign_id WHERE c.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteCampaignRecipientsBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteCampaignRecipientsBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminScheduler_DeleteWeeklyScheduleBySiteIdList //
CREATE PROCEDURE adminScheduler_DeleteWeeklyScheduleBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminScheduler_DeleteOnetimeScheduleBySiteIdList //
CREATE PROCEDURE adminScheduler_DeleteOnetimeScheduleBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminScheduler_DeleteMonthlyScheduleBySiteIdList //
CREATE PROCEDURE adminScheduler_DeleteMonthlyScheduleBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminScheduler_DeleteDailyScheduleBySiteIdList //
CREATE PROCEDURE adminScheduler_DeleteDailyScheduleBySiteIdList(IN siteId INT)
BEGIN
    -- the daily schedules of the site's campaign types
    DELETE d FROM daily_schedule d JOIN campaign_type t ON t.schedule_id = d.schedule_id WHERE t.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteCampaignContentDataBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteCampaignContentDataBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteCampaignUserBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteCampaignUserBySiteIdList(IN siteId INT)
BEGIN
    DELETE u FROM campaign_user u JOIN campaign c ON c.id = u.campaign_id WHERE c.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteCampaignContentBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteCampaignContentBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteCampaignSegmentsBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteCampaignSegmentsBySiteIdList(IN siteId INT)
BEGIN
    DELETE s FROM campaign_segment s JOIN campaign c ON c.id = s.campaign_id WHERE c.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteCampaignBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteCampaignBySiteIdList(IN siteId INT)
BEGIN
    DELETE c FROM campaign c WHERE c.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeleteFilesList //
CREATE PROCEDURE adminPlatform_DeleteFilesList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeleteLegacyFixedUrlBySiteIdList //
CREATE PROCEDURE adminPlatform_DeleteLegacyFixedUrlBySiteIdList(IN siteId INT)
BEGIN
    DELETE l FROM legacy_fixed_url l JOIN fixed_url f ON f.id = l.fixed_url_id WHERE f.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminVanityUrl_DeleteVanityUrlBySiteId //
CREATE PROCEDURE adminVanityUrl_DeleteVanityUrlBySiteId(IN siteId INT)
BEGIN
    DELETE v FROM vanity_url v WHERE v.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminContentRating_DeleteContentRatingsBySiteId //
CREATE PROCEDURE adminContentRating_DeleteContentRatingsBySiteId(IN siteId INT)
BEGIN
    DELETE r FROM content_rating r WHERE r.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeleteContentMetadataBySiteIdList //
CREATE PROCEDURE adminPlatform_DeleteContentMetadataBySiteIdList(IN siteId INT)
BEGIN
    DELETE m FROM content_metadata m WHERE m.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminProduct_GetProductDisplayStatusBySiteId //
CREATE PROCEDURE adminProduct_GetProductDisplayStatusBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds product display statuses yet: no rows
    SELECT NULL AS id FROM DUAL WHERE FALSE;
END //

DELIMITER ;
