/*
 * Builds the default email HTML by joining constant fragments. Each template is Header, a body and
 * Footer, and the two review templates also share ReviewHeader and ReviewFooter. The bodies are
 * template text for Processor, which looks up names such as siteDetail, context and util in the
 * table the caller passes. Every piece is a constant or literal, so each concatenation is a
 * compile-time constant, and it does not matter that the review fragments are declared after the
 * methods that use them.
 */
namespace MelraDex.Core.Templating
{
    /// <summary>
    /// Default scripting templates (see Parser for the language), used where a site or review type
    /// has none of its own.
    /// </summary>
    public static class ScriptingContent
    {
        private const string Header =
            "<html>\n" +
            "<body style=\"font-family: Arial, Helvetica, sans-serif; font-size: 14px; line-height: 18px; color: #333333;\">\n";

        private const string Footer =
            "</body>\n" +
            "</html>\n";

        /// <summary>
        /// Registration confirmation; its context holds "userDetail" (UserDetail), "siteDetail"
        /// (SiteDetail) and "util" (ScriptingContentHelper).
        /// </summary>
        public static string GetDefaultUserRegistrationEmail()
        {
            // siteName is encoded once and then reused in the logo title, the alt text and the
            // link text. The password clause is written only when Password is neither nil nor
            // empty, and the profile paragraph follows the same rule for ProfileUrl.
            return Header +
                "<% siteName = util.HtmlEncode(siteDetail.Site.Name) -%>\n" +
                "<% if siteDetail.EmailLogoUrl != \"\" -%>\n" +
                "<p><a href=\"<%= siteDetail.NavigationUrl %>\" title=\"<%= siteName %>\"><img src=\"<%= siteDetail.EmailLogoUrl %>\" alt=\"<%= siteName %>\" border=\"0\" /></a></p>\n" +
                "<% end -%>\n" +
                "<p>Hello,</p>\n" +
                "<p>Thank you for registering with <a href=\"<%= siteDetail.NavigationUrl %>\"><%= siteName %></a>.</p>\n" +
                "<p>You can sign in with your email address <strong><%= util.HtmlEncode(userDetail.User.Email) %></strong>" +
                "<% if userDetail.Password != nil && userDetail.Password != \"\" %> and the password <strong><%= util.HtmlEncode(userDetail.Password) %></strong><% end %>.</p>\n" +
                "<% if userDetail.ProfileUrl != nil && userDetail.ProfileUrl != \"\" -%>\n" +
                "<p>To view or change your profile, visit <a href=\"<%= userDetail.ProfileUrl %>\"><%= userDetail.ProfileUrl %></a>.</p>\n" +
                "<% end -%>\n" +
                "<p>Regards,<br />\n<strong><%= util.HtmlEncode(siteDetail.SiteSignature) %></strong></p>\n" +
                "<p style=\"font-size: 11px; color: #666666;\"><%= siteDetail.SiteCopyrightMessage %></p>\n" +
                Footer;
        }

        /// <summary>
        /// Sent to the author when a review has been received; its context holds "context"
        /// (ReviewDetail) and "util".
        /// </summary>
        public static string GetDefaultReviewConfirmationEmailTemplate()
        {
            // Product names are joined by writing separator before each name and setting it to ",
            // " only after the first. For products A and B the loop writes "" then A, then ", "
            // then B, giving "A, B". Processor runs an unless body when its condition is false, so
            // " of" and the names appear only if Count is not 0. The confirmation paragraph is
            // skipped when the verification URL is nil, empty or "#".
            return Header +
                ReviewHeader +
                "<p>Thank you for your review" +
                "<% products = context.ArticleDetail.GetRelatedProducts() %><% unless products.Count == 0 %> of <strong>" +
                "<% separator = \"\" %><% products.each do |product| %><%= separator %><%= util.HtmlEncode(product.Product.Name) %><% separator = \", \" %><% end %>" +
                "</strong><% end %>. " +
                "We have received it and will let you know as soon as it is published.</p>\n" +
                "<% verificationUrl = context.ArticleVerificationUrl -%>\n" +
                "<% if verificationUrl != nil && verificationUrl != \"\" && verificationUrl != \"#\" -%>\n" +
                "<p>Please confirm your email address by following this link:<br />\n" +
                "<a href=\"<%= verificationUrl %>\"><%= verificationUrl %></a></p>\n" +
                "<% end -%>\n" +
                ReviewFooter +
                Footer;
        }

        /// <summary>
        /// Sent to the author when a review has been published; its context holds "context"
        /// (ReviewDetail) and "util".
        /// </summary>
        public static string GetDefaultReviewPublishedEmailTemplate()
        {
            // The "can be read at" link appears only when NavigationUrl is neither nil nor empty.
            // The gift card paragraph is written when GiftCardId is not equal to the empty string.
            return Header +
                ReviewHeader +
                "<p>Good news: your review <strong><%= util.HtmlEncode(context.ArticleDetail.Article.Title) %></strong> has been published" +
                "<% if context.ArticleDetail.NavigationUrl != nil && context.ArticleDetail.NavigationUrl != \"\" %> and can be read at " +
                "<a href=\"<%= context.ArticleDetail.NavigationUrl %>\"><%= context.ArticleDetail.NavigationUrl %></a><% end %>.</p>\n" +
                "<% if context.GiftCardId != \"\" -%>\n" +
                "<p>Your gift card code is <strong><%= util.HtmlEncode(context.GiftCardId) %></strong>.</p>\n" +
                "<% end -%>\n" +
                "<p>Thank you for sharing your experience.</p>\n" +
                ReviewFooter +
                Footer;
        }

        /// <summary>
        /// AuthorName(0) is a call with one argument, so Member skips the property lookup.
        /// ConvertArguments then turns the literal 0 into the method's parameter type when the
        /// types differ.
        /// </summary>
        private const string ReviewHeader =
            "<% siteName = util.HtmlEncode(context.SiteDetail.Site.Name) -%>\n" +
            "<% if context.EmailLogoUrl != \"\" -%>\n" +
            "<p><a href=\"<%= context.SiteDetail.NavigationUrl %>\" title=\"<%= siteName %>\"><img src=\"<%= context.EmailLogoUrl %>\" alt=\"<%= siteName %>\" border=\"0\" /></a></p>\n" +
            "<% end -%>\n" +
            "<p>Dear <%= util.HtmlEncode(context.ArticleDetail.AuthorName(0)) %>,</p>\n";

        private const string ReviewFooter =
            "<p>Regards,<br />\n<strong><%= util.HtmlEncode(context.SiteSignature) %></strong></p>\n" +
            "<p style=\"font-size: 11px; color: #666666;\"><%= context.SiteCopyrightMessage %></p>\n";
    }
}
