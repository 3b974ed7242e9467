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

-- ==== Products and vendors, Excel import and exports, bulk updates, product sync (helper h8) ====
-- A leaf category of the demo site, disabled until a product is saved into it.
INSERT INTO category (id, site_id, category_name, category_type_id, description, short_name, enabled) VALUES
    (8001, 1, 'Centrifuges (h8)', 4, '', 'Centrifuges', 0);
-- The default region (no site): every country.
INSERT INTO region (id, site_id, name, type, flag1, flag2, flag3, flag4, description, is_default) VALUES
    (8001, NULL, 'World (h8)', 0, 9223372036854775807, 9223372036854775807, 9223372036854775807, 9223372036854775807, '', 1);
-- The default currency.
INSERT INTO currency (id, description, international_symbol, local_Symbol, is_default) VALUES
    (8001, 'US Dollar', 'USD', '$', 1);
-- A search group of the demo site with two options (the search options export; a sheet name holds at most
-- 31 characters: "Search Options for Stand(8001)").
INSERT INTO search_group (id, site_id, name, description, prefix_text, suffix_text) VALUES
    (8001, 1, 'Stand', 'How the centrifuge stands (h8)', '', '');
INSERT INTO search_option (id, search_group_id, name, sort_order) VALUES
    (8001, 8001, 'Benchtop (h8)', 1),
    (8002, 8001, 'Floor (h8)', 2);
-- A known crawler address in its group (the spider report).
INSERT INTO request_ip_group (id, name, description) VALUES
    (8001, 'h8 crawlers', 'Crawlers seen by the demo site');
INSERT INTO request_ip_address (id, ip_address, ip_numeric, ip_group_id, blocked_status, description) VALUES
    (8001, '10.8.0.1', 168296449, 8001, 0, 'A demo crawler');
