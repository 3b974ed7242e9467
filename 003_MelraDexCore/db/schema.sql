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

-- ==== Core on MariaDB: search options, site search, forums, exhibitions, ads, analytics (helper h7) ====
-- Procedures: procedure -> DAO method (service method) -> job (issue 16 purposes: 6 guided browse and search
-- options, 7 SQL site search, 8 forums, 9 exhibitions, 10 advertisements, 11 analytics)
--   adminSearchCategory_AddSearchOption        -> SearchOptionDao.Save (SearchCategoryService.SaveSearchOption)             -> 6
--   publicSearchCategory_GetSearchOptions      -> SearchOptionDao.GetSearchOptions (SearchCategoryService.GetSearchOptions) -> 6
--   adminSearchCategory_AddSearchOptionRedirect -> SearchOptionRedirectDao.Save (SearchCategoryService.SaveSearchOptionRedirect) -> 6
--   publicSearchCategory_GetSearchOptionRedirectBySource -> SearchOptionRedirectDao.GetSearchOptionRedirectBySource
--                                                 (SearchCategoryService.GetSearchOptionRedirectBySource)                      -> 6
--   adminSearch_AddFixedGuidedBrowse           -> FixedGuidedBrowseDao.Save (SearchCategoryService.SaveFixedGuidedBrowse)   -> 6
--   publicSearch_GetFixedGuidedBrowse          -> FixedGuidedBrowseDao.GetById (SearchCategoryService.GetFixedGuidedBrowse) -> 6
--   adminProduct_GetProductBySiteIdBatchSizeModifiedList -> ProductDao.GetModifiedProducts (SearchService
--                                                 .UpdateModifiedProductContentText: the products to index)                   -> 7
--   publicProduct_GetProductVendorByProductIdList -> ProductVendorDao.GetProductVendorsByProductId (ProductService
--                                                 .GetProductVendorInformationByProductId: indexing, and a hit's vendors)      -> 7
--   publicProduct_GetProductVendorPriceByProductVendorIdList -> ProductVendorPriceDao.GetProductVendorPrices (same)         -> 7
--   adminSearch_GetContentTextByContentTypeIdAndContentId -> ContentTextDao.GetContentTextByContentTypeIdAndContentId
--                                                 (UpdateModifiedProductContentText)                                          -> 7
--   publicTag_GetContentTagByContentTypeContentIdDetail -> ContentTagDao.GetContentTag (TagService.GetTags: the product's
--                                                 tags go into its text)                                                      -> 7
--   adminProduct_GetProductCategoryByProductIdList -> ProductCategoryDao.GetProductCategoriesForProduct
--                                                 (SearchService.ShouldProductContentTextEnabled)                              -> 7
--   publicProduct_GetCategoryDetail            -> CategoryDao.GetById (same)                                                -> 7
--   adminSearch_AddContentText, adminSearch_UpdateContentText -> ContentTextDao.Save (UpdateModifiedProductContentText) -> 7
--   adminArticle_SaveProductAfterIndexingSearchData -> ProductDao.SaveProductAfterIndexingSearchData (ProductService
--                                                 .SaveProductAfterIndexingSearchData: the product is indexed)                -> 7
--   publicSearch_SearchContent                 -> ContentSearchDao.SearchContent (SearchService.SearchContent)              -> 7
--   adminProduct_GetCategoryByProductIdList    -> CategoryDao.GetCategoriesByProductId (CategoryService
--                                                 .GetProductCategoryInformationByProductId: a product hit's categories)      -> 7
--   publicProduct_GetProductCategoryByProductIdCategoryIdDetail -> ProductCategoryDao.GetByProductIdAndCategoryId (same)  -> 7
--   adminProduct_GetCategoryBySubCategoryIdBranchEnabledList -> CategoryDao.GetParentCategories (SearchContent)         -> 7
--   publicProduct_GetCategoryBranchByCategoryIdSubCategoryId -> CategoryBranchDao.GetCategoryBranch (SearchContent)     -> 7
--   publicForum_AddForumThreadPost             -> ForumThreadPostDao.Save (ForumService.SaveForumThreadPost, SaveForumThreadPostSendMail) -> 8
--   publicForum_GetForumThreadPostDetail       -> ForumThreadPostDao.GetById (ForumService.GetForumThreadPost)              -> 8
--   adminForum_UpdateForumThreadSearchContentModified -> ForumThreadDao.UpdateForumThreadSearchContentModified
--                                                 (ForumService.SaveForumThreadPostSendMail)                                   -> 8
--   publicForum_AddUserForumThread             -> UserForumThreadDao.Save (ForumService.SaveUserForumThread: a subscription) -> 8
--   publicForum_GetUserForumThreadByThreadIdList -> UserForumThreadDao.GetRegisteredUsersForEmailAlert
--                                                 (ForumService.SaveForumThreadPostSendMail: who gets the alert mail)         -> 8
--   adminForum_GetForumThreadByForumTopicIdWithPagingList -> ForumThreadDao.GetForumThreadsWithPaging
--                                                 (ForumService.GetForumThreadsWithPaging)                                     -> 8
--   adminExhibition_AddExhibition              -> ExhibitionDao.Save (ExhibitionService.SaveExhibitionInformation)          -> 9
--   adminPlatform_AddFixedUrl                  -> FixedUrlDao.Save (SiteService.SaveFixedUrl: SaveExhibitionInformation)    -> 9
--   publicExhibition_GetExhibitionDetail       -> ExhibitionDao.GetById (ExhibitionService.GetExhibition)                   -> 9
--   adminPlatform_AddUrl                       -> UrlDao.Save (UrlService.SaveUrl: the advertisement's link)                -> 10
--   adminAdvertisement_AddAdvertisementSlot    -> AdvertisementSlotDao.Save (AdvertisementService.SaveAdvertisementSlot)    -> 10
--   publicAdvertisement_GetAdvertisementSlotByType -> AdvertisementSlotDao.GetRandomAdvertisementSlot
--                                                 (AdvertisementService.GetRandomAdvertisement)                                -> 10
--   publicPlatform_GetUrlDetail                -> UrlDao.GetById (AdvertisementService.GetRandomAdvertisement)              -> 10
--   publicAnalytics_AddContentPageView         -> ContentPageViewDao.Save (AnalyticsService.SaveContentPageView; the page view
--                                                 queued by MessagingService.QueueContentPageViewDetails, once received)      -> 11
--   publicAnalytics_GetContentPageViewListContentTypeConten_1a35b035 (publicAnalytics_GetContentPageViewListContentTypeContentIdDateRange,
--                                                 shortened to 64 characters as GenericDatabase calls it) -> ContentPageViewDao (AnalyticsService
--                                                 .GetContentPageViewListContentTypeContentIdDateRange: reads them back)      -> 11
--   publicAnalytics_AddPageClickThroughs       -> PageClickThroughDao.Save (AnalyticsService.SavePageClickThrough)          -> 11
--   publicAnalytics_GetPageClickThroughListByDateRangeByVendor -> PageClickThroughDao (AnalyticsService
--                                                 .GetPageClickThroughListByVendorAndDateRange: reads them back)              -> 11

-- as h1 writes it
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

-- as h1 writes it
CREATE TABLE IF NOT EXISTS search_option_redirect (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    source_option_id INT NOT NULL,
    destination_option_id INT NOT NULL,
    KEY ix_search_option_redirect_source (source_option_id)
);

-- as h1 writes it
CREATE TABLE IF NOT EXISTS fixed_guided_browse (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    category_id INT NOT NULL,
    name VARCHAR(255) NOT NULL,
    segment_size INT NULL,
    naming_rule VARCHAR(255) NOT NULL DEFAULT '',
    prefix_text VARCHAR(255) NOT NULL DEFAULT '',
    suffix_text VARCHAR(255) NOT NULL DEFAULT '',
    build_option_list TINYINT(1) NOT NULL DEFAULT 0,
    is_dynamic TINYINT(1) NOT NULL DEFAULT 0,
    is_clean TINYINT(1) NOT NULL DEFAULT 0,
    include_in_sitemap TINYINT(1) NOT NULL DEFAULT 0,
    prebuilt TINYINT(1) NOT NULL DEFAULT 0,
    secondary_naming_rule VARCHAR(255) NOT NULL DEFAULT '',
    exclude_primary_options TINYINT(1) NOT NULL DEFAULT 0
);

DELIMITER //

-- Search options and guided browse (6) ---------------------------------------------------------------

DROP PROCEDURE IF EXISTS adminSearchCategory_AddSearchOption //
CREATE PROCEDURE adminSearchCategory_AddSearchOption(IN enabled TINYINT(1), IN searchGroupId INT, IN name VARCHAR(255),
    IN sortOrder INT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO search_option (created, modified, enabled, search_group_id, name, sort_order)
    VALUES (created, created, enabled, searchGroupId, name, sortOrder);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS publicSearchCategory_GetSearchOptions //
CREATE PROCEDURE publicSearchCategory_GetSearchOptions(IN optionIds TEXT)
BEGIN
    -- optionIds: comma-separated option ids, e.g. "3,7,12", in their order; disabled options too
    SELECT o.* FROM search_option o
    WHERE FIND_IN_SET(o.id, REPLACE(optionIds, ' ', '')) > 0
    ORDER BY FIND_IN_SET(o.id, REPLACE(optionIds, ' ', ''));
END //

DROP PROCEDURE IF EXISTS adminSearchCategory_AddSearchOptionRedirect //
CREATE PROCEDURE adminSearchCategory_AddSearchOptionRedirect(IN enabled TINYINT(1), IN sourceOptionId INT,
    IN destinationOptionId INT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO search_option_redirect (created, modified, enabled, source_option_id, destination_option_id)
    VALUES (created, created, enabled, sourceOptionId, destinationOptionId);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS publicSearchCategory_GetSearchOptionRedirectBySource //
CREATE PROCEDURE publicSearchCategory_GetSearchOptionRedirectBySource(IN sourceOptionId INT)
BEGIN
    -- disabled ones too: ParameterizedFixedUrlHandler checks Enabled itself
    SELECT r.* FROM search_option_redirect r WHERE r.source_option_id = sourceOptionId ORDER BY r.enabled DESC, r.id;
END //

DROP PROCEDURE IF EXISTS adminSearch_AddFixedGuidedBrowse //
CREATE PROCEDURE adminSearch_AddFixedGuidedBrowse(IN enabled TINYINT(1), IN categoryId INT, IN name VARCHAR(255),
    IN segmentSize INT, IN namingRule VARCHAR(255), IN prefixText VARCHAR(255), IN suffixText VARCHAR(255),
    IN buildOptionList TINYINT(1), IN isDynamic TINYINT(1), IN isClean TINYINT(1), IN includeInSitemap TINYINT(1),
    IN prebuilt TINYINT(1), IN secondaryNamingRule VARCHAR(255), IN excludePrimaryOptions TINYINT(1),
    OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO fixed_guided_browse (created, modified, enabled, category_id, name, segment_size, naming_rule,
        prefix_text, suffix_text, build_option_list, is_dynamic, is_clean, include_in_sitemap, prebuilt,
        secondary_naming_rule, exclude_primary_options)
    VALUES (created, created, enabled, categoryId, name, segmentSize, IFNULL(namingRule, ''), IFNULL(prefixText, ''),
        IFNULL(suffixText, ''), buildOptionList, isDynamic, isClean, includeInSitemap, prebuilt,
        IFNULL(secondaryNamingRule, ''), excludePrimaryOptions);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS publicSearch_GetFixedGuidedBrowse //
CREATE PROCEDURE publicSearch_GetFixedGuidedBrowse(IN id INT)
BEGIN
    SELECT f.* FROM fixed_guided_browse f WHERE f.id = id;
END //

DELIMITER ;

CREATE TABLE IF NOT EXISTS exhibition (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    name VARCHAR(255) NOT NULL,
    title VARCHAR(255) NOT NULL DEFAULT '',
    description TEXT NULL,
    start_date DATETIME NOT NULL,
    end_date DATETIME NOT NULL,
    logo_name VARCHAR(255) NOT NULL DEFAULT '',
    article_id INT NOT NULL DEFAULT 0,
    KEY ix_exhibition_site (site_id)
);

DELIMITER //

-- Exhibitions (9) ------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS adminExhibition_AddExhibition //
CREATE PROCEDURE adminExhibition_AddExhibition(IN enabled TINYINT(1), IN siteId INT, IN name VARCHAR(255),
    IN title VARCHAR(255), IN description TEXT, IN startDate DATETIME, IN endDate DATETIME, IN logoName VARCHAR(255),
    IN articleId INT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO exhibition (created, modified, enabled, site_id, name, title, description, start_date, end_date,
        logo_name, article_id)
    VALUES (created, created, enabled, siteId, name, IFNULL(title, ''), description, startDate, endDate,
        IFNULL(logoName, ''), articleId);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS publicExhibition_GetExhibitionDetail //
CREATE PROCEDURE publicExhibition_GetExhibitionDetail(IN id INT)
BEGIN
    SELECT e.* FROM exhibition e WHERE e.id = id;
END //

DROP PROCEDURE IF EXISTS adminPlatform_AddFixedUrl //
CREATE PROCEDURE adminPlatform_AddFixedUrl(IN enabled TINYINT(1), IN fixedUrl VARCHAR(255), IN siteId INT, IN pageId INT,
    IN contentTypeId INT, IN contentId INT, IN queryString VARCHAR(1000), IN includeInSitemap TINYINT(1),
    OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO fixed_url (created, modified, enabled, fixed_url, site_id, page_id, content_type_id, content_id,
        query_string, include_in_sitemap)
    VALUES (created, created, enabled, fixedUrl, siteId, pageId, contentTypeId, contentId, IFNULL(queryString, ''),
        includeInSitemap);
    SET id = LAST_INSERT_ID();
END //

DELIMITER ;

-- as h8 writes it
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

DELIMITER //

-- Advertisements (10) --------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS adminPlatform_AddUrl //
CREATE PROCEDURE adminPlatform_AddUrl(IN enabled TINYINT(1), IN urlName VARCHAR(1000), IN urlText VARCHAR(1000), IN urlTypeId INT, IN newWindow TINYINT(1), OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO url (created, modified, enabled, url_name, url, url_type_id, new_window)
    VALUES (created, created, enabled, urlName, urlText, urlTypeId, newWindow);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetUrlDetail //
CREATE PROCEDURE publicPlatform_GetUrlDetail(IN id INT)
BEGIN
    SELECT u.* FROM url u WHERE u.id = id;
END //

DROP PROCEDURE IF EXISTS adminAdvertisement_AddAdvertisementSlot //
CREATE PROCEDURE adminAdvertisement_AddAdvertisementSlot(IN enabled TINYINT(1), IN advertisementTypeId INT, IN vendorId INT,
    IN urlId INT, IN description TEXT, IN startDate DATETIME, IN endDate DATETIME, IN impressionTarget INT,
    OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO advertisement_slot (created, modified, enabled, advertisement_type_id, vendor_id, url_id, description,
        start_date, end_date, impression_target)
    VALUES (created, created, enabled, advertisementTypeId, vendorId, urlId, description, startDate, endDate,
        impressionTarget);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS publicAdvertisement_GetAdvertisementSlotByType //
CREATE PROCEDURE publicAdvertisement_GetAdvertisementSlotByType(IN advertisementTypeId INT)
BEGIN
    -- one enabled slot of the type, picked at random among those running now (no end date: open-ended)
    SELECT a.* FROM advertisement_slot a
    WHERE a.advertisement_type_id = advertisementTypeId AND a.enabled = 1
      AND a.start_date <= NOW() AND (a.end_date IS NULL OR a.end_date >= NOW())
    ORDER BY RAND() LIMIT 1;
END //

DELIMITER ;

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

DELIMITER //

-- Analytics (11) -------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS publicAnalytics_AddContentPageView //
CREATE PROCEDURE publicAnalytics_AddContentPageView(IN enabled TINYINT(1), IN site_id INT, IN page_id INT, IN vendor_id INT,
    IN content_type_id INT, IN content_id INT, IN ip VARCHAR(50), IN ip_numeric BIGINT, OUT id INT, OUT created DATETIME)
BEGIN
    -- the view's time is the time it is saved
    SET created = NOW();
    INSERT INTO content_page_view (created, modified, enabled, site_id, page_id, vendor_id, time_stamp, content_type_id,
        content_id, ip, ip_numeric)
    VALUES (created, created, enabled, site_id, page_id, vendor_id, created, content_type_id, content_id,
        IFNULL(ip, ''), ip_numeric);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS publicAnalytics_GetContentPageViewListContentTypeConten_1a35b035 //
-- publicAnalytics_GetContentPageViewListContentTypeContentIdDateRange, under its 64-character name (GenericDatabase)
CREATE PROCEDURE publicAnalytics_GetContentPageViewListContentTypeConten_1a35b035(IN contentTypeId INT, IN contentId INT,
    IN fromDate DATETIME, IN todate DATETIME)
BEGIN
    -- whole days from fromDate to todate; a null bound leaves that end open
    SELECT v.* FROM content_page_view v
    WHERE v.content_type_id = contentTypeId AND v.content_id = contentId
      AND (fromDate IS NULL OR v.time_stamp >= DATE(fromDate))
      AND (todate IS NULL OR v.time_stamp < DATE(todate) + INTERVAL 1 DAY)
    ORDER BY v.time_stamp, v.id;
END //

DROP PROCEDURE IF EXISTS publicAnalytics_AddPageClickThroughs //
CREATE PROCEDURE publicAnalytics_AddPageClickThroughs(IN enabled TINYINT(1), IN site_id INT, IN url_id INT, IN vendor_id INT,
    IN ip VARCHAR(50), IN ip_numeric BIGINT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO page_click_through (created, modified, enabled, site_id, url_id, vendor_id, time_stamp, ip, ip_numeric)
    VALUES (created, created, enabled, site_id, url_id, vendor_id, created, IFNULL(ip, ''), ip_numeric);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS publicAnalytics_GetPageClickThroughListByDateRangeByVendor //
CREATE PROCEDURE publicAnalytics_GetPageClickThroughListByDateRangeByVendor(IN vendorId INT, IN fromDate VARCHAR(30),
    IN todate VARCHAR(30))
BEGIN
    -- the DAO passes the dates as short date strings (m/d/yyyy, as SQL Server reads them) : whole days, both ends included
    SELECT c.* FROM page_click_through c
    WHERE c.vendor_id = vendorId
      AND c.time_stamp >= COALESCE(STR_TO_DATE(fromDate, '%m/%d/%Y'), DATE(fromDate))
      AND c.time_stamp < COALESCE(STR_TO_DATE(todate, '%m/%d/%Y'), DATE(todate)) + INTERVAL 1 DAY
    ORDER BY c.time_stamp, c.id;
END //

DELIMITER ;

CREATE TABLE IF NOT EXISTS forum_thread (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    forum_topic_id INT NOT NULL,
    user_id INT NULL,
    title VARCHAR(255) NOT NULL,
    status INT NOT NULL DEFAULT 0,
    is_public_user TINYINT(1) NOT NULL DEFAULT 1,
    search_content_modified TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_forum_thread_topic (forum_topic_id)
);

CREATE TABLE IF NOT EXISTS forum_thread_post (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    forum_thread_id INT NOT NULL,
    user_id INT NULL,
    subject VARCHAR(255) NOT NULL DEFAULT '',
    post TEXT NULL,
    status INT NOT NULL DEFAULT 0,
    is_public_user TINYINT(1) NOT NULL DEFAULT 1,
    admin_note TEXT NULL,
    KEY ix_forum_thread_post_thread (forum_thread_id)
);

CREATE TABLE IF NOT EXISTS user_forum_thread (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    user_id INT NOT NULL,
    forum_thread_id INT NOT NULL,
    receive_email_alert TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_user_forum_thread_thread (forum_thread_id)
);

DELIMITER //

-- Forums (8) -----------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS publicForum_AddForumThreadPost //
CREATE PROCEDURE publicForum_AddForumThreadPost(IN enabled TINYINT(1), IN forumThreadId INT, IN userId INT,
    IN subject VARCHAR(255), IN post TEXT, IN status INT, IN adminNote TEXT, IN isPublicUser TINYINT(1),
    OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO forum_thread_post (created, modified, enabled, forum_thread_id, user_id, subject, post, status,
        admin_note, is_public_user)
    VALUES (created, created, enabled, forumThreadId, userId, IFNULL(subject, ''), post, status, adminNote, isPublicUser);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS publicForum_GetForumThreadPostDetail //
CREATE PROCEDURE publicForum_GetForumThreadPostDetail(IN id INT)
BEGIN
    SELECT p.* FROM forum_thread_post p WHERE p.id = id;
END //

DROP PROCEDURE IF EXISTS adminForum_UpdateForumThreadSearchContentModified //
CREATE PROCEDURE adminForum_UpdateForumThreadSearchContentModified(IN forumThreadId INT, IN searchContentModified TINYINT(1))
BEGIN
    UPDATE forum_thread t SET t.search_content_modified = searchContentModified WHERE t.id = forumThreadId;
END //

DROP PROCEDURE IF EXISTS publicForum_AddUserForumThread //
CREATE PROCEDURE publicForum_AddUserForumThread(IN enabled TINYINT(1), IN userId INT, IN forumThreadId INT,
    IN receiveEmailAlert TINYINT(1), OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO user_forum_thread (created, modified, enabled, user_id, forum_thread_id, receive_email_alert)
    VALUES (created, created, enabled, userId, forumThreadId, receiveEmailAlert);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS publicForum_GetUserForumThreadByThreadIdList //
CREATE PROCEDURE publicForum_GetUserForumThreadByThreadIdList(IN forumThreadId INT)
BEGIN
    -- the thread's enabled subscriptions; ForumService checks ReceiveEmailAlert itself
    SELECT u.* FROM user_forum_thread u WHERE u.forum_thread_id = forumThreadId AND u.enabled = 1 ORDER BY u.id;
END //

DROP PROCEDURE IF EXISTS adminForum_GetForumThreadByForumTopicIdWithPagingList //
CREATE PROCEDURE adminForum_GetForumThreadByForumTopicIdWithPagingList(IN forumTopicId INT, IN startIndex INT,
    IN endIndex INT, OUT rowCount INT)
BEGIN
    -- rows startIndex..endIndex (1-based, both included) of the topic's threads, newest first; rowCount: all of them
    SELECT COUNT(*) INTO rowCount FROM forum_thread t WHERE t.forum_topic_id = forumTopicId;
    SELECT n.* FROM (
        SELECT t.*, ROW_NUMBER() OVER (ORDER BY t.created DESC, t.id DESC) AS row_index
        FROM forum_thread t WHERE t.forum_topic_id = forumTopicId
    ) n
    WHERE n.row_index BETWEEN startIndex AND endIndex
    ORDER BY n.row_index;
END //

DELIMITER ;

-- category: as h1 writes it
CREATE TABLE IF NOT EXISTS category (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    category_name VARCHAR(255) NOT NULL,
    category_type_id INT NOT NULL DEFAULT 0,
    description TEXT NULL,
    short_name VARCHAR(255) NOT NULL DEFAULT '',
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

-- category tree: category_id is the parent, sub_category_id the child (as h8 writes it); a row is a CategoryBranch
CREATE TABLE IF NOT EXISTS category_parent (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    category_id INT NOT NULL,
    sub_category_id INT NOT NULL,
    KEY ix_category_parent_sub (sub_category_id)
);
-- the columns that CategoryBranchDao reads
ALTER TABLE category_parent ADD COLUMN IF NOT EXISTS category_branch_type_id INT NOT NULL DEFAULT 0;
ALTER TABLE category_parent ADD COLUMN IF NOT EXISTS display_name VARCHAR(255) NOT NULL DEFAULT '';
ALTER TABLE category_parent ADD COLUMN IF NOT EXISTS display_in_digest_view TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE category_parent ADD COLUMN IF NOT EXISTS hidden TINYINT(1) NOT NULL DEFAULT 0;
ALTER TABLE category_parent ADD COLUMN IF NOT EXISTS sort_order INT NOT NULL DEFAULT 0;
ALTER TABLE category_parent ADD COLUMN IF NOT EXISTS jump_page_display_name VARCHAR(255) NOT NULL DEFAULT '';

-- ProductCategory: a product in a category (as h8 writes it)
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

-- ProductVendor: a vendor (manufacturer or seller) of a product (as h8 writes it)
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

-- as h8 writes it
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

-- as h6 writes it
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

-- the searchable text of a content item (ContentText); searched with MariaDB's full-text index where SQL Server
-- has its own
CREATE TABLE IF NOT EXISTS content_text (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    content_type_id INT NOT NULL,
    content_id INT NOT NULL,
    `rank` INT NOT NULL DEFAULT 0,
    content_text TEXT NULL,
    KEY ix_content_text_content (site_id, content_type_id, content_id),
    FULLTEXT KEY ft_content_text (content_text)
);

DELIMITER //

-- SQL site search (7) --------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS adminProduct_GetProductBySiteIdBatchSizeModifiedList //
CREATE PROCEDURE adminProduct_GetProductBySiteIdBatchSizeModifiedList(IN siteId INT, IN batchSize INT)
BEGIN
    SELECT p.* FROM product p WHERE p.site_id = siteId AND p.search_content_modified = 1 ORDER BY p.id LIMIT batchSize;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetProductVendorByProductIdList //
CREATE PROCEDURE publicProduct_GetProductVendorByProductIdList(IN id INT)
BEGIN
    SELECT pv.* FROM product_to_vendor pv WHERE pv.product_id = id ORDER BY pv.id;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetProductVendorPriceByProductVendorIdList //
CREATE PROCEDURE publicProduct_GetProductVendorPriceByProductVendorIdList(IN productVendorId INT)
BEGIN
    SELECT pp.* FROM product_vendor_price pp WHERE pp.product_to_vendor_id = productVendorId ORDER BY pp.id;
END //

DROP PROCEDURE IF EXISTS adminSearch_GetContentTextByContentTypeIdAndContentId //
CREATE PROCEDURE adminSearch_GetContentTextByContentTypeIdAndContentId(IN siteId INT, IN contentTypeId INT, IN contentId INT)
BEGIN
    SELECT t.* FROM content_text t
    WHERE t.site_id = siteId AND t.content_type_id = contentTypeId AND t.content_id = contentId
    ORDER BY t.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS publicTag_GetContentTagByContentTypeContentIdDetail //
CREATE PROCEDURE publicTag_GetContentTagByContentTypeContentIdDetail(IN contentTypeId INT, IN contentId INT)
BEGIN
    SELECT ct.* FROM content_tag ct WHERE ct.content_type_id = contentTypeId AND ct.content_id = contentId
    ORDER BY ct.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS adminProduct_GetProductCategoryByProductIdList //
CREATE PROCEDURE adminProduct_GetProductCategoryByProductIdList(IN productId INT)
BEGIN
    SELECT pc.* FROM product_to_category pc WHERE pc.product_id = productId ORDER BY pc.id;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetCategoryDetail //
CREATE PROCEDURE publicProduct_GetCategoryDetail(IN id INT)
BEGIN
    SELECT c.* FROM category c WHERE c.id = id;
END //

DROP PROCEDURE IF EXISTS adminSearch_AddContentText //
CREATE PROCEDURE adminSearch_AddContentText(IN enabled TINYINT(1), IN siteId INT, IN contentId INT, IN contentTypeId INT,
    IN `rank` INT, IN contentText TEXT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO content_text (created, modified, enabled, site_id, content_id, content_type_id, `rank`, content_text)
    VALUES (created, created, enabled, siteId, contentId, contentTypeId, `rank`, contentText);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminSearch_UpdateContentText //
CREATE PROCEDURE adminSearch_UpdateContentText(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN siteId INT,
    IN contentId INT, IN contentTypeId INT, IN `rank` INT, IN contentText TEXT)
BEGIN
    SET modified = NOW();
    UPDATE content_text t SET t.modified = modified, t.enabled = enabled, t.site_id = siteId, t.content_id = contentId,
        t.content_type_id = contentTypeId, t.`rank` = `rank`, t.content_text = contentText
    WHERE t.id = id;
END //

DROP PROCEDURE IF EXISTS adminArticle_SaveProductAfterIndexingSearchData //
CREATE PROCEDURE adminArticle_SaveProductAfterIndexingSearchData(IN productId INT)
BEGIN
    UPDATE product p SET p.search_content_modified = 0 WHERE p.id = productId;
END //

DROP PROCEDURE IF EXISTS publicSearch_SearchContent //
CREATE PROCEDURE publicSearch_SearchContent(IN siteId INT, IN searchFor VARCHAR(1000), IN numberOfRecords INT,
    IN targetContentTypeId INT)
BEGIN
    -- the site's enabled texts that hold a word of searchFor, best first; SearchService keeps the hits whose content
    -- type suits targetContentTypeId (a product hit also stands for its categories)
    SELECT t.id, t.created, t.modified, t.enabled, t.site_id, t.content_type_id, t.content_id, t.`rank`,
        CAST(ROUND(MATCH(t.content_text) AGAINST (searchFor IN NATURAL LANGUAGE MODE) * 1000) AS INT) AS relevance
    FROM content_text t
    WHERE t.site_id = siteId AND t.enabled = 1 AND MATCH(t.content_text) AGAINST (searchFor IN NATURAL LANGUAGE MODE)
    ORDER BY relevance DESC, t.`rank` DESC, t.id
    LIMIT numberOfRecords;
END //

DROP PROCEDURE IF EXISTS adminProduct_GetCategoryByProductIdList //
CREATE PROCEDURE adminProduct_GetCategoryByProductIdList(IN productId INT)
BEGIN
    SELECT c.* FROM category c JOIN product_to_category pc ON pc.category_id = c.id
    WHERE pc.product_id = productId ORDER BY c.id;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetProductCategoryByProductIdCategoryIdDetail //
CREATE PROCEDURE publicProduct_GetProductCategoryByProductIdCategoryIdDetail(IN productId INT, IN categoryId INT)
BEGIN
    SELECT pc.* FROM product_to_category pc WHERE pc.product_id = productId AND pc.category_id = categoryId
    ORDER BY pc.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS adminProduct_GetCategoryBySubCategoryIdBranchEnabledList //
CREATE PROCEDURE adminProduct_GetCategoryBySubCategoryIdBranchEnabledList(IN subCategoryId INT)
BEGIN
    -- the parents of a category over an enabled branch
    SELECT c.* FROM category c JOIN category_parent cp ON cp.category_id = c.id
    WHERE cp.sub_category_id = subCategoryId AND cp.enabled = 1 ORDER BY cp.sort_order, c.id;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetCategoryBranchByCategoryIdSubCategoryId //
CREATE PROCEDURE publicProduct_GetCategoryBranchByCategoryIdSubCategoryId(IN categoryId INT, IN subCategoryId INT)
BEGIN
    SELECT cp.* FROM category_parent cp WHERE cp.category_id = categoryId AND cp.sub_category_id = subCategoryId
    ORDER BY cp.id LIMIT 1;
END //

DELIMITER ;
