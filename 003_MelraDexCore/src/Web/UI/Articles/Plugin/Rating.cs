/*
 * Emits schema.org AggregateRating microdata for an article. The rating property names come as a
 * comma-separated list on the rating resource. They are matched by name against the site's custom
 * properties, and then by id against the article's custom property values. If the article has a
 * value for at least one of them, it writes a wrapper div with worst and best meta values of 1 and
 * 5. Inside it, each listed property that has a value gets a heading, a ratingControl div carrying
 * the score, and a ratingValue meta. Otherwise an empty string is returned.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web.UI;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using MelraDex.Core.Web.Dto.Articles;

namespace MelraDex.Core.Web.UI.Articles.Plugin
{
    public class Rating : IArticlePlugin
    {
        public string GenerateHTML(int articleId, Resource resource, int siteId, string pageName, string pageTitle)
        {
            ArticleService articleService = ServiceFactory.CreateService<ArticleService>();

            var stringWriter = new StringWriter(CultureInfo.InvariantCulture);
            // The "as" cast yields null for any other resource type.
            var ratingResource = resource as RatingResource;
            
            var articleCustomProperties = articleService.GetArticleCustomProperties(articleId);
            // Split on ',' with no trimming, so "Taste, Value" yields " Value", which only matches
            // a property whose name starts with a space.
            var ratingCustomPropertyNames = ratingResource.RatingCustomPropertyName.Split(',');
            // GetCustomProperties runs once, but the name filter is deferred: it is re-evaluated
            // each time the result is enumerated, below and in every loop pass.
            var ratingCustomPropertyCollection =
                articleService.GetCustomProperties(siteId).Where(
                                  rc => ratingCustomPropertyNames.Contains(rc.PropertyName));
            //if at least one rating custom property name is set for article, show rating
            if (articleCustomProperties.Where(ac => ratingCustomPropertyCollection.Select(rc => rc.Id).Contains(ac.CustomPropertyId)).Any())
            {
                var htmlTextWriter = new HtmlTextWriter(stringWriter);
                htmlTextWriter.AddAttribute("itemprop", "aggregateRating");
                htmlTextWriter.AddAttribute("itemscope", String.Empty);
                htmlTextWriter.AddAttribute("itemtype", "http://schema.org/AggregateRating");
                htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                htmlTextWriter.AddAttribute("itemprop", "worstRating");
                htmlTextWriter.AddAttribute(HtmlTextWriterAttribute.Content, "1");
                htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.Meta);
                htmlTextWriter.RenderEndTag();
                htmlTextWriter.AddAttribute("itemprop", "bestRating");
                htmlTextWriter.AddAttribute(HtmlTextWriterAttribute.Content, "5");
                htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.Meta);
                htmlTextWriter.RenderEndTag();

                // Output follows the order of the names in the list. A name with no site property,
                // or with no article value, is skipped.
                foreach (var customPropertyName in ratingCustomPropertyNames)
                {
                    var currentRatingProperty = ratingCustomPropertyCollection.FirstOrDefault(rc => rc.PropertyName == customPropertyName);
                    var currentArticleCustomProperty = currentRatingProperty != null ? articleCustomProperties.FirstOrDefault(ac => ac.CustomPropertyId == currentRatingProperty.Id) : null;

                    if (currentArticleCustomProperty != null)
                    {
                        htmlTextWriter.AddAttribute(HtmlTextWriterAttribute.Class, "reviewRating");

                        htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.Div);

                        htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.H3);
                        htmlTextWriter.WriteEncodedText(customPropertyName);
                        htmlTextWriter.RenderEndTag();

                        float propertyScore;
                        // Invariant parsing with thousands allowed, so "4.5" gives 4.5, "1,234"
                        // gives 1234, and unparsable text such as "n/a" gives 0.
                        propertyScore = float.TryParse(currentArticleCustomProperty.CustomPropertyValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out propertyScore) ? propertyScore : 0;

                        // The score is also stored in a custom ratingScore attribute, formatted
                        // with the invariant culture, for example "4.5".
                        htmlTextWriter.AddAttribute("ratingScore", propertyScore.ToString(CultureInfo.InvariantCulture));
                        htmlTextWriter.AddAttribute(HtmlTextWriterAttribute.Class, "ratingControl");
                        htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.Div);
                        htmlTextWriter.RenderEndTag(); //end div - rating control

                        htmlTextWriter.RenderEndTag(); //end div - rating

                        // This meta is written after the reviewRating div closes, so it sits as a
                        // sibling inside the aggregate rating div.
                        htmlTextWriter.AddAttribute("itemprop", "ratingValue");
                        htmlTextWriter.AddAttribute(HtmlTextWriterAttribute.Content, propertyScore.ToString(CultureInfo.InvariantCulture));
                        htmlTextWriter.RenderBeginTag(HtmlTextWriterTag.Meta);
                        htmlTextWriter.RenderEndTag(); // end meta - rating value
                    }
                }

                // Closes the aggregate rating div opened before the loop.
                htmlTextWriter.RenderEndTag(); // end div - aggregate rating
            }

            // Empty when no rating value matched, because nothing was written to the string
            // writer.
            return stringWriter.ToString();
        }
    }
}
