/*
 * Builds a form through UIManager, whose new form already holds a Page containing a Section, adds
 * a Panel with two Fields, writes the tree to XML and reads it back, then checks each value set on
 * the copy. Finally the first field's ToJson(true) output is parsed with Newtonsoft and its keys
 * are checked.
 */
using FieldType = MelraDex.Core.Data.Entities.FieldType;
using MelraDex.UI.Forms.Core;
using Newtonsoft.Json.Linq;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// A form tree (Form, Page, Section, Panel, Field) written to XML and read back, and a field's
    /// validation rules as JSON.
    /// </summary>
    public class FormTests
    {
        [Fact]
        public void FormTreeRoundTripsThroughXmlAndFieldRulesThroughJson()
        {
            Form form = new UIManager().CreateNewForm();
            form.Title = "Request a quote";
            form.Settings = new[] { new FormElementSetting { Name = "submitText", Value = "Send" } };
            // Both casts rely on CreateNewForm putting a Page first and a Section first inside it.
            var page = (Page)form.Children[0];
            page.Title = "Your details";
            var section = (Section)page.Children[0];
            var panel = new Panel { CssClass = "contact", Columns = 2, Collapsible = true };
            section.AddPanel(panel);
            panel.AddField(new Field
            {
                Id = 5,
                FieldType = FieldType.TextBox,
                FieldText = "Postal code",
                IsRequired = true,
                RegularExpression = @"^\d{5}$",
                Settings = new[] { new FormElementSetting { Name = "width", Value = "120" } }
            });
            // The second field leaves IsRequired unset, so the check on the copy shows the default
            // false survives the round trip.
            panel.AddField(new Field { Id = 6, FieldType = FieldType.DropDownList, FieldText = "Country" });

            Form copy = Form.Deserialize(form.Serialize());

            Assert.Equal("Request a quote", copy.Title);
            Assert.Equal("submitText", copy.Settings[0].Name);
            Assert.Equal("Send", copy.Settings[0].Value);
            // Assert.Single fails unless there is exactly one child, so the copy gains no extra
            // pages, sections or panels.
            Page copiedPage = Assert.IsType<Page>(Assert.Single(copy.Children));
            Assert.Equal("Your details", copiedPage.Title);
            Section copiedSection = Assert.IsType<Section>(Assert.Single(copiedPage.Children));
            Panel copiedPanel = Assert.IsType<Panel>(Assert.Single(copiedSection.Children));
            Assert.Equal("contact", copiedPanel.CssClass);
            Assert.Equal(2, copiedPanel.Columns);
            Assert.True(copiedPanel.Collapsible);
            // The indexes that follow also check that the two fields keep the order in which they
            // were added.
            Assert.Equal(2, copiedPanel.Children.Length);
            Field postalCode = Assert.IsType<Field>(copiedPanel.Children[0]);
            Field country = Assert.IsType<Field>(copiedPanel.Children[1]);
            Assert.Equal("Postal code", postalCode.FieldText);
            Assert.Equal("120", Assert.Single(postalCode.Settings).Value);
            Assert.Equal(FieldType.DropDownList, country.FieldType);
            Assert.False(country.IsRequired);

            JObject rules = JObject.Parse(postalCode.ToJson(true));
            Assert.Equal(5, (int)rules["Id"]);
            // The JSON key is spelled "FeildType" exactly as ToJson writes it, and the enum is
            // compared by its integer value.
            Assert.Equal((int)FieldType.TextBox, (int)rules["FeildType"]);
            Assert.True((bool)rules["IsRequired"]);
            Assert.Equal(@"^\d{5}$", (string)rules["RegularExpression"]);
            // IsDynamic is expected true even though the test never sets it on the field.
            Assert.True((bool)rules["IsDynamic"]);
        }
    }
}
