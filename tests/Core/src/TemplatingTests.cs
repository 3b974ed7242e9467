/*
 * Renders a template with Processor over a Hashtable context, renders the default registration
 * mail through UserService, and checks that the default review templates validate while a template
 * with an unclosed if fails StringHelper.ValidateRubyScript and makes Processor throw.
 */
using System.Collections;
using MelraDex.Core.Helpers;
using MelraDex.Core.Services;
using MelraDex.Core.Templating;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// The e-mail templates as the services render them (Processor over a context of detail objects) and validate
    /// them (StringHelper.ValidateRubyScript), on the demo seed of 003_MelraDexCore/db.
    /// </summary>
    public class TemplatingTests
    {
        [Fact]
        public void TemplatesRenderFromTheirContextAndAnUnclosedIfIsRefused()
        {
            var context = new Hashtable
            {
                { "siteDetail", new SiteDetail(1) },
                { "util", new ScriptingContentHelper() },
                { "products", new[] { "Centrifuge", "Pipette" } }
            };
            // The -%> tags drop the newline that follows, so only the if line emits one; with a
            // non-empty name and site 1 the if branch prints the name, each product comes out in
            // brackets, and Substring(0, 3) keeps the first three characters of the signature.
            const string template =
                "<% name = util.HtmlEncode(siteDetail.Site.Name) -%>\n" +
                "<% if name != \"\" && !(siteDetail.Site.Id == 2 || false) %><%= name %><% else %>other<% end %>\n" +
                "<% unless siteDetail.Site.Name == nil -%>\n" +
                "<% products.each do |product| %>[<%= product %>]<% end -%>\n" +
                "<% end -%>\n" +
                "<%= siteDetail.SiteSignature.Substring(0, 3) %>";
            // The expected name is read from SiteDetail(1) as the template reads it, rather than
            // written out.
            string siteName = new SiteDetail(1).Site.Name;
            Assert.Equal(siteName + "\n[Centrifuge][Pipette]The", new Processor().Process(template, context));

            string mail = ServiceFactory.CreateService<UserService>().ProcessUserRegistrationHtmlTemplate(
                1, "http://localhost:8080/profile", "s3cret", ScriptingContent.GetDefaultUserRegistrationEmail());
            Assert.Contains("jane.buyer@example.com</strong> and the password <strong>s3cret</strong>.", mail);
            Assert.Contains("<a href=\"http://localhost:8080/profile\">", mail);
            // No "<%" may remain, so every tag of the default template was processed.
            Assert.DoesNotContain("<%", mail);

            Assert.True(StringHelper.ValidateRubyScript(ScriptingContent.GetDefaultReviewConfirmationEmailTemplate()));
            Assert.True(StringHelper.ValidateRubyScript(ScriptingContent.GetDefaultReviewPublishedEmailTemplate()));
            Assert.False(StringHelper.ValidateRubyScript("<% if siteDetail.Site.Enabled %>open"));
            // The same unclosed if that fails validation makes Process throw
            // TemplateProcessException.
            Assert.Throws<TemplateProcessException>(() => new Processor().Process("<% if true %>open", context));
        }
    }
}
