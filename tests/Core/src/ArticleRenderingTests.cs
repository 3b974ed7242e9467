using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using MelraDex.Core.Services;
using MelraDex.Core.Web.UI.Articles;
using Xunit;
using Dto = MelraDex.Core.Web.Dto.Articles;

namespace MelraDex.Tests
{
    /// <summary>
    /// An article's sections rendered through the Text, Image and Link plugins, as the public site's article preview
    /// and printer-friendly pages render them, for the seed's article 6001.
    /// </summary>
    public class ArticleRenderingTests
    {
        /// <summary>
        /// Renders inside an ASP.NET application domain, with the request context that the public site gives the
        /// engine (under Mono a request context sends configuration reads to the application's web.config).
        /// </summary>
        public class Renderer : MarshalByRefObject
        {
            public string[] Render()
            {
                HttpContext.Current = new HttpContext(new SimpleWorkerRequest("articledetail.aspx", "articleId=6001", new StringWriter()));
                Dto.Article article = ServiceFactory.CreateService<ArticleService>().GetArticleConfigurationEntity(6001);
                Dto.Section section = article.Sections.Single();
                return new[]
                {
                    string.Join(",", section.Resources.Select(r => r.ResourceType)),
                    RenderingEngine.GetArticlePreviewHtml(article, 1, "ArticleDetail", "Centrifuge guide"),
                    RenderingEngine.GetPrinterFriendlyArticleHtml(6001, 1, "ArticleDetail", "Centrifuge guide"),
                    RenderingEngine.GetRenderedResource(6001, section.Resources.Last(), 1, true, false, null, "ArticleDetail", "Centrifuge guide")
                };
            }
        }

        [Fact]
        public void ThePreviewAndThePrinterFriendlyPageRenderTextImageAndLink()
        {
            string[] rendered = AspNetApplication.Create<Renderer>().Render();
            Assert.Equal("Text,Image,Link,ExhibitionVendorSpecial", rendered[0]);

            // HtmlTextWriter's line breaks and indents left out
            string preview = rendered[1].Replace("\n", "").Replace("\t", "");
            Assert.Contains("<h2>Specifications</h2>", preview);
            Assert.Contains("<p>Spins up to 15,000 rpm.</p>", preview);
            Assert.Contains("<img src=\"m/demo/article/x100-front.jpg\" alt=\"Centrifuge X100\" width=\"200\" height=\"150\"", preview);
            // a preview link goes nowhere
            Assert.Contains("onclick=\"return false\" href=\"#\" title=\"X100 datasheet\" target=\"_blank\">Datasheet</a>", preview);

            string print = rendered[2].Replace("\n", "").Replace("\t", "");
            Assert.Contains("<h1>Centrifuge X100 in the lab</h1>", print);
            Assert.Contains("class=\"PrinterFriendlySection specs\"", print);
            Assert.Contains("<p>Spins up to 15,000 rpm.</p>", print);
            Assert.Contains("href=\"http://vendor.example/x100\" title=\"X100 datasheet\" target=\"_blank\">Datasheet</a>", print);

            // the exhibition vendor special resource has no plugin: it renders nothing
            Assert.Equal(string.Empty, rendered[3]);
        }
    }
}
