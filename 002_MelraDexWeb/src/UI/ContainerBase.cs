/*
 * Base for page containers that build a tree of module controls from a ModuleInformationCollection
 * and then decorate their own markup before rendering. AddControls loads each enabled child by
 * control name and hands it to the subclass's AddControl. It records the child in ChildModules and
 * notifies the shared template, recursing into nested containers with the same template. A module
 * that names a provider through its settings is instead kept behind a placeholder and recorded in
 * the dependency dictionary on SiteContext.Current, which PopulateDependentModules and
 * UpdateContext both fill. At PreRender the container sets its title, CSS class, description and
 * schema attributes.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;
using MelraDex.Core.Services;

namespace MelraDex.Web.UI
{
    public abstract class ContainerBase : ModuleBase
    {
        #region -- Members & Constructors

        /// <summary>
        /// Definition name of the container whose title moves into the site header in DisplayTitle
        /// when SiteContext reports a header title.
        /// </summary>
        private const string PrimaryContainerName = "PrimaryContainer";

        /// <summary>
        /// Filled by AddControls in load order with every added child container and non-dependent
        /// module. Dependent modules never enter it, so they count neither for IsEmpty nor for
        /// title lookup.
        /// </summary>
        public ModuleBaseCollection ChildModules = new ModuleBaseCollection();
        /// <summary>
        /// Read by a parent container during title lookup: a child container supplies the title
        /// only when both IsProviderContainer and IsTitleProviderContainer are true.
        /// </summary>
        protected internal readonly ContainerSettings Settings = new ContainerSettings();

        /// <summary>
        /// Set at the start of AddControls and passed unchanged to nested containers, so one
        /// template receives ControlAdded for every container and module in the tree.
        /// </summary>
        private TemplateBase _template;

        protected ContainerBase()
        {
        }
        #endregion

        #region -- UI Functions

        /// <summary>
        /// Places a child in the subclass's own markup. AddControls calls it before adding the
        /// child to ChildModules and notifying the template.
        /// </summary>
        protected abstract void AddControl(ModuleBase control);

        /// <summary>
        /// Fills the ltlTitle literal in one of three ways, checked in order: a link when the
        /// provider has a TitleLinkUrl, a search substitution, or the plain title. Nothing is
        /// written when ltlTitle is absent or no provider has a title. When DisplayTitle returns
        /// false, divHeader is hidden instead.
        /// </summary>
        protected void SetTitle()
        {
            if (DisplayTitle())
            {
                Literal titleLiteral; //For `overriding` original page title
                if ((titleLiteral = FindControl("ltlTitle") as Literal) != null)
                {
                    ModuleBase titleProvider = GetTitleProvider();
                    if (titleProvider != null && !String.IsNullOrEmpty(titleProvider.Title))
                    {
                        if (!String.IsNullOrEmpty(titleProvider.TitleLinkUrl))
                        {
                            var sw = new StringWriter(CultureInfo.InvariantCulture);
                            var hw = new HtmlTextWriter(sw);
                            hw.AddAttribute(HtmlTextWriterAttribute.Href, titleProvider.TitleLinkUrl);
                            hw.AddAttribute(HtmlTextWriterAttribute.Title, titleProvider.Title);
                            hw.RenderBeginTag(HtmlTextWriterTag.A);
                            hw.WriteEncodedText(titleProvider.Title);
                            hw.RenderEndTag();

                            titleLiteral.Text = sw.ToString();
                            hw.Dispose();
                            sw.Dispose();
                        }
                        else if (!String.IsNullOrEmpty(Request.QueryString["search"]) && titleProvider.Title.Contains("[search]"))
                        {
                            // Every [search] token is replaced by the HTML-encoded query value, so
                            // the title Results for [search] with ?search=a<b gives Results for
                            // a&lt;b. A title with a link URL never gets this substitution,
                            // because the link branch is checked first.
                            titleLiteral.Text = titleProvider.Title.Replace("[search]", HttpUtility.HtmlEncode(Request.QueryString["search"]));
                        }
                        else
                        {
                            titleLiteral.Text = titleProvider.Title;
                        }
                    }
                }
            }
            else
            {
                var divHeader = FindControl("divHeader");
                if (divHeader != null)
                    divHeader.Visible = false;
            }
        }

        /// <summary>
        /// Returns the container itself when ContainerDisplayFirstModuleTitle is exactly the string
        /// False. Any other value, including false in lower case, searches descendants and may
        /// yield null.
        /// </summary>
        private ModuleBase GetTitleProvider()
        {
            var displayFirstModuleTitle = GetSetting("ContainerDisplayFirstModuleTitle", "True");
            ModuleBase titleProvider = null;

            if (displayFirstModuleTitle == "False")
            {
                titleProvider = this;
            }
            else
            {
                titleProvider = GetFirstChildWithTitle(this.ChildModules);
            }

            return titleProvider;
        }

        /// <summary>
        /// Searches in two passes. First, among direct child containers, the first one flagged as
        /// both provider and title provider lends its first non-container child with a non-blank
        /// title. Otherwise children are walked depth-first in order, taking the first
        /// non-container with a title. Example: children [module titled Home, flagged container
        /// holding module News] return News, although Home comes first.
        /// </summary>
        private ModuleBase GetFirstChildWithTitle(ModuleBaseCollection childModuleCollection)
        {
            ModuleBase firstChildWithTitle = null;
            if (childModuleCollection.Count > 0)
            {
                var childContainers = 
                    childModuleCollection
                        .Where(m => m.ModuleInstanceInformation.Definition.IsContainer)
                        .Select(m => m as ContainerBase)
                        .ToList();

                if (childContainers.Any())
                {
                    // Only the first doubly flagged container is consulted, and only its direct
                    // children. If none of them has a title, the depth-first walk below still
                    // runs.
                    var titleProvider = childContainers.FirstOrDefault(c => c.Settings.IsProviderContainer && c.Settings.IsTitleProviderContainer);
                    if (titleProvider != null)
                        firstChildWithTitle = titleProvider.ChildModules.FirstOrDefault(m => (m.ModuleInstanceInformation.Definition.IsContainer == false && !String.IsNullOrWhiteSpace(m.Title)));
                    if (firstChildWithTitle != null)
                        return firstChildWithTitle;
                }

                // A nested container's result ends the loop only when it is non-null, so a
                // container without titled descendants lets the walk move on to its next sibling.
                foreach (ModuleBase child in childModuleCollection)
                {
                    if (child.ModuleInstanceInformation.Definition.IsContainer == false && !String.IsNullOrEmpty(child.Title))
                    {
                        firstChildWithTitle = child;
                        break;
                    }
                    else if (child.ModuleInstanceInformation.Definition.IsContainer)
                    {
                        var childContainer = child as ContainerBase;
                        firstChildWithTitle = GetFirstChildWithTitle(childContainer.ChildModules);
                        if (firstChildWithTitle != null)
                            break;
                    }
                }
            }

            return firstChildWithTitle;
        }

        /// <summary>
        /// True when no child reports itself non-empty, which includes having no children at all.
        /// Nested containers answer through their own IsEmpty, so the check reaches every level.
        /// </summary>
        public override Boolean IsEmpty
        {
            get
            {
                if (ChildModules.Count(m => m.IsEmpty == false) > 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Children are handled in collection order. Disabled children, containers whose
        /// EmptyContainer is true, and loaded controls of the wrong type are skipped without error.
        /// moduleContainer becomes the ParentContainer of each module loaded at this level, and
        /// each recursive call passes the new child container.
        /// </summary>
        public void AddControls(ModuleInformationCollection children, TemplateBase template, ContainerBase moduleContainer)
        {
            _template = template;

            foreach (ModuleInformation child in children)
            {
                if (child.Instance.Enabled == false)
                    continue;

                if (child.Definition.IsContainer)
                {
                    if (child.EmptyContainer() == false)
                    {
                        var childContainer = LoadControl(child.Definition.ControlName) as ContainerBase;
                        if (childContainer != null)
                        {
                            childContainer.PageBase = PageBase;
                            childContainer.ModuleInstanceInformation = child;
                            childContainer.Title = child.Instance.Title;

                            // The child container is attached and recorded before its own children
                            // load, so the template is told about a parent before any of its
                            // descendants.
                            AddControl(childContainer);
                            ChildModules.Add(childContainer);
                            _template.ControlAdded(childContainer);

                            // RECURSIVE CALL
                            childContainer.AddControls(child.Children, _template, childContainer);
                        }
                    }
                }
                else
                {
                    // Runs for every non-container child before it is loaded, so each instance
                    // naming this one as provider gets a dictionary entry. Whichever of this call
                    // and UpdateContext reaches a dependent first creates its entry; the other
                    // skips or completes it.
                    PopulateDependentModules(child.Instance.Id);
                    var childModule = LoadControl(child.Definition.ControlName) as ModuleBase;
                    if (childModule != null)
                    {
                        childModule.PageBase = PageBase;
                        childModule.ModuleInstanceInformation = child;
                        childModule.Title = child.Instance.Title;
                        childModule.TitleLinkUrl = child.Instance.TitleLinkUrl;
                        childModule.ParentContainer = moduleContainer;

                        // A dependent module is not added to the control tree, ChildModules or the
                        // template here. Only an empty placeholder is placed, with ID
                        // dependentHolder_ plus the instance id (42 gives dependentHolder_42), and
                        // the module itself is kept in the dependency dictionary.
                        if (IsDependendentModule(childModule.ModuleInstanceInformation))
                        {
                            var dependentHolder = new PlaceHolder();
                            dependentHolder.ID = "dependentHolder_" + childModule.ModuleInstanceId;

                            UpdateContext(childModule, dependentHolder, this);
                            AddPlaceholder(dependentHolder);
                        }
                        else
                        {
                            AddControl(childModule);
                            ChildModules.Add(childModule);
                            _template.ControlAdded(childModule);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The placeholder goes into the control found as contentPane. If there is none, the
        /// placeholder is dropped without error. Subclasses may override this to place it
        /// elsewhere.
        /// </summary>
        protected virtual void AddPlaceholder(PlaceHolder placeHolder)
        {
            var content = this.FindControl("contentPane");
            if (content != null)
                content.Controls.Add(placeHolder);
        }

        /// <summary>
        /// Helper for AddControl implementations in subclasses: containers are added as they are,
        /// while modules may be wrapped in a CSS div.
        /// </summary>
        protected void AddControl(Control parent, ModuleBase child)
        {
            if (child.ModuleInstanceInformation.Definition.IsContainer)
            {
                AddContainerControl(parent, child);
            }
            else
            {
                AddModuleControl(parent, child);
            }
        }

        private void AddContainerControl(Control parent, ModuleBase child)
        {
            parent.Controls.Add(child);
        }

        /// <summary>
        /// With CustomCssClass promo, the parent gets three controls in order: &lt;div
        /// class="promo"&gt;, the module, then &lt;/div&gt;. An empty class adds the module alone.
        /// </summary>
        private void AddModuleControl(Control parent, ModuleBase child)
        {
            string cssClass = child.ModuleInstanceInformation.Instance.CustomCssClass;
            if (!String.IsNullOrEmpty(cssClass))
            {
                parent.Controls.Add(new LiteralControl("<div class=\"" + cssClass + "\">"));
            }
            parent.Controls.Add(child);
            if (!String.IsNullOrEmpty(cssClass))
            {
                parent.Controls.Add(new LiteralControl("</div>"));
            }
        }

        /// <summary>
        /// Adds microdata attributes only when all four conditions hold: divContainer exists, it
        /// has no itemtype yet, the SchemaType setting parses as an integer, and the vocabulary
        /// returns a URL for it. A setting such as abc leaves the element unchanged.
        /// </summary>
        protected void SetSchemaType()
        {
            var schemaType = GetSetting("SchemaType");
            HtmlGenericControl divContainer = FindControl("divContainer") as HtmlGenericControl;
            int schemaTypeNumber;

            //Container may have already been set semantically and for multi language sites value is not in lowercase thus not finding it in vocabulary file. It needs to be avoided overriding the structured microdata.
            if (divContainer != null && String.IsNullOrEmpty(divContainer.Attributes["itemtype"]) && !String.IsNullOrEmpty(schemaType) && Int32.TryParse(schemaType, out schemaTypeNumber))
            {
                // The parsed integer is cast to SchemaType without a range check, which C# allows
                // for any value. Whether that value yields a URL is decided by the vocabulary
                // lookup.
                string schemaTypeUrl = SearchEngineMarkupVocabulary.GetSchemaTypeUrl((SchemaType) schemaTypeNumber);
                if (!String.IsNullOrEmpty(schemaTypeUrl))
                {
                    divContainer.Attributes.Add("itemprop", SearchEngineMarkupVocabulary.GetItemProperty((SchemaType)schemaTypeNumber));
                    // itemscope is a boolean microdata attribute, so it is added with an empty
                    // value.
                    divContainer.Attributes.Add("itemscope", String.Empty);
                    divContainer.Attributes.Add("itemtype", schemaTypeUrl);
                }
            }
        }

        /// <summary>
        /// Returns false when ContainerDisplayTitle is exactly False. The container named
        /// PrimaryContainer also returns false when SiteContext has a header title, and as a side
        /// effect it copies its title provider's title into HeaderTitle. Because SetTitle calls
        /// this during PreRender, the header value is set at that point.
        /// </summary>
        private bool DisplayTitle()
        {
            bool displayTitle = true;
            var showTitle = GetSetting("ContainerDisplayTitle", "True");

            if (showTitle == "False")
            {
                displayTitle = false;
            }
            else if (this.ModuleInstanceInformation.Definition.Name == PrimaryContainerName && SiteContext.Current.HeaderTitleExist)
            {
                displayTitle = false;
                var titleProvider = GetTitleProvider();
                if (titleProvider != null && !String.IsNullOrEmpty(titleProvider.Title))
                    SiteContext.Current.HeaderTitle = titleProvider.Title;
            }

            return displayTitle;
        }

        /// <summary>
        /// Appends CustomCssClass after a space to whatever class divContainer already has, so
        /// container plus wide gives container wide. The space is added even when CustomCssClass is
        /// empty, and a missing class attribute yields a leading space.
        /// </summary>
        protected void SetCustomCssClass()
        {
            HtmlGenericControl divContainer = FindControl("divContainer") as HtmlGenericControl;
            if (divContainer != null)
            {
                string cssClass = divContainer.Attributes["class"] + " " + ModuleInstanceInformation.Instance.CustomCssClass;
                divContainer.Attributes["class"] = cssClass;
            }
        }

        /// <summary>
        /// Every container that has a phDescription placeholder gets the same site-wide
        /// Description, inside a div with class titleDescription. The text goes through Write, so
        /// any markup in it reaches the page unchanged.
        /// </summary>
        protected void SetDescription()
        {
            var siteContext = SiteContext.Current;
            if (siteContext != null)
            {
                PlaceHolder phDescription = FindControl("phDescription") as PlaceHolder;
                if (phDescription != null && !String.IsNullOrEmpty(siteContext.Description))
                {
                    var sw = new StringWriter(CultureInfo.InvariantCulture);
                    var hw = new HtmlTextWriter(sw);
                    hw.AddAttribute(HtmlTextWriterAttribute.Class, "titleDescription");
                    hw.RenderBeginTag(HtmlTextWriterTag.Div);
                    hw.Write(siteContext.Description);
                    hw.RenderEndTag();

                    phDescription.Controls.Add(new LiteralControl(sw.ToString()));
                    hw.Dispose();
                    sw.Dispose();
                }
            }
        }
        #endregion

        #region -- HTML Injection

        /// <summary>
        /// The base PreRender runs first, then the four setters. SetTitle reads ChildModules, so
        /// AddControls must have built the tree before this point for a child's title to be found.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            this.SetTitle();
            this.SetCustomCssClass();
            this.SetDescription();
            this.SetSchemaType();
        }
        #endregion


        #region -- Module Dependency

        /// <summary>
        /// Records, under the dependent's instance id, every instance whose "ProviderModule" setting
        /// names this instance. The first record for a key wins and later duplicates are ignored.
        /// </summary>
        private void PopulateDependentModules(int moduleInstanceId)
        {
            // Reads the dependent modules and saves into the list to be rendered later
            IModuleService s = ServiceFactory.CreateService<ModuleService>();
            // Finds every instance whose ProviderModule setting equals this instance id as text,
            // so id 42 matches the setting value 42.
            var dependentModuleList = s.GetModuleInstancesBySettingNameAndValue("ProviderModule", moduleInstanceId.ToString());
            foreach (ModuleInstance dependentModule in dependentModuleList)
            {
                // The dictionary on SiteContext.Current is created lazily, either here or in
                // UpdateContext, whichever runs first.
                if (SiteContext.Current.ModuleDependencyInformation == null)
                {
                    // Initialize Module info list
                    SiteContext.Current.ModuleDependencyInformation = new System.Collections.Generic.Dictionary<int, ModuleDependencyInformation>();
                }

                // Dictionary.Add throws on an existing key, so this check is needed whenever the
                // dependent was already recorded, here or by UpdateContext.
                if (!SiteContext.Current.ModuleDependencyInformation.ContainsKey(dependentModule.Id))
                {
                    ModuleDependencyInformation dependencyInfo = new ModuleDependencyInformation();
                    dependencyInfo.ProviderModuleInstanceId = moduleInstanceId;
                    dependencyInfo.DependentModuleInstanceId = dependentModule.Id;
                    SiteContext.Current.ModuleDependencyInformation.Add(dependentModule.Id, dependencyInfo);
                }
            }
        }

        /// <summary>
        /// A module is dependent only if ProviderModule parses as an integer and ProviderCondition
        /// parses as a ModuleDependencyType other than None. Enum.TryParse here is case-sensitive
        /// and also accepts numeric text. ProviderModule 17 with ProviderCondition None gives
        /// false, and so does a misspelled condition name.
        /// </summary>
        private bool IsDependendentModule(ModuleInformation moduleInstanceInformation)
        {
            int providerId;
            ModuleDependencyType dependencyType;

            if (Int32.TryParse(GetSetting(moduleInstanceInformation, "ProviderModule"), out providerId) && 
                Enum.TryParse(GetSetting(moduleInstanceInformation, "ProviderCondition"), out dependencyType) &&
                dependencyType != ModuleDependencyType.None)
                    return true;

            return false;
        }

        /// <summary>
        /// Uses the throwing Parse calls, which works only because AddControls calls this after
        /// IsDependendentModule has accepted the same two settings. Calling it for any other module
        /// would throw on bad values.
        /// </summary>
        private void UpdateContext(ModuleBase module, PlaceHolder dependentHolder, ContainerBase container)
        {
            int providerId = Int32.Parse(GetSetting(module.ModuleInstanceInformation, "ProviderModule"));
            ModuleDependencyType dependencyType = (ModuleDependencyType)Enum.Parse(typeof(ModuleDependencyType), GetSetting(module.ModuleInstanceInformation, "ProviderCondition"));

            if (SiteContext.Current.ModuleDependencyInformation == null)
            {
                // Initialize Module info list
                SiteContext.Current.ModuleDependencyInformation = new System.Collections.Generic.Dictionary<int, ModuleDependencyInformation>();
            }

            // New entries are keyed by the instance id. The update branch indexes by the same key,
            // which is known to exist.
            if (!SiteContext.Current.ModuleDependencyInformation.ContainsKey(module.ModuleInstanceId))
            {
                ModuleDependencyInformation dependencyInfo = new ModuleDependencyInformation();
                dependencyInfo.DependencyType = dependencyType;
                dependencyInfo.ProviderModuleInstanceId = providerId;
                dependencyInfo.DependentModuleInstanceId = module.ModuleInstanceId;
                dependencyInfo.Module = module;
                dependencyInfo.DependentModuleHolder = dependentHolder;
                dependencyInfo.ParentContainer = container;
                SiteContext.Current.ModuleDependencyInformation.Add(module.ModuleInstanceId, dependencyInfo);
            }
            else
            {
                // An existing entry, such as one made by PopulateDependentModules, keeps its
                // recorded ProviderModuleInstanceId. Only the module, type, holder and container
                // are filled in.
                SiteContext.Current.ModuleDependencyInformation[module.ModuleInstanceId].Module = module;
                SiteContext.Current.ModuleDependencyInformation[module.ModuleInstanceId].DependencyType = dependencyType;
                SiteContext.Current.ModuleDependencyInformation[module.ModuleInstanceId].DependentModuleHolder = dependentHolder;
                SiteContext.Current.ModuleDependencyInformation[module.ModuleInstanceId].ParentContainer = container;
            }
        }

        #endregion
    }
}
