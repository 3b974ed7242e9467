-- Demo data for the MelraDex sites on this machine (loaded by scripts/db.sh into an empty database).
--
-- Sites (the alias is matched against the request's host:port, lowercased):
--   1 Demo          localhost:8080 (primary), 127.0.0.1:8080      the site to browse
--                   intl.localhost:8080/en                        an alias with a path: /en/ is redirected to /en
--   2 Disabled demo disabled.localhost:8080                       site disabled: redirected away
--   3 Maintenance   maintenance.localhost:8080                    SiteParameterOffline = True: offline message
--   4 Shop demo     shop.localhost:8080                           SiteUrlStartWithWww = True: 301 to www.shop.localhost:8080
-- Site 1 has the same two parameters set to False; flip them with e.g.
--   UPDATE site_parameter SET site_parameter_value = 'True' WHERE site_id = 1 AND parameter_type_id = 88;
-- (curl reaches the other sites with -H 'Host: maintenance.localhost:8080' http://127.0.0.1:8080/.)
--
-- Parameter type ids are ParameterType values: 42 SiteUrlStartWithWww, 81 VPLeadDeploymentEnabled,
-- 88 SiteParameterOffline, 94 CopyLeadsToEmailAddress. Content type 7 is ContentType.Page, 2 Product.

INSERT INTO site (id, site_name, homepage_id, theme_name, code, site_type_id, is_https, enabled) VALUES
    (1, 'Demo', 1, 'Default', 'demo', 1, 0, 1),
    (2, 'Disabled demo', 9, 'Default', 'disabled', 1, 0, 0),
    (3, 'Maintenance demo', 7, 'Default', 'maintenance', 1, 0, 1),
    (4, 'Shop demo', 5, 'Default', 'shop', 1, 0, 1);

INSERT INTO http_alias (id, site_id, http_alias_name, is_primary) VALUES
    (1, 1, 'localhost:8080', 1),
    (2, 1, '127.0.0.1:8080', 0),
    (3, 2, 'disabled.localhost:8080', 1),
    (4, 3, 'maintenance.localhost:8080', 1),
    (5, 4, 'shop.localhost:8080', 1),
    (6, 1, 'intl.localhost:8080/en', 0);

INSERT INTO site_parameter (site_id, parameter_type_id, site_parameter_value) VALUES
    (1, 88, 'False'),
    (1, 42, 'False'),
    (1, 81, 'True'),
    (1, 94, 'lead-copies@demo.example'),
    (3, 88, 'True'),
    (4, 42, 'True');

-- Pages: every site has a home page and the PageNotFoundError page that DefaultHandler shows.
INSERT INTO page (id, site_id, page_name, page_title, template_name, sort_order, navigable, hidden, navigation_title) VALUES
    (1, 1, 'Home', 'Welcome to the demo site', 'Default', 1, 1, 0, 'Home'),
    (2, 1, 'PageNotFoundError', 'Page not found', 'Default', 90, 0, 1, ''),
    (3, 1, 'ForbiddenAccess', 'Access denied', 'Default', 91, 0, 1, ''),
    (4, 1, 'AboutUs', 'About us', 'Default', 2, 1, 0, 'About us'),
    (5, 4, 'Home', 'Welcome to the shop', 'Default', 1, 1, 0, 'Home'),
    (6, 4, 'PageNotFoundError', 'Page not found', 'Default', 90, 0, 1, ''),
    (7, 3, 'Home', 'Maintenance demo', 'Default', 1, 1, 0, 'Home'),
    (8, 3, 'PageNotFoundError', 'Page not found', 'Default', 90, 0, 1, ''),
    (9, 2, 'Home', 'Disabled demo', 'Default', 1, 1, 0, 'Home'),
    (10, 2, 'PageNotFoundError', 'Page not found', 'Default', 90, 0, 1, '');

-- Fixed URLs are unique across sites; a request's path after the alias is looked up here.
INSERT INTO fixed_url (id, fixed_url, site_id, page_id, content_type_id, content_id) VALUES
    (1, '/', 1, 1, 7, 1),
    (2, '/page-not-found/', 1, 2, 7, 2),
    (3, '/forbidden-access/', 1, 3, 7, 3),
    (4, '/about-us/', 1, 4, 7, 4),
    (5, '/shop-home/', 4, 5, 7, 5),
    (6, '/shop-page-not-found/', 4, 6, 7, 6),
    (7, '/maintenance-home/', 3, 7, 7, 7),
    (8, '/maintenance-page-not-found/', 3, 8, 7, 8),
    (9, '/disabled-home/', 2, 9, 7, 9),
    (10, '/disabled-page-not-found/', 2, 10, 7, 10);

-- An old address of the about page: LegacyUrlHandler redirects /about to /about-us/.
INSERT INTO legacy_fixed_url (fixed_url_id, legacy_fixed_url) VALUES (4, '/about');

-- A fixed URL setting that FixedUrlHandler reads (redirect off), and a short URL that is switched off
-- (VanityUrlHandler skips disabled ones; an enabled one queues a page view through RabbitMQ and redirects).
INSERT INTO fixed_url_setting (fixed_url_id, fixed_url_setting_key, fixed_url_setting_value, site_id) VALUES
    (4, 'RedirectEnabled', 'False', 1);
INSERT INTO vanity_url (site_id, short_url, redirect_url, enabled) VALUES
    (1, '/go-about', '/about-us/', 0);

-- Modules: a container holding an HTML block on every page, and a site-wide header block (page_id NULL).
INSERT INTO module (id, module_name, usercontrol_name, is_container) VALUES
    (1, 'PrimaryContainer', '~/Containers/PrimaryContainer.ascx', 1),
    (2, 'HtmlContent', '~/Modules/HtmlContent.ascx', 0);

INSERT INTO module_instance (id, site_id, page_id, module_id, title, pane, sort_order, parent_module_instance_id) VALUES
    (1, 1, NULL, 2, '', 'pageHeader', 1, NULL),
    (2, 1, 1, 1, 'Home', 'contentPane', 1, NULL),
    (3, 1, 1, 2, 'Welcome', 'contentPane', 1, 2),
    (4, 1, 2, 1, 'Page not found', 'contentPane', 1, NULL),
    (5, 1, 2, 2, 'Page not found', 'contentPane', 1, 4),
    (6, 1, 3, 1, 'Access denied', 'contentPane', 1, NULL),
    (7, 1, 3, 2, 'Access denied', 'contentPane', 1, 6),
    (8, 1, 4, 1, 'About us', 'contentPane', 1, NULL),
    (9, 1, 4, 2, 'About us', 'contentPane', 1, 8),
    (10, 4, 5, 1, 'Shop', 'contentPane', 1, NULL),
    (11, 4, 5, 2, 'Welcome to the shop', 'contentPane', 1, 10),
    (12, 4, 6, 1, 'Page not found', 'contentPane', 1, NULL),
    (13, 4, 6, 2, 'Page not found', 'contentPane', 1, 12);

INSERT INTO module_instance_setting (module_instance_id, name, value) VALUES
    (1, 'Html', '<p class="site-header">MelraDex demo site</p>'),
    (3, 'Html', '<p>This is the home page of the demo site.</p>'),
    (5, 'Html', '<p>The page you asked for does not exist.</p>'),
    (7, 'Html', '<p>You may not see this page.</p>'),
    (9, 'Html', '<p>The demo site runs on MelraDex.</p>'),
    (11, 'Html', '<p>This is the home page of the shop.</p>'),
    (13, 'Html', '<p>The page you asked for does not exist.</p>');

-- The forbidden page hides the site-wide header.
INSERT INTO page_common_module_instance (page_id, module_instance_id, sort_order, deleted) VALUES
    (3, 1, 1, 1);

INSERT INTO application_setting (name, value) VALUES
    ('ApplicationCacheRandomKey', '20240101120000');

INSERT INTO country (id, country_name, iso_code, flag1, flag2, flag3, flag4, culture_name) VALUES
    (1, 'United States', 'US', 1, 0, 0, 0, 'en-US'),
    (2, 'United Kingdom', 'GB', 2, 0, 0, 0, 'en-GB'),
    (3, 'Germany', 'DE', 4, 0, 0, 0, 'de-DE');

-- Admin permissions: subsystem and operation ids are the AdminSubsystem and AdminOperation values.
INSERT INTO subsystem (id, name) VALUES
    (1, 'User'), (2, 'Vendor'), (3, 'Tag'), (4, 'Product'), (5, 'Category'), (6, 'Lead'), (7, 'Forum'),
    (8, 'FixedUrl'), (9, 'Media'), (10, 'Exhibition'), (11, 'Specification'), (12, 'Article'), (13, 'Content'),
    (14, 'Module'), (15, 'Page'), (16, 'Site'), (17, 'Advertisement'), (18, 'Report'), (19, 'Application'),
    (20, 'BulkEmail'), (21, 'Spider'), (22, 'VanityUrl'), (23, 'Search'), (24, 'Rapid');

INSERT INTO operation (id, name) VALUES
    (1, 'View'), (2, 'Add'), (3, 'Edit'), (4, 'Delete'), (5, 'Upload'), (6, 'Deploy'), (7, 'All'),
    (8, 'EditTemplate'), (9, 'ResendMessage');

INSERT INTO subsystem_operation (subsystem_id, operation_id)
    SELECT s.id, o.id FROM subsystem s CROSS JOIN operation o ORDER BY s.id, o.id;

INSERT INTO role (id, name) VALUES
    (1, 'Administrator'),
    (2, 'Lead manager'),
    (3, 'Page editor');

-- Administrator: everything; Lead manager: leads (view, add, edit, delete, deploy);
-- Page editor: pages (view, add, edit) and fixed URLs (view, edit).
INSERT INTO role_to_subsystem_operation (role_id, subsystem_operation_id)
    SELECT 1, so.id FROM subsystem_operation so;
INSERT INTO role_to_subsystem_operation (role_id, subsystem_operation_id)
    SELECT 2, so.id FROM subsystem_operation so WHERE so.subsystem_id = 6 AND so.operation_id IN (1, 2, 3, 4, 6);
INSERT INTO role_to_subsystem_operation (role_id, subsystem_operation_id)
    SELECT 3, so.id FROM subsystem_operation so
    WHERE (so.subsystem_id = 15 AND so.operation_id IN (1, 2, 3)) OR (so.subsystem_id = 8 AND so.operation_id IN (1, 3));

-- Admin users (aspnet_user_id is the membership user's id):
--   1 super user; 2 lead manager on site 1; 3 page editor on every site; 4 no role at all.
INSERT INTO admin_user (id, aspnet_user_id, first_name, last_name, is_supper_user, user_status_type_id, country_id) VALUES
    (1, '7d0c4f5e-0a6b-4c1e-9d2f-000000000001', 'Ada', 'Admin', 1, 1, 1),
    (2, '7d0c4f5e-0a6b-4c1e-9d2f-000000000002', 'Lena', 'Leads', 0, 1, 1),
    (3, '7d0c4f5e-0a6b-4c1e-9d2f-000000000003', 'Paul', 'Pages', 0, 1, 2),
    (4, '7d0c4f5e-0a6b-4c1e-9d2f-000000000004', 'Nora', 'Noaccess', 0, 1, 3);

INSERT INTO user_role (user_id, role_id, site_id) VALUES
    (2, 2, 1),
    (3, 3, NULL);

-- Lead deployment: vendor 1 with a sales contact and its email, two presented leads (LeadStatus 6) to
-- deploy and one already deployed (7), from a public user with a profile and two custom form answers;
-- vendor 2 with no contact and one presented lead.
INSERT INTO vendor (id, site_id, vendor_name, internal_name, description) VALUES
    (1, 1, 'Acme Lab Supplies', 'acme', 'Laboratory equipment'),
    (2, 1, 'Beta Instruments', 'beta', 'Pipettes');

INSERT INTO contact (id, contact_entity_type_id, contact_entity_id, contact_type_id) VALUES
    (1, 2, 1, 15);
INSERT INTO email (id, contact_type_id, email) VALUES
    (1, 13, 'leads@acme.example');
INSERT INTO contact_email (contact_id, contact_email_id, is_primary) VALUES
    (1, 1, 1);

INSERT INTO product (id, site_id, product_Name, catalog_number, product_type, status) VALUES
    (1, 1, 'Centrifuge X100', 'CX-100', 1, 1),
    (2, 1, 'Pipette P20', 'P-20', 1, 1);

INSERT INTO public_user (id, site_id, email) VALUES
    (1, 1, 'jane.buyer@example.com');
INSERT INTO public_user_profile (public_user_id, first_name, last_name, address_line1, city, state, country_id, phone_number, postal_code, company) VALUES
    (1, 'Jane', 'Buyer', '1 Lab Road', 'Springfield', 'IL', 1, '555-0100', '62701', 'Springfield University');

INSERT INTO lead_deploy_data (site_id, from_name, from_email, subject, body_text, smtp_server) VALUES
    (1, 'Demo site leads', 'leads@demo.example', 'New leads from the demo site', 'Please find your new leads attached.', 'localhost');

INSERT INTO `lead` (id, site_id, public_user_id, content_type_id, content_id, vendor_id, ip, ip_numeric, lead_status_id) VALUES
    (1, 1, 1, 2, 1, 1, '127.0.0.1', 2130706433, 6),
    (2, 1, 1, 2, 1, 1, '127.0.0.1', 2130706433, 6),
    (3, 1, 1, 2, 1, 1, '127.0.0.1', 2130706433, 7),
    (4, 1, 1, 2, 2, 2, '127.0.0.1', 2130706433, 6);

INSERT INTO field (id, site_id, field_type_id, field_text) VALUES
    (1, 1, 2, 'Purchase timeframe'),
    (2, 1, 3, 'Interests');
INSERT INTO field_option (id, field_id, option_value, sort_order) VALUES
    (1, 2, 'Centrifuges', 1),
    (2, 2, 'Pipettes', 2);

INSERT INTO lead_field (id, lead_id, field_id, field_value, is_field_option) VALUES
    (1, 1, 1, '3 months', 0),
    (2, 1, 2, '', 1),
    (3, 2, 1, '6 months', 0);
INSERT INTO lead_field_option (lead_field_id, field_option_id) VALUES
    (2, 1),
    (2, 2);

-- ==== Public site: product, category, article, vendor and browse URLs ====
-- Content of the demo site (1) that the rewriter's handlers turn into pages, each with a fixed URL:
--   /products/centrifuge-x200/   product 1001 -> ProductDetail (pageid, pid)
--   /products/rotor-r5/          product 1002, no detail page: 301 to its parent 1001's URL
--   /products/centrifuge-x50/    product 1003, disabled -> ProductDisabled
--   /products/centrifuge-x10/    product 1004, archived (no product row) -> ProductDisabled
--   /centrifuges/                category 1001 -> CategoryMatrix (catid, asoids of its fixed guided browse)
--   /articles/centrifuge-care/   article 1001 -> ArticleDetail (aid, asoids of its search options)
--   /vendors/acme/               vendor 1 -> VendorDetail (vendor)
--   /centrifuge-finder/<...>     fixed guided browse 1001 -> BrowseCategory (fgbid, catid, gbmis, ...)
--   /<seg>/browse/1001/          301 to the category's first enabled guided browse (1002), then BrowseCategory
--   /compare/                    HorizontalMatrix
--   /pfu/1015/soids/<ids>/...    the category's fixed URL with search options; option 1003 is retired (301 to 1002)
--   /shop/guides/...             the shop's (site 4) articles: its article type 1002 is mapped to the demo
--                                site's 1001, so they render on the demo site through ArticleDetail, or
--                                SupportArticle for the article whose template (1001) names that page
--   /go-centrifuge               an enabled vanity URL (page view queued on RabbitMQ, 301)
--   /sub/labs/<fixed url>        sub-home 1001 (SubHomePrefix 105 = sub): the page with shid
--   /centrifuge-x200.pdf         Media/demo/Document/centrifuge-x200.pdf
-- Content types: 1 Category, 2 Product, 4 Article, 6 Vendor, 7 Page, 16 ArticleType, 32 SearchOption,
-- 36 FixedGuidedBrowse. Parameter types: 105 SubHomePrefix, 143 FixedGuidedBrowseId (a category's).

INSERT INTO page (id, site_id, page_name, page_title, template_name, sort_order, navigable, hidden, navigation_title) VALUES
    (1001, 1, 'ProductDetail', 'Product detail', 'Default', 1001, 0, 1, ''),
    (1002, 1, 'ProductDisabled', 'Product no longer available', 'Default', 1002, 0, 1, ''),
    (1003, 1, 'CategoryMatrix', 'Category products', 'Default', 1003, 0, 1, ''),
    (1004, 1, 'ArticleDetail', 'Article', 'Default', 1004, 0, 1, ''),
    (1005, 1, 'VendorDetail', 'Vendor', 'Default', 1005, 0, 1, ''),
    (1006, 1, 'BrowseCategory', 'Browse products', 'Default', 1006, 0, 1, ''),
    (1007, 1, 'HorizontalMatrix', 'Compare products', 'Default', 1007, 0, 1, ''),
    (1008, 1, 'SupportArticle', 'Support article', 'Default', 1008, 0, 1, ''),
    (1009, 4, 'ArticleDetail', 'Shop article', 'Default', 1009, 0, 1, '');

INSERT INTO fixed_url (id, fixed_url, site_id, page_id, content_type_id, content_id) VALUES
    (1001, '/product-detail/', 1, 1001, 7, 1001),
    (1002, '/product-disabled/', 1, 1002, 7, 1002),
    (1003, '/category-matrix/', 1, 1003, 7, 1003),
    (1004, '/article-detail/', 1, 1004, 7, 1004),
    (1005, '/vendor-detail/', 1, 1005, 7, 1005),
    (1006, '/browse-category/', 1, 1006, 7, 1006),
    (1007, '/compare-products/', 1, 1007, 7, 1007),
    (1008, '/support-article/', 1, 1008, 7, 1008),
    (1009, '/shop-article-detail/', 4, 1009, 7, 1009),
    (1011, '/products/centrifuge-x200/', 1, 1001, 2, 1001),
    (1012, '/products/rotor-r5/', 1, 1001, 2, 1002),
    (1013, '/products/centrifuge-x50/', 1, 1001, 2, 1003),
    (1014, '/products/centrifuge-x10/', 1, 1001, 2, 1004),
    (1015, '/centrifuges/', 1, 1003, 1, 1001),
    (1016, '/articles/centrifuge-care/', 1, 1004, 4, 1001),
    (1017, '/vendors/acme/', 1, 1005, 6, 1),
    (1018, '/centrifuge-finder/', 1, 1006, 36, 1001),
    (1019, '/shop/guides/balancing-a-rotor/', 4, 1009, 4, 1002),
    (1020, '/shop/guides/rotor-care/', 4, 1009, 4, 1003);

INSERT INTO product (id, site_id, product_Name, catalog_number, product_type, status, show_detail_page, enabled) VALUES
    (1001, 1, 'Centrifuge X200', 'CX-200', 1, 1, 1, 1),
    (1002, 1, 'Rotor R5', 'R-5', 1, 1, 0, 1),
    (1003, 1, 'Centrifuge X50', 'CX-50', 1, 1, 1, 0);
INSERT INTO product_to_product (id, parent_product_id, product_id, sort_order) VALUES
    (1001, 1001, 1002, 1);
INSERT INTO archived_product (id, product_id, site_id, vendor_id, product_name, catalog_number) VALUES
    (1001, 1004, 1, 1, 'Centrifuge X10', 'CX-10');

INSERT INTO category (id, site_id, category_name, is_search_category) VALUES
    (1001, 1, 'Centrifuges', 1);
INSERT INTO category_parameter (id, category_id, parameter_type_id, category_parameter_value) VALUES
    (1001, 1001, 143, '1001');

-- search groups 1001 (rotor type: 1003 retired, redirected to 1002) and 1002 (capacity)
INSERT INTO search_option (id, search_group_id, name, sort_order, enabled) VALUES
    (1001, 1001, 'Fixed angle', 1, 1),
    (1002, 1001, 'Swing out', 2, 1),
    (1003, 1001, 'Swing bucket', 3, 0),
    (1004, 1002, '50 ml', 1, 1),
    (1005, 1002, '250 ml', 2, 1);
INSERT INTO search_option_redirect (id, source_option_id, destination_option_id) VALUES
    (1001, 1003, 1002);

-- the category's fixed guided browse: all rotor types, the 50 ml capacity, and a matrix-title list (not
-- added to asoids)
INSERT INTO fixed_guided_browse (id, category_id, name) VALUES
    (1001, 1001, 'Centrifuge finder');
INSERT INTO guided_browse_search_group (id, guided_browse_id, search_group_id, name, sort_order, include_all_options, guided_browse_type, list_type) VALUES
    (1001, 1001, 1001, 'Rotor type', 1, 1, 2, 1),
    (1002, 1001, 1002, 'Capacity', 2, 0, 2, 1),
    (1003, 1001, 1002, 'Capacity titles', 3, 0, 2, 2);
INSERT INTO guided_browse_search_group_search_option (id, guided_browse_to_search_group_id, search_option_id, sort_order) VALUES
    (1001, 1002, 1004, 1),
    (1002, 1003, 1005, 1);

-- the category's guided browses: the first is switched off
INSERT INTO guided_browse (id, category_id, name, sort_order, enabled) VALUES
    (1001, 1001, 'Centrifuges by rotor (old)', 1, 0),
    (1002, 1001, 'Centrifuges by rotor', 2, 1);

-- articles: 1001 on the demo site, tagged with search option 1001; 1002 and 1003 on the shop, whose type
-- 1002 is mapped to the demo site's type 1001; 1003 uses template 1001, shown on the demo site's
-- SupportArticle page
INSERT INTO article_type (id, site_id, article_type) VALUES
    (1001, 1, 'Guide'),
    (1002, 4, 'Guide');
INSERT INTO article (id, site_id, article_type_id, article_title, published, article_template_id) VALUES
    (1001, 1, 1001, 'Caring for your centrifuge', 1, NULL),
    (1002, 4, 1002, 'Balancing a rotor', 1, NULL),
    (1003, 4, 1002, 'Rotor care', 1, 1001);
INSERT INTO article_type_template (id, site_id, article_type_id, template_id, page_id) VALUES
    (1001, 1, 1001, 1001, 1008);
INSERT INTO content_to_content (id, site_id, content_type_id, content_id, associated_site_id, associated_content_type_id, associated_content_id) VALUES
    (1001, 1, 4, 1001, 1, 32, 1001),
    (1002, 1, 16, 1001, 4, 16, 1002);

INSERT INTO vanity_url (id, site_id, short_url, redirect_url, enabled) VALUES
    (1001, 1, '/go-centrifuge', '/products/centrifuge-x200/', 1);

INSERT INTO site_parameter (id, site_id, parameter_type_id, site_parameter_value) VALUES
    (1001, 1, 105, 'sub');
INSERT INTO sub_home (id, site_id, category_id, name, display_name, subhome_order, enabled) VALUES
    (1001, 1, 1001, 'labs', 'Labs', 1, 1),
    (1002, 1, 1001, 'archive', 'Archive', 2, 0);

-- ==== Public site access gates, sign-in link, visitor data and spider management ====
-- On the demo site (1):
--   /members-report/      a page behind the fixed URL password "open-sesame" (PasswordProtected page otherwise)
--   /white-paper/         a page behind a lead form on product 2001 (ContentBehindLead page otherwise);
--                         public user 2001 has a lead for that product
--   /members-article/     an article (4 = ContentType.Article) behind login (a 301 to LoginRegister otherwise);
--   /members-article-popup/ the same with LoginPopupLoadTimeout 5 (a 301 to ?slp=5 otherwise)
--   public user 2001 (sam.signin@example.com, profile country France) signs in through the e-mailed link
--   ?userid=2001&email=...&spkey=<HMAC-SHA1 of "2001|sam.signin@example.com" with SubscriptionPreferencesHMACSecretKey>
--   the ForbiddenAccess page (3) shows the access code of a blocked visitor
-- Spider management (app setting SpiderManagementEnabled): user agents with "BadBot" are blocked, "GoodBot/1.0"
-- is let through; the addresses 198.51.100.66 (no access code yet) and 198.51.100.77 are blocked, 198.51.100.88 allowed.
-- The countries that the browser languages of this machine's cultures name (US, GB and DE are above).

INSERT INTO page (id, site_id, page_name, page_title, template_name, sort_order, navigable, hidden, navigation_title) VALUES
    (2001, 1, 'PasswordProtected', 'Password required', 'Default', 92, 0, 1, ''),
    (2002, 1, 'ContentBehindLead', 'Tell us about you', 'Default', 93, 0, 1, ''),
    (2003, 1, 'LoginRegister', 'Sign in or register', 'Default', 94, 0, 1, ''),
    (2004, 1, 'MembersReport', 'Members report', 'Default', 95, 0, 1, ''),
    (2005, 1, 'WhitePaper', 'White paper', 'Default', 96, 0, 1, ''),
    (2006, 1, 'MembersArticle', 'Members article', 'Default', 97, 0, 1, '');

INSERT INTO fixed_url (id, fixed_url, site_id, page_id, content_type_id, content_id) VALUES
    (2001, '/password-protected/', 1, 2001, 7, 2001),
    (2002, '/content-behind-lead/', 1, 2002, 7, 2002),
    (2003, '/login-register/', 1, 2003, 7, 2003),
    (2004, '/members-report/', 1, 2004, 7, 2004),
    (2005, '/white-paper/', 1, 2005, 7, 2005),
    (2006, '/members-article/', 1, 2006, 4, 2001),
    (2007, '/members-article-popup/', 1, 2006, 4, 2002),
    (2008, '/members-article-page/', 1, 2006, 7, 2006);

INSERT INTO fixed_url_setting (id, fixed_url_id, fixed_url_setting_key, fixed_url_setting_value, site_id) VALUES
    (2001, 2004, 'Password', 'open-sesame', 1),
    (2002, 2005, 'BehindLead', 'True', 1),
    (2003, 2005, 'BehindLeadProductId', '2001', 1),
    (2004, 2005, 'BehindLeadCategoryId', '2001', 1),
    (2005, 2005, 'BehindLeadLeadTypeId', '3', 1),
    (2006, 2005, 'RegisterNotRequiredToLeadSubmit', 'True', 1),
    (2007, 2006, 'BehindLogin', 'True', 1),
    (2008, 2007, 'BehindLogin', 'True', 1),
    (2009, 2007, 'LoginPopupLoadTimeout', '5', 1);

INSERT INTO module (id, module_name, usercontrol_name, is_container) VALUES
    (2001, 'AccessCode', '~/Modules/AccessCode.ascx', 0),
    (2002, 'HiddenParameters', '~/Modules/HiddenParameters.ascx', 0);

INSERT INTO module_instance (id, site_id, page_id, module_id, title, pane, sort_order, parent_module_instance_id) VALUES
    (2001, 1, 2001, 1, 'Password required', 'contentPane', 1, NULL),
    (2002, 1, 2001, 2, 'Password required', 'contentPane', 1, 2001),
    (2003, 1, 2002, 1, 'Tell us about you', 'contentPane', 1, NULL),
    (2004, 1, 2002, 2, 'Tell us about you', 'contentPane', 1, 2003),
    (2005, 1, 2003, 1, 'Sign in', 'contentPane', 1, NULL),
    (2006, 1, 2003, 2, 'Sign in', 'contentPane', 1, 2005),
    (2007, 1, 2004, 1, 'Members report', 'contentPane', 1, NULL),
    (2008, 1, 2004, 2, 'Members report', 'contentPane', 1, 2007),
    (2009, 1, 2005, 1, 'White paper', 'contentPane', 1, NULL),
    (2010, 1, 2005, 2, 'White paper', 'contentPane', 1, 2009),
    (2011, 1, 2006, 1, 'Members article', 'contentPane', 1, NULL),
    (2012, 1, 2006, 2, 'Members article', 'contentPane', 1, 2011),
    (2013, 1, 3, 2001, 'Access code', 'contentPane', 2, 6),
    (2014, 1, 2001, 2002, '', 'contentPane', 2, 2001),
    (2015, 1, 2002, 2002, '', 'contentPane', 2, 2003),
    (2016, 1, 2003, 2002, '', 'contentPane', 2, 2005);

INSERT INTO module_instance_setting (id, module_instance_id, name, value) VALUES
    (2001, 2002, 'Html', '<p>This page needs a password.</p>'),
    (2002, 2004, 'Html', '<p>Fill in the form to read on.</p>'),
    (2003, 2006, 'Html', '<p>Sign in or register to read on.</p>'),
    (2004, 2008, 'Html', '<p>The members report of this year.</p>'),
    (2005, 2010, 'Html', '<p>The white paper itself.</p>'),
    (2006, 2012, 'Html', '<p>An article for signed-in members.</p>'),
    (2007, 2014, 'Names', 'fuid'),
    (2008, 2015, 'Names', 'bl,rnr,cids,catid,ltid,mkt'),
    (2009, 2016, 'Names', 'ru');

INSERT INTO product (id, site_id, product_Name, catalog_number, product_type, status) VALUES
    (2001, 1, 'Spectrometer S1', 'S-1', 1, 1);

INSERT INTO public_user (id, site_id, email) VALUES
    (2001, 1, 'sam.signin@example.com');
INSERT INTO public_user_profile (id, public_user_id, first_name, last_name, country_id) VALUES
    (2001, 2001, 'Sam', 'Signin', 2042);

INSERT INTO `lead` (id, site_id, public_user_id, content_type_id, content_id, vendor_id, ip, ip_numeric, lead_status_id) VALUES
    (2001, 1, 2001, 2, 2001, 1, '198.51.100.5', 3325256709, 7);

INSERT INTO user_agent (id, name, description, blocked, full_name_match) VALUES
    (2001, 'BadBot', 'a scraper', 1, 0),
    (2002, 'GoodBot/1.0', 'a search engine', 0, 1);

INSERT INTO request_ip_address (id, ip_address, ip_numeric, blocked_status, description, access_code) VALUES
    (2001, '198.51.100.66', 3325256770, 1, 'blocked, no code yet', ''),
    (2002, '198.51.100.77', 3325256781, 1, 'blocked with its code', 'IP-2002'),
    (2003, '198.51.100.88', 3325256792, 2, 'allowed', '');

INSERT INTO country (id, country_name, iso_code, flag1, flag2, flag3, flag4, culture_name) VALUES
    (2001, 'Afghanistan', 'AF', 8, 0, 0, 0, 'ps-AF'),
    (2002, 'Albania', 'AL', 16, 0, 0, 0, 'sq-AL'),
    (2003, 'Algeria', 'DZ', 32, 0, 0, 0, 'ar-DZ'),
    (2004, 'Argentina', 'AR', 64, 0, 0, 0, 'es-AR'),
    (2005, 'Armenia', 'AM', 128, 0, 0, 0, 'hy-AM'),
    (2006, 'Australia', 'AU', 256, 0, 0, 0, 'en-AU'),
    (2007, 'Austria', 'AT', 512, 0, 0, 0, 'de-AT'),
    (2008, 'Azerbaijan', 'AZ', 1024, 0, 0, 0, 'az-Cyrl-AZ'),
    (2009, 'Bahrain', 'BH', 2048, 0, 0, 0, 'ar-BH'),
    (2010, 'Bangladesh', 'BD', 4096, 0, 0, 0, 'bn-BD'),
    (2011, 'Belarus', 'BY', 8192, 0, 0, 0, 'be-BY'),
    (2012, 'Belgium', 'BE', 16384, 0, 0, 0, 'fr-BE'),
    (2013, 'Belize', 'BZ', 32768, 0, 0, 0, 'en-BZ'),
    (2014, 'Bolivia', 'BO', 65536, 0, 0, 0, 'es-BO'),
    (2015, 'Bosnia & Herzegovina', 'BA', 131072, 0, 0, 0, 'bs-Cyrl-BA'),
    (2016, 'Botswana', 'BW', 262144, 0, 0, 0, 'tn-BW'),
    (2017, 'Brazil', 'BR', 524288, 0, 0, 0, 'pt-BR'),
    (2018, 'Brunei', 'BN', 1048576, 0, 0, 0, 'ms-BN'),
    (2019, 'Bulgaria', 'BG', 2097152, 0, 0, 0, 'bg-BG'),
    (2020, 'Cambodia', 'KH', 4194304, 0, 0, 0, 'km-KH'),
    (2021, 'Cameroon', 'CM', 8388608, 0, 0, 0, 'fr-CM'),
    (2022, 'Canada', 'CA', 16777216, 0, 0, 0, 'en-CA'),
    (2023, 'Chile', 'CL', 33554432, 0, 0, 0, 'es-CL'),
    (2024, 'China', 'CN', 67108864, 0, 0, 0, 'zh-CN'),
    (2025, 'Colombia', 'CO', 134217728, 0, 0, 0, 'es-CO'),
    (2026, 'Congo - Kinshasa', 'CD', 268435456, 0, 0, 0, 'fr-CD'),
    (2027, 'Costa Rica', 'CR', 536870912, 0, 0, 0, 'es-CR'),
    (2028, 'Côte d’Ivoire', 'CI', 1073741824, 0, 0, 0, 'fr-CI'),
    (2029, 'Croatia', 'HR', 2147483648, 0, 0, 0, 'hr-HR'),
    (2030, 'Cuba', 'CU', 4294967296, 0, 0, 0, 'es-CU'),
    (2031, 'Czech Republic', 'CZ', 8589934592, 0, 0, 0, 'cs-CZ'),
    (2032, 'Denmark', 'DK', 17179869184, 0, 0, 0, 'da-DK'),
    (2033, 'Dominican Republic', 'DO', 34359738368, 0, 0, 0, 'es-DO'),
    (2034, 'Ecuador', 'EC', 68719476736, 0, 0, 0, 'es-EC'),
    (2035, 'Egypt', 'EG', 137438953472, 0, 0, 0, 'ar-EG'),
    (2036, 'El Salvador', 'SV', 274877906944, 0, 0, 0, 'es-SV'),
    (2037, 'Eritrea', 'ER', 549755813888, 0, 0, 0, 'ti-ER'),
    (2038, 'Estonia', 'EE', 1099511627776, 0, 0, 0, 'et-EE'),
    (2039, 'Ethiopia', 'ET', 2199023255552, 0, 0, 0, 'am-ET'),
    (2040, 'Faroe Islands', 'FO', 4398046511104, 0, 0, 0, 'fo-FO'),
    (2041, 'Finland', 'FI', 8796093022208, 0, 0, 0, 'fi-FI'),
    (2042, 'France', 'FR', 17592186044416, 0, 0, 0, 'fr-FR'),
    (2043, 'Georgia', 'GE', 35184372088832, 0, 0, 0, 'ka-GE'),
    (2044, 'Greece', 'GR', 70368744177664, 0, 0, 0, 'el-GR'),
    (2045, 'Greenland', 'GL', 140737488355328, 0, 0, 0, 'kl-GL'),
    (2046, 'Guatemala', 'GT', 281474976710656, 0, 0, 0, 'es-GT'),
    (2047, 'Haiti', 'HT', 562949953421312, 0, 0, 0, 'fr-HT'),
    (2048, 'Honduras', 'HN', 1125899906842624, 0, 0, 0, 'es-HN'),
    (2049, 'Hong Kong SAR China', 'HK', 2251799813685248, 0, 0, 0, 'en-HK'),
    (2050, 'Hungary', 'HU', 4503599627370496, 0, 0, 0, 'hu-HU'),
    (2051, 'Iceland', 'IS', 9007199254740992, 0, 0, 0, 'is-IS'),
    (2052, 'India', 'IN', 18014398509481984, 0, 0, 0, 'en-IN'),
    (2053, 'Indonesia', 'ID', 36028797018963968, 0, 0, 0, 'id-ID'),
    (2054, 'Iran', 'IR', 72057594037927936, 0, 0, 0, 'fa-IR'),
    (2055, 'Iraq', 'IQ', 144115188075855872, 0, 0, 0, 'ar-IQ'),
    (2056, 'Ireland', 'IE', 288230376151711744, 0, 0, 0, 'en-IE'),
    (2057, 'Israel', 'IL', 576460752303423488, 0, 0, 0, 'he-IL'),
    (2058, 'Italy', 'IT', 1152921504606846976, 0, 0, 0, 'it-IT'),
    (2059, 'Jamaica', 'JM', 2305843009213693952, 0, 0, 0, 'en-JM'),
    (2060, 'Japan', 'JP', 4611686018427387904, 0, 0, 0, 'ja-JP'),
    (2061, 'Jordan', 'JO', 0, 1, 0, 0, 'ar-JO'),
    (2062, 'Kazakhstan', 'KZ', 0, 2, 0, 0, 'kk-KZ'),
    (2063, 'Kenya', 'KE', 0, 4, 0, 0, 'sw-KE'),
    (2064, 'Kuwait', 'KW', 0, 8, 0, 0, 'ar-KW'),
    (2065, 'Kyrgyzstan', 'KG', 0, 16, 0, 0, 'ky-KG'),
    (2066, 'Laos', 'LA', 0, 32, 0, 0, 'lo-LA'),
    (2067, 'Latvia', 'LV', 0, 64, 0, 0, 'lv-LV'),
    (2068, 'Lebanon', 'LB', 0, 128, 0, 0, 'ar-LB'),
    (2069, 'Libya', 'LY', 0, 256, 0, 0, 'ar-LY'),
    (2070, 'Liechtenstein', 'LI', 0, 512, 0, 0, 'de-LI'),
    (2071, 'Lithuania', 'LT', 0, 1024, 0, 0, 'lt-LT'),
    (2072, 'Luxembourg', 'LU', 0, 2048, 0, 0, 'de-LU'),
    (2073, 'Macau SAR China', 'MO', 0, 4096, 0, 0, 'zh-MO'),
    (2074, 'Macedonia', 'MK', 0, 8192, 0, 0, 'mk-MK'),
    (2075, 'Malaysia', 'MY', 0, 16384, 0, 0, 'en-MY'),
    (2076, 'Mali', 'ML', 0, 32768, 0, 0, 'fr-ML'),
    (2077, 'Malta', 'MT', 0, 65536, 0, 0, 'mt-MT'),
    (2078, 'Mexico', 'MX', 0, 131072, 0, 0, 'es-MX'),
    (2079, 'Moldova', 'MD', 0, 262144, 0, 0, 'ro-MD'),
    (2080, 'Monaco', 'MC', 0, 524288, 0, 0, 'fr-MC'),
    (2081, 'Mongolia', 'MN', 0, 1048576, 0, 0, 'mn-MN'),
    (2082, 'Montenegro', 'ME', 0, 2097152, 0, 0, 'sr-Cyrl-ME'),
    (2083, 'Morocco', 'MA', 0, 4194304, 0, 0, 'ar-MA'),
    (2084, 'Myanmar (Burma)', 'MM', 0, 8388608, 0, 0, 'my-MM'),
    (2085, 'Nepal', 'NP', 0, 16777216, 0, 0, 'ne-NP'),
    (2086, 'Netherlands', 'NL', 0, 33554432, 0, 0, 'nl-NL'),
    (2087, 'New Zealand', 'NZ', 0, 67108864, 0, 0, 'en-NZ'),
    (2088, 'Nicaragua', 'NI', 0, 134217728, 0, 0, 'es-NI'),
    (2089, 'Nigeria', 'NG', 0, 268435456, 0, 0, 'ha-Latn-NG'),
    (2090, 'Norway', 'NO', 0, 536870912, 0, 0, 'nb-NO'),
    (2091, 'Oman', 'OM', 0, 1073741824, 0, 0, 'ar-OM'),
    (2092, 'Pakistan', 'PK', 0, 2147483648, 0, 0, 'pa-Arab-PK'),
    (2093, 'Panama', 'PA', 0, 4294967296, 0, 0, 'es-PA'),
    (2094, 'Paraguay', 'PY', 0, 8589934592, 0, 0, 'es-PY'),
    (2095, 'Peru', 'PE', 0, 17179869184, 0, 0, 'es-PE'),
    (2096, 'Philippines', 'PH', 0, 34359738368, 0, 0, 'en-PH'),
    (2097, 'Poland', 'PL', 0, 68719476736, 0, 0, 'pl-PL'),
    (2098, 'Portugal', 'PT', 0, 137438953472, 0, 0, 'pt-PT'),
    (2099, 'Puerto Rico', 'PR', 0, 274877906944, 0, 0, 'es-PR'),
    (2100, 'Qatar', 'QA', 0, 549755813888, 0, 0, 'ar-QA'),
    (2101, 'Réunion', 'RE', 0, 1099511627776, 0, 0, 'fr-RE'),
    (2102, 'Romania', 'RO', 0, 2199023255552, 0, 0, 'ro-RO'),
    (2103, 'Russia', 'RU', 0, 4398046511104, 0, 0, 'ru-RU'),
    (2104, 'Rwanda', 'RW', 0, 8796093022208, 0, 0, 'rw-RW'),
    (2105, 'Saudi Arabia', 'SA', 0, 17592186044416, 0, 0, 'ar-SA'),
    (2106, 'Senegal', 'SN', 0, 35184372088832, 0, 0, 'fr-SN'),
    (2107, 'Serbia', 'RS', 0, 70368744177664, 0, 0, 'sr-Cyrl-RS'),
    (2108, 'Singapore', 'SG', 0, 140737488355328, 0, 0, 'en-SG'),
    (2109, 'Slovakia', 'SK', 0, 281474976710656, 0, 0, 'sk-SK'),
    (2110, 'Slovenia', 'SI', 0, 562949953421312, 0, 0, 'sl-SI'),
    (2111, 'Somalia', 'SO', 0, 1125899906842624, 0, 0, 'so-SO'),
    (2112, 'South Africa', 'ZA', 0, 2251799813685248, 0, 0, 'en-ZA'),
    (2113, 'South Korea', 'KR', 0, 4503599627370496, 0, 0, 'ko-KR'),
    (2114, 'Spain', 'ES', 0, 9007199254740992, 0, 0, 'es-ES'),
    (2115, 'Sri Lanka', 'LK', 0, 18014398509481984, 0, 0, 'si-LK'),
    (2116, 'Sweden', 'SE', 0, 36028797018963968, 0, 0, 'se-SE'),
    (2117, 'Switzerland', 'CH', 0, 72057594037927936, 0, 0, 'de-CH'),
    (2118, 'Syria', 'SY', 0, 144115188075855872, 0, 0, 'ar-SY'),
    (2119, 'Taiwan', 'TW', 0, 288230376151711744, 0, 0, 'zh-TW'),
    (2120, 'Tajikistan', 'TJ', 0, 576460752303423488, 0, 0, 'tg-Cyrl-TJ'),
    (2121, 'Thailand', 'TH', 0, 1152921504606846976, 0, 0, 'th-TH'),
    (2122, 'Trinidad & Tobago', 'TT', 0, 2305843009213693952, 0, 0, 'en-TT'),
    (2123, 'Tunisia', 'TN', 0, 4611686018427387904, 0, 0, 'ar-TN'),
    (2124, 'Turkey', 'TR', 0, 0, 1, 0, 'tr-TR'),
    (2125, 'Turkmenistan', 'TM', 0, 0, 2, 0, 'tk-TM'),
    (2126, 'Ukraine', 'UA', 0, 0, 4, 0, 'uk-UA'),
    (2127, 'United Arab Emirates', 'AE', 0, 0, 8, 0, 'ar-AE'),
    (2128, 'Uruguay', 'UY', 0, 0, 16, 0, 'es-UY'),
    (2129, 'Uzbekistan', 'UZ', 0, 0, 32, 0, 'uz-Cyrl-UZ'),
    (2130, 'Venezuela', 'VE', 0, 0, 64, 0, 'es-VE'),
    (2131, 'Vietnam', 'VN', 0, 0, 128, 0, 'vi-VN'),
    (2132, 'Yemen', 'YE', 0, 0, 256, 0, 'ar-YE'),
    (2133, 'Zimbabwe', 'ZW', 0, 0, 512, 0, 'en-ZW');

-- ==== scheduled lead delivery and category leads ====
-- Site 1 delivers its leads on Mondays (weekday 1, System.DayOfWeek) after 06:00: the admin site's timer runs the
-- schedule about once a minute. To have it delivered now, make it due today:
--   UPDATE lead_deploy_schedule SET weekday = DAYOFWEEK(NOW()) - 1, `time` = '00:00', lastEndTime = NULL WHERE id = 3000;
-- A category lead (ContentType.Category = 1) of vendor 1 for the category "Lab equipment" with products 1 and 2:
-- its lead file lists both products.
INSERT INTO lead_deploy_schedule (id, siteId, weekday, `time`, lastEndTime) VALUES
    (3000, 1, 1, '06:00', NULL);

INSERT INTO category (id, site_id, category_name, short_name) VALUES
    (3000, 1, 'Lab equipment', 'lab-equipment');
INSERT INTO product_to_category (id, product_id, category_id) VALUES
    (3000, 1, 3000),
    (3001, 2, 3000);

INSERT INTO `lead` (id, site_id, public_user_id, content_type_id, content_id, vendor_id, ip, ip_numeric, lead_status_id) VALUES
    (3000, 1, 1, 1, 3000, 1, '127.0.0.1', 2130706433, 6);

-- ==== Core: articles, article rendering, archive/restore, content, categories and tags ====
-- Article type "Guides" (content based, so it keeps no fixed URL of its own), a custom property, and the template
-- article 6000 whose one section holds a text resource (ApplyArticleTemplate copies it).
INSERT INTO article_type (id, site_id, article_type, content_based) VALUES
    (6000, 1, 'Guides', 1);
INSERT INTO custom_property (id, site_id, property_name, property_data_type) VALUES
    (6000, 1, 'Difficulty', 'String');
INSERT INTO article (id, site_id, article_type_id, article_title, is_article_template, published, date_published) VALUES
    (6000, 1, 6000, 'Guide template', 1, 0, '2026-01-01');
INSERT INTO article_section (id, article_id, section_title, page_number, sort_order, is_template_section, section_name) VALUES
    (6000, 6000, 'Overview', 1, 1, 1, 'overview');
INSERT INTO article_resource (id, article_section_id, article_resource_type_id, sort_order) VALUES
    (6000, 6000, 9, 1);
INSERT INTO article_resource_attribute (id, article_resource_id, article_resource_attribute_name, article_resource_attribute_value) VALUES
    (6000, 6000, 'Text', 'Write the overview here.');
-- Article 6001 for rendering: one section holding a text, an image, a link and an exhibition vendor special
-- resource (the last has no plugin).
INSERT INTO article (id, site_id, article_type_id, article_title, published, date_published) VALUES
    (6001, 1, 6000, 'Centrifuge X100 in the lab', 1, '2026-02-01');
INSERT INTO article_section (id, article_id, section_title, page_number, sort_order, css_class, section_name) VALUES
    (6001, 6001, 'Specifications', 1, 1, 'specs', 'specifications');
INSERT INTO article_resource (id, article_section_id, article_resource_type_id, sort_order) VALUES
    (6001, 6001, 9, 1),
    (6002, 6001, 2, 2),
    (6003, 6001, 1, 3),
    (6004, 6001, 12, 4);
INSERT INTO article_resource_attribute (id, article_resource_id, article_resource_attribute_name, article_resource_attribute_value) VALUES
    (6001, 6001, 'Text', '<p>Spins up to 15,000 rpm.</p>'),
    (6002, 6002, 'ImageName', 'x100-front.jpg'),
    (6003, 6002, 'Width', '200'),
    (6004, 6002, 'Height', '150'),
    (6005, 6002, 'ImageAltTag', 'Centrifuge X100'),
    (6006, 6002, 'ImageCustomCss', ''),
    (6007, 6002, 'ImageFigure', 'False'),
    (6008, 6002, 'ImageZoom', 'False'),
    (6009, 6003, 'Url', 'http://vendor.example/x100'),
    (6010, 6003, 'IsInternalLink', 'False'),
    (6011, 6003, 'IsOpenInNewWindow', 'True'),
    (6012, 6003, 'IsNoFollowLink', 'False'),
    (6013, 6003, 'Text', 'Datasheet'),
    (6014, 6003, 'Title', 'X100 datasheet'),
    (6015, 6003, 'CustomCss', '');
-- Article 6002, archived (its archive row 6000) and then restored by the archive and restore test; product 6000 lives
-- in the archive only.
INSERT INTO article (id, site_id, article_type_id, article_title, published, date_published) VALUES
    (6002, 1, 6000, 'Pipette calibration, 2019 edition', 1, '2019-05-01');
INSERT INTO article_section (id, article_id, section_title, page_number, sort_order, section_name) VALUES
    (6002, 6002, 'Steps', 1, 1, 'steps');
INSERT INTO article_resource (id, article_section_id, article_resource_type_id, sort_order) VALUES
    (6005, 6002, 9, 1);
INSERT INTO article_resource_attribute (id, article_resource_id, article_resource_attribute_name, article_resource_attribute_value) VALUES
    (6016, 6005, 'Text', '<p>Weigh ten draws of water.</p>');
INSERT INTO article_custom_property (id, article_id, custom_property_id, custom_property_value) VALUES
    (6000, 6002, 6000, 'Advanced');
INSERT INTO content_to_content (id, site_id, content_type_id, content_id, associated_site_id, associated_content_type_id, associated_content_id) VALUES
    (6000, 1, 4, 6002, 1, 2, 2);
INSERT INTO archived_article (id, article_id, site_id, title, authors, article_type_id, is_restore) VALUES
    (6000, 6002, 1, 'Pipette calibration, 2019 edition', '', 6000, 1);
INSERT INTO archived_product (id, product_id, site_id, vendor_id, product_name, catalog_number) VALUES
    (6000, 6000, 1, 2, 'Pipette P10 (discontinued)', 'P-10');
-- Category 6000, the parent of the categories the category test saves; sub-homes of site id 6000 (no site row: only
-- the sub-home lookup reads them), one of them disabled.
INSERT INTO category (id, site_id, category_name, category_type_id, matrix_type) VALUES
    (6000, 1, 'Lab equipment', 2, 1);
INSERT INTO sub_home (id, site_id, category_id, name, display_name, subhome_order, enabled) VALUES
    (6000, 6000, 6000, 'bench', 'Bench tools', 2, 1),
    (6001, 6000, 6000, 'old', 'Old tools', 1, 0);

-- ==== Core on MariaDB: users, settings, site set-up, locations, scheduler ====
-- The predefined pages that SiteService.CreateNewSite creates from a site template.
INSERT INTO predefined_page (id, page_name) VALUES
    (9001, 'Home'),
    (9002, 'PageNotFoundError');

-- ==== Core on MariaDB: search options, site search, forums, exhibitions, ads, analytics ====
-- Forums: two threads of topic 7000, a reader who subscribes to the alert mails, and the two pages that
-- the alert mail links to (hidden, outside the site map).
INSERT INTO page (id, site_id, page_name, page_title, template_name, sort_order, navigable, hidden, navigation_title) VALUES
    (7000, 1, 'ForumThreadPostList', 'Forum thread', 'Default', 92, 0, 1, ''),
    (7001, 1, 'ForumThreadPostDetail', 'Forum post', 'Default', 93, 0, 1, '');
INSERT INTO fixed_url (id, fixed_url, site_id, page_id, content_type_id, content_id, include_in_sitemap) VALUES
    (7000, '/forum/thread/', 1, 7000, 7, 7000, 0),
    (7001, '/forum/post/', 1, 7001, 7, 7001, 0);
INSERT INTO public_user (id, site_id, email) VALUES
    (7000, 1, 'forum.reader@example.com');
INSERT INTO forum_thread (id, created, modified, forum_topic_id, user_id, title, status, is_public_user) VALUES
    (7000, '2026-01-05 10:00:00', '2026-01-05 10:00:00', 7000, 1, 'Centrifuge balancing', 1, 1),
    (7001, '2026-02-07 09:30:00', '2026-02-07 09:30:00', 7000, 7000, 'Pipette calibration intervals', 1, 1);
-- SQL site search: a manufacturer's product waiting to be indexed, in a leaf category under an enabled
-- branch, and a product of the same name words whose only vendor sells it (no manufacturer: not a search result).
INSERT INTO vendor (id, site_id, vendor_name, internal_name, vendor_keywords) VALUES
    (7000, 1, 'Orbital Instruments', 'orbital', 'spin|balance');
INSERT INTO category (id, site_id, category_name) VALUES
    (7000, 1, 'Separation'),
    (7001, 1, 'Ultracentrifuges');
INSERT INTO category_parent (id, category_id, sub_category_id, category_branch_type_id) VALUES
    (7000, 7000, 7001, 3);
INSERT INTO product (id, site_id, product_Name, catalog_number, product_type, status, flag1, search_content_modified) VALUES
    (7000, 1, 'Quasar Ultracentrifuge', 'QU-7000', 1, 1, 1, 1),
    (7001, 1, 'Quasar Rotor Kit', 'QR-7001', 1, 1, 1, 1);
INSERT INTO product_to_category (id, product_id, category_id) VALUES
    (7000, 7000, 7001),
    (7001, 7001, 7001);
INSERT INTO product_to_vendor (id, product_id, vendor_id, is_manufacturer, is_seller) VALUES
    (7000, 7000, 7000, 1, 1),
    (7001, 7001, 7000, 0, 1);

-- ==== Lead capture, e-mail, bulk e-mail campaigns, data reset ====
-- Site 10000 sends mail (its from address is admin@ its primary alias, which must be a host name without a port)
INSERT INTO site (id, site_name, homepage_id, theme_name, code, site_type_id, is_https, enabled) VALUES
    (10000, 'Lab demo', NULL, 'Default', 'labdemo', 1, 0, 1);
INSERT INTO http_alias (id, site_id, http_alias_name, is_primary) VALUES
    (10000, 10000, 'labs.example', 1);

-- Lead capture on site 10000: lead type 10000 with its site-level lead form (a confirmation template), the form's fields
-- (e-mail and first name fill the public user; two lead fields, one with options), and vendor 1 with its real-time
-- vendor API on (ParameterType.EnableRealtimeVendorAPI = 209).
INSERT INTO action (id, site_id, action_type, name, title) VALUES
    (10000, 10000, 1, 'PrimaryLeadForm', 'Primary Lead Form');
INSERT INTO lead_form (id, site_id, content_id, content_type_id, action_id, confirmation_email_subject, confirmation_email_body, user_logged, title, confirmation_email_template) VALUES
    (10000, 10000, 10000, 5, 10000, 'Your request', 'Thank you for your request.', 0, 'Request a quote',
     '<p>Dear <%= context.UserProfile.FirstName %>, thank you for your request to <% context.DeployedLeads.each do |l| %><%= l.ItemVendor.Name %><% end %>.</p>');
INSERT INTO field (id, site_id, field_content_type_id, field_type_id, predefined_field_id, field_text) VALUES
    (10000, 10000, NULL, 2, 13, 'E-mail'),
    (10001, 10000, NULL, 2, 2, 'First name'),
    (10002, 10000, 8, 2, NULL, 'Purchase timeframe'),
    (10003, 10000, 8, 3, NULL, 'Interests');
INSERT INTO field_option (id, field_id, option_value, sort_order) VALUES
    (10001, 10003, 'Centrifuges', 1),
    (10002, 10003, 'Pipettes', 2);
INSERT INTO vendor_parameter (id, vendor_id, parameter_type_id, vendor_parameter_value) VALUES
    (10000, 1, 209, '1');
INSERT INTO product_to_vendor (id, product_id, vendor_id, is_manufacturer, lead_enabled) VALUES
    (10000, 1, 1, 1, 1);
INSERT INTO page (id, site_id, page_name, page_title, template_name, sort_order, navigable, hidden, navigation_title) VALUES
    (10000, 10000, 'LeadFormThankYou', 'Thank you', 'Default', 1, 0, 1, 'Thank you');
-- E-mail: a public user of site 10000 with a profile
INSERT INTO public_user (id, site_id, email) VALUES
    (10000, 10000, 'ida.lab@example.com');
INSERT INTO public_user_profile (id, public_user_id, first_name, last_name) VALUES
    (10000, 10000, 'Ida', 'Lab');
-- Bulk e-mail campaigns on site 10000: a campaign type on a weekly (every 7 days) daily schedule in UTC, a segment
-- condition, the admin site's address for the edit link, and admin user 1 (Ada) with an e-mail address as owner.
INSERT INTO schedule (id, schedule_type_id, time_zone_id) VALUES
    (10000, 2, 'UTC');
INSERT INTO daily_schedule (id, schedule_id, time, start_date, end_date, recurrence_interval) VALUES
    (10000, 10000, '2000-01-01 09:00:00', '2026-01-01 00:00:00', '2031-01-01 00:00:00', 7);
INSERT INTO campaign_type (id, site_id, bulk_email_type_id, name, recurring, schedule_id) VALUES
    (10000, 10000, 0, 'Weekly news', 1, 10000);
INSERT INTO segment_condition (id, segment_field_id, operator, value) VALUES
    (10000, 10000, 1, 'Pipettes');
INSERT INTO application_setting (id, name, value) VALUES
    (10000, 'AdminSiteUrl', 'http://localhost:8081');
INSERT INTO contact (id, contact_entity_type_id, contact_entity_id, contact_type_id) VALUES
    (10000, 1, 1, 13);
INSERT INTO email (id, contact_type_id, email) VALUES
    (10000, 13, 'ada@labs.example');
INSERT INTO contact_email (id, contact_id, contact_email_id, is_primary) VALUES
    (10000, 10000, 10000, 1);
-- Data reset: site 10001 with a page and its fixed URL (kept), and content that the reset empties: an older URL of the
-- page, a short URL, a form field with an option, a lead with its answers, a lead form, a campaign with its owner and
-- log on a campaign type with a daily schedule, and a content link.
INSERT INTO site (id, site_name, homepage_id, theme_name, code, site_type_id, is_https, enabled) VALUES
    (10001, 'Reset demo', 10001, 'Default', 'resetdemo', 1, 0, 1);
INSERT INTO page (id, site_id, page_name, page_title, template_name, sort_order, navigable, hidden, navigation_title) VALUES
    (10001, 10001, 'Home', 'Reset demo', 'Default', 1, 1, 0, 'Home');
INSERT INTO fixed_url (id, fixed_url, site_id, page_id, content_type_id, content_id) VALUES
    (10001, '/reset-demo/', 10001, 10001, 7, 10001);
INSERT INTO legacy_fixed_url (id, fixed_url_id, legacy_fixed_url) VALUES
    (10001, 10001, '/old-reset-demo/');
INSERT INTO vanity_url (id, site_id, short_url, redirect_url) VALUES
    (10001, 10001, '/go-reset', '/reset-demo/');
INSERT INTO field (id, site_id, field_content_type_id, field_type_id, predefined_field_id, field_text) VALUES
    (10004, 10001, 8, 3, NULL, 'Budget');
INSERT INTO field_option (id, field_id, option_value, sort_order) VALUES
    (10004, 10004, 'Small', 1);
INSERT INTO `lead` (id, site_id, public_user_id, content_type_id, content_id, vendor_id, lead_status_id) VALUES
    (10001, 10001, 1, 2, 1, 1, 1);
INSERT INTO lead_field (id, lead_id, field_id, field_value, is_field_option) VALUES
    (10001, 10001, 10004, '', 1);
INSERT INTO lead_field_option (id, lead_field_id, field_option_id) VALUES
    (10001, 10001, 10004);
INSERT INTO lead_form (id, site_id, content_id, content_type_id, action_id, title) VALUES
    (10001, 10001, 10001, 5, 10000, 'Reset form');
INSERT INTO schedule (id, schedule_type_id, time_zone_id) VALUES
    (10001, 2, 'UTC');
INSERT INTO daily_schedule (id, schedule_id, time, start_date, end_date, recurrence_interval) VALUES
    (10001, 10001, '2000-01-01 08:00:00', '2026-01-01 00:00:00', '2031-01-01 00:00:00', 1);
INSERT INTO campaign_type (id, site_id, name, schedule_id) VALUES
    (10001, 10001, 'Daily digest', 10001);
INSERT INTO campaign (id, site_id, campaign_type_id, name) VALUES
    (10001, 10001, 10001, 'Reset digest');
INSERT INTO campaign_user (id, campaign_id, user_id) VALUES
    (10001, 10001, 1);
INSERT INTO campaign_log (id, campaign_id, event, severity, status, message, timestamp) VALUES
    (10001, 10001, 'Created', 'INFO', 1, 'Created', '2026-01-01 00:00:00');
INSERT INTO content_to_content (id, site_id, content_type_id, content_id, associated_site_id, associated_content_type_id, associated_content_id) VALUES
    (10001, 10001, 18, 10001, 10001, 6, 1);

-- ==== Products and vendors, Excel import and exports, bulk updates, product sync ====
-- A leaf category of the demo site, disabled until a product is saved into it.
INSERT INTO category (id, site_id, category_name, category_type_id, description, short_name, enabled) VALUES
    (8001, 1, 'Benchtop centrifuges', 4, '', 'Centrifuges', 0);
-- The default region (no site): every country.
INSERT INTO region (id, site_id, name, type, flag1, flag2, flag3, flag4, description, is_default) VALUES
    (8001, NULL, 'World', 0, 9223372036854775807, 9223372036854775807, 9223372036854775807, 9223372036854775807, '', 1);
-- The default currency.
INSERT INTO currency (id, description, international_symbol, local_Symbol, is_default) VALUES
    (8001, 'US Dollar', 'USD', '$', 1);
-- A search group of the demo site with two options (the search options export; a sheet name holds at most
-- 31 characters, "Search Options for Stand (bench", so the slash reaches only the file name).
INSERT INTO search_group (id, site_id, name, description, prefix_text, suffix_text) VALUES
    (8001, 1, 'Stand (bench/floor)', 'How the centrifuge stands', '', '');
INSERT INTO search_option (id, search_group_id, name, sort_order) VALUES
    (8001, 8001, 'Benchtop', 1),
    (8002, 8001, 'Floor', 2);
-- A known crawler address in its group (the spider report).
INSERT INTO request_ip_group (id, name, description) VALUES
    (8001, 'Crawlers', 'Crawlers seen by the demo site');
INSERT INTO request_ip_address (id, ip_address, ip_numeric, ip_group_id, blocked_status, description) VALUES
    (8001, '10.8.0.1', 168296449, 8001, 0, 'A demo crawler');

-- ==== Site delete ====
-- Site 11000, to be deleted by SiteDeleteTransaction: its alias, parameter, two pages with their fixed URLs and a module,
-- a category with a parameter, a product in it, a vendor with a parameter, an article with a section, and content metadata.
INSERT INTO site (id, site_name, homepage_id, theme_name, code, site_type_id, is_https, enabled) VALUES
    (11000, 'Delete demo', 11000, 'Default', 'deletedemo', 1, 0, 1);
INSERT INTO http_alias (id, site_id, http_alias_name, is_primary) VALUES
    (11000, 11000, 'delete.localhost:8080', 1);
INSERT INTO site_parameter (id, site_id, parameter_type_id, site_parameter_value) VALUES
    (11000, 11000, 88, 'False');
INSERT INTO page (id, site_id, page_name, page_title, template_name, sort_order, navigable, hidden, navigation_title) VALUES
    (11000, 11000, 'Home', 'Delete demo', 'Default', 1, 1, 0, 'Home'),
    (11001, 11000, 'PageNotFoundError', 'Page not found', 'Default', 90, 0, 1, '');
INSERT INTO fixed_url (id, fixed_url, site_id, page_id, content_type_id, content_id) VALUES
    (11000, '/delete-demo-home/', 11000, 11000, 7, 11000),
    (11001, '/delete-demo-page-not-found/', 11000, 11001, 7, 11001);
INSERT INTO module_instance (id, site_id, page_id, module_id, title, pane, sort_order, parent_module_instance_id) VALUES
    (11000, 11000, 11000, 1, 'Welcome', 'ContentPane', 1, NULL);
INSERT INTO category (id, site_id, category_name) VALUES
    (11000, 11000, 'Delete demo pumps');
INSERT INTO category_parameter (id, category_id, parameter_type_id, category_parameter_value) VALUES
    (11000, 11000, 1, 'x');
INSERT INTO vendor (id, site_id, vendor_name, internal_name, description) VALUES
    (11000, 11000, 'Delete demo vendor', 'deletedemovendor', '');
INSERT INTO vendor_parameter (id, vendor_id, parameter_type_id, vendor_parameter_value) VALUES
    (11000, 11000, 209, 'False');
INSERT INTO product (id, site_id, product_Name, catalog_number, product_type, status) VALUES
    (11000, 11000, 'Delete demo pump', 'DD-1', 1, 1);
INSERT INTO product_to_category (id, product_id, category_id) VALUES
    (11000, 11000, 11000);
INSERT INTO product_to_vendor (id, product_id, vendor_id, is_manufacturer, is_seller) VALUES
    (11000, 11000, 11000, 1, 1);
INSERT INTO article (id, site_id, article_type_id, article_title, published, date_published) VALUES
    (11000, 11000, 1, 'Delete demo news', 1, '2026-01-01 00:00:00');
INSERT INTO article_section (id, article_id, section_title, page_number, sort_order, section_name) VALUES
    (11000, 11000, 'Body', 1, 1, 'Body');
INSERT INTO content_metadata (id, site_id, content_type_id, content_id, keywords, title_tag, description) VALUES
    (11000, 11000, 7, 11000, 'delete', 'Delete demo', '');
