-- MelraDex site database, MariaDB stand-in for SQL Server (see the README, "The database: MariaDB stands in for SQL Server").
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

-- ==== Public site: product, category, article, vendor and browse URLs ====
-- Procedures: procedure -> DAO method (service method: handler) -> job
--   (jobs of this section: 1 product fixed URL, disabled/archived product, 301 to the parent; 2 category,
--    article and vendor fixed URLs; 3 fixed guided browse, guided browse, compare, parameterised fixed URL;
--    4 cross-site article; 6 sub-home)
-- Names longer than MariaDB's 64 characters are created under the name that the Enterprise Library stand-in
-- calls (stubs/Microsoft.Practices.EnterpriseLibrary.Data/src/GenericDatabase.cs): the first 55 characters,
-- "_" and the first 8 hex digits of the MD5 of the whole name; the whole name is in the comment above each.
--   publicProduct_GetProductByChildProductIdList -> ProductDao.GetParentProducts (ProductService.GetParentProducts:
--                                                 FixedUrlHandler.RedirectProductUrl)                             -> 1
--   adminArchivedProduct_GetArchivedProductByProductId -> ArchivedProductDao.GetArchivedProductByProductId
--                                                 (ArchivedProductService: DisabledContentHandler)                 -> 1
--   publicProduct_GetCategoryParameterByCategoryIdParameterTypeDetail -> CategoryParameterDao.GetCategoryParameter
--                                                 (CategoryService.GetCategoryParameter: FixedUrlHandler)          -> 2
--   publicSearch_GetFixedGuidedBrowses         -> FixedGuidedBrowseDao.GetFixedGuidedBrowseCollection (FixedUrlHandler) -> 2
--   publicSearch_GetFixedGuidedBrowse          -> FixedGuidedBrowseDao.GetById (SearchCategoryService.GetFixedGuidedBrowse:
--                                                 FixedUrlHandler, FixedGuidedBrowseHandler)                       -> 2, 3
--   publicPlatform_GetContentMetadataByContentTypeIdcontentId -> ContentMetadataDao.GetContentMetadata
--                                                 (SearchCategoryService.GetFixedGuidedBrowseInformation)          -> 2
--   publicProduct_GetCategoryDetail            -> CategoryDao.GetById (CategoryService.GetById: GetFixedGuidedBrowseInformation,
--                                                 ParameterizedFixedUrlHandler)                                    -> 2, 3
--   publicSearch_GetGuidedBrowseSearchGroupsByGuidedBrowseIdList -> GuidedBrowseSearchGroupDao.GetGuidedBrowseSearchGroupsByGuidedBrowseId
--                                                 (GetFixedGuidedBrowseInformation)                                -> 2
--   publicSearch_GetGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupIdList ->
--                                                 GuidedBrowseSearchGroupSearchOptionDao.GetGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId
--                                                 (GetFixedGuidedBrowseInformation)                                -> 2
--   publicContent_GetContentParameterDetailsByContentId -> ContentParameterDao.GetContentParametersByContentIdContentType
--                                                 (ContentService.GetContentParameterByContentTypeContentId: same) -> 2
--   publicSearchCategory_GetSearchOptionsByGroupIdList -> SearchOptionDao.GetSearchOptionsBySearchGroupId (FixedUrlHandler) -> 2
--   publicPlatform_GetContentToContentByContentTypes -> ContentToContentDao.GetContentToContentByContentTypes
--                                                 (ContentService: FixedUrlHandler.AddArticleDetailSearchOptionDetails) -> 2, 4
--   publicSearchCategory_GetEnabledSearchOptions -> SearchOptionDao.GetEnabledSearchOptions (same)                 -> 2, 4
--   publicSearch_GetGuidedBrowsesByCategoryIdList -> GuidedBrowseDao.GetGuidedBrowsesByCategoryId (GuidedBrowseHandler) -> 3
--   publicSearchCategory_GetSearchOptions      -> SearchOptionDao.GetSearchOptions (ParameterizedFixedUrlHandler)  -> 3
--   publicSearchCategory_GetSearchOptionRedirectBySource -> SearchOptionRedirectDao.GetSearchOptionRedirectBySource (same) -> 3
--   publicSearchCategory_GetSearchOptionDetail -> SearchOptionDao.GetById (SearchCategoryService.GetSearchOption: same,
--                                                 UrlHelper.GenerateSelectedOptionNamesString)                     -> 3
--   publicSearchCategory_GetSearchAspectsByCategoryId -> CategorySearchAspectDao.GetSearchAspectsByCategoryId
--                                                 (SearchCategoryService.GetSearchAspectInformation: same)         -> 3
--   publicArticle_GetArticleDetail             -> ArticleDao.GetById (ArticleService.GetArticle: CrossSiteContentHandler) -> 4
--   publicPlatform_GetContentToContentByContentTypesAssociatedContentId -> ContentToContentDao.GetContentToContentByContentTypesAssociatedContentId
--                                                 (ContentService: CrossSiteContentHandler)                        -> 4
--   publicArticle_GetArticleTypeDetail         -> ArticleTypeDao.GetById (ArticleService.GetArticleType: same)     -> 4
--   adminArticle_GetArticleTypeTemplateByArticleTypeIdTemplateId -> ArticleTypeTemplateDao.GetArticleTypeTemplate
--                                                 (ArticleService.GetArticleTypeTemplate: same)                    -> 4
--   publicSubHome_GetEnabledSubHomeBySiteIdList -> SubHomeDao.GetEnabledSubHomesBySiteId (CategoryService: SubhomeHandler) -> 6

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

CREATE TABLE IF NOT EXISTS category (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    category_name VARCHAR(255) NOT NULL,
    category_type_id INT NOT NULL DEFAULT 0,
    description TEXT NULL,
    short_name VARCHAR(255) NULL DEFAULT '',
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

CREATE TABLE IF NOT EXISTS category_parameter (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    category_id INT NOT NULL,
    parameter_type_id INT NOT NULL,
    category_parameter_value TEXT NULL,
    KEY ix_category_parameter_category_type (category_id, parameter_type_id)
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

CREATE TABLE IF NOT EXISTS search_option_redirect (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    source_option_id INT NOT NULL,
    destination_option_id INT NOT NULL,
    KEY ix_search_option_redirect_source (source_option_id)
);

CREATE TABLE IF NOT EXISTS category_search_aspect (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    category_id INT NOT NULL,
    name VARCHAR(255) NOT NULL,
    prefix_text VARCHAR(255) NOT NULL DEFAULT '',
    suffix_text VARCHAR(255) NOT NULL DEFAULT '',
    KEY ix_category_search_aspect_category (category_id)
);

CREATE TABLE IF NOT EXISTS guided_browse (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    category_id INT NOT NULL,
    name VARCHAR(255) NOT NULL,
    prefix_text VARCHAR(255) NOT NULL DEFAULT '',
    suffix_text VARCHAR(255) NOT NULL DEFAULT '',
    naming_rule VARCHAR(255) NOT NULL DEFAULT '',
    page_size INT NOT NULL DEFAULT 0,
    sort_order INT NOT NULL DEFAULT 0,
    starting_method INT NOT NULL DEFAULT 0,
    include_in_sitemap TINYINT(1) NOT NULL DEFAULT 0,
    prebuilt TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_guided_browse_category (category_id)
);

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

-- a search group of a guided browse or fixed guided browse (guided_browse_type: GuidedBrowseType)
CREATE TABLE IF NOT EXISTS guided_browse_search_group (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    guided_browse_id INT NOT NULL,
    search_group_id INT NOT NULL,
    name VARCHAR(255) NOT NULL DEFAULT '',
    description VARCHAR(1000) NOT NULL DEFAULT '',
    prefix_text VARCHAR(255) NOT NULL DEFAULT '',
    suffix_text VARCHAR(255) NOT NULL DEFAULT '',
    sort_order INT NOT NULL DEFAULT 0,
    include_all_options TINYINT(1) NOT NULL DEFAULT 0,
    guided_browse_type INT NOT NULL,
    navigation_level INT NOT NULL DEFAULT 0,
    list_type INT NOT NULL DEFAULT 0,
    KEY ix_guided_browse_search_group_browse (guided_browse_id, guided_browse_type)
);

CREATE TABLE IF NOT EXISTS guided_browse_search_group_search_option (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    guided_browse_to_search_group_id INT NOT NULL,
    search_option_id INT NOT NULL,
    sort_order INT NOT NULL DEFAULT 0,
    KEY ix_gbsg_search_option_group (guided_browse_to_search_group_id)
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

CREATE TABLE IF NOT EXISTS content_parameter (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    content_type_id INT NOT NULL,
    content_id INT NOT NULL,
    content_parameter_type VARCHAR(255) NOT NULL,
    content_parameter_value TEXT NULL,
    KEY ix_content_parameter_content (content_type_id, content_id)
);

-- associations between two contents (an article's search options; another site's article type mapped to
-- this site's: content_type_id and associated_content_type_id both ArticleType)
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

CREATE TABLE IF NOT EXISTS article_type (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    article_type VARCHAR(255) NOT NULL,
    content_based TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS article (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    article_type_id INT NOT NULL,
    article_title VARCHAR(1000) NOT NULL DEFAULT '',
    article_sub_title VARCHAR(1000) NOT NULL DEFAULT '',
    article_summary TEXT NULL,
    article_short_title VARCHAR(255) NOT NULL DEFAULT '',
    featured_identifier INT NOT NULL DEFAULT 0,
    is_article_template TINYINT(1) NOT NULL DEFAULT 0,
    is_external TINYINT(1) NOT NULL DEFAULT 0,
    thumbnail_image_code VARCHAR(255) NOT NULL DEFAULT '',
    date_published DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    start_date DATETIME NULL,
    end_date DATETIME NULL,
    published TINYINT(1) NOT NULL DEFAULT 0,
    external_url_id INT NULL,
    article_template_id INT NULL,
    open_new_window TINYINT(1) NOT NULL DEFAULT 0,
    flag1 BIGINT NOT NULL DEFAULT 0,
    flag2 BIGINT NOT NULL DEFAULT 0,
    flag3 BIGINT NOT NULL DEFAULT 0,
    flag4 BIGINT NOT NULL DEFAULT 0,
    search_content_modified TINYINT(1) NOT NULL DEFAULT 0,
    deleted TINYINT(1) NOT NULL DEFAULT 0,
    exclude_from_search TINYINT(1) NOT NULL DEFAULT 0
);

-- an article template of an article type, with the page that shows its articles (page_id NULL: none)
CREATE TABLE IF NOT EXISTS article_type_template (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    article_type_id INT NOT NULL,
    template_id INT NOT NULL,
    page_id INT NULL,
    KEY ix_article_type_template_type (article_type_id, template_id)
);

CREATE TABLE IF NOT EXISTS sub_home (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    category_id INT NOT NULL DEFAULT 0,
    name VARCHAR(255) NOT NULL,
    display_name VARCHAR(255) NOT NULL DEFAULT '',
    subhome_order INT NOT NULL DEFAULT 0,
    KEY ix_sub_home_site (site_id)
);

DELIMITER //

-- Products ------------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS publicProduct_GetProductByChildProductIdList //
CREATE PROCEDURE publicProduct_GetProductByChildProductIdList(IN productId INT)
BEGIN
    SELECT p.* FROM product_to_product pp
    JOIN product p ON p.id = pp.parent_product_id
    WHERE pp.product_id = productId AND pp.enabled = 1
    ORDER BY pp.sort_order, pp.id;
END //

DROP PROCEDURE IF EXISTS adminArchivedProduct_GetArchivedProductByProductId //
CREATE PROCEDURE adminArchivedProduct_GetArchivedProductByProductId(IN productId INT)
BEGIN
    SELECT a.* FROM archived_product a WHERE a.product_id = productId ORDER BY a.id;
END //

-- Categories, search options, guided browses -------------------------------------------------------

-- publicProduct_GetCategoryParameterByCategoryIdParameterTypeDetail
DROP PROCEDURE IF EXISTS publicProduct_GetCategoryParameterByCategoryIdParameter_f754f016 //
CREATE PROCEDURE publicProduct_GetCategoryParameterByCategoryIdParameter_f754f016(IN categoryId INT, IN parameterTypeId INT)
BEGIN
    SELECT c.* FROM category_parameter c
    WHERE c.category_id = categoryId AND c.parameter_type_id = parameterTypeId
    ORDER BY c.id;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetCategoryDetail //
CREATE PROCEDURE publicProduct_GetCategoryDetail(IN id INT)
BEGIN
    SELECT c.* FROM category c WHERE c.id = id;
END //

DROP PROCEDURE IF EXISTS publicSearch_GetFixedGuidedBrowse //
CREATE PROCEDURE publicSearch_GetFixedGuidedBrowse(IN id INT)
BEGIN
    SELECT f.* FROM fixed_guided_browse f WHERE f.id = id;
END //

-- ids: a comma-separated list
DROP PROCEDURE IF EXISTS publicSearch_GetFixedGuidedBrowses //
CREATE PROCEDURE publicSearch_GetFixedGuidedBrowses(IN ids TEXT)
BEGIN
    SELECT f.* FROM fixed_guided_browse f WHERE FIND_IN_SET(f.id, REPLACE(ids, ' ', '')) > 0 ORDER BY f.id;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetContentMetadataByContentTypeIdcontentId //
CREATE PROCEDURE publicPlatform_GetContentMetadataByContentTypeIdcontentId(IN contentTypeId INT, IN contentId INT)
BEGIN
    SELECT m.* FROM content_metadata m
    WHERE m.content_type_id = contentTypeId AND m.content_id = contentId
    ORDER BY m.id;
END //

DROP PROCEDURE IF EXISTS publicSearch_GetGuidedBrowseSearchGroupsByGuidedBrowseIdList //
CREATE PROCEDURE publicSearch_GetGuidedBrowseSearchGroupsByGuidedBrowseIdList(IN guidedBrowseId INT, IN guidedBrowseType INT)
BEGIN
    SELECT g.* FROM guided_browse_search_group g
    WHERE g.guided_browse_id = guidedBrowseId AND g.guided_browse_type = guidedBrowseType
    ORDER BY g.sort_order, g.id;
END //

-- publicSearch_GetGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupIdList
DROP PROCEDURE IF EXISTS publicSearch_GetGuidedBrowseSearchGroupSearchOptionsByG_f1082d4f //
CREATE PROCEDURE publicSearch_GetGuidedBrowseSearchGroupSearchOptionsByG_f1082d4f(IN guidedBrowseSearchGroupId INT)
BEGIN
    SELECT o.* FROM guided_browse_search_group_search_option o
    WHERE o.guided_browse_to_search_group_id = guidedBrowseSearchGroupId
    ORDER BY o.sort_order, o.id;
END //

DROP PROCEDURE IF EXISTS publicContent_GetContentParameterDetailsByContentId //
CREATE PROCEDURE publicContent_GetContentParameterDetailsByContentId(IN contentType INT, IN contentId INT)
BEGIN
    SELECT p.* FROM content_parameter p
    WHERE p.content_type_id = contentType AND p.content_id = contentId
    ORDER BY p.id;
END //

-- the enabled options of a group
DROP PROCEDURE IF EXISTS publicSearchCategory_GetSearchOptionsByGroupIdList //
CREATE PROCEDURE publicSearchCategory_GetSearchOptionsByGroupIdList(IN groupId INT, OUT totalCount INT)
BEGIN
    SELECT COUNT(*) INTO totalCount FROM search_option o WHERE o.search_group_id = groupId AND o.enabled = 1;
    SELECT o.* FROM search_option o
    WHERE o.search_group_id = groupId AND o.enabled = 1
    ORDER BY o.sort_order, o.id;
END //

-- optionIds: a comma-separated list; enabled or not
DROP PROCEDURE IF EXISTS publicSearchCategory_GetSearchOptions //
CREATE PROCEDURE publicSearchCategory_GetSearchOptions(IN optionIds TEXT)
BEGIN
    SELECT o.* FROM search_option o
    WHERE FIND_IN_SET(o.id, REPLACE(optionIds, ' ', '')) > 0
    ORDER BY FIND_IN_SET(o.id, REPLACE(optionIds, ' ', ''));
END //

DROP PROCEDURE IF EXISTS publicSearchCategory_GetEnabledSearchOptions //
CREATE PROCEDURE publicSearchCategory_GetEnabledSearchOptions(IN optionIds TEXT)
BEGIN
    SELECT o.* FROM search_option o
    WHERE FIND_IN_SET(o.id, REPLACE(optionIds, ' ', '')) > 0 AND o.enabled = 1
    ORDER BY FIND_IN_SET(o.id, REPLACE(optionIds, ' ', ''));
END //

DROP PROCEDURE IF EXISTS publicSearchCategory_GetSearchOptionDetail //
CREATE PROCEDURE publicSearchCategory_GetSearchOptionDetail(IN id INT)
BEGIN
    SELECT o.* FROM search_option o WHERE o.id = id;
END //

-- disabled redirects too: ParameterizedFixedUrlHandler checks Enabled itself
DROP PROCEDURE IF EXISTS publicSearchCategory_GetSearchOptionRedirectBySource //
CREATE PROCEDURE publicSearchCategory_GetSearchOptionRedirectBySource(IN sourceOptionId INT)
BEGIN
    SELECT r.* FROM search_option_redirect r WHERE r.source_option_id = sourceOptionId ORDER BY r.enabled DESC, r.id;
END //

DROP PROCEDURE IF EXISTS publicSearchCategory_GetSearchAspectsByCategoryId //
CREATE PROCEDURE publicSearchCategory_GetSearchAspectsByCategoryId(IN categoryId INT, OUT totalCount INT)
BEGIN
    SELECT COUNT(*) INTO totalCount FROM category_search_aspect a WHERE a.category_id = categoryId;
    SELECT a.* FROM category_search_aspect a WHERE a.category_id = categoryId ORDER BY a.id;
END //

-- disabled guided browses too: GuidedBrowseHandler keeps the enabled ones
DROP PROCEDURE IF EXISTS publicSearch_GetGuidedBrowsesByCategoryIdList //
CREATE PROCEDURE publicSearch_GetGuidedBrowsesByCategoryIdList(IN categoryId INT)
BEGIN
    SELECT g.* FROM guided_browse g WHERE g.category_id = categoryId ORDER BY g.sort_order, g.id;
END //

-- Content associations and articles ----------------------------------------------------------------

-- associatedContentTypeId and contentId: NULL matches any
DROP PROCEDURE IF EXISTS publicPlatform_GetContentToContentByContentTypes //
CREATE PROCEDURE publicPlatform_GetContentToContentByContentTypes(IN siteId INT, IN contentTypeId INT,
    IN associatedContentTypeId INT, IN contentId INT)
BEGIN
    SELECT c.* FROM content_to_content c
    WHERE c.site_id = siteId AND c.content_type_id = contentTypeId
      AND (associatedContentTypeId IS NULL OR c.associated_content_type_id = associatedContentTypeId)
      AND (contentId IS NULL OR c.content_id = contentId)
      AND c.enabled = 1
    ORDER BY c.sort_order, c.id;
END //

-- publicPlatform_GetContentToContentByContentTypesAssociatedContentId; contentTypeId, associatedContentId
-- and siteId: NULL matches any
DROP PROCEDURE IF EXISTS publicPlatform_GetContentToContentByContentTypesAssocia_b0564420 //
CREATE PROCEDURE publicPlatform_GetContentToContentByContentTypesAssocia_b0564420(IN contentTypeId INT,
    IN associatedContentTypeId INT, IN associatedContentId INT, IN siteId INT)
BEGIN
    SELECT c.* FROM content_to_content c
    WHERE c.associated_content_type_id = associatedContentTypeId
      AND (contentTypeId IS NULL OR c.content_type_id = contentTypeId)
      AND (associatedContentId IS NULL OR c.associated_content_id = associatedContentId)
      AND (siteId IS NULL OR c.site_id = siteId)
      AND c.enabled = 1
    ORDER BY c.sort_order, c.id;
END //

DROP PROCEDURE IF EXISTS publicArticle_GetArticleDetail //
CREATE PROCEDURE publicArticle_GetArticleDetail(IN id INT)
BEGIN
    SELECT a.* FROM article a WHERE a.id = id;
END //

DROP PROCEDURE IF EXISTS publicArticle_GetArticleTypeDetail //
CREATE PROCEDURE publicArticle_GetArticleTypeDetail(IN id INT)
BEGIN
    SELECT t.* FROM article_type t WHERE t.id = id;
END //

DROP PROCEDURE IF EXISTS adminArticle_GetArticleTypeTemplateByArticleTypeIdTemplateId //
CREATE PROCEDURE adminArticle_GetArticleTypeTemplateByArticleTypeIdTemplateId(IN articleTypeId INT, IN templateId INT)
BEGIN
    SELECT t.* FROM article_type_template t
    WHERE t.article_type_id = articleTypeId AND t.template_id = templateId
    ORDER BY t.id;
END //

-- Sub-homes -----------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS publicSubHome_GetEnabledSubHomeBySiteIdList //
CREATE PROCEDURE publicSubHome_GetEnabledSubHomeBySiteIdList(IN siteId INT)
BEGIN
    SELECT s.* FROM sub_home s WHERE s.site_id = siteId AND s.enabled = 1 ORDER BY s.subhome_order, s.id;
END //

DELIMITER ;

-- ==== Public site access gates, sign-in link, visitor data and spider management ====
-- Procedures: procedure -> DAO method (service method) -> job
--   (jobs: 1 password-protected fixed URL, 2 behind lead, 3 behind login, 4 e-mailed sign-in link,
--    5 visitor country, 6 spider management; 1, 4 and 5 use only procedures above)
--   publicLead_GetLeadByPublicUserIdContentTypeIdContentIdList -> LeadDao.GetLeads(publicUserId, contentType, contentId)
--                                                 (LeadService.IsLeadSubmitted: BehindLeadHandler)                -> 2
--   publicPlatform_GetContentToContentByContentTypes -> ContentToContentDao.GetContentToContentByContentTypes(siteId,
--                                                 contentType, associatedContentType, contentId)
--                                                 (ContentService: FixedUrlHandler for an article fixed URL)      -> 3
--   publicSearchCategory_GetEnabledSearchOptions -> SearchOptionDao.GetEnabledSearchOptions (SearchCategoryService: same) -> 3
--   adminSpiderManagement_GetAllUserAgents     -> UserAgentDao.GetAllUserAgents (SpiderManagementService: SpiderManagementHandler) -> 6
--   adminSpiderManagement_GetIPAddressByIPDetail -> RequestIPAddressDao.GetRequestIPAddress (same)                -> 6
--   adminSpiderManagement_UpdateIpAddress      -> RequestIPAddressDao.Save of a stored address (SpiderManagementService.SaveIPAddress:
--                                                 the access code of a blocked address)                          -> 6

CREATE TABLE IF NOT EXISTS user_agent (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    name VARCHAR(1000) NOT NULL,
    description VARCHAR(1000) NOT NULL DEFAULT '',
    blocked TINYINT(1) NOT NULL DEFAULT 0,
    full_name_match TINYINT(1) NOT NULL DEFAULT 0
);

-- blocked_status: BlockedStatus (1 Dissallowed, 2 Allowed)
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

DELIMITER //

DROP PROCEDURE IF EXISTS publicLead_GetLeadByPublicUserIdContentTypeIdContentIdList //
CREATE PROCEDURE publicLead_GetLeadByPublicUserIdContentTypeIdContentIdList(IN publicUserId INT, IN contentTypeId INT, IN contentId INT)
BEGIN
    SELECT l.* FROM `lead` l
    WHERE l.public_user_id = publicUserId AND l.content_type_id = contentTypeId AND l.content_id = contentId
    ORDER BY l.id;
END //

DROP PROCEDURE IF EXISTS adminSpiderManagement_GetAllUserAgents //
CREATE PROCEDURE adminSpiderManagement_GetAllUserAgents()
BEGIN
    SELECT u.* FROM user_agent u ORDER BY u.id;
END //

DROP PROCEDURE IF EXISTS adminSpiderManagement_GetIPAddressByIPDetail //
CREATE PROCEDURE adminSpiderManagement_GetIPAddressByIPDetail(IN ip VARCHAR(50))
BEGIN
    SELECT a.* FROM request_ip_address a WHERE a.ip_address = ip ORDER BY a.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS adminSpiderManagement_UpdateIpAddress //
CREATE PROCEDURE adminSpiderManagement_UpdateIpAddress(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1),
    IN ipAddress VARCHAR(50), IN ipNumeric BIGINT, IN requestIpGroupId INT, IN blocked INT, IN description VARCHAR(1000),
    IN country VARCHAR(255), IN owner VARCHAR(255), IN accessCode VARCHAR(255))
BEGIN
    SET modified = NOW();
    UPDATE request_ip_address a
    SET a.enabled = enabled, a.ip_address = ipAddress, a.ip_numeric = ipNumeric, a.ip_group_id = requestIpGroupId,
        a.blocked_status = blocked, a.description = description, a.country = country, a.owner = owner,
        a.access_code = accessCode, a.modified = modified
    WHERE a.id = id;
END //

DELIMITER ;

-- ==== scheduled lead delivery and category leads ====
-- procedure -> DAO method (service method) -> job
--   publicLead_GetLeadDeployScheduleList      -> LeadDeployScheduleDao.GetLeadSchedules() (LeadService.GetLeadDeploySchedules:
--                                                LeadScheduler, started by the admin site's Global.asax)           -> scheduled lead delivery
--   adminLead_UpdateLeadDeploySchedule        -> LeadDeployScheduleDao.Save (BaseDao update) (LeadService.SaveLeadSchedule:
--                                                LeadScheduler saves the schedule's last end time)                  -> scheduled lead delivery
--   publicProduct_GetProductByCategoryIdList  -> ProductDao.GetProductsByCategoryId (ProductService.GetProductsByCategoryId:
--                                                ExcelLeadGenerator, one row per product of a category lead)        -> category leads
-- The schedule's columns are camelCase: LeadDeployScheduleDao reads siteId, weekday (System.DayOfWeek, 0 = Sunday),
-- time ("HH:mm") and lastEndTime.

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

CREATE TABLE IF NOT EXISTS product_to_category (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    product_id INT NOT NULL,
    category_id INT NOT NULL,
    KEY ix_product_to_category_category (category_id),
    KEY ix_product_to_category_product (product_id)
);

DELIMITER //

DROP PROCEDURE IF EXISTS publicLead_GetLeadDeployScheduleList //
CREATE PROCEDURE publicLead_GetLeadDeployScheduleList()
BEGIN
    SELECT s.* FROM lead_deploy_schedule s ORDER BY s.siteId, s.id;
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

DROP PROCEDURE IF EXISTS publicProduct_GetProductByCategoryIdList //
CREATE PROCEDURE publicProduct_GetProductByCategoryIdList(IN id INT)
BEGIN
    -- id: the category's id; its products in rank order
    SELECT p.* FROM product p
    JOIN product_to_category pc ON pc.product_id = p.id
    WHERE pc.category_id = id
    ORDER BY p.`rank`, p.id;
END //

DELIMITER ;

-- ==== Core: articles, article rendering, archive/restore, content, categories and tags ====
-- Procedures: procedure -> DAO method (service method) -> job
--   (jobs: 1 manage articles, 2 render an article's sections, 3 archive and restore content,
--    4 content associations, metadata and ratings, 5 categories, sub-homes, tags and taxonomy)
--   (the tables article, article_type, content_to_content, archived_product, content_metadata, category,
--    category_parameter and sub_home are in the public-site section above; article gets one more column here, archivable)
--   publicArticle_GetArticleDetail   -> ArticleDao.GetById (ArticleService.GetArticle)                              -> 1, 2
--   adminArticle_AddArticle, adminArticle_UpdateArticle -> ArticleDao.Save (SaveArticleInformation, CloneArticle)          -> 1
--   adminArticle_UpdateArticleArchiveStatus    -> ArticleDao.UpdateArticleArchiveStatus (ArticleService.SaveArticle)         -> 1
--   adminArticle_AddArticleCustomProperty      -> ArticleCustomPropertyDao.Save (SaveArticleInformation, CloneArticle)        -> 1
--   adminArticle_GetArticleCustomPropertyList  -> ArticleCustomPropertyDao.GetArticleCustomProperty (GetArticleCustomProperties) -> 1
--   publicArticle_GetArticleSectionByArticleIdList -> ArticleSectionDao.GetArticleSections (ApplyArticleTemplate,
--                                                 GetArticleConfigurationEntity)                                             -> 1, 2
--   adminArticle_AddArticleSection             -> ArticleSectionDao.Save (ApplyArticleTemplate)                              -> 1
--   adminArticle_GetResourceBySectionId        -> ArticleResourceDao.GetArticleResource (GetArticleResourceInformation)      -> 1, 2
--   adminArticle_AddArticleResource            -> ArticleResourceDao.Save (ApplyArticleTemplate)                             -> 1
--   adminArticle_GetResourceAttributeByResourceId -> ArticleResourceAttributeDao.GetResourceAttribute (same)                 -> 1, 2
--   adminArticle_AddArticleResourceAttribute   -> ArticleResourceAttributeDao.Save (ApplyArticleTemplate)                    -> 1
--   adminArticle_GetArticleSectionSettings     -> ArticleSectionSettingDao.GetArticleSectionSettings (ApplyArticleTemplate,
--                                                 GetArticleConfigurationEntity)                                             -> 1, 2
--   adminArticle_GetArticleSettings            -> ArticleSettingDao.GetArticleSettings (CloneArticle, GetArticleConfigurationEntity) -> 1, 2
--   adminArticle_AddArticleSetting             -> ArticleSettingDao.Save (CloneArticle)                                      -> 1
--   publicArticle_GetAuthorsByArticleId        -> AuthorDao.GetAuthorsByArticle (CloneArticle)                               -> 1
--   adminArticle_GetAuthorsByArticleId         -> ArticleAuthorDao.GetArticleAuthors (ArticleService.SaveArticle, 12 arguments) -> 1
--   adminArticle_AddArticleToAuthor            -> ArticleAuthorDao.Save (same)                                               -> 1
--   publicArticle_GetArticleTypeDetail -> ArticleTypeDao.GetById (ArticleService.GetArticleType)                     -> 1
--   adminRegion_GetDefaultRegionDetail         -> RegionDao.GetDefaultRegion (LocationService.GetDefaultRegion)              -> 1
--   publicTag_GetContentTagByContentTypeContentIdDetail -> ContentTagDao.GetContentTag (TagService.GetTagInformation)      -> 1, 5
--   publicPlatform_GetContentToContentByContentTypesAssocia_b0564420 (publicPlatform_GetContentToContentByContentTypes-
--                                                 AssociatedContentId, shortened as the EntLib stand-in calls names over 64 characters)
--                                              -> ContentToContentDao.GetContentToContentByContentTypesAssociatedContentId
--                                                 (ArticleCacheHandler on every ArticleDao.Save)                             -> 1, 3
--   adminArticle_GetArticleResourceSettings    -> ArticleResourceSettingDao.GetArticleResourceSettings (GetArticleConfigurationEntity:
--                                                 text resources)                                                            -> 2
--   adminArticle_GetArticleResourceByParentResourceId -> ArticleResourceDao.GetArticleResourceByParentResourceId (same: the
--                                                 resources inside a text resource)                                          -> 2
--   adminArticle_RemoveArchivedArticleAndRelations -> ArticleDao.RemoveArchivedArticleAndRelations
--                                                 (ArticleService.RemoveArchivedArticleAndRelations)                        -> 3
--   adminArticle_RestoreArchivedArticle        -> ArticleDao.RestoreArchivedArticle (ArticleRestoreService.RestoreArchivedArticle) -> 3
--   adminArticle_AddArticleSectionWithIdentity -> ArticleSectionDao.SaveArticleSectionWithIdentity (same)                   -> 3
--   adminPlatform_RestoreContentToContent      -> ContentToContentDao.RestoreContentToContent (same)                        -> 3
--   adminArchivedArticle_RemoveRestoredArticle -> ArchivedArticleDao.RemoveRestoredArticle (ArchivedArticleService, same)    -> 3
--   adminArchivedProduct_GetArchivedProductByProductId -> ArchivedProductDao.GetArchivedProductByProductId
--                                                 (ArchivedProductService.GetArchivedProductByProductId)                    -> 3
--   publicPlatform_GetContentToContentByContentTypes -> ContentToContentDao.GetContentToContentByContentTypes
--                                                 (ContentService.GetContentToContentByContentTypes)                        -> 3, 4
--   adminPlatform_AddContentToContent          -> ContentToContentDao.Save (ContentService.SaveContentToContent)            -> 4
--   adminProduct_UpdateProductContentModifiedStatus -> ProductDao.UpdateProductContentModifiedStatus (same, a product end) -> 4
--   adminPlatform_AddContentMetadata           -> ContentMetadataDao.Save (ContentService.SaveContentMetadata)              -> 4
--   adminPlatform_GetContentMetadata           -> ContentMetadataDao.GetById (ContentService.GetContentMetadata)            -> 4
--   adminContentRating_AddContentRating, adminContentRating_UpdateContentRating -> ContentRatingDao.Save
--                                                 (ContentService.SaveContentRating)                                        -> 4
--   publicPlatform_GetContentRatingByContentTypeIdContentIdSiteId -> ContentRatingDao.GetContentRating
--                                                 (ContentService.GetContentRating)                                         -> 4
--   adminPlatform_DeleteContentToContentSettingBySiteIdList -> ContentToContentSettingDao.DeleteContentToContentSettings
--                                                 (AssociationService.DeleteAssociationsBySiteId)                           -> 4
--   adminPlatform_DeleteContentToContentBySiteIdList -> ContentToContentDao.DeleteContentToContent(siteId) (same)           -> 4
--   adminProduct_AddCategory                   -> CategoryDao.Save (CategoryService.SaveCategoryInformation)                -> 5
--   publicProduct_GetCategoryDetail  -> CategoryDao.GetById (CategoryService.GetById, SaveCategoryInformation: the parent) -> 5
--   adminProduct_AddCategoryBranch             -> CategoryBranchDao.Save (SaveCategoryInformation: the branch to the parent) -> 5
--   adminProduct_AddCategoryParameter          -> CategoryParameterDao.Save (SaveCategoryInformation)                       -> 5
--   publicProduct_GetCategoryParameterByCategoryIdParameter_f754f016 (publicProduct_GetCategoryParameterByCategoryId-
--                                                 ParameterTypeDetail) -> CategoryParameterDao.GetCategoryParameter
--                                                 (CategoryService.GetCategoryParameter)                                    -> 5
--   publicSubHome_GetEnabledSubHomeBySiteIdList -> SubHomeDao.GetEnabledSubHomesBySiteId
--                                                 (CategoryService.GetEnabledSubHomesBySiteId)                              -> 5
--   publicTag_AddContentTag                    -> ContentTagDao.Save (TagService.AddTagInformation)                         -> 5
--   publicTag_AddTag                           -> TagDao.Save (same)                                                        -> 5
--   publicTag_GetTagByContentTagIdList         -> TagDao.GetTags(contentTagId) (TagService.GetTagInformation)               -> 5
--   adminTag_DeleteContentTagBySiteId          -> ContentTagDao.DeleteContentTags (TaxonomyService.ResetTaxonomy)           -> 5
--   adminTag_DeleteTagBySiteId                 -> TagDao.DeleteTags (same)                                                  -> 5

-- Tables -------------------------------------------------------------------------------------------

-- set by adminArticle_UpdateArticleArchiveStatus: an article past its end date may be archived
ALTER TABLE article ADD COLUMN IF NOT EXISTS archivable TINYINT(1) NOT NULL DEFAULT 0;

CREATE TABLE IF NOT EXISTS article_section (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    article_id INT NOT NULL,
    section_title VARCHAR(500) NULL,
    page_number INT NOT NULL DEFAULT 1,
    sort_order INT NOT NULL DEFAULT 0,
    is_popup TINYINT(1) NOT NULL DEFAULT 0,
    preview_image_code VARCHAR(255) NULL,
    preview_image_title VARCHAR(255) NULL,
    css_class VARCHAR(255) NULL,
    is_template_section TINYINT(1) NOT NULL DEFAULT 0,
    template_section_id INT NULL,
    toggle_section TINYINT(1) NOT NULL DEFAULT 0,
    toggle_text VARCHAR(500) NULL,
    section_name VARCHAR(255) NULL,
    hide_when_empty TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_article_section_article (article_id)
);

CREATE TABLE IF NOT EXISTS article_section_setting (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    template_article_section_id INT NOT NULL,
    article_section_setting VARCHAR(255) NOT NULL,
    article_section_setting_value TEXT NULL,
    KEY ix_article_section_setting_section (template_article_section_id)
);

CREATE TABLE IF NOT EXISTS article_resource (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    article_section_id INT NOT NULL,
    article_resource_code VARCHAR(255) NULL,
    article_resource_type_id INT NOT NULL,
    parent_article_resource_id INT NULL,
    template_article_resource_id INT NULL,
    sort_order INT NOT NULL DEFAULT 0,
    KEY ix_article_resource_section (article_section_id)
);

CREATE TABLE IF NOT EXISTS article_resource_attribute (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    article_resource_id INT NOT NULL,
    article_resource_attribute_name VARCHAR(255) NOT NULL,
    article_resource_attribute_value MEDIUMTEXT NULL,
    KEY ix_article_resource_attribute_resource (article_resource_id)
);

CREATE TABLE IF NOT EXISTS article_setting (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    template_article_id INT NOT NULL,
    article_setting VARCHAR(255) NOT NULL,
    article_setting_value TEXT NULL,
    KEY ix_article_setting_article (template_article_id)
);

CREATE TABLE IF NOT EXISTS custom_property (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    property_name VARCHAR(255) NOT NULL,
    property_data_type VARCHAR(50) NOT NULL DEFAULT 'String',
    is_nullable TINYINT(1) NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS article_custom_property (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    article_id INT NOT NULL,
    custom_property_id INT NOT NULL,
    custom_property_value TEXT NULL,
    KEY ix_article_custom_property_article (article_id)
);

CREATE TABLE IF NOT EXISTS author (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    site_id INT NOT NULL,
    first_name VARCHAR(255) NOT NULL DEFAULT '',
    last_name VARCHAR(255) NOT NULL DEFAULT '',
    organization VARCHAR(255) NULL,
    title VARCHAR(255) NULL,
    position VARCHAR(255) NULL,
    department VARCHAR(255) NULL,
    profile_html TEXT NULL,
    has_image TINYINT(1) NOT NULL DEFAULT 0,
    email VARCHAR(255) NULL,
    country_id INT NULL,
    degree VARCHAR(255) NULL,
    speaker_title VARCHAR(255) NULL,
    author_type_id INT NOT NULL DEFAULT 0
);

-- ArticleAuthorDao (the procedures name it "article to author")
CREATE TABLE IF NOT EXISTS article_author (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    article_id INT NOT NULL,
    author_id INT NOT NULL,
    gift_card_id VARCHAR(255) NULL,
    verified TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_article_author_article (article_id)
);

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

CREATE TABLE IF NOT EXISTS article_resource_setting (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    template_article_resource_id INT NOT NULL,
    article_resource_setting VARCHAR(255) NOT NULL,
    article_resource_setting_value TEXT NULL,
    KEY ix_article_resource_setting_resource (template_article_resource_id)
);

CREATE TABLE IF NOT EXISTS archived_article (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    article_id INT NOT NULL,
    site_id INT NOT NULL,
    title VARCHAR(1000) NOT NULL DEFAULT '',
    authors VARCHAR(1000) NULL,
    article_type_id INT NOT NULL,
    is_restore TINYINT(1) NOT NULL DEFAULT 0,
    is_restore_error TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_archived_article_article (article_id)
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

CREATE TABLE IF NOT EXISTS category_branch (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    category_id INT NOT NULL,
    sub_category_id INT NOT NULL,
    category_branch_type_id INT NOT NULL DEFAULT 0,
    display_name VARCHAR(255) NOT NULL DEFAULT '',
    display_in_digest_view TINYINT(1) NOT NULL DEFAULT 0,
    hidden TINYINT(1) NOT NULL DEFAULT 0,
    sort_order INT NOT NULL DEFAULT 0,
    jump_page_display_name VARCHAR(255) NOT NULL DEFAULT '',
    KEY ix_category_branch_category (category_id),
    KEY ix_category_branch_sub_category (sub_category_id)
);

-- Procedures ---------------------------------------------------------------------------------------

DELIMITER //

-- 1. Articles

DROP PROCEDURE IF EXISTS adminArticle_AddArticle //
CREATE PROCEDURE adminArticle_AddArticle(IN enabled TINYINT(1), IN articleTypeId INT, IN articleTitle VARCHAR(500),
    IN articleSubTitle VARCHAR(500), IN articleSummary TEXT, IN siteId INT, IN featuredIdentifier VARCHAR(20),
    IN isArticleTemplate TINYINT(1), IN isExternal TINYINT(1), IN articleShortTitle VARCHAR(255),
    IN thumbnailImageCode VARCHAR(255), IN datePublished DATETIME, IN startDate DATETIME, IN endDate DATETIME,
    IN published TINYINT(1), IN externalUrlId INT, IN articleTemplateId INT, IN openNewWindow INT,
    IN flag1 BIGINT, IN flag2 BIGINT, IN flag3 BIGINT, IN flag4 BIGINT, IN searchContentModified TINYINT(1),
    IN deleted TINYINT(1), IN excludeFromSearch TINYINT(1), OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO article (created, modified, enabled, article_type_id, article_title, article_sub_title, article_summary,
        site_id, featured_identifier, is_article_template, is_external, article_short_title, thumbnail_image_code,
        date_published, start_date, end_date, published, external_url_id, article_template_id, open_new_window,
        flag1, flag2, flag3, flag4, search_content_modified, deleted, exclude_from_search)
    VALUES (created, created, enabled, articleTypeId, articleTitle, COALESCE(articleSubTitle, ''), articleSummary,
        siteId, featuredIdentifier, isArticleTemplate, isExternal, COALESCE(articleShortTitle, ''), COALESCE(thumbnailImageCode, ''),
        datePublished, startDate, endDate, published, externalUrlId, articleTemplateId, openNewWindow,
        flag1, flag2, flag3, flag4, searchContentModified, deleted, excludeFromSearch);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminArticle_UpdateArticle //
CREATE PROCEDURE adminArticle_UpdateArticle(IN id INT, IN enabled TINYINT(1), IN articleTypeId INT,
    IN articleTitle VARCHAR(500), IN articleSubTitle VARCHAR(500), IN articleSummary TEXT, IN siteId INT,
    IN featuredIdentifier VARCHAR(20), IN isArticleTemplate TINYINT(1), IN isExternal TINYINT(1),
    IN articleShortTitle VARCHAR(255), IN thumbnailImageCode VARCHAR(255), IN datePublished DATETIME,
    IN startDate DATETIME, IN endDate DATETIME, IN published TINYINT(1), IN externalUrlId INT,
    IN articleTemplateId INT, IN openNewWindow INT, IN flag1 BIGINT, IN flag2 BIGINT, IN flag3 BIGINT,
    IN flag4 BIGINT, IN searchContentModified TINYINT(1), IN deleted TINYINT(1), IN excludeFromSearch TINYINT(1),
    OUT modified DATETIME)
BEGIN
    SET modified = NOW();
    UPDATE article a SET a.modified = modified, a.enabled = enabled, a.article_type_id = articleTypeId,
        a.article_title = articleTitle, a.article_sub_title = COALESCE(articleSubTitle, ''), a.article_summary = articleSummary,
        a.site_id = siteId, a.featured_identifier = featuredIdentifier, a.is_article_template = isArticleTemplate,
        a.is_external = isExternal, a.article_short_title = COALESCE(articleShortTitle, ''),
        a.thumbnail_image_code = COALESCE(thumbnailImageCode, ''), a.date_published = datePublished, a.start_date = startDate,
        a.end_date = endDate, a.published = published, a.external_url_id = externalUrlId,
        a.article_template_id = articleTemplateId, a.open_new_window = openNewWindow, a.flag1 = flag1,
        a.flag2 = flag2, a.flag3 = flag3, a.flag4 = flag4, a.search_content_modified = searchContentModified,
        a.deleted = deleted, a.exclude_from_search = excludeFromSearch
    WHERE a.id = id;
END //

DROP PROCEDURE IF EXISTS adminArticle_UpdateArticleArchiveStatus //
CREATE PROCEDURE adminArticle_UpdateArticleArchiveStatus(IN articleId INT)
BEGIN
    UPDATE article a SET a.archivable = (a.end_date IS NOT NULL AND a.end_date < NOW()) WHERE a.id = articleId;
END //

DROP PROCEDURE IF EXISTS adminArticle_AddArticleCustomProperty //
CREATE PROCEDURE adminArticle_AddArticleCustomProperty(IN enabled TINYINT(1), IN articleId INT, IN customPropertyId INT,
    IN customPropertyValue TEXT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO article_custom_property (created, modified, enabled, article_id, custom_property_id, custom_property_value)
    VALUES (created, created, enabled, articleId, customPropertyId, customPropertyValue);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminArticle_GetArticleCustomPropertyList //
CREATE PROCEDURE adminArticle_GetArticleCustomPropertyList(IN articleId INT)
BEGIN
    SELECT acp.*, cp.property_name FROM article_custom_property acp
    JOIN custom_property cp ON cp.id = acp.custom_property_id
    WHERE acp.article_id = articleId
    ORDER BY acp.id;
END //

DROP PROCEDURE IF EXISTS publicArticle_GetArticleSectionByArticleIdList //
CREATE PROCEDURE publicArticle_GetArticleSectionByArticleIdList(IN articleId INT)
BEGIN
    SELECT s.* FROM article_section s WHERE s.article_id = articleId ORDER BY s.page_number, s.sort_order, s.id;
END //

DROP PROCEDURE IF EXISTS adminArticle_AddArticleSection //
CREATE PROCEDURE adminArticle_AddArticleSection(IN enabled TINYINT(1), IN articleId INT, IN sectionTitle VARCHAR(500),
    IN pageNumber INT, IN sortOrder INT, IN isPopup TINYINT(1), IN previewImageCode VARCHAR(255),
    IN previewImageTitle VARCHAR(255), IN cssClass VARCHAR(255), IN templateSectionId INT,
    IN isTemplateSection TINYINT(1), IN toggleSection TINYINT(1), IN toggleText VARCHAR(500),
    IN sectionName VARCHAR(255), IN hideWhenEmpty TINYINT(1), OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO article_section (created, modified, enabled, article_id, section_title, page_number, sort_order, is_popup,
        preview_image_code, preview_image_title, css_class, template_section_id, is_template_section, toggle_section,
        toggle_text, section_name, hide_when_empty)
    VALUES (created, created, enabled, articleId, sectionTitle, pageNumber, sortOrder, isPopup,
        previewImageCode, previewImageTitle, cssClass, templateSectionId, isTemplateSection, toggleSection,
        toggleText, sectionName, hideWhenEmpty);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminArticle_GetResourceBySectionId //
CREATE PROCEDURE adminArticle_GetResourceBySectionId(IN sectionId INT)
BEGIN
    SELECT r.* FROM article_resource r WHERE r.article_section_id = sectionId ORDER BY r.sort_order, r.id;
END //

DROP PROCEDURE IF EXISTS adminArticle_AddArticleResource //
CREATE PROCEDURE adminArticle_AddArticleResource(IN enabled TINYINT(1), IN articleResourceCode VARCHAR(255),
    IN articleResourceTypeId INT, IN articleSectionId INT, IN parentArticleResourceId INT,
    IN templateArticleResourceId INT, IN sortOrder INT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO article_resource (created, modified, enabled, article_resource_code, article_resource_type_id,
        article_section_id, parent_article_resource_id, template_article_resource_id, sort_order)
    VALUES (created, created, enabled, articleResourceCode, articleResourceTypeId,
        articleSectionId, parentArticleResourceId, templateArticleResourceId, sortOrder);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminArticle_GetResourceAttributeByResourceId //
CREATE PROCEDURE adminArticle_GetResourceAttributeByResourceId(IN resourceId INT)
BEGIN
    SELECT ra.* FROM article_resource_attribute ra WHERE ra.article_resource_id = resourceId ORDER BY ra.id;
END //

DROP PROCEDURE IF EXISTS adminArticle_AddArticleResourceAttribute //
CREATE PROCEDURE adminArticle_AddArticleResourceAttribute(IN enabled TINYINT(1), IN articleResourceId INT,
    IN articleResourceAttributeName VARCHAR(255), IN articleResourceAttributeValue MEDIUMTEXT,
    OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO article_resource_attribute (created, modified, enabled, article_resource_id,
        article_resource_attribute_name, article_resource_attribute_value)
    VALUES (created, created, enabled, articleResourceId, articleResourceAttributeName, articleResourceAttributeValue);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminArticle_GetArticleSectionSettings //
CREATE PROCEDURE adminArticle_GetArticleSectionSettings(IN templateSectionId INT)
BEGIN
    SELECT s.* FROM article_section_setting s WHERE s.template_article_section_id = templateSectionId ORDER BY s.id;
END //

DROP PROCEDURE IF EXISTS adminArticle_GetArticleSettings //
CREATE PROCEDURE adminArticle_GetArticleSettings(IN templateArticleId INT)
BEGIN
    SELECT s.* FROM article_setting s WHERE s.template_article_id = templateArticleId ORDER BY s.id;
END //

DROP PROCEDURE IF EXISTS adminArticle_AddArticleSetting //
CREATE PROCEDURE adminArticle_AddArticleSetting(IN enabled TINYINT(1), IN templateArticleId INT,
    IN articleSetting VARCHAR(255), IN articleSettingValue TEXT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO article_setting (created, modified, enabled, template_article_id, article_setting, article_setting_value)
    VALUES (created, created, enabled, templateArticleId, articleSetting, articleSettingValue);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS publicArticle_GetAuthorsByArticleId //
CREATE PROCEDURE publicArticle_GetAuthorsByArticleId(IN articleId INT)
BEGIN
    SELECT au.* FROM author au
    JOIN article_author aa ON aa.author_id = au.id
    WHERE aa.article_id = articleId
    ORDER BY aa.id;
END //

DROP PROCEDURE IF EXISTS adminArticle_GetAuthorsByArticleId //
CREATE PROCEDURE adminArticle_GetAuthorsByArticleId(IN articleId INT)
BEGIN
    SELECT aa.* FROM article_author aa WHERE aa.article_id = articleId ORDER BY aa.id;
END //

DROP PROCEDURE IF EXISTS adminArticle_AddArticleToAuthor //
CREATE PROCEDURE adminArticle_AddArticleToAuthor(IN enabled TINYINT(1), IN articleId VARCHAR(20), IN authorId VARCHAR(20),
    IN giftCardId VARCHAR(255), IN verified TINYINT(1), OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO article_author (created, modified, enabled, article_id, author_id, gift_card_id, verified)
    VALUES (created, created, enabled, articleId, authorId, giftCardId, verified);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminRegion_GetDefaultRegionDetail //
CREATE PROCEDURE adminRegion_GetDefaultRegionDetail()
BEGIN
    SELECT r.* FROM region r WHERE r.is_default = 1 ORDER BY r.id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS publicTag_GetContentTagByContentTypeContentIdDetail //
CREATE PROCEDURE publicTag_GetContentTagByContentTypeContentIdDetail(IN contentTypeId INT, IN contentId INT)
BEGIN
    SELECT ct.* FROM content_tag ct WHERE ct.content_type_id = contentTypeId AND ct.content_id = contentId
    ORDER BY ct.id LIMIT 1;
END //

-- 2. Rendering an article's sections

DROP PROCEDURE IF EXISTS adminArticle_GetArticleResourceSettings //
CREATE PROCEDURE adminArticle_GetArticleResourceSettings(IN resourceId INT)
BEGIN
    SELECT s.* FROM article_resource_setting s WHERE s.template_article_resource_id = resourceId ORDER BY s.id;
END //

DROP PROCEDURE IF EXISTS adminArticle_GetArticleResourceByParentResourceId //
CREATE PROCEDURE adminArticle_GetArticleResourceByParentResourceId(IN parentResourceId INT)
BEGIN
    SELECT r.* FROM article_resource r WHERE r.parent_article_resource_id = parentResourceId ORDER BY r.sort_order, r.id;
END //

-- 3. Archive and restore

DROP PROCEDURE IF EXISTS adminArticle_RemoveArchivedArticleAndRelations //
CREATE PROCEDURE adminArticle_RemoveArchivedArticleAndRelations(IN articleId INT)
BEGIN
    -- the live article and the rows that hang on it (content type 4: Article)
    DELETE ra FROM article_resource_attribute ra
    JOIN article_resource r ON r.id = ra.article_resource_id
    JOIN article_section s ON s.id = r.article_section_id
    WHERE s.article_id = articleId;
    DELETE r FROM article_resource r JOIN article_section s ON s.id = r.article_section_id WHERE s.article_id = articleId;
    DELETE s FROM article_section s WHERE s.article_id = articleId;
    DELETE p FROM article_custom_property p WHERE p.article_id = articleId;
    DELETE aa FROM article_author aa WHERE aa.article_id = articleId;
    DELETE c FROM content_to_content c
    WHERE (c.content_type_id = 4 AND c.content_id = articleId) OR (c.associated_content_type_id = 4 AND c.associated_content_id = articleId);
    DELETE l FROM legacy_fixed_url l JOIN fixed_url f ON f.id = l.fixed_url_id WHERE f.content_type_id = 4 AND f.content_id = articleId;
    DELETE fs FROM fixed_url_setting fs JOIN fixed_url f ON f.id = fs.fixed_url_id WHERE f.content_type_id = 4 AND f.content_id = articleId;
    DELETE f FROM fixed_url f WHERE f.content_type_id = 4 AND f.content_id = articleId;
    DELETE a FROM article a WHERE a.id = articleId;
END //

DROP PROCEDURE IF EXISTS adminArticle_RestoreArchivedArticle //
CREATE PROCEDURE adminArticle_RestoreArchivedArticle(IN articleId INT, IN articleTypeId INT, IN articleTitle VARCHAR(1000),
    IN articleSubTitle VARCHAR(1000), IN articleSummary TEXT, IN siteId INT, IN featuredIdentifier VARCHAR(20),
    IN isArticleTemplate TINYINT(1), IN isExternal TINYINT(1), IN articleShortTitle VARCHAR(255),
    IN thumbnailImageCode VARCHAR(255), IN datePublished DATETIME, IN startDate DATETIME, IN endDate DATETIME,
    IN published TINYINT(1), IN externalUrlId INT, IN articleTemplateId INT, IN openNewWindow INT,
    IN flag1 BIGINT, IN flag2 BIGINT, IN flag3 BIGINT, IN flag4 BIGINT, IN searchContentModified TINYINT(1),
    IN deleted TINYINT(1), IN excludeFromSearch TINYINT(1), IN created DATETIME, IN enabled TINYINT(1))
BEGIN
    -- the article comes back under its own id and creation time
    INSERT INTO article (id, created, modified, enabled, article_type_id, article_title, article_sub_title, article_summary,
        site_id, featured_identifier, is_article_template, is_external, article_short_title, thumbnail_image_code,
        date_published, start_date, end_date, published, external_url_id, article_template_id, open_new_window,
        flag1, flag2, flag3, flag4, search_content_modified, deleted, exclude_from_search)
    VALUES (articleId, created, NOW(), enabled, articleTypeId, articleTitle, COALESCE(articleSubTitle, ''), articleSummary,
        siteId, featuredIdentifier, isArticleTemplate, isExternal, COALESCE(articleShortTitle, ''), COALESCE(thumbnailImageCode, ''),
        datePublished, startDate, endDate, published, externalUrlId, articleTemplateId, openNewWindow,
        flag1, flag2, flag3, flag4, searchContentModified, deleted, excludeFromSearch);
END //

DROP PROCEDURE IF EXISTS adminArticle_AddArticleSectionWithIdentity //
CREATE PROCEDURE adminArticle_AddArticleSectionWithIdentity(IN enabled TINYINT(1), IN articleId INT, IN sectionTitle VARCHAR(500),
    IN pageNumber INT, IN sortOrder INT, IN isPopup TINYINT(1), IN previewImageCode VARCHAR(255),
    IN previewImageTitle VARCHAR(255), IN cssClass VARCHAR(255), IN templateSectionId INT,
    IN isTemplateSection TINYINT(1), IN toggleSection TINYINT(1), IN toggleText VARCHAR(500),
    IN sectionName VARCHAR(255), IN hideWhenEmpty TINYINT(1), IN article_section_id INT, IN created DATETIME)
BEGIN
    INSERT INTO article_section (id, created, modified, enabled, article_id, section_title, page_number, sort_order, is_popup,
        preview_image_code, preview_image_title, css_class, template_section_id, is_template_section, toggle_section,
        toggle_text, section_name, hide_when_empty)
    VALUES (article_section_id, created, NOW(), enabled, articleId, sectionTitle, pageNumber, sortOrder, isPopup,
        previewImageCode, previewImageTitle, cssClass, templateSectionId, isTemplateSection, toggleSection,
        toggleText, sectionName, hideWhenEmpty);
END //

DROP PROCEDURE IF EXISTS adminPlatform_RestoreContentToContent //
CREATE PROCEDURE adminPlatform_RestoreContentToContent(IN enabled TINYINT(1), IN associatedContentId INT,
    IN associatedContentTypeId INT, IN contentId INT, IN contentTypeId INT, IN siteId INT, IN associatedSiteId INT,
    IN sortOrder INT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO content_to_content (created, modified, enabled, site_id, content_type_id, content_id, associated_site_id,
        associated_content_type_id, associated_content_id, sort_order)
    VALUES (created, created, enabled, siteId, contentTypeId, contentId, associatedSiteId,
        associatedContentTypeId, associatedContentId, sortOrder);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminArchivedArticle_RemoveRestoredArticle //
CREATE PROCEDURE adminArchivedArticle_RemoveRestoredArticle(IN articleId INT)
BEGIN
    DELETE a FROM archived_article a WHERE a.article_id = articleId;
END //

-- 4. Content associations, metadata and ratings

DROP PROCEDURE IF EXISTS adminPlatform_AddContentToContent //
CREATE PROCEDURE adminPlatform_AddContentToContent(IN enabled TINYINT(1), IN associatedContentId INT,
    IN associatedContentTypeId INT, IN contentId INT, IN contentTypeId INT, IN siteId INT, IN associatedSiteId INT,
    IN sortOrder INT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO content_to_content (created, modified, enabled, site_id, content_type_id, content_id, associated_site_id,
        associated_content_type_id, associated_content_id, sort_order)
    VALUES (created, created, enabled, siteId, contentTypeId, contentId, associatedSiteId,
        associatedContentTypeId, associatedContentId, sortOrder);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminProduct_UpdateProductContentModifiedStatus //
CREATE PROCEDURE adminProduct_UpdateProductContentModifiedStatus(IN productList TEXT, IN contentModofied TINYINT(1))
BEGIN
    -- productList: comma-separated product ids
    UPDATE product p SET p.search_content_modified = contentModofied, p.modified = NOW()
    WHERE FIND_IN_SET(p.id, REPLACE(productList, ' ', '')) > 0;
END //

DROP PROCEDURE IF EXISTS adminPlatform_AddContentMetadata //
CREATE PROCEDURE adminPlatform_AddContentMetadata(IN enabled TINYINT(1), IN siteId INT, IN contentTypeId INT, IN contentId INT,
    IN keywords VARCHAR(1000), IN titleTag VARCHAR(255), IN description VARCHAR(1000), IN noindex VARCHAR(50),
    IN referrerPolicyTypeId INT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO content_metadata (created, modified, enabled, site_id, content_type_id, content_id, keywords, title_tag,
        description, noindex, referrer_policy_id)
    VALUES (created, created, enabled, siteId, contentTypeId, contentId, COALESCE(keywords, ''), COALESCE(titleTag, ''),
        COALESCE(description, ''), COALESCE(noindex, ''), referrerPolicyTypeId);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminPlatform_GetContentMetadata //
CREATE PROCEDURE adminPlatform_GetContentMetadata(IN id INT)
BEGIN
    SELECT m.* FROM content_metadata m WHERE m.id = id;
END //

DROP PROCEDURE IF EXISTS adminContentRating_AddContentRating //
CREATE PROCEDURE adminContentRating_AddContentRating(IN enabled TINYINT(1), IN contentTypeId INT, IN contentId INT,
    IN rating DECIMAL(9,4), IN siteId INT, IN ratingCount INT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO content_rating (created, modified, enabled, site_id, content_type_id, content_id, rating, rating_count)
    VALUES (created, created, enabled, siteId, contentTypeId, contentId, rating, ratingCount);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminContentRating_UpdateContentRating //
CREATE PROCEDURE adminContentRating_UpdateContentRating(IN id INT, IN enabled TINYINT(1), IN contentTypeId INT,
    IN contentId INT, IN rating DECIMAL(9,4), IN siteId INT, IN ratingCount INT, OUT modified DATETIME)
BEGIN
    SET modified = NOW();
    UPDATE content_rating r SET r.modified = modified, r.enabled = enabled, r.content_type_id = contentTypeId,
        r.content_id = contentId, r.rating = rating, r.site_id = siteId, r.rating_count = ratingCount
    WHERE r.id = id;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetContentRatingByContentTypeIdContentIdSiteId //
CREATE PROCEDURE publicPlatform_GetContentRatingByContentTypeIdContentIdSiteId(IN siteId INT, IN contentTypeId INT, IN contentId INT)
BEGIN
    SELECT r.* FROM content_rating r
    WHERE r.site_id = siteId AND r.content_type_id = contentTypeId AND r.content_id = contentId
    ORDER BY r.id LIMIT 1;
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

-- 5. Categories, sub-homes, tags and taxonomy

DROP PROCEDURE IF EXISTS adminProduct_AddCategory //
CREATE PROCEDURE adminProduct_AddCategory(IN enabled TINYINT(1), IN siteId INT, IN categoryName VARCHAR(255),
    IN categoryTypeId INT, IN description TEXT, IN shortName VARCHAR(255), IN specification TEXT,
    IN isSearchCategory TINYINT(1), IN isDisplayed TINYINT(1), IN matrixType INT, IN productCount INT,
    IN autoGenerated TINYINT(1), IN hidden TINYINT(1), IN hasImage TINYINT(1), IN urlId INT, IN sort_order INT,
    OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO category (created, modified, enabled, site_id, category_name, category_type_id, description, short_name,
        specification, is_search_category, is_displayed, matrix_type, product_count, auto_generated, hidden, has_image,
        url_id, sort_order)
    VALUES (created, created, enabled, siteId, categoryName, categoryTypeId, description, COALESCE(shortName, ''),
        specification, isSearchCategory, isDisplayed, matrixType, productCount, autoGenerated, hidden, hasImage,
        urlId, sort_order);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminProduct_AddCategoryBranch //
CREATE PROCEDURE adminProduct_AddCategoryBranch(IN enabled TINYINT(1), IN categoryId INT, IN subCategoryId INT,
    IN categoryBranchTypeId INT, IN displayName VARCHAR(255), IN displayInDigestView TINYINT(1), IN sortOrder INT,
    IN hidden TINYINT(1), IN jumpPageDisplayName VARCHAR(255), OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO category_branch (created, modified, enabled, category_id, sub_category_id, category_branch_type_id,
        display_name, display_in_digest_view, hidden, sort_order, jump_page_display_name)
    VALUES (created, created, enabled, categoryId, subCategoryId, categoryBranchTypeId,
        COALESCE(displayName, ''), displayInDigestView, hidden, sortOrder, COALESCE(jumpPageDisplayName, ''));
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminProduct_AddCategoryParameter //
CREATE PROCEDURE adminProduct_AddCategoryParameter(IN enabled TINYINT(1), IN categoryId INT, IN parameterTypeId INT,
    IN categoryParameterValue TEXT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO category_parameter (created, modified, enabled, category_id, parameter_type_id, category_parameter_value)
    VALUES (created, created, enabled, categoryId, parameterTypeId, categoryParameterValue);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS publicTag_AddContentTag //
CREATE PROCEDURE publicTag_AddContentTag(IN enabled TINYINT(1), IN contentTypeId INT, IN contentId INT, IN siteId INT,
    OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO content_tag (created, modified, enabled, site_id, content_type_id, content_id)
    VALUES (created, created, enabled, siteId, contentTypeId, contentId);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS publicTag_AddTag //
CREATE PROCEDURE publicTag_AddTag(IN enabled TINYINT(1), IN ContentTagId INT, IN tagName VARCHAR(255), IN userId INT,
    IN isPublicUser TINYINT(1), OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO tag (created, modified, enabled, content_tag_id, tag, user_id, is_public_user)
    VALUES (created, created, enabled, ContentTagId, tagName, userId, isPublicUser);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS publicTag_GetTagByContentTagIdList //
CREATE PROCEDURE publicTag_GetTagByContentTagIdList(IN contentTagId INT)
BEGIN
    SELECT t.* FROM tag t WHERE t.content_tag_id = contentTagId ORDER BY t.id;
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

DELIMITER ;

-- ==== Core on MariaDB: users, settings, site set-up, locations, scheduler ====
-- Procedures: procedure -> DAO method (service method) -> job
--   (jobs: 1 users and roles, 2 application settings, 3 set up a site, 4 locations, 8 scheduler and tasks)
--   adminUser_AddUser / adminUser_UpdateUser   -> UserDao.Save (UserService.SaveUser)                                -> 1
--   adminUser_AddUserRole                      -> UserRoleDao.Save (UserService.SaveUser(user, userRoles))           -> 1
--   publicUser_AddPublicUser                   -> PublicUserDao.Save (UserService.SavePublicUser; then
--                                                 AuthenticatePublicUserWithHMACHash reads it back by id)            -> 1
--   adminApplication_AddApplicationSetting / adminApplication_UpdateApplicationSetting
--                                              -> ApplicationSettingDao.Save (ApplicationService.SaveApplicationSetting) -> 2
--   adminPlatform_AddSite / adminPlatform_UpdateSite -> SiteDao.Save (SiteService.SaveSite; PageService.SavePageInformation
--                                                 sets the home page)                                                -> 3
--   adminPlatform_AddHttpAlias                 -> HttpAliasDao.Save (SiteService.SaveSite: SaveHttpAliasCollection)  -> 3
--   adminPlatform_AddSiteParameter             -> SiteParameterDao.Save (SiteService.SaveSite: SaveSiteParameterCollection) -> 3
--   adminPlatform_AddPage                      -> PageDao.Save (PageService.SavePageInformation)                     -> 3
--   adminPlatform_AddPageParameter             -> PageParameterDao.Save (PageService.SavePageParameters)             -> 3
--   adminPlatform_AddFixedUrl / adminPlatform_UpdateFixedUrl -> FixedUrlDao.Save (FixedUrlService.SaveFixedUrl,
--                                                 SiteService.SaveFixedUrl from SavePageInformation)                 -> 3
--   adminPlatform_AddModuleInstance            -> ModuleInstanceDao.Save (ModuleService.SaveModuleInstance)          -> 3
--   adminPlatform_AddModuleInstanceSetting     -> ModuleInstanceSettingDao.Save (ModuleService.SaveModuleInstanceSettings) -> 3
--   adminPlatform_AddLegacyFixedUrl            -> LegacyFixedUrlDao.Save (FixedUrlService.SaveFixedUrl of a changed URL) -> 3
--   SiteService.CreateNewSite (a site from a template file) also reaches, besides the above:
--   adminAction_AddAction                      -> ActionDao.Save (LeadService.SaveLeadTypesForNewSite)               -> 3
--   adminPlatform_GetPredefinedPageByName      -> PredefinedPageDao.GetPredefinedPage (the template's pages)        -> 3
--   adminModule_GetModuleByControlNameDetail   -> ModuleDao.GetModule(controlName) (the template's modules)         -> 3
--   adminModule_GetModuleInstanceBySiteIdList  -> ModuleInstanceDao.GetSiteModuleInstances (common modules of pages) -> 3
--   adminPlatform_AddPageCommonModuleInstance  -> PageCommonModuleInstanceDao.Save (the template's page common modules) -> 3
--   adminProduct_AddSpecificationType          -> SpecificationTypeDao.Save (ProductService.SaveDescriptionSpecificationType,
--                                                 SaveSeoDescriptionSpecificationType)                               -> 3
--   adminRegion_AddRegion / adminRegion_UpdateRegion -> RegionDao.Save (LocationService.SaveRegionInformation)       -> 4
--   adminRegion_GetRegionDetail                -> RegionDao.GetById (LocationService.GetRegion)                      -> 4
--   adminRegion_DeleteRegionLocationByRegionId -> RegionLocationDao.DeleteRegionLocationsForRegion (SaveRegionInformation) -> 4
--   adminRegion_AddRegionLocation              -> RegionLocationDao.Save (SaveRegionInformation)                     -> 4
--   AdminRegions_GetRegionLocationsByRegionId  -> RegionLocationDao.GetRegionLocationCollectionByRegionId
--                                                 (LocationService.GetLocationsForRegionId)                          -> 4
--   publicPlatform_GetCountryList              -> CountryDao.GetCountryCollection (LocationService.GetCountries)     -> 4
--   adminScheduler_AddTask / adminScheduler_UpdateTask / adminScheduler_GetTaskDetail -> TaskDao.Save, GetById
--                                                 (SchedulerService.SaveTaskInformation, UpdateTaskInformation)     -> 8
--   adminScheduler_AddTaskSetting              -> TaskSettingDao.Save (SaveTaskInformation)                          -> 8
--   adminScheduler_GetTaskSettingByTaskIdList  -> TaskSettingDao.GetTaskSettings (SchedulerService.GetTaskSettings) -> 8
--   adminScheduler_AddTrigger                  -> TriggerDao.Save (SaveTaskInformation)                              -> 8
--   adminScheduler_AddTriggerSetting           -> TriggerSettingDao.Save (SaveTaskInformation)                       -> 8
--   adminScheduler_GetTriggerSettingByTriggerIdList -> TriggerSettingDao.GetTriggerSettings (GetTriggerSettingCollection) -> 8
--   adminScheduler_GetTaskBySiteIdStartIndexEndIndexTaskTypeTaskNameList -> TaskDao.GetTasks (SchedulerService.GetTaskList) -> 8
--   adminScheduler_GetTriggerByTaskIdList      -> TriggerDao.GetTriggers (SchedulerService.GetTriggersByTaskId)      -> 8
--   adminScheduler_AddTaskHistory              -> TaskHistoryDao.Save (SchedulerService.UpdateTaskInformation)       -> 8
--   adminScheduler_GetTaskHistoryByTaskIdLastSuccessfullStartTimeDetail -> TaskHistoryDao.GetLastSuccessfullyExecutedTaskHistory
--                                                 (SchedulerService.GetLastSuccessfullyExecutedTaskHistory)          -> 8
--   (MariaDB names are at most 64 characters: GenericDatabase calls the two longer names above by their first 64,
--    adminScheduler_GetTaskBySiteIdStartIndexEndIndexTaskTyp_89edee1d and ..._GetTaskHistoryByTaskIdLastSuccessfullStartTimeDet)
--   adminScheduler_DeleteTriggerSettingBySiteIdList, adminScheduler_DeleteTaskHistoryBySiteIdList,
--   adminScheduler_DeleteTriggerBySiteIdList, adminScheduler_DeleteTaskSettingBySiteIdList,
--   adminScheduler_DeleteTaskBySiteIdList      -> the DAOs' DeleteXBySiteId (TaskService.ResetTasks)                 -> 8

CREATE TABLE IF NOT EXISTS predefined_page (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    page_name VARCHAR(255) NOT NULL
);

-- lead actions of a site (ActionDao); LeadService.SaveLeadTypesForNewSite writes a new site's four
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

CREATE TABLE IF NOT EXISTS specification_type (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    spec_type VARCHAR(255) NOT NULL,
    validation_expression VARCHAR(1000) NOT NULL DEFAULT '',
    site_id INT NOT NULL,
    search_enabled TINYINT(1) NOT NULL DEFAULT 0,
    is_visible TINYINT(1) NOT NULL DEFAULT 0,
    is_expanded_view TINYINT(1) NOT NULL DEFAULT 0,
    display_empty TINYINT(1) NOT NULL DEFAULT 0,
    auto_truncate_elastic_search TINYINT(1) NOT NULL DEFAULT 0,
    KEY ix_specification_type_site (site_id)
);

CREATE TABLE IF NOT EXISTS region_location (
    id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    created DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    modified DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
    enabled TINYINT(1) NOT NULL DEFAULT 1,
    region_id INT NOT NULL,
    location_id INT NOT NULL,
    KEY ix_region_location_region (region_id)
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

DELIMITER //

-- 1 users and roles --------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS adminUser_AddUser //
CREATE PROCEDURE adminUser_AddUser(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1), IN aspNetUserId CHAR(36),
    IN firstName VARCHAR(255), IN lastName VARCHAR(255), IN salutationId INT, IN emailHtml TINYINT(1),
    IN isSupperUser TINYINT(1), IN userStatusTypeId INT, IN countryId INT, IN twoFactorEnabled TINYINT(1))
BEGIN
    SET created = NOW();
    INSERT INTO admin_user (created, modified, enabled, aspnet_user_id, first_name, last_name, salutation_id, email_html,
        is_supper_user, user_status_type_id, country_id, two_factor_enabled)
    VALUES (created, created, enabled, aspNetUserId, firstName, lastName, salutationId, emailHtml,
        isSupperUser, userStatusTypeId, countryId, twoFactorEnabled);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminUser_UpdateUser //
CREATE PROCEDURE adminUser_UpdateUser(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN aspNetUserId CHAR(36),
    IN firstName VARCHAR(255), IN lastName VARCHAR(255), IN salutationId INT, IN emailHtml TINYINT(1),
    IN isSupperUser TINYINT(1), IN userStatusTypeId INT, IN countryId INT, IN twoFactorEnabled TINYINT(1))
BEGIN
    SET modified = NOW();
    UPDATE admin_user u SET u.modified = modified, u.enabled = enabled, u.aspnet_user_id = aspNetUserId,
        u.first_name = firstName, u.last_name = lastName, u.salutation_id = salutationId, u.email_html = emailHtml,
        u.is_supper_user = isSupperUser, u.user_status_type_id = userStatusTypeId, u.country_id = countryId,
        u.two_factor_enabled = twoFactorEnabled
    WHERE u.id = id;
END //

DROP PROCEDURE IF EXISTS adminUser_AddUserRole //
CREATE PROCEDURE adminUser_AddUserRole(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1), IN userId INT, IN roleId INT,
    IN siteId INT)
BEGIN
    SET created = NOW();
    INSERT INTO user_role (created, modified, enabled, user_id, role_id, site_id)
    VALUES (created, created, enabled, userId, roleId, siteId);
    SET id = LAST_INSERT_ID();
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

-- 2 application settings ---------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS adminApplication_AddApplicationSetting //
CREATE PROCEDURE adminApplication_AddApplicationSetting(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1),
    IN name VARCHAR(255), IN value TEXT)
BEGIN
    SET created = NOW();
    INSERT INTO application_setting (created, modified, enabled, name, value) VALUES (created, created, enabled, name, value);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminApplication_UpdateApplicationSetting //
CREATE PROCEDURE adminApplication_UpdateApplicationSetting(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1),
    IN name VARCHAR(255), IN value TEXT)
BEGIN
    SET modified = NOW();
    UPDATE application_setting a SET a.modified = modified, a.enabled = enabled, a.name = name, a.value = value
    WHERE a.id = id;
END //

-- 3 set up a site ---------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS adminPlatform_AddSite //
CREATE PROCEDURE adminPlatform_AddSite(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1), IN siteName VARCHAR(255),
    IN homepageId INT, IN themeName VARCHAR(255), IN mediaUrl VARCHAR(255), IN headerImage VARCHAR(255), IN siteTypeId INT,
    IN code VARCHAR(50), IN isHttps TINYINT(1))
BEGIN
    SET created = NOW();
    INSERT INTO site (created, modified, enabled, site_name, homepage_id, theme_name, media_url, header_image, site_type_id,
        code, is_https)
    VALUES (created, created, enabled, siteName, homepageId, IFNULL(themeName, ''), IFNULL(mediaUrl, ''),
        IFNULL(headerImage, ''), siteTypeId, code, isHttps);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminPlatform_UpdateSite //
CREATE PROCEDURE adminPlatform_UpdateSite(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN siteName VARCHAR(255),
    IN homepageId INT, IN themeName VARCHAR(255), IN mediaUrl VARCHAR(255), IN headerImage VARCHAR(255), IN siteTypeId INT,
    IN code VARCHAR(50), IN isHttps TINYINT(1))
BEGIN
    SET modified = NOW();
    UPDATE site s SET s.modified = modified, s.enabled = enabled, s.site_name = siteName, s.homepage_id = homepageId,
        s.theme_name = IFNULL(themeName, ''), s.media_url = IFNULL(mediaUrl, ''), s.header_image = IFNULL(headerImage, ''),
        s.site_type_id = siteTypeId, s.code = code, s.is_https = isHttps
    WHERE s.id = id;
END //

DROP PROCEDURE IF EXISTS adminPlatform_AddHttpAlias //
CREATE PROCEDURE adminPlatform_AddHttpAlias(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1), IN siteId INT,
    IN httpAliasName VARCHAR(255), IN isPrimary TINYINT(1))
BEGIN
    SET created = NOW();
    INSERT INTO http_alias (created, modified, enabled, site_id, http_alias_name, is_primary)
    VALUES (created, created, enabled, siteId, httpAliasName, isPrimary);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminPlatform_AddSiteParameter //
CREATE PROCEDURE adminPlatform_AddSiteParameter(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1), IN siteId INT,
    IN parameterTypeId INT, IN siteParameterValue TEXT)
BEGIN
    SET created = NOW();
    INSERT INTO site_parameter (created, modified, enabled, site_id, parameter_type_id, site_parameter_value)
    VALUES (created, created, enabled, siteId, parameterTypeId, siteParameterValue);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminPlatform_AddPage //
CREATE PROCEDURE adminPlatform_AddPage(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1), IN siteId INT,
    IN predefinedPageId INT, IN parentPageId INT, IN pageName VARCHAR(255), IN pageTitle VARCHAR(255),
    IN pageTitlePrefix VARCHAR(255), IN pageTitleSuffix VARCHAR(255), IN descriptionPrefix VARCHAR(255),
    IN descriptionSuffix VARCHAR(255), IN keywords VARCHAR(1000), IN templateName VARCHAR(255), IN hidden TINYINT(1),
    IN sortOrder INT, IN navigable TINYINT(1), IN logInToView TINYINT(1), IN navigationTitle VARCHAR(255),
    IN defaultTitlePrefix VARCHAR(255))
BEGIN
    SET created = NOW();
    INSERT INTO page (created, modified, enabled, site_id, predefined_page_id, parent_page_id, page_name, page_title,
        page_title_prefix, page_title_suffix, description_prefix, description_suffix, keywords, template_name, hidden,
        sort_order, navigable, log_in_to_view, navigation_title, default_title_prefix)
    VALUES (created, created, enabled, siteId, predefinedPageId, parentPageId, pageName, IFNULL(pageTitle, ''),
        IFNULL(pageTitlePrefix, ''), IFNULL(pageTitleSuffix, ''), IFNULL(descriptionPrefix, ''),
        IFNULL(descriptionSuffix, ''), IFNULL(keywords, ''), IFNULL(templateName, ''), hidden, sortOrder, navigable,
        logInToView, IFNULL(navigationTitle, ''), IFNULL(defaultTitlePrefix, ''));
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminPlatform_AddPageParameter //
CREATE PROCEDURE adminPlatform_AddPageParameter(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1), IN pageId INT,
    IN parameterTypeId INT, IN parameterValue TEXT)
BEGIN
    SET created = NOW();
    INSERT INTO page_parameter (created, modified, enabled, page_id, parameter_type_id, parameter_value)
    VALUES (created, created, enabled, pageId, parameterTypeId, parameterValue);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminPlatform_AddFixedUrl //
CREATE PROCEDURE adminPlatform_AddFixedUrl(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1), IN fixedUrl VARCHAR(255),
    IN siteId INT, IN pageId INT, IN contentTypeId INT, IN contentId INT, IN queryString VARCHAR(1000),
    IN includeInSitemap TINYINT(1))
BEGIN
    SET created = NOW();
    INSERT INTO fixed_url (created, modified, enabled, fixed_url, site_id, page_id, content_type_id, content_id, query_string,
        include_in_sitemap)
    VALUES (created, created, enabled, fixedUrl, siteId, pageId, contentTypeId, contentId, IFNULL(queryString, ''),
        includeInSitemap);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminPlatform_UpdateFixedUrl //
CREATE PROCEDURE adminPlatform_UpdateFixedUrl(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN fixedUrl VARCHAR(255),
    IN siteId INT, IN pageId INT, IN contentTypeId INT, IN contentId INT, IN queryString VARCHAR(1000),
    IN includeInSitemap TINYINT(1))
BEGIN
    SET modified = NOW();
    UPDATE fixed_url f SET f.modified = modified, f.enabled = enabled, f.fixed_url = fixedUrl, f.site_id = siteId,
        f.page_id = pageId, f.content_type_id = contentTypeId, f.content_id = contentId,
        f.query_string = IFNULL(queryString, ''), f.include_in_sitemap = includeInSitemap
    WHERE f.id = id;
END //

DROP PROCEDURE IF EXISTS adminPlatform_AddLegacyFixedUrl //
CREATE PROCEDURE adminPlatform_AddLegacyFixedUrl(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1), IN fixedUrlId INT,
    IN legacyFixedUrl VARCHAR(255), IN queryString VARCHAR(1000))
BEGIN
    SET created = NOW();
    INSERT INTO legacy_fixed_url (created, modified, enabled, fixed_url_id, legacy_fixed_url, query_string)
    VALUES (created, created, enabled, fixedUrlId, legacyFixedUrl, IFNULL(queryString, ''));
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminPlatform_AddModuleInstance //
CREATE PROCEDURE adminPlatform_AddModuleInstance(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1), IN siteId INT,
    IN pageId INT, IN moduleId INT, IN title VARCHAR(255), IN titleLinkUrl VARCHAR(1000), IN pane VARCHAR(255),
    IN sortOrder INT, IN customCssClass VARCHAR(255), IN parentModuleInstanceId INT)
BEGIN
    SET created = NOW();
    INSERT INTO module_instance (created, modified, enabled, site_id, page_id, module_id, title, title_link_url, pane,
        sort_order, custom_css_class, parent_module_instance_id)
    VALUES (created, created, enabled, siteId, pageId, moduleId, IFNULL(title, ''), IFNULL(titleLinkUrl, ''),
        IFNULL(pane, ''), sortOrder, IFNULL(customCssClass, ''), parentModuleInstanceId);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminPlatform_AddModuleInstanceSetting //
CREATE PROCEDURE adminPlatform_AddModuleInstanceSetting(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1),
    IN ModuleInstanceId INT, IN Name VARCHAR(255), IN Value TEXT)
BEGIN
    SET created = NOW();
    INSERT INTO module_instance_setting (created, modified, enabled, module_instance_id, name, value)
    VALUES (created, created, enabled, ModuleInstanceId, Name, Value);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminPlatform_GetPredefinedPageByName //
CREATE PROCEDURE adminPlatform_GetPredefinedPageByName(IN pageName VARCHAR(255))
BEGIN
    SELECT p.* FROM predefined_page p WHERE p.page_name = pageName ORDER BY p.id;
END //

DROP PROCEDURE IF EXISTS adminModule_GetModuleByControlNameDetail //
CREATE PROCEDURE adminModule_GetModuleByControlNameDetail(IN controlName VARCHAR(255))
BEGIN
    SELECT m.* FROM module m WHERE m.usercontrol_name = controlName ORDER BY m.id;
END //

DROP PROCEDURE IF EXISTS adminModule_GetModuleInstanceBySiteIdList //
CREATE PROCEDURE adminModule_GetModuleInstanceBySiteIdList(IN siteId INT)
BEGIN
    -- the site's common module instances: those on no page
    SELECT m.* FROM module_instance m WHERE m.site_id = siteId AND m.page_id IS NULL ORDER BY m.sort_order, m.id;
END //

DROP PROCEDURE IF EXISTS adminPlatform_AddPageCommonModuleInstance //
CREATE PROCEDURE adminPlatform_AddPageCommonModuleInstance(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1),
    IN pageId INT, IN moduleInstanceId INT, IN sortOrder INT, IN deleted TINYINT(1))
BEGIN
    SET created = NOW();
    INSERT INTO page_common_module_instance (created, modified, enabled, page_id, module_instance_id, sort_order, deleted)
    VALUES (created, created, enabled, pageId, moduleInstanceId, sortOrder, deleted);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminAction_AddAction //
CREATE PROCEDURE adminAction_AddAction(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1), IN siteId INT,
    IN actionType INT, IN name VARCHAR(255), IN title VARCHAR(255), IN landingPageId INT, IN alternateLinkText VARCHAR(255))
BEGIN
    SET created = NOW();
    INSERT INTO action (created, modified, enabled, site_id, action_type, name, title, landing_page_id, alternate_link_text)
    VALUES (created, created, enabled, siteId, actionType, name, IFNULL(title, ''), landingPageId, IFNULL(alternateLinkText, ''));
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminProduct_AddSpecificationType //
CREATE PROCEDURE adminProduct_AddSpecificationType(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1),
    IN specificationType VARCHAR(255), IN validationExpression VARCHAR(1000), IN siteId INT, IN searchEnabled TINYINT(1),
    IN isVisible INT, IN isExpandedView TINYINT(1), IN displayEmpty TINYINT(1), IN autoTruncateElasticSearch TINYINT(1))
BEGIN
    SET created = NOW();
    INSERT INTO specification_type (created, modified, enabled, spec_type, validation_expression, site_id, search_enabled,
        is_visible, is_expanded_view, display_empty, auto_truncate_elastic_search)
    VALUES (created, created, enabled, specificationType, IFNULL(validationExpression, ''), siteId, searchEnabled,
        isVisible, isExpandedView, displayEmpty, autoTruncateElasticSearch);
    SET id = LAST_INSERT_ID();
END //

-- 4 locations --------------------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS adminRegion_AddRegion //
CREATE PROCEDURE adminRegion_AddRegion(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1), IN siteId INT,
    IN name VARCHAR(255), IN type INT, IN flag1 BIGINT, IN flag2 BIGINT, IN flag3 BIGINT, IN flag4 BIGINT,
    IN description TEXT)
BEGIN
    SET created = NOW();
    INSERT INTO region (created, modified, enabled, site_id, name, type, flag1, flag2, flag3, flag4, description)
    VALUES (created, created, enabled, siteId, name, type, flag1, flag2, flag3, flag4, description);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminRegion_UpdateRegion //
CREATE PROCEDURE adminRegion_UpdateRegion(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN siteId INT,
    IN name VARCHAR(255), IN type INT, IN flag1 BIGINT, IN flag2 BIGINT, IN flag3 BIGINT, IN flag4 BIGINT,
    IN description TEXT)
BEGIN
    SET modified = NOW();
    UPDATE region r SET r.modified = modified, r.enabled = enabled, r.site_id = siteId, r.name = name, r.type = type,
        r.flag1 = flag1, r.flag2 = flag2, r.flag3 = flag3, r.flag4 = flag4, r.description = description
    WHERE r.id = id;
END //

DROP PROCEDURE IF EXISTS adminRegion_GetRegionDetail //
CREATE PROCEDURE adminRegion_GetRegionDetail(IN id INT)
BEGIN
    SELECT r.* FROM region r WHERE r.id = id;
END //

DROP PROCEDURE IF EXISTS adminRegion_DeleteRegionLocationByRegionId //
CREATE PROCEDURE adminRegion_DeleteRegionLocationByRegionId(IN regionId INT)
BEGIN
    DELETE rl FROM region_location rl WHERE rl.region_id = regionId;
END //

DROP PROCEDURE IF EXISTS adminRegion_AddRegionLocation //
CREATE PROCEDURE adminRegion_AddRegionLocation(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1), IN regionId INT,
    IN locationId INT)
BEGIN
    SET created = NOW();
    INSERT INTO region_location (created, modified, enabled, region_id, location_id)
    VALUES (created, created, enabled, regionId, locationId);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS AdminRegions_GetRegionLocationsByRegionId //
CREATE PROCEDURE AdminRegions_GetRegionLocationsByRegionId(IN regionId INT)
BEGIN
    SELECT rl.* FROM region_location rl WHERE rl.region_id = regionId ORDER BY rl.id;
END //

DROP PROCEDURE IF EXISTS publicPlatform_GetCountryList //
CREATE PROCEDURE publicPlatform_GetCountryList()
BEGIN
    SELECT c.* FROM country c ORDER BY c.country_name, c.id;
END //

-- 8 scheduler and tasks ----------------------------------------------------------------------------

DROP PROCEDURE IF EXISTS adminScheduler_AddTask //
CREATE PROCEDURE adminScheduler_AddTask(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1), IN taskName VARCHAR(255),
    IN siteId INT, IN lastRunTime DATETIME, IN status VARCHAR(1000), IN taskType INT, IN notificationEmails VARCHAR(1000),
    IN emailNotificationSetting INT)
BEGIN
    SET created = NOW();
    INSERT INTO task (created, modified, enabled, task_name, site_id, last_run_time, status, task_type, notification_emails,
        email_notification_setting)
    VALUES (created, created, enabled, taskName, siteId, lastRunTime, IFNULL(status, ''), taskType,
        IFNULL(notificationEmails, ''), emailNotificationSetting);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminScheduler_UpdateTask //
CREATE PROCEDURE adminScheduler_UpdateTask(IN id INT, OUT modified DATETIME, IN enabled TINYINT(1), IN taskName VARCHAR(255),
    IN siteId INT, IN lastRunTime DATETIME, IN status VARCHAR(1000), IN taskType INT, IN notificationEmails VARCHAR(1000),
    IN emailNotificationSetting INT)
BEGIN
    SET modified = NOW();
    UPDATE task t SET t.modified = modified, t.enabled = enabled, t.task_name = taskName, t.site_id = siteId,
        t.last_run_time = lastRunTime, t.status = IFNULL(status, ''), t.task_type = taskType,
        t.notification_emails = IFNULL(notificationEmails, ''), t.email_notification_setting = emailNotificationSetting
    WHERE t.id = id;
END //

DROP PROCEDURE IF EXISTS adminScheduler_GetTaskDetail //
CREATE PROCEDURE adminScheduler_GetTaskDetail(IN id INT)
BEGIN
    SELECT t.* FROM task t WHERE t.id = id;
END //

DROP PROCEDURE IF EXISTS adminScheduler_AddTaskSetting //
CREATE PROCEDURE adminScheduler_AddTaskSetting(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1), IN taskId INT,
    IN settingName VARCHAR(255), IN settingValue TEXT)
BEGIN
    SET created = NOW();
    INSERT INTO task_setting (created, modified, enabled, task_id, setting_name, setting_value)
    VALUES (created, created, enabled, taskId, settingName, settingValue);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminScheduler_GetTaskSettingByTaskIdList //
CREATE PROCEDURE adminScheduler_GetTaskSettingByTaskIdList(IN taskId INT)
BEGIN
    SELECT s.* FROM task_setting s WHERE s.task_id = taskId ORDER BY s.id;
END //

DROP PROCEDURE IF EXISTS adminScheduler_AddTrigger //
CREATE PROCEDURE adminScheduler_AddTrigger(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1), IN taskId INT,
    IN triggerName VARCHAR(255), IN triggerType INT)
BEGIN
    SET created = NOW();
    INSERT INTO `trigger` (created, modified, enabled, task_id, trigger_name, trigger_type)
    VALUES (created, created, enabled, taskId, triggerName, triggerType);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminScheduler_AddTriggerSetting //
CREATE PROCEDURE adminScheduler_AddTriggerSetting(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1), IN triggerId INT,
    IN settingName VARCHAR(255), IN settingValue TEXT)
BEGIN
    SET created = NOW();
    INSERT INTO trigger_setting (created, modified, enabled, trigger_id, setting_name, setting_value)
    VALUES (created, created, enabled, triggerId, settingName, settingValue);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminScheduler_GetTriggerSettingByTriggerIdList //
CREATE PROCEDURE adminScheduler_GetTriggerSettingByTriggerIdList(IN triggerId INT)
BEGIN
    SELECT s.* FROM trigger_setting s WHERE s.trigger_id = triggerId ORDER BY s.id;
END //

DROP PROCEDURE IF EXISTS adminScheduler_GetTaskBySiteIdStartIndexEndIndexTaskTyp_89edee1d //
CREATE PROCEDURE adminScheduler_GetTaskBySiteIdStartIndexEndIndexTaskTyp_89edee1d(IN siteId INT, IN startIndex INT,
    IN endIndex INT, IN taskTypeId INT, IN taskStatus INT, IN taskName VARCHAR(255), OUT totalCount INT)
BEGIN
    -- rows startIndex..endIndex (1-based, inclusive) of the matching tasks by name; a task's status is the
    -- status code of its latest run; null filters match every task
    DROP TEMPORARY TABLE IF EXISTS tmp_task_page;
    CREATE TEMPORARY TABLE tmp_task_page AS
        SELECT t.id, ROW_NUMBER() OVER (ORDER BY t.task_name, t.id) AS row_num
        FROM task t
        WHERE (siteId IS NULL OR t.site_id = siteId)
          AND (taskTypeId IS NULL OR t.task_type = taskTypeId)
          AND (taskName IS NULL OR taskName = '' OR t.task_name LIKE CONCAT('%', taskName, '%'))
          AND (taskStatus IS NULL OR taskStatus = (SELECT h.status_code FROM task_history h WHERE h.task_id = t.id
                                                   ORDER BY h.start_time DESC, h.id DESC LIMIT 1));
    SELECT COUNT(*) INTO totalCount FROM tmp_task_page;
    SELECT t.* FROM task t JOIN tmp_task_page p ON p.id = t.id
    WHERE p.row_num BETWEEN startIndex AND endIndex
    ORDER BY p.row_num;
    DROP TEMPORARY TABLE tmp_task_page;
END //

DROP PROCEDURE IF EXISTS adminScheduler_GetTriggerByTaskIdList //
CREATE PROCEDURE adminScheduler_GetTriggerByTaskIdList(IN taskId INT)
BEGIN
    SELECT g.* FROM `trigger` g WHERE g.task_id = taskId ORDER BY g.id;
END //

DROP PROCEDURE IF EXISTS adminScheduler_AddTaskHistory //
CREATE PROCEDURE adminScheduler_AddTaskHistory(OUT id INT, OUT created DATETIME, IN enabled TINYINT(1), IN taskId INT,
    IN triggerId INT, IN startTime DATETIME, IN endTime DATETIME, IN status VARCHAR(1000), IN statusMessage TEXT,
    IN statusCode INT)
BEGIN
    SET created = NOW();
    INSERT INTO task_history (created, modified, enabled, task_id, trigger_id, start_time, end_time, status, status_message,
        status_code)
    VALUES (created, created, enabled, taskId, triggerId, startTime, endTime, IFNULL(status, ''), statusMessage, statusCode);
    SET id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS adminScheduler_GetTaskHistoryByTaskIdLastSuccessfullSta_5535ff5c //
CREATE PROCEDURE adminScheduler_GetTaskHistoryByTaskIdLastSuccessfullSta_5535ff5c(IN taskId INT)
BEGIN
    -- the latest run with TaskStatusCode.Success (1)
    SELECT h.* FROM task_history h WHERE h.task_id = taskId AND h.status_code = 1
    ORDER BY h.start_time DESC, h.id DESC LIMIT 1;
END //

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

DELIMITER ;

-- ==== Core on MariaDB: search options, site search, forums, exhibitions, ads, analytics ====
-- Procedures: procedure -> DAO method (service method) -> job (jobs: 6 guided browse and search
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

DROP PROCEDURE IF EXISTS adminSearchCategory_AddSearchOptionRedirect //
CREATE PROCEDURE adminSearchCategory_AddSearchOptionRedirect(IN enabled TINYINT(1), IN sourceOptionId INT,
    IN destinationOptionId INT, OUT id INT, OUT created DATETIME)
BEGIN
    SET created = NOW();
    INSERT INTO search_option_redirect (created, modified, enabled, source_option_id, destination_option_id)
    VALUES (created, created, enabled, sourceOptionId, destinationOptionId);
    SET id = LAST_INSERT_ID();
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

DELIMITER ;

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

-- category tree: category_id is the parent, sub_category_id the child; a row is a CategoryBranch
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

DROP PROCEDURE IF EXISTS adminProduct_GetProductCategoryByProductIdList //
CREATE PROCEDURE adminProduct_GetProductCategoryByProductIdList(IN productId INT)
BEGIN
    SELECT pc.* FROM product_to_category pc WHERE pc.product_id = productId ORDER BY pc.id;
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

-- ==== Lead capture, e-mail, bulk e-mail campaigns, data reset ====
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

-- LeadDeployScheduleDao reads these column names as they are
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

DELIMITER //

DROP PROCEDURE IF EXISTS publicProduct_GetProductByProductIdStringList //
CREATE PROCEDURE publicProduct_GetProductByProductIdStringList(IN productIds TEXT)
BEGIN
    -- productIds: comma-separated product ids
    SELECT p.* FROM product p WHERE FIND_IN_SET(p.id, REPLACE(productIds, ' ', '')) > 0 ORDER BY p.id;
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

-- ==== Products and vendors, Excel import and exports, bulk updates, product sync ====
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

-- category tree: category_id is the parent, sub_category_id the child
-- ProductVendor: a vendor (manufacturer or seller) of a product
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

DROP PROCEDURE IF EXISTS publicProduct_GetProductVendorByProductIdVendorIdDetail //
CREATE PROCEDURE publicProduct_GetProductVendorByProductIdVendorIdDetail(IN productId INT, IN vendorId INT)
BEGIN
    SELECT pv.* FROM product_to_vendor pv WHERE pv.product_id = productId AND pv.vendor_id = vendorId ORDER BY pv.id;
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

-- ==== Site delete ====
-- procedure -> DAO method (service method) -> job; all reached by SiteDeleteTransaction.Execute (job 9), in its order.
-- Its other procedures are in the sections above (tags, advertisements, content-to-content, leads, fields, campaigns,
-- schedules, scheduler, analytics, article comments, legacy fixed urls, files, content metadata, search options by group).
-- A procedure whose rows no table of the schema holds yet is "DO 0", as in the data-reset section; a name over 64 characters is
-- created as GenericDatabase calls it (LEFT(n, 55), '_', LEFT(MD5(n), 8)).
--   adminPage_DeleteContentMetadataPageBySiteId -> ContentMetadataPageDao.DeleteContentMetadataPageListBySiteId (PageService.DeleteContentMetadataPagesBySiteId)
--   adminAction_DeleteActionContentBySiteId -> ActionContentDao.DeleteActionContentBySiteId (LeadService.DeleteActionContentBySiteId)
--   adminActionUrl_DeleteActionUrlBySiteId -> ActionUrlDao.DeleteActionUrlsBySiteId (LeadService.DeleteActionUrlsBySiteId)
--   adminLocation_DeleteContentLocationBySiteIdList -> ContentLocationDao.DeleteContentLocations (LocationService.DeleteContentLocationBySiteId)
--   adminProduct_DeleteProductVendorPriceBySiteIdList -> ProductVendorPriceDao.DeleteProductVendorPriceBySiteIdList (ProductService.DeleteProductVendorPriceBySiteId)
--   adminProduct_DeleteProductVendorBySiteIdList -> ProductVendorDao.DeleteProductVendorListBySiteId (ProductService.DeleteProductVendorListBySiteId)
--   adminProduct_DeleteProductCategoryBySiteIdList -> ProductCategoryDao.DeleteProductCategoryListBySiteId (ProductService.DeleteProductCategoryListBySiteId)
--   adminProduct_DeleteProductToProductBySiteIdList -> ProductToProductDao.DeleteProductToProductBySiteIdList (ProductService.DeleteProductToProductBySiteId)
--   adminUser_DeletePublicUserFieldOptionBySiteIdList -> PublicUserFieldOptionDao.DeletePublicUserFieldOptions (UserService.DeletePublicUserFieldOptions)
--   publicUser_DeletePublicUserFieldBySiteIdList -> PublicUserFieldDao.DeletePublicUserFields (UserService.DeletePublicUserFields)
--   adminSearch_DeleteContentRelevancyBySiteId -> ContentRelevancyDao.DeleteContentRelevancyBySiteId (SearchService.DeleteContentRelevancyBySiteId)
--   adminSearch_DeleteProductCompletenessBySiteId -> ProductCompletenessDao.DeleteProductCompletenessBySiteId (ProductService.DeleteProductCompletenessBySiteId)
--   adminSearchCategory_DeleteSearchAspectContentsBySiteId -> CategorySearchAspectContentDao.DeleteSearchAspectContentsBySiteId (SearchCategoryService)
--   adminSearchCategory_DeleteSearchAspectsBySiteId -> CategorySearchAspectDao.DeleteSearchAspectsBySiteId (SearchCategoryService)
--   adminSearchCategory_DeleteProductSearchOptionsBySiteId -> ProductSearchOptionDao.DeleteProductSearchOptionsBySiteId (SearchCategoryService)
--   adminSearch_DeleteCategorySearchGroupSearchOptionsBySiteIdList -> CategorySearchGroupSearchOptionDao.DeleteCategorySearchGroupSearchOptionsBySiteId (SearchCategoryService)
--   adminSearch_DeleteGuidedBrowseSearchGroupSearchOptionsB_bd3cf498 -> GuidedBrowseSearchGroupSearchOptionDao.DeleteGuidedBrowseSearchGroupSearchOptionsBySiteId (SearchCategoryService) [adminSearch_DeleteGuidedBrowseSearchGroupSearchOptionsBySiteIdList]
--   adminSearch_DeleteGuidedBrowseSearchGroupsBySiteIdList -> GuidedBrowseSearchGroupDao.DeleteGuidedBrowseSearchGroupsBySiteId (SearchCategoryService)
--   adminSearch_DeleteGuidedBrowsesBySiteIdList -> GuidedBrowseDao.DeleteGuidedBrowsesBySiteId (SearchCategoryService)
--   adminSearch_DeleteFixedGuidedBrowsePermutationBySiteIdList -> FixedGuidedBrowsePermutationDao.DeleteFixedGuidedBrowsePermutationBySiteId (SearchCategoryService)
--   adminSearch_DeleteFixedGuidedBrowsesBySiteIdList -> FixedGuidedBrowseDao.DeleteFixedGuidedBrowsesBySiteId (SearchCategoryService)
--   adminSearchCategory_DeleteCategorySearchGroupsBySiteId -> CategorySearchGroupDao.DeleteCategorySearchGroupsBySiteId (SearchCategoryService)
--   adminSearchCategory_DeleteSearchOptionToSearchOptionsBySiteId -> SearchOptionToSearchOptionDao.DeleteSearchOptionToSearchOptionsBySiteId (SearchCategoryService)
--   adminSearchCategory_DeleteSearchOptionsBySiteId -> SearchOptionDao.DeleteSearchOptionsBySiteId (SearchCategoryService; search options hang on search groups, which no table holds)
--   adminSearchCategory_DeleteSearchGroupsBySiteId -> SearchGroupDao.DeleteSearchGroupsBySiteId (SearchCategoryService)
--   publicSearchCategory_GetSearchGroupsBySiteIdList -> SearchGroupDao.GetSearchGroupsBySiteId (SearchCategoryService.DeleteSearchGroupsBySiteId, DeleteSearchOptionsBySiteId)
--   adminSearch_DeleteSearchContentStatusBySiteId -> SearchContentStatusDao.DeleteSearchContentStatuses (SearchCategoryService)
--   adminProduct_DeleteProductMultimediaItemSettingBySiteIdList -> ProductMultimediaItemSettingDao.DeleteProductMultimediaItemSettingsBySiteId (ProductService)
--   adminProduct_DeleteProductMultimediaItemBySiteIdList -> ProductMultimediaItemDao.DeleteProductMultimediaItems (ProductService)
--   adminExhibition_DeleteExhibitionVendorSpecialBySiteIdList -> ExhibitionVendorSpecialDao.DeleteExhibitionVendorSpecialBySiteId (ExhibitionService)
--   adminExhibition_DeleteExhibitionCategoryToExhibitionVen_7961a409 -> ExhibitionCategoryToExhibitionVendorDao.DeleteExhibitionCategoryToExhibitionVendorBySiteId (ExhibitionService) [adminExhibition_DeleteExhibitionCategoryToExhibitionVendorBySiteIdList]
--   adminExhibition_DeleteExhibitionVendorBySiteIdList -> ExhibitionVendorDao.DeleteExhibitionVendorBySiteId (ExhibitionService)
--   adminExhibition_DeleteExhibitionCategoryBySiteIdList -> ExhibitionCategoryDao.DeleteExhibitionCategoryBySiteId (ExhibitionService)
--   adminExhibition_DeleteExhibitionBySiteIdList -> ExhibitionDao.DeleteExhibitionsBySiteId (ExhibitionService.DeleteExhibitionsBySiteId)
--   adminBulkEmail_DeleteEmailTemplatePaneBySiteIdList -> EmailTemplatePaneDao.DeleteEmailTemplatePanesBySiteId (BulkEmailService.DeleteEmailTemplatePanes)
--   adminBulkEmail_DeleteCampaignTypeEmailTemplateBySiteIdList -> CampaignTypeEmailTemplateDao.DeleteCampaignTypeEmailTemplateList (BulkEmailService)
--   adminBulkEmail_DeleteCampaignTypeContentGroupBySiteIdList -> CampaignTypeContentGroupDao.DeleteCampaignTypeContentGroupsBySiteId (BulkEmailService)
--   adminBulkEmail_DeleteBulkEmailTypeFieldBySiteIdList -> BulkEmailTypeFieldDao.DeleteBulkEmailTypeFieldBySiteId (BulkEmailService)
--   adminBulkEmail_DeleteBulkEmailListBySiteIdList -> BulkEmailListDao.DeleteBulkEmailList (BulkEmailService.DeleteBulkEmailLists)
--   adminBulkEmail_DeleteSegmentAdditionalEmailsBySiteIdList -> SegmentAdditionalEmailDao.DeleteSegmentAdditionalEmailsBySiteId (BulkEmailService)
--   adminBulkEmail_DeleteSegmentConditionsBySiteIdList -> SegmentConditionDao.DeleteSegmentConditionsBySiteId (BulkEmailService; conditions hang on segment fields, which no table holds)
--   adminBulkEmail_DeleteSegmentFieldsBySiteIdList -> SegmentFieldDao.DeleteSegmentFieldsBySiteId (BulkEmailService)
--   adminBulkEmail_DeleteSegmentsBySiteIdList -> SegmentDao.DeleteSegmentsBySiteId (BulkEmailService)
--   adminRegion_DeleteRegionLocationsBySiteId -> RegionLocationDao.DeleteRegionLocationsBySiteId (BulkEmailService.DeleteRegionLocationsBySiteId)
--   adminRegion_DeleteRegionsBySiteId -> RegionDao.DeleteRegionsBySiteId (BulkEmailService.DeleteRegionsBySiteId)
--   adminBulkEmail_DeleteEmailTemplateBySiteIdList -> EmailTemplateDao.DeleteEmailTemplateList (BulkEmailService.DeleteEmailTemplates)
--   adminBulkEmail_DeleteCampaignTypeBySiteIdList -> CampaignTypeDao.DeleteCampaignTypes (BulkEmailService.DeleteCampaignTypes)
--   adminBulkEmail_DeleteBulkEmailTypeBySiteIdList -> BulkEmailTypeDao.DeleteBulkEmailType (BulkEmailService.DeleteBulkEmailTypes)
--   adminArticle_DeleteArticleCustomPropertyBySite -> ArticleCustomPropertyDao.DeleteArticleCustomProperty (ArticleService.DeleteArticleCustomProperty)
--   adminPlatform_DeleteCustomPropertyBySite -> CustomPropertyDao.DeleteCustomProperty (ArticleService.DeleteCustomProperties)
--   adminArticle_DeleteArticleParameterBySiteIdList -> ArticleParameterDao.DeleteArticleParameter (ArticleService.DeleteArticleParameters)
--   adminArticle_DeleteArticleRatingBySiteIdList -> ArticleRatingDao.DeleteArticleRating (ArticleService.DeleteArticleRatings)
--   adminArticle_DeleteArticleResourceAttributeBySiteIdList -> ArticleResourceAttributeDao.DeleteResourceAttribute (ArticleService.DeleteArticleResourceAttributes)
--   adminArticle_DeleteArticleResourceSettingBySiteIdList -> ArticleResourceSettingDao.DeleteResourceSettings (ArticleService.DeleteArticleResourceSettings)
--   adminArticle_DeleteArticleResourceBySiteIdList -> ArticleResourceDao.DeleteArticleResource (ArticleService.DeleteArticleResource)
--   adminArticle_DeleteArticleSectionSettingsBySiteIdList -> ArticleSectionSettingDao.DeleteArticleSectionSettings (ArticleService.DeleteArticleSectionSettingsBySiteId)
--   adminArticle_DeleteArticleSettingsBySiteIdList -> ArticleSettingDao.DeleteArticleSettings (ArticleService.DeleteArticleSettings)
--   adminArticle_DeleteArticleToAuthorBySiteIdList -> ArticleAuthorDao.DeleteArticleToAuthor (ArticleService.DeleteArticleAuthors)
--   adminArticle_DeleteAuthorBySiteIdList -> AuthorDao.DeleteAuthors (ArticleService.DeleteAuthors)
--   adminArticle_DeleteArticleSectionBySiteIdList -> ArticleSectionDao.DeleteArticleSections (ArticleService.DeleteArticleSections)
--   adminArticle_DeleteArticleBySiteIdList -> ArticleDao.DeleteArticle (ArticleService.DeleteArticles)
--   adminArticle_DeleteArticleTypeParameterBySiteIdList -> ArticleTypeParameterDao.DeleteArticleTypeParameters (ArticleService.DeleteArticleTypeParameters)
--   adminArticle_DeleteArticleTypeBySiteIdList -> ArticleTypeDao.DeleteArticleType (ArticleService.DeleteArticleTypes)
--   adminProduct_DeleteCompressionGroupToProductBySiteIdList -> ProductCompressionGroupToProductDao.DeleteCompressionGroupToProductBySiteId (ProductService)
--   adminProduct_DeleteProductUrlBySiteId -> ProductUrlDao.DeleteProductToUrl (ProductService.DeleteProductUrlBySiteId)
--   adminProduct_DeleteSpecificationBySiteIdList -> SpecificationDao.DeleteSpecificationListBySiteId (ProductService)
--   adminProduct_DeleteContentSpecificationTypeBySiteId -> ContentSpecificationTypeDao.DeleteContentToSpecificationBySiteId (ProductService.DeleteContentSpecificationBySiteId)
--   adminProduct_DeleteCategorySpecificationTypeBySiteIdList -> CategorySpecificationTypeDao.DeleteCategorySpecificationTypeListBySiteId (ProductService)
--   adminProduct_DeleteSpecificationTypeBySiteIdList -> SpecificationTypeDao.DeleteSpecificationTypeListBySiteId (ProductService)
--   adminProduct_DeleteProductParameterBySiteIdList -> ProductParameterDao.DeleteProductParameterListBySiteId (ProductService)
--   adminProduct_DeleteProductBySiteIdList -> ProductDao.DeleteProductListBySiteId (ProductService.DeleteProductListBySiteId)
--   adminLead_DeleteLeadDeployDataBySiteIdList -> LeadDeployDataDao.DeleteLeadDeployDataListBySiteId (LeadService)
--   adminLead_DeleteLeadDeployScheduleBySiteIdList -> LeadDeployScheduleDao.DeleteLeadDeployScheduleListBySiteId (LeadService)
--   adminPlatform_DeleteModuleInstanceSettingBySiteIdList -> ModuleInstanceSettingDao.DeleteModuleInstanceSettingListBySiteId (ModuleService)
--   adminPlatform_DeletePageCommonModuleInstanceBySiteIdList -> PageCommonModuleInstanceDao.DeletePageCommonModuleInstanceList (ModuleService)
--   adminPlatform_DeleteModuleInstanceBySiteIdList -> ModuleInstanceDao.DeleteModuleInstanceListBySiteId (ModuleService)
--   adminPlatform_DeleteFixedUrlSettingBySiteIdList -> FixedUrlSettingDao.DeleteFixedUrlSettings (FixedUrlService.DeleteFixedUrlSettings)
--   adminPlatform_DeletePageTypeBySiteIdList -> PageTypeDao.DeletePageTypes (PageService.DeletePageTypes)
--   adminPlatform_DeleteFixedUrlBySiteIdList -> FixedUrlDao.DeleteFixedUrlListBySiteId (PageService.DeleteFixedUrlListBySiteId)
--   adminPlatform_DeletePageParameterBySiteIdList -> PageParameterDao.DeletePageParameterListBySiteId (PageService)
--   adminPlatform_DeletePageBySiteIdList -> PageDao.DeletePageListBySiteId (PageService.DeletePageListBySiteId)
--   adminProduct_DeleteCategoryVendorBySiteId -> CategoryVendorDao.DeleteCategoryVendors (CategoryService.DeleteCategoryVendors)
--   adminProduct_DeleteCategoryBranchBySiteId -> CategoryBranchDao.DeleteCategoryBranches (CategoryService.DeleteCategoryBranches)
--   adminProduct_DeleteCategoryParameterBySiteIdList -> CategoryParameterDao.DeleteCategoryParameters (CategoryService.DeleteCategoryParameters)
--   adminProduct_DeleteVendorSettingsTemplateCategoryBySiteId -> VendorSettingsTemplateCategoryDao.DeleteVendorSettingsTemplateCategoriesBySiteId (ProductService.DeleteVendorSettingsTemplateCategory)
--   adminProduct_TruncateCategoryProductCountContributions -> CategoryProductCountContributionDao.TruncateCategoryProductCountContributions (CategoryService)
--   adminProduct_DeleteCategoryBySiteIdList -> CategoryDao.DeleteCategories (CategoryService.DeleteCategories)
--   adminContact_DeleteContactAddressBySiteIdList -> ContactAddressDao.DeleteContactAddresses (ContactService.DeleteContactAddresses)
--   adminContact_DeleteContactEmailBySiteIdList -> ContactEmailDao.DeleteContactEmails (ContactService.DeleteContactEmails)
--   adminContact_DeleteContactPhoneBySiteIdList -> ContactPhoneDao.DeleteContactPhones (ContactService.DeleteContactPhones)
--   adminContact_DeleteContactWebsiteBySiteIdList -> ContactWebsiteDao.DeleteContactWebsites (ContactService.DeleteContactWebsites)
--   adminContact_DeleteContactBySiteIdList -> ContactDao.DeleteContacts (ContactService.DeleteContacts)
--   adminContact_DeleteAddressList -> AddressDao.DeleteAddresses (ContactService.DeleteAddresses)
--   adminContact_DeleteEmailList -> EmailDao.DeleteEmails (ContactService.DeleteEmails)
--   adminContact_DeletePhonesList -> PhoneDao.DeletePhones (ContactService.DeletePhones)
--   adminForum_DeleteForumThreadPostBySiteIdList -> ForumThreadPostDao.DeleteForumThreadPosts (ForumService; threads hang on forum topics, which no table holds)
--   adminForum_DeleteUserForumThreadBySiteIdList -> UserForumThreadDao.DeleteUserForumThreads (ForumService)
--   adminForum_DeleteForumThreadBySiteIdList -> ForumThreadDao.DeleteForumThreads (ForumService)
--   adminForum_DeleteForumTopicBySiteIdList -> ForumTopicDao.DeleteForumTopics (ForumService)
--   adminUser_DeletePublicUserNicknameBySiteIdList -> PublicUserNicknameDao.DeletePublicUserNicknames (UserService)
--   adminUser_DeletePublicUserProfileBySiteIdList -> PublicUserProfileDao.DeletePublicUserProfiles (UserService.DeletePublicUserProfiles)
--   adminUser_DeletePublicUserLoginBySiteIdList -> PublicUserLoginDao.DeletePublicUserLogins (UserService.DeletePublicUserLogins)
--   adminUser_DeletePublicUserBySiteIdList -> PublicUserDao.DeletePublicUsers (UserService.DeletePublicUsers)
--   adminUser_DeleteUserRoleBySiteIdList -> UserRoleDao.DeleteUserRoles (UserService.DeleteUserRoles)
--   adminUser_DeleteUserList -> UserDao.DeleteAllUsersWithoutRoles (UserService.DeleteAllUsersWithoutRoles)
--   adminUser_DeleteAspnetMembershipList -> UserDao.DeleteAllAspNetMembershipsWithoutAdminUser (UserService)
--   adminUser_DeleteAspnetUserList -> UserDao.DeleteAllAspNetUsersWithoutAdminUser (UserService)
--   adminSearch_DeleteContentTextBySiteIdList -> ContentTextDao.DeleteContentTextList (SearchService.DeleteContentTextList)
--   adminProduct_DeleteVendorParameterBySiteIdList -> VendorParameterDao.DeleteVendorParameters (ProductService.DeleteVendorParameters)
--   adminProduct_DeleteVendorCurrencyLocationsBySiteIdList -> VendorCurrencyLocationDao.DeleteVendorCurrencyLocationBySiteId (ProductService.DeleteVendorCurrencyLocationBySiteIdList)
--   publicProduct_GetVendorList -> VendorDao.GetVendorsBySiteId (ProductService.GetVendorsBySiteId: DeleteVendorCurrencyLocationBySiteIdList)
--   adminProduct_GetVendorCurrencyLocationsByVendorId -> VendorCurrencyLocationDao.GetVendorCurrencyLocationsByVendorId (same, for each vendor of the site)
--   adminProduct_DeleteVendorSettingsTemplateCurrenciesBySiteId -> VendorSettingTemplateCurrencyDao.DeleteVendorSettingsTemplateCurrencyLocationBySiteId (ProductService)
--   adminProduct_DeleteVendorOfficeSetupBySiteId -> VendorOfficeSetupDao.DeleteVendorOfficeSetupsBySiteId (ProductService)
--   adminProduct_DeleteVendorSettingsTemplatesBySiteId -> VendorSettingsTemplateDao.DeleteVendorSettingsTemplatesBySiteId (ProductService)
--   adminProduct_DeleteVendorBySiteIdList -> VendorDao.DeleteVendors (ProductService.DeleteVendors)
--   adminAction_DeleteActionBySiteId -> ActionDao.DeleteActionsBySiteId (LeadService.DeleteActionsBySiteId)
--   adminPlatform_DeleteUrlList -> UrlDao.DeleteUrlList (UrlService.DeleteUrlList)
--   adminProduct_DeleteCompressionGroupBySiteIdList -> ProductCompressionGroupDao.DeleteCompressionGroupBySiteId (ProductService.DeleteCompressionGroupBySiteId)
--   adminProduct_DeleteSiteParameterBySiteIdList -> SiteParameterDao.DeleteSiteParameters (SiteService.DeleteSiteParameters)
--   adminPlatform_DeleteHttpAliasBySiteIdList -> HttpAliasDao.DeleteHttpAliasList (SiteService.DeleteHttpAliasList)
--   adminPlatform_DeleteMenuActionListBySiteId -> MenuActionDao.DeleteMenuActionsBySiteId (SiteService.DeleteMenuActionsBySiteId)
--   adminPlatform_DeleteSite -> SiteDao.DeleteById (SiteService.DeleteSite)

DELIMITER //

DROP PROCEDURE IF EXISTS adminPage_DeleteContentMetadataPageBySiteId //
CREATE PROCEDURE adminPage_DeleteContentMetadataPageBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminAction_DeleteActionContentBySiteId //
CREATE PROCEDURE adminAction_DeleteActionContentBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminActionUrl_DeleteActionUrlBySiteId //
CREATE PROCEDURE adminActionUrl_DeleteActionUrlBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminLocation_DeleteContentLocationBySiteIdList //
CREATE PROCEDURE adminLocation_DeleteContentLocationBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteProductVendorPriceBySiteIdList //
CREATE PROCEDURE adminProduct_DeleteProductVendorPriceBySiteIdList(IN siteId INT)
BEGIN
    DELETE pr FROM product_vendor_price pr JOIN product_to_vendor pv ON pv.id = pr.product_to_vendor_id
    JOIN product p ON p.id = pv.product_id WHERE p.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteProductVendorBySiteIdList //
CREATE PROCEDURE adminProduct_DeleteProductVendorBySiteIdList(IN siteId INT)
BEGIN
    DELETE pv FROM product_to_vendor pv JOIN product p ON p.id = pv.product_id WHERE p.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteProductCategoryBySiteIdList //
CREATE PROCEDURE adminProduct_DeleteProductCategoryBySiteIdList(IN siteId INT)
BEGIN
    DELETE pc FROM product_to_category pc JOIN product p ON p.id = pc.product_id WHERE p.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteProductToProductBySiteIdList //
CREATE PROCEDURE adminProduct_DeleteProductToProductBySiteIdList(IN siteId INT)
BEGIN
    DELETE pp FROM product_to_product pp JOIN product p ON p.id = pp.parent_product_id WHERE p.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminUser_DeletePublicUserFieldOptionBySiteIdList //
CREATE PROCEDURE adminUser_DeletePublicUserFieldOptionBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS publicUser_DeletePublicUserFieldBySiteIdList //
CREATE PROCEDURE publicUser_DeletePublicUserFieldBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminSearch_DeleteContentRelevancyBySiteId //
CREATE PROCEDURE adminSearch_DeleteContentRelevancyBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminSearch_DeleteProductCompletenessBySiteId //
CREATE PROCEDURE adminSearch_DeleteProductCompletenessBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminSearchCategory_DeleteSearchAspectContentsBySiteId //
CREATE PROCEDURE adminSearchCategory_DeleteSearchAspectContentsBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminSearchCategory_DeleteSearchAspectsBySiteId //
CREATE PROCEDURE adminSearchCategory_DeleteSearchAspectsBySiteId(IN siteId INT)
BEGIN
    DELETE sa FROM category_search_aspect sa JOIN category c ON c.id = sa.category_id WHERE c.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminSearchCategory_DeleteProductSearchOptionsBySiteId //
CREATE PROCEDURE adminSearchCategory_DeleteProductSearchOptionsBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminSearch_DeleteCategorySearchGroupSearchOptionsBySiteIdList //
CREATE PROCEDURE adminSearch_DeleteCategorySearchGroupSearchOptionsBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

-- adminSearch_DeleteGuidedBrowseSearchGroupSearchOptionsBySiteIdList
DROP PROCEDURE IF EXISTS adminSearch_DeleteGuidedBrowseSearchGroupSearchOptionsB_bd3cf498 //
CREATE PROCEDURE adminSearch_DeleteGuidedBrowseSearchGroupSearchOptionsB_bd3cf498(IN siteId INT)
BEGIN
    DELETE so FROM guided_browse_search_group_search_option so
    JOIN guided_browse_search_group gs ON gs.id = so.guided_browse_to_search_group_id
    JOIN guided_browse g ON g.id = gs.guided_browse_id JOIN category c ON c.id = g.category_id WHERE c.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminSearch_DeleteGuidedBrowseSearchGroupsBySiteIdList //
CREATE PROCEDURE adminSearch_DeleteGuidedBrowseSearchGroupsBySiteIdList(IN siteId INT)
BEGIN
    DELETE gs FROM guided_browse_search_group gs JOIN guided_browse g ON g.id = gs.guided_browse_id
    JOIN category c ON c.id = g.category_id WHERE c.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminSearch_DeleteGuidedBrowsesBySiteIdList //
CREATE PROCEDURE adminSearch_DeleteGuidedBrowsesBySiteIdList(IN siteId INT)
BEGIN
    DELETE g FROM guided_browse g JOIN category c ON c.id = g.category_id WHERE c.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminSearch_DeleteFixedGuidedBrowsePermutationBySiteIdList //
CREATE PROCEDURE adminSearch_DeleteFixedGuidedBrowsePermutationBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminSearch_DeleteFixedGuidedBrowsesBySiteIdList //
CREATE PROCEDURE adminSearch_DeleteFixedGuidedBrowsesBySiteIdList(IN siteId INT)
BEGIN
    DELETE g FROM fixed_guided_browse g JOIN category c ON c.id = g.category_id WHERE c.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminSearchCategory_DeleteCategorySearchGroupsBySiteId //
CREATE PROCEDURE adminSearchCategory_DeleteCategorySearchGroupsBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminSearchCategory_DeleteSearchOptionToSearchOptionsBySiteId //
CREATE PROCEDURE adminSearchCategory_DeleteSearchOptionToSearchOptionsBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminSearchCategory_DeleteSearchOptionsBySiteId //
CREATE PROCEDURE adminSearchCategory_DeleteSearchOptionsBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminSearchCategory_DeleteSearchGroupsBySiteId //
CREATE PROCEDURE adminSearchCategory_DeleteSearchGroupsBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS publicSearchCategory_GetSearchGroupsBySiteIdList //
CREATE PROCEDURE publicSearchCategory_GetSearchGroupsBySiteIdList(IN siteId INT, OUT totalCount INT)
BEGIN
    SET totalCount = 0;
    SELECT NULL AS id FROM DUAL WHERE FALSE;
END //

DROP PROCEDURE IF EXISTS adminSearch_DeleteSearchContentStatusBySiteId //
CREATE PROCEDURE adminSearch_DeleteSearchContentStatusBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteProductMultimediaItemSettingBySiteIdList //
CREATE PROCEDURE adminProduct_DeleteProductMultimediaItemSettingBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteProductMultimediaItemBySiteIdList //
CREATE PROCEDURE adminProduct_DeleteProductMultimediaItemBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminExhibition_DeleteExhibitionVendorSpecialBySiteIdList //
CREATE PROCEDURE adminExhibition_DeleteExhibitionVendorSpecialBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

-- adminExhibition_DeleteExhibitionCategoryToExhibitionVendorBySiteIdList
DROP PROCEDURE IF EXISTS adminExhibition_DeleteExhibitionCategoryToExhibitionVen_7961a409 //
CREATE PROCEDURE adminExhibition_DeleteExhibitionCategoryToExhibitionVen_7961a409(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminExhibition_DeleteExhibitionVendorBySiteIdList //
CREATE PROCEDURE adminExhibition_DeleteExhibitionVendorBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminExhibition_DeleteExhibitionCategoryBySiteIdList //
CREATE PROCEDURE adminExhibition_DeleteExhibitionCategoryBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminExhibition_DeleteExhibitionBySiteIdList //
CREATE PROCEDURE adminExhibition_DeleteExhibitionBySiteIdList(IN siteId INT)
BEGIN
    DELETE e FROM exhibition e WHERE e.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteEmailTemplatePaneBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteEmailTemplatePaneBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteCampaignTypeEmailTemplateBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteCampaignTypeEmailTemplateBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteCampaignTypeContentGroupBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteCampaignTypeContentGroupBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteBulkEmailTypeFieldBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteBulkEmailTypeFieldBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteBulkEmailListBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteBulkEmailListBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteSegmentAdditionalEmailsBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteSegmentAdditionalEmailsBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteSegmentConditionsBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteSegmentConditionsBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteSegmentFieldsBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteSegmentFieldsBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteSegmentsBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteSegmentsBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminRegion_DeleteRegionLocationsBySiteId //
CREATE PROCEDURE adminRegion_DeleteRegionLocationsBySiteId(IN siteId INT)
BEGIN
    DELETE rl FROM region_location rl JOIN region r ON r.id = rl.region_id WHERE r.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminRegion_DeleteRegionsBySiteId //
CREATE PROCEDURE adminRegion_DeleteRegionsBySiteId(IN siteId INT)
BEGIN
    DELETE r FROM region r WHERE r.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteEmailTemplateBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteEmailTemplateBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteCampaignTypeBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteCampaignTypeBySiteIdList(IN siteId INT)
BEGIN
    DELETE t FROM campaign_type t WHERE t.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminBulkEmail_DeleteBulkEmailTypeBySiteIdList //
CREATE PROCEDURE adminBulkEmail_DeleteBulkEmailTypeBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminArticle_DeleteArticleCustomPropertyBySite //
CREATE PROCEDURE adminArticle_DeleteArticleCustomPropertyBySite(IN siteId INT)
BEGIN
    DELETE cp FROM article_custom_property cp JOIN article a ON a.id = cp.article_id WHERE a.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeleteCustomPropertyBySite //
CREATE PROCEDURE adminPlatform_DeleteCustomPropertyBySite(IN siteId INT)
BEGIN
    DELETE p FROM custom_property p WHERE p.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminArticle_DeleteArticleParameterBySiteIdList //
CREATE PROCEDURE adminArticle_DeleteArticleParameterBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminArticle_DeleteArticleRatingBySiteIdList //
CREATE PROCEDURE adminArticle_DeleteArticleRatingBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminArticle_DeleteArticleResourceAttributeBySiteIdList //
CREATE PROCEDURE adminArticle_DeleteArticleResourceAttributeBySiteIdList(IN siteId INT)
BEGIN
    DELETE ra FROM article_resource_attribute ra JOIN article_resource r ON r.id = ra.article_resource_id
    JOIN article_section s ON s.id = r.article_section_id JOIN article a ON a.id = s.article_id WHERE a.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminArticle_DeleteArticleResourceSettingBySiteIdList //
CREATE PROCEDURE adminArticle_DeleteArticleResourceSettingBySiteIdList(IN siteId INT)
BEGIN
    DELETE rs FROM article_resource_setting rs JOIN article_resource r ON r.id = rs.template_article_resource_id
    JOIN article_section s ON s.id = r.article_section_id JOIN article a ON a.id = s.article_id WHERE a.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminArticle_DeleteArticleResourceBySiteIdList //
CREATE PROCEDURE adminArticle_DeleteArticleResourceBySiteIdList(IN siteId INT)
BEGIN
    DELETE r FROM article_resource r JOIN article_section s ON s.id = r.article_section_id
    JOIN article a ON a.id = s.article_id WHERE a.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminArticle_DeleteArticleSectionSettingsBySiteIdList //
CREATE PROCEDURE adminArticle_DeleteArticleSectionSettingsBySiteIdList(IN siteId INT)
BEGIN
    DELETE ss FROM article_section_setting ss JOIN article_section s ON s.id = ss.template_article_section_id
    JOIN article a ON a.id = s.article_id WHERE a.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminArticle_DeleteArticleSettingsBySiteIdList //
CREATE PROCEDURE adminArticle_DeleteArticleSettingsBySiteIdList(IN siteId INT)
BEGIN
    DELETE st FROM article_setting st JOIN article a ON a.id = st.template_article_id WHERE a.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminArticle_DeleteArticleToAuthorBySiteIdList //
CREATE PROCEDURE adminArticle_DeleteArticleToAuthorBySiteIdList(IN siteId INT)
BEGIN
    DELETE aa FROM article_author aa JOIN article a ON a.id = aa.article_id WHERE a.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminArticle_DeleteAuthorBySiteIdList //
CREATE PROCEDURE adminArticle_DeleteAuthorBySiteIdList(IN siteId INT)
BEGIN
    DELETE au FROM author au WHERE au.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminArticle_DeleteArticleSectionBySiteIdList //
CREATE PROCEDURE adminArticle_DeleteArticleSectionBySiteIdList(IN siteId INT)
BEGIN
    DELETE s FROM article_section s JOIN article a ON a.id = s.article_id WHERE a.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminArticle_DeleteArticleBySiteIdList //
CREATE PROCEDURE adminArticle_DeleteArticleBySiteIdList(IN siteId INT)
BEGIN
    DELETE a FROM article a WHERE a.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminArticle_DeleteArticleTypeParameterBySiteIdList //
CREATE PROCEDURE adminArticle_DeleteArticleTypeParameterBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminArticle_DeleteArticleTypeBySiteIdList //
CREATE PROCEDURE adminArticle_DeleteArticleTypeBySiteIdList(IN siteId INT)
BEGIN
    DELETE t FROM article_type t WHERE t.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteCompressionGroupToProductBySiteIdList //
CREATE PROCEDURE adminProduct_DeleteCompressionGroupToProductBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteProductUrlBySiteId //
CREATE PROCEDURE adminProduct_DeleteProductUrlBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteSpecificationBySiteIdList //
CREATE PROCEDURE adminProduct_DeleteSpecificationBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteContentSpecificationTypeBySiteId //
CREATE PROCEDURE adminProduct_DeleteContentSpecificationTypeBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteCategorySpecificationTypeBySiteIdList //
CREATE PROCEDURE adminProduct_DeleteCategorySpecificationTypeBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteSpecificationTypeBySiteIdList //
CREATE PROCEDURE adminProduct_DeleteSpecificationTypeBySiteIdList(IN siteId INT)
BEGIN
    DELETE t FROM specification_type t WHERE t.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteProductParameterBySiteIdList //
CREATE PROCEDURE adminProduct_DeleteProductParameterBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteProductBySiteIdList //
CREATE PROCEDURE adminProduct_DeleteProductBySiteIdList(IN siteId INT)
BEGIN
    DELETE p FROM product p WHERE p.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminLead_DeleteLeadDeployDataBySiteIdList //
CREATE PROCEDURE adminLead_DeleteLeadDeployDataBySiteIdList(IN siteId INT)
BEGIN
    DELETE d FROM lead_deploy_data d WHERE d.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminLead_DeleteLeadDeployScheduleBySiteIdList //
CREATE PROCEDURE adminLead_DeleteLeadDeployScheduleBySiteIdList(IN siteId INT)
BEGIN
    DELETE s FROM lead_deploy_schedule s WHERE s.siteId = siteId;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeleteModuleInstanceSettingBySiteIdList //
CREATE PROCEDURE adminPlatform_DeleteModuleInstanceSettingBySiteIdList(IN siteId INT)
BEGIN
    DELETE ms FROM module_instance_setting ms JOIN module_instance mi ON mi.id = ms.module_instance_id WHERE mi.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeletePageCommonModuleInstanceBySiteIdList //
CREATE PROCEDURE adminPlatform_DeletePageCommonModuleInstanceBySiteIdList(IN siteId INT)
BEGIN
    DELETE pc FROM page_common_module_instance pc JOIN page p ON p.id = pc.page_id WHERE p.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeleteModuleInstanceBySiteIdList //
CREATE PROCEDURE adminPlatform_DeleteModuleInstanceBySiteIdList(IN siteId INT)
BEGIN
    DELETE mi FROM module_instance mi WHERE mi.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeleteFixedUrlSettingBySiteIdList //
CREATE PROCEDURE adminPlatform_DeleteFixedUrlSettingBySiteIdList(IN siteId INT)
BEGIN
    DELETE fs FROM fixed_url_setting fs WHERE fs.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeletePageTypeBySiteIdList //
CREATE PROCEDURE adminPlatform_DeletePageTypeBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeleteFixedUrlBySiteIdList //
CREATE PROCEDURE adminPlatform_DeleteFixedUrlBySiteIdList(IN siteId INT)
BEGIN
    DELETE f FROM fixed_url f WHERE f.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeletePageParameterBySiteIdList //
CREATE PROCEDURE adminPlatform_DeletePageParameterBySiteIdList(IN siteId INT)
BEGIN
    DELETE pp FROM page_parameter pp JOIN page p ON p.id = pp.page_id WHERE p.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeletePageBySiteIdList //
CREATE PROCEDURE adminPlatform_DeletePageBySiteIdList(IN siteId INT)
BEGIN
    DELETE p FROM page p WHERE p.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteCategoryVendorBySiteId //
CREATE PROCEDURE adminProduct_DeleteCategoryVendorBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteCategoryBranchBySiteId //
CREATE PROCEDURE adminProduct_DeleteCategoryBranchBySiteId(IN siteId INT)
BEGIN
    DELETE b FROM category_branch b JOIN category c ON c.id = b.category_id WHERE c.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteCategoryParameterBySiteIdList //
CREATE PROCEDURE adminProduct_DeleteCategoryParameterBySiteIdList(IN siteId INT)
BEGIN
    DELETE cp FROM category_parameter cp JOIN category c ON c.id = cp.category_id WHERE c.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteVendorSettingsTemplateCategoryBySiteId //
CREATE PROCEDURE adminProduct_DeleteVendorSettingsTemplateCategoryBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminProduct_TruncateCategoryProductCountContributions //
CREATE PROCEDURE adminProduct_TruncateCategoryProductCountContributions()
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteCategoryBySiteIdList //
CREATE PROCEDURE adminProduct_DeleteCategoryBySiteIdList(IN siteId INT)
BEGIN
    DELETE c FROM category c WHERE c.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminContact_DeleteContactAddressBySiteIdList //
CREATE PROCEDURE adminContact_DeleteContactAddressBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminContact_DeleteContactEmailBySiteIdList //
CREATE PROCEDURE adminContact_DeleteContactEmailBySiteIdList(IN siteId INT)
BEGIN
    -- the contacts of the site's vendors (contact entity type 2, ContactEntityType.Vendor)
    DELETE ce FROM contact_email ce JOIN contact c ON c.id = ce.contact_id
    JOIN vendor v ON v.id = c.contact_entity_id WHERE c.contact_entity_type_id = 2 AND v.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminContact_DeleteContactPhoneBySiteIdList //
CREATE PROCEDURE adminContact_DeleteContactPhoneBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminContact_DeleteContactWebsiteBySiteIdList //
CREATE PROCEDURE adminContact_DeleteContactWebsiteBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminContact_DeleteContactBySiteIdList //
CREATE PROCEDURE adminContact_DeleteContactBySiteIdList(IN siteId INT)
BEGIN
    DELETE c FROM contact c JOIN vendor v ON v.id = c.contact_entity_id WHERE c.contact_entity_type_id = 2 AND v.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminContact_DeleteAddressList //
CREATE PROCEDURE adminContact_DeleteAddressList()
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminContact_DeleteEmailList //
CREATE PROCEDURE adminContact_DeleteEmailList()
BEGIN
    -- every site's e-mail addresses that no contact refers to any more
    DELETE e FROM email e WHERE NOT EXISTS (SELECT 1 FROM contact_email ce WHERE ce.contact_email_id = e.id);
END //

DROP PROCEDURE IF EXISTS adminContact_DeletePhonesList //
CREATE PROCEDURE adminContact_DeletePhonesList()
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminForum_DeleteForumThreadPostBySiteIdList //
CREATE PROCEDURE adminForum_DeleteForumThreadPostBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminForum_DeleteUserForumThreadBySiteIdList //
CREATE PROCEDURE adminForum_DeleteUserForumThreadBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminForum_DeleteForumThreadBySiteIdList //
CREATE PROCEDURE adminForum_DeleteForumThreadBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminForum_DeleteForumTopicBySiteIdList //
CREATE PROCEDURE adminForum_DeleteForumTopicBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminUser_DeletePublicUserNicknameBySiteIdList //
CREATE PROCEDURE adminUser_DeletePublicUserNicknameBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminUser_DeletePublicUserProfileBySiteIdList //
CREATE PROCEDURE adminUser_DeletePublicUserProfileBySiteIdList(IN siteId INT)
BEGIN
    DELETE pp FROM public_user_profile pp JOIN public_user u ON u.id = pp.public_user_id WHERE u.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminUser_DeletePublicUserLoginBySiteIdList //
CREATE PROCEDURE adminUser_DeletePublicUserLoginBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminUser_DeletePublicUserBySiteIdList //
CREATE PROCEDURE adminUser_DeletePublicUserBySiteIdList(IN siteId INT)
BEGIN
    DELETE u FROM public_user u WHERE u.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminUser_DeleteUserRoleBySiteIdList //
CREATE PROCEDURE adminUser_DeleteUserRoleBySiteIdList(IN siteId INT)
BEGIN
    DELETE r FROM user_role r WHERE r.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminUser_DeleteUserList //
CREATE PROCEDURE adminUser_DeleteUserList()
BEGIN
    -- every admin user left without a role; a super user holds no role and stays
    DELETE u FROM admin_user u
    WHERE u.is_supper_user = 0 AND NOT EXISTS (SELECT 1 FROM user_role r WHERE r.user_id = u.id);
END //

DROP PROCEDURE IF EXISTS adminUser_DeleteAspnetMembershipList //
CREATE PROCEDURE adminUser_DeleteAspnetMembershipList()
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminUser_DeleteAspnetUserList //
CREATE PROCEDURE adminUser_DeleteAspnetUserList()
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminSearch_DeleteContentTextBySiteIdList //
CREATE PROCEDURE adminSearch_DeleteContentTextBySiteIdList(IN siteId INT)
BEGIN
    DELETE t FROM content_text t WHERE t.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteVendorParameterBySiteIdList //
CREATE PROCEDURE adminProduct_DeleteVendorParameterBySiteIdList(IN siteId INT)
BEGIN
    DELETE vp FROM vendor_parameter vp JOIN vendor v ON v.id = vp.vendor_id WHERE v.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteVendorCurrencyLocationsBySiteIdList //
CREATE PROCEDURE adminProduct_DeleteVendorCurrencyLocationsBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS publicProduct_GetVendorList //
CREATE PROCEDURE publicProduct_GetVendorList(IN siteId INT, IN sortBy VARCHAR(100))
BEGIN
    SELECT v.* FROM vendor v WHERE v.site_id = siteId
    ORDER BY CASE WHEN sortBy = 'vendor_name' THEN v.vendor_name END, v.id;
END //

DROP PROCEDURE IF EXISTS adminProduct_GetVendorCurrencyLocationsByVendorId //
CREATE PROCEDURE adminProduct_GetVendorCurrencyLocationsByVendorId(IN vendorId INT)
BEGIN
    -- no table of the schema holds vendor currency locations yet: no rows
    SELECT NULL AS id FROM DUAL WHERE FALSE;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteVendorSettingsTemplateCurrenciesBySiteId //
CREATE PROCEDURE adminProduct_DeleteVendorSettingsTemplateCurrenciesBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteVendorOfficeSetupBySiteId //
CREATE PROCEDURE adminProduct_DeleteVendorOfficeSetupBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteVendorSettingsTemplatesBySiteId //
CREATE PROCEDURE adminProduct_DeleteVendorSettingsTemplatesBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteVendorBySiteIdList //
CREATE PROCEDURE adminProduct_DeleteVendorBySiteIdList(IN siteId INT)
BEGIN
    DELETE v FROM vendor v WHERE v.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminAction_DeleteActionBySiteId //
CREATE PROCEDURE adminAction_DeleteActionBySiteId(IN siteId INT)
BEGIN
    DELETE a FROM action a WHERE a.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeleteUrlList //
CREATE PROCEDURE adminPlatform_DeleteUrlList()
BEGIN
    -- every site's urls that no row of the schema refers to any more
    DELETE u FROM url u
    WHERE NOT EXISTS (SELECT 1 FROM category c WHERE c.url_id = u.id)
      AND NOT EXISTS (SELECT 1 FROM article a WHERE a.external_url_id = u.id)
      AND NOT EXISTS (SELECT 1 FROM advertisement_slot s WHERE s.url_id = u.id)
      AND NOT EXISTS (SELECT 1 FROM page_click_through t WHERE t.url_id = u.id);
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteCompressionGroupBySiteIdList //
CREATE PROCEDURE adminProduct_DeleteCompressionGroupBySiteIdList(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminProduct_DeleteSiteParameterBySiteIdList //
CREATE PROCEDURE adminProduct_DeleteSiteParameterBySiteIdList(IN siteId INT)
BEGIN
    DELETE p FROM site_parameter p WHERE p.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeleteHttpAliasBySiteIdList //
CREATE PROCEDURE adminPlatform_DeleteHttpAliasBySiteIdList(IN siteId INT)
BEGIN
    DELETE h FROM http_alias h WHERE h.site_id = siteId;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeleteMenuActionListBySiteId //
CREATE PROCEDURE adminPlatform_DeleteMenuActionListBySiteId(IN siteId INT)
BEGIN
    -- no table of the schema holds these rows yet: nothing to delete
    DO 0;
END //

DROP PROCEDURE IF EXISTS adminPlatform_DeleteSite //
CREATE PROCEDURE adminPlatform_DeleteSite(IN id INT)
BEGIN
    DELETE s FROM site s WHERE s.id = id;
END //

DELIMITER ;
