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

-- ==== Public site: product, category, article, vendor and browse URLs (helper h1) ====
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
