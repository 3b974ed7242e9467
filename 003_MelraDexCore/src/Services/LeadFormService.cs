/*
 * Turns a posted lead-form popup into saved user and lead records, queued real-time vendor
 * messages, emails and a redirect response. Submit is the entry point: it copies request values,
 * module settings, profile, location and the HTTP request into instance fields, then validates
 * each posted field and routes its value into the user profile, the user field collection or the
 * lead field collection. It then builds user information and, on the first page, lead information,
 * and hands both to LeadService for saving. On the first page it also sends password and
 * confirmation emails, queues vendor messages per lead and works out where to navigate. Much of
 * the state is cached on first read, so the setup steps in Submit must run before the reads that
 * depend on them.
 */
namespace MelraDex.Core.Services
{
    using NLog;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Collections.ParameterCollections;
    using MelraDex.Core.Data.CompositeEntities;
    using MelraDex.Core.Data.Dto;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Data.Entities.Parameters;
    using MelraDex.Core.Helpers;
    using MelraDex.Core.Web;
    using MelraDex.Core.Web.Providers;
    using MelraDex.Messaging.Models;
    using PredefinedField = MelraDex.Core.Data.Entities.PredefinedFieldType;

    /// <summary>
    /// This class is used to handle services for LeadForm.
    /// </summary>
    public class LeadFormService : ServiceBase
    {
        #region Constants

        /// <summary>
        /// This is the javascript key.
        /// </summary>
        private const string JavascriptKey = "LeadForm";

        #endregion

        #region Member variable and Declarations

        /// <summary>
        /// Lead service member variable.
        /// </summary>
        private LeadService _leadService = ServiceFactory.CreateService<LeadService>();

        /// <summary>
        /// Product Service.
        /// </summary>        
        private ProductService _productService = ServiceFactory.CreateService<ProductService>();

        /// <summary>
        /// This object holds value of Field Service a member variable.
        /// </summary>
        private FieldService _fieldService = ServiceFactory.CreateService<FieldService>();

        /// <summary>
        /// This object holds value of UserService a member variable.
        /// </summary>
        private UserService _userService = ServiceFactory.CreateService<UserService>();

        /// <summary>
        /// This is an email service object.
        /// </summary>
        private EmailService _emailService = ServiceFactory.CreateService<EmailService>();

        /// <summary>
        /// This field holds the PublicUserProfile value.
        /// </summary>
        private PublicUserProfile _userProfile;

        /// <summary>
        /// This field holds the GeoLocation value.
        /// </summary>
        private GeoLocation _userLocation;

        /// <summary>
        /// This field holds LeadForm value.
        /// </summary>
        private Data.Entities.LeadForm _leadForm;

        /// <summary>
        /// This field holds PublicUserInformation value.
        /// </summary>
        private PublicUserInformation _userInformation;

        /// <summary>
        /// This field holds LeadRequestType value.
        /// </summary>
        private ContentType? _leadRequestType;

        /// <summary>
        /// This field holds VendorCollection value.
        /// </summary>
        private VendorCollection _leadRequestedVendors;

        /// <summary>
        /// This _leadTypeId holds leadTypeId value.
        /// </summary>
        private int _leadTypeId;

        /// <summary>
        /// This _modelId holds modelId value.
        /// </summary>
        private int? _modelId;

        /// <summary>
        /// This _vendorId holds vendorId value.
        /// </summary>
        private int? _vendorId;

        /// <summary>
        /// This field _registrationRequired holds the bool value.
        /// </summary>
        private bool _registrationRequired;

        /// <summary>
        /// This field _registrationRequiredToSubmitLead holds the bool value.
        /// </summary>
        private bool? _registrationRequiredToSubmitLead;

        /// <summary>
        /// This field holds the lead field information read from the form.  
        /// </summary>
        private LeadFieldInformationCollection _leadFieldInformationCollection;

        /// <summary>
        /// Selected products list to submit the lead.
        /// </summary>
        private ProductCollection _selectedProducts;

        #endregion

        #region Property

        /// <summary>
        /// Gets a value indicating whether IsUserLogged.
        /// </summary>
        public bool IsUserLogged { get; private set; }

        /// <summary>
        /// Gets SiteId.
        /// </summary>
        public int SiteId { get; private set; }

        /// <summary>
        /// Gets UserEmail.
        /// </summary>
        public string UserEmail { get; private set; }

        /// <summary>
        /// Gets UserFieldInformationCollection.
        /// </summary>
        public PublicUserFieldInformationCollection UserFieldInformationCollection { get; private set; }

        /// <summary>
        /// Gets LeadRequestedVendors.
        /// </summary>
        private VendorCollection LeadRequestedVendors
        {
            get
            {
                // The vendor list is built on the first read and the same cached collection is
                // returned on every later read, so changes to the inputs after that first read are
                // not picked up.
                this.PopulateLeadRequestedVendors();
                return this._leadRequestedVendors;
            }
        }

        /// <summary>
        /// This property is used to IgonreLeadTypeValidation.
        /// </summary>
        public bool IgonreLeadTypeValidation { get; private set; }

        /// <summary>
        /// This property is used to Get LeadInformation.
        /// </summary>
        public LeadInformation LeadInformation { get; private set; }

        /// <summary>
        /// This property is used to Get Page Request.
        /// </summary>
        public HttpRequest Request { get; private set; }

        /// <summary>
        /// This field holds whether leads are submitted for other vendor products.
        /// </summary> 
        private bool _submitLeadsForOtherVendorProducts;

        /// <summary>
        /// Gets or sets SendConfirmationEmail.
        /// </summary>
        public bool? SendConfirmationEmail { get; set; }

        /// <summary>
        /// Gets or sets RedirectUrl.
        /// </summary>
        public string RedirectUrl { get; set; }

        /// <summary>
        /// Gets a value indicating whether IsSendConfirmationEmail.
        /// </summary>
        public bool IsSendConfirmationEmail
        {
            get
            {
                // Defaults to sending. An explicit SendConfirmationEmail value wins. Otherwise the
                // LeadFormSendConfirmationEmail module setting decides, and only the exact,
                // case-sensitive text False turns sending off. A setting of false, No or anything
                // else, or no setting at all, still sends.
                var isSendConfirmationEmail = true;

                if (SendConfirmationEmail.HasValue)
                {
                    isSendConfirmationEmail = SendConfirmationEmail.Value;
                }
                else
                {
                    var sendConfirmationEmail = GetSetting("LeadFormSendConfirmationEmail", "True");

                    if (!string.IsNullOrEmpty(sendConfirmationEmail) && sendConfirmationEmail == "False")
                    {
                        isSendConfirmationEmail = false;
                    }
                }

                return isSendConfirmationEmail;
            }
        }

        /// <summary>
        /// Gets the content type the lead is requested for.
        /// </summary>
        private ContentType LeadRequestContentType
        {
            get
            {
                // The result is worked out once and cached in _leadRequestType. It must not be
                // read before Submit has stored the module settings and the request content type
                // id, because an earlier read would fix the fallback value for the rest of this
                // instance.
                if (!_leadRequestType.HasValue)
                {
                    // Product is the fallback when neither the setting nor the request gives a
                    // usable number.
                    _leadRequestType = ContentType.Product;
                    var contentTypeId = _contentTypeId;
                    var contentTypeSetting = GetSetting("LeadFormContentType", null);
                    int settingContentTypeId;

                    // A LeadFormContentType setting that parses to a nonzero integer overrides the
                    // request. For example, a setting of 3 becomes (ContentType)3, while a setting
                    // of 0 or non-numeric text falls through to the request value.
                    if (!string.IsNullOrEmpty(contentTypeSetting) && int.TryParse(contentTypeSetting, out settingContentTypeId) && settingContentTypeId != 0)
                    {
                        _leadRequestType = (ContentType)settingContentTypeId;
                    }
                    else
                    {
                        int requestContentTypeId;
                        // The request id is cast as is, with no range check, so a value of 0 still
                        // replaces the Product fallback. An empty or non-numeric id keeps Product.
                        if (!string.IsNullOrEmpty(contentTypeId) && int.TryParse(contentTypeId, out requestContentTypeId))
                        {
                            _leadRequestType = (ContentType)requestContentTypeId;
                        }
                    }
                }

                return _leadRequestType.Value;
            }
        }

        /// <summary>
        /// Gets or sets RegistrationRequiredToSubmitLead.
        /// </summary>
        public bool? RegistrationRequiredToSubmitLead
        {
            get
            {
                return _registrationRequiredToSubmitLead;
            }
            set
            {
                _registrationRequiredToSubmitLead = value;
            }
        }

        #endregion Property       

        #region Private Memebers

        /// <summary>
        /// This field holds the CategoryId value.
        /// </summary>
        private int _categoryId;

        /// <summary>
        /// This field holds the Category value.
        /// </summary>
        private Category _category;

        /// <summary>
        /// This field holds userPassword value.
        /// </summary>
        private string _userPassword;

        /// <summary>
        /// This field holds userConfirmPassword value.
        /// </summary>
        private string _userConfirmPassword;   
   
        /// <summary>
        /// This field holds the ContentTypeId value.
        /// </summary>
        private string _contentTypeId;

        /// <summary>
        /// This field holds the LeadFormModuleSettings value.
        /// </summary>
        private ModuleInformation _leadFormModuleSettings;

        /// <summary>
        /// This field holds the LeadTypeAction value.
        /// </summary>
        private Data.Entities.Action _leadTypeAction;

        private Data.Entities.Action LeadTypeAction
        {
            get
            {
                // Loaded from LeadService by the current lead type id on first read and then
                // cached. GetLeadPopupResponse reads its landing page, so _leadTypeId must already
                // be set by SetQueryStringValues.
                if (_leadTypeAction == null)
                {
                    _leadTypeAction = _leadService.GetAction(_leadTypeId);
                }

                return _leadTypeAction;
            }
        }

        /// <summary>
        /// This field holds LeadForm number of pages.
        /// </summary>
        private int _numberOfPages;

        /// <summary>
        /// This field holds the _behindLead value.
        /// </summary>
        private bool _behindLead;

        /// <summary>
        /// This field holds the _secondaryLeadType value.
        /// </summary>
        private string _secondaryLeadType;

        #endregion Private Members

        #region Public methods

        /// <summary>
        /// This method is used to set the querystring values to variable
        /// </summary>
        /// <param name="leadInfo">lead information.</param>
        public void SetQueryStringValues(LeadFormPopupLeadInfoDto leadInfo)
        {          
            // Lead type and category must be numeric: Int32.Parse throws on empty or non-numeric
            // text, ending the submission before any field is read. An empty vendor id instead
            // leaves _vendorId null, so product and model leads are built for each qualifying
            // vendor rather than one fixed vendor.
            _leadTypeId = Int32.Parse(leadInfo.LeadType);
            _categoryId = Int32.Parse(leadInfo.CategoryId);

            if (!string.IsNullOrEmpty(leadInfo.VendorId))
            {
                _vendorId = Int32.Parse(leadInfo.VendorId);
            }

            SiteId = leadInfo.SiteId;
            // Kept as raw text; LeadRequestContentType parses it on its first read.
            _contentTypeId = leadInfo.ContentTypeId;
            // GetPreferenceLeadFormForProductType loads a form only when this collection has
            // items, and GetProductLeadFormInformation later appends other-vendor products to it
            // and creates a lead for each product it holds.
            _selectedProducts = _productService.GetProducts(leadInfo.ContentIds);
        }

        /// <summary>
        /// This method is used to read the post back data from view.
        /// </summary>
        /// <param name="fieldDto">field data</param>
        public void ReadPostBackData(LeadFormPopupFeild fieldDto)
        {
            // Each posted entry is resolved to its stored Field definition by id, so routing
            // depends on the stored field rather than on what the client posted. Fields without a
            // predefined id go to the lead or user field collections by their content type; fields
            // of other content types are dropped. Predefined fields fill the profile, email and
            // password values.
            var field = _fieldService.GetField(fieldDto.Id);

            if (!field.PredefinedFieldId.HasValue)
            {
                if (field.FieldContentType.Value == ContentType.Lead)
                {
                    this.ReadLeadFieldData(field, fieldDto.FeildValue, fieldDto.OptionalValue);
                }
                else if (field.FieldContentType.Value == ContentType.User)
                {
                    this.ReadUserFieldData(field, fieldDto.FeildValue, fieldDto.OptionalValue);
                }
            }
            else
            {
                this.ReadPredefinedFieldData(field, fieldDto.FeildValue);
            }
        }

        

        /// <summary>
        /// This method is used to read the post back data from view.
        /// </summary>
        /// <param name="fieldDto">field data</param>
        /// <param name="value">field value</param>
        public void ReadPostBackData(LeadFormPopupFeild fieldDto, string value)
        {
            // Same routing, but the caller supplies the value. This is how a check box list's
            // comma-joined selections reach ReadLeadFieldData or ReadUserFieldData; no optional
            // free-text value is passed on this path.
            var field = _fieldService.GetField(fieldDto.Id);

            if (!field.PredefinedFieldId.HasValue)
            {
                if (field.FieldContentType.Value == ContentType.Lead)
                {
                    this.ReadLeadFieldData(field, value);
                }
                else if (field.FieldContentType.Value == ContentType.User)
                {
                    this.ReadUserFieldData(field, value);
                }
            }
            else
            {
                this.ReadPredefinedFieldData(field, value);
            }
        }

        /// <summary>
        /// This method is used to read the user field that needs to be stored with lead.
        /// </summary>
        /// <param name="field">field object</param>
        /// <param name="control">control</param>
        /// <param name="optionalValue">optional Value</param>
        protected void ReadLeadFieldData(Field field, string controlValue, string optionalValue = null)
        {
            // Builds one enabled LeadField per call and appends it, with its options, to
            // _leadFieldInformationCollection, which GetLeadInformation later copies into the
            // saved LeadInformation. Calling this twice for the same field id adds two separate
            // entries.
            LeadField leadField = new LeadField();
            leadField.FieldId = field.Id;
            leadField.Enabled = true;

            LeadFieldOptionCollection leadFieldOptions = new LeadFieldOptionCollection();

            // Simple inputs keep the raw text as FieldValue; list types store option ids as option
            // rows instead. A field type not named here still gets an entry, with neither a value
            // nor options.
            switch (field.FieldType)
            {
                case FieldType.CheckBox:
                case FieldType.TextBox:
                case FieldType.TextArea:
                case FieldType.DatePicker:
                    leadField.FieldValue = controlValue;
                    break;
                case FieldType.DropDownList:
                    this.LoadLeadFieldDropdownData(leadField, leadFieldOptions, field, controlValue, optionalValue);
                    break;
                case FieldType.CheckBoxList:
                case FieldType.RadioButtonList:
                    // For list types the value is a comma-separated list of option ids; for
                    // example 4,9 gives two LeadFieldOption rows and no FieldValue.
                    leadFieldOptions.AddRange(this.ReadLeadFieldOptions(controlValue));
                    leadField.IsFieldOption = true;
                    break;
            }

            var leadFieldInformation = new LeadFieldInformation();
            leadFieldInformation.LeadOptions.AddRange(leadFieldOptions);
            leadFieldInformation.LeadField = leadField;

            // Created lazily, so the collection stays null when no lead field was posted, which
            // GetLeadInformation checks before copying.
            if(this._leadFieldInformationCollection == null)
            {
                this._leadFieldInformationCollection = new LeadFieldInformationCollection();
            }
            this._leadFieldInformationCollection.Add(leadFieldInformation);            
        }

        /// <summary>
        /// This method is used to get the lead dropdown data.
        /// </summary>
        /// <param name="leadField">lead field object</param>
        /// <param name="leadFieldOptions">lead field option</param>
        /// <param name="field">field object</param>
        /// <param name="controlValue">control value</param>
        /// <param name="optionalValue">optional value</param>
        private void LoadLeadFieldDropdownData(LeadField leadField, LeadFieldOptionCollection leadFieldOptions, Field field, string controlValue, string optionalValue = null)
        {
            string inputValue = string.Empty;
            int fieldOptionId;
            if (!string.IsNullOrEmpty(controlValue) && int.TryParse(controlValue, out fieldOptionId))
            {
                _fieldService.GetFieldOption(fieldOptionId);
            }

            // A non-empty optional free-text value becomes FieldValue, and the posted value is
            // still parsed into option rows. Example: value 34 with optional text Other gives
            // FieldValue Other and one option with id 34; value 34 alone leaves FieldValue unset.
            if (!string.IsNullOrEmpty(optionalValue))
            {
                inputValue = optionalValue;
            }

            if (!string.IsNullOrEmpty(inputValue))
            {
                leadField.FieldValue = inputValue;
            }

            leadFieldOptions.AddRange(this.ReadLeadFieldOptions(controlValue));
            leadField.IsFieldOption = true;
        }        

        /// <summary>
        /// This method is used to read the Lead field options to be stored in user table.
        /// </summary>
        /// <param name="controlValue"></param>
        /// <returns></returns>
        private LeadFieldOptionCollection ReadLeadFieldOptions(string controlValue)
        {
            // Splits on commas and keeps only the pieces int.TryParse accepts, which tolerates
            // surrounding spaces; anything else is skipped without error. Example: 3, x,5 yields
            // options 3 and 5. Null or empty input yields an empty collection.
            LeadFieldOptionCollection options = new LeadFieldOptionCollection();

            if (!string.IsNullOrEmpty(controlValue))
            {
                var optionSplit = controlValue.Split(',');

                foreach (var field in optionSplit)
                {
                    int fieldOptionId;
                    if (int.TryParse(field, out fieldOptionId))
                    {
                        LeadFieldOption option = new LeadFieldOption();
                        option.FieldOptionId = fieldOptionId;
                        option.Enabled = true;

                        options.Add(option);
                    }
                }
            }
            return options;
        }

        /// <summary>
        /// This method is used to read the user field data.
        /// </summary>
        /// <param name="field">field object</param>
        /// <param name="control">control</param>
        protected void ReadPredefinedFieldData(Field field, string controlValue)
        {
            // Writes straight into _userProfile, so Submit must have assigned it first. Text
            // fields take the value as posted, empty text included, so an empty post clears an
            // existing value; country and salutation are parsed first. Ids without a case are
            // ignored.
            if (field.PredefinedFieldId.HasValue)
            {
                switch (field.PredefinedFieldId.Value)
                {
                    case (int)PredefinedField.Salutation:
                        this.PopulateSalutation(controlValue);
                        break;
                    case (int)PredefinedField.FirstName:
                        _userProfile.FirstName = controlValue;
                        break;
                    case (int)PredefinedField.LastName:
                        _userProfile.LastName = controlValue;
                        break;
                    case (int)PredefinedField.Address1:
                        _userProfile.AddressLine1 = controlValue;
                        break;
                    case (int)PredefinedField.Address2:
                        _userProfile.AddressLine2 = controlValue;
                        break;
                    case (int)PredefinedField.City:
                        _userProfile.City = controlValue;
                        break;
                    case (int)PredefinedField.State:
                        _userProfile.State = controlValue;
                        break;
                    case (int)PredefinedField.Country:
                        this.PopulateCountry(controlValue);
                        break;
                    case (int)PredefinedField.Email:
                        // The email goes to UserEmail rather than the profile; both populate
                        // methods use it to find or create the site's PublicUser.
                        UserEmail = controlValue;
                        break;
                    case (int)PredefinedField.PostalCode:
                        _userProfile.PostalCode = controlValue;
                        break;
                    case (int)PredefinedField.Phone:
                        _userProfile.PhoneNumber = controlValue;
                        break;
                    case (int)PredefinedField.Company:
                        _userProfile.Company = controlValue;
                        break;
                    case (int)PredefinedField.Password:
                        // Kept for PopulateUserInformationWhenRegistrationRequired, which
                        // generates a password when this is blank, and for EmailPassword, which
                        // sends whichever password ended up here.
                        _userPassword = controlValue;
                        break;
                    case (int)PredefinedField.ConfirmPassword:
                        _userConfirmPassword = controlValue;
                        break;
                    case (int)PredefinedField.NewsletterSubscription:
                    case (int)PredefinedField.OptinSubscription:
                    case (int)PredefinedField.DoubleOptinSubscription:
                    case (int)PredefinedField.AgreeToTermsAndCondition:
                    case (int)PredefinedField.EmailOptIn:
                        GetBoolean(controlValue);
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// This method is used to read the data and convert to boolean.
        /// </summary>
        /// <param name="controlValue">control Value</param>
        /// <returns></returns>
        private bool GetBoolean(string controlValue)
        {
            // Compares with true.ToString(), which is the exact text True; other casing such as
            // true, any other text, and null all give false.
            bool isSuccess = false;
            if (controlValue == true.ToString())
            {
                isSuccess = true;
            }

            return isSuccess;
        }

        /// <summary>
        /// This method is used to read the user field that needs to be stored in the user profile.
        /// </summary>
        /// <param name="field">field object</param>
        /// <param name="control">control</param>
        /// <param name="optionalValue">optional Value</param>
        protected void ReadUserFieldData(Field field, string controlValue, string optionalValue = null)
        {
            // Mirror of ReadLeadFieldData for user-scoped fields: the entry lands in
            // UserFieldInformationCollection, which the populate methods and GetUserInformation
            // attach to the user information that gets saved.
            PublicUserField publicField = new PublicUserField();
            publicField.FieldId = field.Id;
            publicField.Enabled = true;

            PublicUserFieldOptionCollection options = new PublicUserFieldOptionCollection();

            switch (field.FieldType)
            {
                case FieldType.CheckBox:
                case FieldType.TextBox:
                case FieldType.TextArea:
                case FieldType.DatePicker:
                    publicField.FieldValue = controlValue;
                    break;
                case FieldType.DropDownList:
                    this.LoadUserFieldDropdownData(publicField, options, field, controlValue, optionalValue);
                    break;
                case FieldType.CheckBoxList:
                case FieldType.RadioButtonList:
                    options.AddRange(this.ReadUserFieldOptions(controlValue));
                    publicField.IsFieldOption = true;
                    break;
            }

            var userFieldInfo = new PublicUserFieldInformation();
            userFieldInfo.UserField = publicField;
            userFieldInfo.UserFieldOptions.AddRange(options);

            // Created lazily; when no user field was posted it stays null, and for a signed-in
            // user GetUserInformation then passes on an empty field list because it clears the
            // stored fields first.
            if (UserFieldInformationCollection == null)
            {
                UserFieldInformationCollection = new PublicUserFieldInformationCollection();
            }

            UserFieldInformationCollection.Add(userFieldInfo);
        }

        /// <summary>
        /// This method is used to load the dropdown data into collection
        /// </summary>
        /// <param name="leadField">lead field entitiy object</param>
        /// <param name="leadFieldOptions">lead field options collection</param>
        /// <param name="field">field object</param>
        /// <param name="controlValue">control value</param>
        /// <param name="optionalValue">if dropdown has free text value type, then the optional value should be set.</param>
        private void LoadUserFieldDropdownData(PublicUserField publicUserField, PublicUserFieldOptionCollection userFieldOptions, Field field, string controlValue, string optionalValue = null)
        {
            string inputValue = string.Empty;
            int fieldOptionId;
            if (!string.IsNullOrEmpty(controlValue) && int.TryParse(controlValue, out fieldOptionId))
            {
                _fieldService.GetFieldOption(fieldOptionId);
            }

            // Same rule as the lead version: a non-empty optional free-text value becomes
            // FieldValue, and the posted value is parsed into option ids.
            if (!string.IsNullOrEmpty(optionalValue))
            {
                inputValue = optionalValue;
            }

            if (!string.IsNullOrEmpty(inputValue))
            {
                publicUserField.FieldValue = inputValue;
            }

            userFieldOptions.AddRange(this.ReadUserFieldOptions(controlValue));
            publicUserField.IsFieldOption = true;
        }

        /// <summary>
        /// This method is used to read the user field options to be stored in user table.
        /// </summary>
        /// <param name="controlValue"></param>
        /// <returns></returns>
        private PublicUserFieldOptionCollection ReadUserFieldOptions(string controlValue)
        {
            // Same parsing as ReadLeadFieldOptions but producing PublicUserFieldOption rows; for
            // example 7,8 gives two enabled options, and non-numeric pieces are skipped.
            PublicUserFieldOptionCollection options = new PublicUserFieldOptionCollection();

            if (!string.IsNullOrEmpty(controlValue))
            {
                var optionSplit = controlValue.Split(',');

                foreach (var field in optionSplit)
                {
                    int fieldOptionId;
                    if (int.TryParse(field, out fieldOptionId))
                    {
                        PublicUserFieldOption option = new PublicUserFieldOption();
                        option.FieldOptionId = fieldOptionId;
                        option.Enabled = true;

                        options.Add(option);
                    }
                }
            }
            return options;
        }

        /// <summary>
        /// This method is used to populate the country.
        /// </summary>
        /// <param name="controlValue">countryId control value.</param>
        private void PopulateCountry(string controlValue)
        {
            int countryId;
            // Empty or non-numeric input leaves CountryId as it was instead of failing.
            if (!string.IsNullOrEmpty(controlValue) && int.TryParse(controlValue, out countryId))
            {
                _userProfile.CountryId = countryId;
            }
        }

        /// <summary>
        /// This mehtod is usef to populate the salutation value.
        /// </summary>
        /// <param name="controlValue">control value</param>
        private void PopulateSalutation(string controlValue)
        {
            // Unlike country, a non-empty but non-numeric salutation makes int.Parse throw
            // FormatException; empty input leaves Salutation unchanged.
            if (!string.IsNullOrEmpty(controlValue))
            {
                _userProfile.Salutation = int.Parse(controlValue, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// This method is used to perform submit action.
        /// </summary>
        /// <param name="feildList">Get all field values</param>
        public LeadFormPopupResponse Submit(List<LeadFormPopupFeild> feildList, LeadFormPopupLeadInfoDto leadInfo, PublicUserProfile userProfile, ModuleInformation leadFormModuleSettings, HttpRequest request, string baseUrl, GeoLocation userLocation, bool firstPage)
        {
            // This default response is what comes back when validation fails: no redirect URL and
            // no analytics data.
            var leadFormPopupResponse = new LeadFormPopupResponse();
            var isNewUser = true;
            // Order matters here: request values, settings and the request object must be in place
            // before SetIsRegistrationRequired and GetLeadForm, which read settings, the query
            // string and the cached content type.
            this.SetQueryStringValues(leadInfo);
            this._leadFormModuleSettings = leadFormModuleSettings;
            this._userProfile = userProfile;
            this._userLocation = userLocation;
            // SetIsRegistrationRequired on the next line reads this request's query string; later
            // steps use it for the IP, the visitor cookie and the email URLs.
            this.Request = request;
            this.SetIsRegistrationRequired();
     
            // A positive profile id marks a signed-in visitor; otherwise the user counts as new
            // and user information is built from the posted fields.
            if (this._userProfile.Id > 0)
            {
                this.IsUserLogged = true;
                isNewUser = false;
            }

            this.GetLeadForm();
            
            // Validation and reading happen together, field by field. On the first failure the
            // loop stops, but values read from earlier fields remain in the instance state.
            if (this.ValidateAndReadPostBackData(feildList))
            {
                PublicUserInformation updateUserInformation = this.GetUserInformation();
                this.LeadInformation = new LeadInformation();
                // Only the first page builds leads; later pages save user data with an empty
                // LeadInformation, and the email, vendor and redirect steps below are skipped for
                // them.
                if(firstPage)
                {
                    this.LeadInformation = this.GetLeadInformation();
                }
                this._leadService.SaveLeadInformation(updateUserInformation, this.LeadInformation, isNewUser);
                
                if(firstPage)
                { 
                    // A guest on a registration-required form is emailed the posted or generated
                    // password, and an analytics page event is added.
                    if(!IsUserLogged && this._registrationRequired)
                    { 
                        this.EmailPassword(updateUserInformation);
                        _webAnalytics.PageEvents.Add("event2");
                    }                    

                    if (this.IsSendConfirmationEmail)
                    {
                        this.ConfirmationEmailSend(updateUserInformation);
                    }

                    // Runs after SaveLeadInformation; each queued message carries the lead's Id,
                    // SiteId and VendorId.
                    DeployLeadVendor(LeadInformation, baseUrl);

                    leadFormPopupResponse = GetLeadPopupResponse();
                }

                // Analytics output is attached whenever validation passed, on first and later
                // pages alike.
                leadFormPopupResponse.Data = _webAnalytics.GetAnalyticsCodeForLeadPopup();
            }

            return leadFormPopupResponse;
        }

        /// <summary>
        /// This method returns a string that is cleaned up to insert into a javascript argument
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private string FormatJavascriptArgument(string arg)
        {
            // Strips characters that would break a quoted, comma-separated JavaScript argument:
            // single quotes, commas and line breaks. Example: O'Neil, Inc becomes ONeil Inc.
            // Windows line endings are removed as a pair first; a lone carriage return is kept.
            var bldr = new StringBuilder(arg);
            bldr.Replace("'", string.Empty);
            bldr.Replace(",", string.Empty);
            bldr.Replace("\r\n", string.Empty);
            bldr.Replace("\n", string.Empty);
            return bldr.ToString();
        }

        private void DeployLeadVendor(LeadInformation leadInfo, string baseUrl)
        {
            // The visitor key comes from the cuvid cookie; when the cookie is missing it is null,
            // and the first kind of message below is skipped for every lead.
            var visitorKey = this.Request.Cookies["cuvid"]?.Value;
            var refererUrl = baseUrl;

            if (leadInfo != null && leadInfo.Leads?.Any() == true)
            {
                // Leads are grouped by vendor, site and id, then keyed by lead id with site and
                // vendor packed into text. Example: lead 42 on site 3 for vendor 17 becomes 42
                // with 3,17, which is split back below. ToDictionary requires each lead id to
                // appear in only one group.
                foreach (var leadVendor in leadInfo.Leads.GroupBy(c => new { c.VendorId, c.SiteId, c.Id }).ToDictionary(x => x.Key.Id, x => $"{x.Key.SiteId},{x.Key.VendorId}"))
                {
                    var leadId = leadVendor.Key;
                    var value = leadVendor.Value.Split(',');
                    var siteId = Convert.ToInt32(value[0]);
                    var vendorId = Convert.ToInt32(value[1]);
                    
                    // The try covers one lead, so a failing parameter lookup or queue call is
                    // logged and the remaining leads are still processed.
                    try
                    {
                        var parameterCollection = _productService.GetVendorParametersByVendorId(vendorId);
                        // A flag counts only when its parameter is enabled and its value is
                        // exactly 1; the lead URL is the first enabled VendorLeadUrl parameter.
                        var realTimeLead = parameterCollection.Any(x => x.ParameterType == ParameterType.EnableRealTimeLeads && x.Enabled == true && x.ParameterValue.Equals("1"));
                        var vendorLeadApiUrl = parameterCollection.FirstOrDefault(x => x.ParameterType == ParameterType.VendorLeadUrl && x.Enabled == true)?.ParameterValue;
                        var realtimeVendorApi = parameterCollection.Any(x => x.ParameterType == ParameterType.EnableRealtimeVendorAPI && x.Enabled == true && x.ParameterValue.Equals("1"));

                        // This message needs all three: a vendor lead URL, the real-time flag and
                        // a visitor key.
                        if (!string.IsNullOrEmpty(vendorLeadApiUrl) & realTimeLead && !string.IsNullOrEmpty(visitorKey))
                        {
                            RealTimeLeadApiMessage message = new RealTimeLeadApiMessage
                            {
                                VendorId = vendorId,
                                SiteId = siteId,
                                LeadId = leadId,
                                RefererUrl = refererUrl,
                                VendorLeadApiUrl = vendorLeadApiUrl,
                                VisitorKey = visitorKey,
                                VendorApiType = VendorApiType.ClickDimensionApi
                            };

                            MessagingService service = ServiceFactory.CreateService<MessagingService>();
                            service.QueueRealTimeLeadDeploy(message);
                        }

                        // Independent of the first message: a vendor with both flags gets two
                        // queued messages for the same lead, this one with empty URL and visitor
                        // key.
                        if (realtimeVendorApi)
                        {
                            RealTimeLeadApiMessage message = new RealTimeLeadApiMessage
                            {
                                VendorId = vendorId,
                                SiteId = siteId,
                                LeadId = leadId,
                                RefererUrl = refererUrl,
                                VendorLeadApiUrl = string.Empty,
                                VisitorKey = string.Empty,
                                VendorApiType = VendorApiType.VendorApi
                            };

                            MessagingService service = ServiceFactory.CreateService<MessagingService>();
                            service.QueueRealTimeLeadDeploy(message);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Error($"Error occurred proccessing Lead : {leadId} : {ex.Message}");
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to validate and read the form 
        /// fields data
        /// </summary>
        /// <param name="fieldList"></param>
        /// <returns></returns>
        protected virtual bool ValidateAndReadPostBackData(List<LeadFormPopupFeild> feildList)
        {
            // An empty list counts as valid, so user and lead information are still built and
            // saved with nothing read from the form.
            var isAllFieldsValid = true;

            if (feildList.Count > 0)
            {
                for (int index = 0; index < feildList.Count; index++)
                {
                    // To check the post back data is valid or not.
                    if (!this.ValidateAndReadFormFieldData(index, feildList))
                    {
                        isAllFieldsValid = false;
                        break;
                    }
                }
            }


            return isAllFieldsValid;
        }

        /// <summary>
        /// This method is used to validate and read the field data based on the field type.
        /// </summary>
        /// <param name="fieldIndex">field index</param>
        private bool ValidateAndReadFormFieldData(int fieldIndex, List<LeadFormPopupFeild> feildList)
        {
            // Dispatches on the type the client posted, not the stored field type; any type not
            // handled by one of the readers leaves the result false.
            bool isPostBackDataValid = false;
            switch ((FieldType)feildList[fieldIndex].FeildType)
            {
                case FieldType.TextBox:
                case FieldType.TextArea:
                case FieldType.DatePicker:
                    isPostBackDataValid = this.ValidateAndReadTextData(feildList, fieldIndex);
                    break;
                case FieldType.CheckBox:
                    isPostBackDataValid = this.ValidateAndReadCheckBoxData(feildList, fieldIndex);
                    break;
                case FieldType.DropDownList:
                    isPostBackDataValid = this.ValidateAndReadDropDownListData(feildList, fieldIndex);
                    break;
                case FieldType.RadioButtonList:
                    isPostBackDataValid = this.ValidateAndReadRadioButtonListData(feildList, fieldIndex);
                    break;
                case FieldType.CheckBoxList:
                    isPostBackDataValid = this.ValidateAndReadCheckBoxListData(feildList, fieldIndex);
                    break;
                case FieldType.Html:
                    break;
            }

            return isPostBackDataValid;
        }

        private bool ValidateAndReadRadioButtonListData(List<LeadFormPopupFeild> fieldList, int fieldIndex)
        {
            // The value is read without a required check, so this path returns true once the value
            // is read.
            bool isPostBackDataValid = true;
            this.ReadPostBackData(fieldList[fieldIndex]);

            if (!fieldList[fieldIndex].IsRequired)
            {
                isPostBackDataValid = true;
            }

            return isPostBackDataValid;
        }

        private bool ValidateAndReadCheckBoxListData(List<LeadFormPopupFeild> fieldList, int fieldIndex)
        {
            bool isPostBackDataValid = false;
            // A check box list arrives as one entry per selection, all sharing the field id. Only
            // the first entry for an id does the work; later entries return true at once, so the
            // field is read a single time.
            var controlValues = fieldList.Where(x => x.Id == fieldList[fieldIndex].Id);

            if (fieldList.FindIndex(x => x.Id == fieldList[fieldIndex].Id) < fieldIndex)
            {
                return true;
            }

            // Joins all selections with commas; for example values 12 and 15 give 12,15, which the
            // required check sees as non-empty and the field readers split back into two option
            // rows. An empty value adds nothing and no stray comma.
            StringBuilder value = new StringBuilder();
            foreach (var item in controlValues)
            {
                if (!string.IsNullOrEmpty(value.ToString()))
                {
                    value.Append(",");
                }
                value.Append(item.FeildValue.ToString(CultureInfo.InvariantCulture));

            }

            // A required list with no selections fails here, and none of its values are read.
            if (this.ValidateRequiredField(fieldList[fieldIndex], value.ToString()) == true)
            {
                isPostBackDataValid = true;
                this.ReadPostBackData(fieldList[fieldIndex], value.ToString());
            }

            return isPostBackDataValid;
        }

        /// <summary>
        /// This method is used to validate text box, text area and date picker data.
        /// </summary>
        /// <param name="field">field object</param>
        /// <param name="control">control object</param>
        /// <returns>return weather post back data is valid or not.</returns>
        private bool ValidateAndReadTextData(List<LeadFormPopupFeild> fieldList, int fieldIndex)
        {
            // Text, text area and date values must pass both the required check and the field's
            // regular expression before they are read.
            bool isPostBackDataValid = false;

            string controlValue = fieldList[fieldIndex].FeildValue;

            if (this.ValidateRequiredField(fieldList[fieldIndex], controlValue) == true && this.ValidateRegularExpressionField(fieldList[fieldIndex], controlValue) == true)
            {
                isPostBackDataValid = true;
                this.ReadPostBackData(fieldList[fieldIndex]);
            }

            return isPostBackDataValid;
        }

        /// <summary>
        /// This method is used to validate check box data and read the check box data.
        /// </summary>
        /// <param name="field">field object</param>
        /// <param name="control">control object</param>
        /// <returns>return weather post back data is valid or not.</returns>
        private bool ValidateAndReadCheckBoxData(List<LeadFormPopupFeild> fieldList, int fieldIndex)
        {
            string value = fieldList[fieldIndex].FeildValue.ToString();
            bool isPostBackDataValid = true;

            // Check boxes are read without any required or pattern check.
            this.ReadPostBackData(fieldList[fieldIndex]);

            return isPostBackDataValid;
        }

        /// <summary>
        /// This method is used to validate drop down list data 
        /// and read the drop down list data.
        /// </summary>
        /// <param name="field">field object</param>
        /// <param name="control">control object</param>        
        /// <returns>return weather post back data is valid or not.</returns>
        private bool ValidateAndReadDropDownListData(List<LeadFormPopupFeild> fieldList, int fieldIndex)
        {
            bool isPostBackDataValid = false;

            string controlValue = fieldList[fieldIndex].FeildValue;

            // Drop-downs get only the required check; no pattern is applied.
            if (this.ValidateRequiredField(fieldList[fieldIndex], controlValue) == true)
            {
                isPostBackDataValid = true;
                this.ReadPostBackData(fieldList[fieldIndex]);
            }

            return isPostBackDataValid;
        }

        /// <summary>
        /// Gets UserInformation object.
        /// </summary>
        private PublicUserInformation UserInformation
        {
            get
            {
                // Loaded once from UserService by the profile's PublicUserId and the site; with no
                // positive PublicUserId nothing is loaded and null is returned.
                if (this._userInformation == null)
                {
                    var userId = this._userProfile.PublicUserId;
                    if (userId > 0)
                    {
                        this._userInformation = this._userService.GetUserInformation(userId, this.SiteId);
                    }
                }

                return this._userInformation;
            }
        }

        /// <summary>
        /// This method is used to get the User information based on whether register is required or not.
        /// </summary>
        /// <returns></returns>
        private PublicUserInformation GetUserInformation()
        {
            PublicUserInformation userInformationTosave = null;

            // Guests get a fresh PublicUserInformation filled from the posted values;
            // _registrationRequired picks the populate method, and only the registration path adds
            // a login.
            if (!IsUserLogged)
            {
                PublicUserInformation updateUserInformation = new PublicUserInformation();

                if (this._registrationRequired)
                {
                    updateUserInformation = this.PopulateUserInformationWhenRegistrationRequired(updateUserInformation);
                }
                else
                {
                    updateUserInformation = this.PopulateUserInformationWhenRegistrationNotRequired(updateUserInformation);
                }

                userInformationTosave = updateUserInformation;
            }
            else
            {
                // Signed-in users reuse their stored information, but its profile is replaced by
                // the posted one and its field list is cleared and refilled from this submission,
                // so stored fields not posted now are absent from what is passed on.
                userInformationTosave = this.UserInformation;
                userInformationTosave.Profile = _userProfile;
                userInformationTosave.Fields.Clear();
                if (this.UserFieldInformationCollection != null)
                {
                    userInformationTosave.Fields.AddRange(this.UserFieldInformationCollection);
                }
            }

            return userInformationTosave;
        }

        /// <summary>
        /// This method is used to populate lead requested vendor id collection.
        /// </summary>        
        private void PopulateLeadRequestedVendors()
        {
            // Built once; each id that parses and names a vendor passing LeadEnabled(Vendor) is
            // added.
            if (_leadRequestedVendors == null)
            {
                _leadRequestedVendors = new VendorCollection();

                int leadRequestedVendorId;
                string[] leadRequestedVendors = new string[5];
                foreach (var leadRequestedVendor in leadRequestedVendors)
                {
                    if (int.TryParse(leadRequestedVendor, out leadRequestedVendorId))
                    {
                        var vendor = _productService.GetVendor(leadRequestedVendorId);
                        if (vendor != null && LeadEnabled(vendor) == true)
                        {
                            _leadRequestedVendors.Add(vendor);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method is used to populate the user information when 
        /// the registration is required.
        /// </summary>
        /// <param name="userInformation">user information obejct</param>
        /// <returns>returns user information.</returns>
        private PublicUserInformation PopulateUserInformationWhenRegistrationRequired(PublicUserInformation userInformation)
        {
            // Finds the site's account by the posted email or prepares a new enabled one. For an
            // existing account with a profile, that profile's id is copied onto the posted profile
            // so both refer to the same profile record.
            PublicUser putUser = _userService.GetPublicUser(this.SiteId, this.UserEmail);
            if (putUser == null)
            {
                putUser = new PublicUser();
                putUser.SiteId = this.SiteId;
                putUser.Email = this.UserEmail;
                putUser.Enabled = true;
            }
            else
            {
                PublicUserProfile userProfile = _userService.GetPublicUserProfileByUserId(putUser.Id);
                if (userProfile != null)
                {
                    _userProfile.Id = userProfile.Id;
                }
            }

            PublicUserLogin publicUserLogin = new PublicUserLogin();
            publicUserLogin.SiteId = this.SiteId;
            publicUserLogin.Email = this.UserEmail;
            // A blank posted password is replaced by a generated one, which is also stored in
            // _userPassword so EmailPassword can send it after the save.
            if (!string.IsNullOrWhiteSpace(_userPassword))
            {
                publicUserLogin.Password = _userPassword;
            }
            else
            {
                string password = _userService.GenerateRandomPassword();
                publicUserLogin.Password = password;
                _userPassword = password;
            }

            userInformation.User = putUser;
            userInformation.Login = publicUserLogin;
            userInformation.Profile = _userProfile;
            if (this.UserFieldInformationCollection != null)
            {
                userInformation.Fields.AddRange(this.UserFieldInformationCollection);
            }

            return userInformation;
        }

        private Boolean LeadEnabled(Vendor vendor)
        {
            bool isValid = false;

            // A vendor qualifies only when it is enabled, its DisableAllAction parameter is
            // missing or 0, its ShowRequestInfoButton parameter is missing or 1, and the action
            // settings for this lead type do not explicitly disable it.
            if (vendor.Enabled == true)
            {
                VendorParameter parameter = _productService.GetVendorParameter(vendor.Id, ParameterType.DisableAllAction);

                // && binds tighter than ||, so this reads as found with value 0, or not found.
                // Example: a value of 1, or any other text such as empty text, rejects the vendor.
                if (parameter != null && parameter.ParameterValue == "0" || parameter == null)
                {
                    parameter = _productService.GetVendorParameter(vendor.Id, ParameterType.ShowRequestInfoButton);
                    if (parameter != null && parameter.ParameterValue == "1" || parameter == null)
                    {
                        Dictionary<ContentType, int> levelWiseId = new Dictionary<ContentType, int> {
                            {ContentType.Vendor, vendor.Id},
                            {ContentType.Category, _categoryId},
                            {ContentType.Site, SiteId}
                        };

                        // Action settings are looked up across vendor, category and site for the
                        // lead type; only a found ActionContent with Enabled false blocks the
                        // vendor, while a missing record allows it.
                        var actionInformation = _leadService.GetActionInformation(levelWiseId, _leadTypeId);
                        if (actionInformation != null && actionInformation.ActionContent != null && !actionInformation.ActionContent.Enabled)
                            isValid = false;
                        else
                            isValid = true;
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// This mehtod is used to get the lead collection and lead field information for lead request.
        /// </summary>
        /// <returns>returns lead collection and lead field information.</returns>
        private LeadInformation GetLeadInformation()
        {
            LeadCollection leads = new LeadCollection();
            // The request IP is stored on every lead, both as text and as the number
            // IPAddressHelper derives from it.
            string ip = IPAddressHelper.GetRequestIP(Request);
            long numericalIp = IPAddressHelper.IPAddressToNumber(ip);
            // These analytics events are added before any lead is built, even when no lead
            // results.
            _webAnalytics.PageEvents.Add("event8");
            _webAnalytics.PageEvents.Add("event9");
            ProductCollection secondaryLeads = new ProductCollection();

            // The cached request content type selects product, category or vendor leads here; a
            // model request is handled by the separate check below.
            if (this.LeadRequestContentType == ContentType.Product)
            {
                GetProductLeadFormInformation(secondaryLeads, ip, numericalIp, leads);
            }
            else if (this.LeadRequestContentType == ContentType.Category)
            {
                /* 
                 * If lead type is Category, lead should be submitted for 
                 * all the vendors under category unless the vendor 
                 * is not enabled for lead forms
                 */
                PopulateCategoryLeads(leads, ip, numericalIp);
            }
            else if (this.LeadRequestContentType == ContentType.Vendor)
            {
                /* 
                 * If lead type is Vendor, lead should be submitted for 
                 * related vendor 
                 */
                foreach (var vendor in LeadRequestedVendors)
                {
                    // Each requested vendor gets one vendor-level lead; the list was already
                    // filtered by LeadEnabled(Vendor).
                    Lead vendorLead = this.GetVendorLead(vendor.Id, ip, numericalIp);
                    leads.Add(vendorLead);
                }
            }
            
            // The model branch runs only when the content type is Model and a model id is present,
            // and adds the two analytics events again.
            if(this.LeadRequestContentType == ContentType.Model && this._modelId.HasValue)
            {
                int manufacturerId = 0;
                int? tempVendorId = _vendorId;
                
                _webAnalytics.PageEvents.Add("event8");
                _webAnalytics.PageEvents.Add("event9");
            
                var model = _productService.GetModel(_modelId.Value);
                // Vendors of the model's product are considered; without a fixed vendor, each must
                // pass the same product, vendor and lead-enabled checks as product leads, plus the
                // model-level action check.
                var vendorCollection = _productService.GetProductVendorsByProductId(model.ProductId);

                // The first manufacturer entry's Id, or 0 when there is none, becomes the vendor
                // level of the action lookup.
                var temp = vendorCollection.Where(item => item.IsManufacturer).Select(item => item.Id);
                if (temp.Count() > 0)
                {
                    manufacturerId = temp.ElementAt(0);
                }

                // With a fixed vendor from the request, exactly one model lead is created for it,
                // without the eligibility checks.
                if (!tempVendorId.HasValue)
                {
                    foreach (var productVendor in vendorCollection)
                    {
                        if (!_productService.IsAllActionsDisableProduct(productVendor.ProductId) && _productService.GetVendor(productVendor.VendorId).Enabled && !_productService.IsAllActionsDisable(productVendor.VendorId) && _productService.LeadEnabled(productVendor.VendorId, productVendor.ProductId))
                        {

                            if (this.IsLeadActionEnableInContentLevels(productVendor.ProductId, manufacturerId, model.Id))
                            {
                                Lead Lead = this.GetModelLead(productVendor.VendorId, model.Id, ip, numericalIp, secondaryLeads);
                                leads.Add(Lead);
                            }
                        }
                    }
                }
                else
                {
                    Lead Lead = this.GetModelLead(tempVendorId.Value, model.Id, ip, numericalIp, secondaryLeads);
                    leads.Add(Lead);

                }
            }
          

            LeadInformation leadInfo = new LeadInformation();
            // Lead fields are attached once to the whole LeadInformation, not per lead.
            if (this._leadFieldInformationCollection != null)
            {
                leadInfo.Fields.AddRange(this._leadFieldInformationCollection);
            }
            leadInfo.Leads.AddRange(leads);            

            return leadInfo;
        }

        /// <summary>
        /// Method to check if the lead action is enabled in the model, category, vendor and product levels
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="manufacturerId"></param>
        /// <returns></returns>
        private bool IsLeadActionEnableInContentLevels(int productId, int manufacturerId, int modelId)
        {
            bool isEnable = true;
            // Five levels, model down to site, go to LeadService; a found ActionContent with
            // Enabled false disables the lead, and any other outcome, null included, allows it.
            Dictionary<ContentType, int> levelWiseId = new Dictionary<ContentType, int> {
                {ContentType.Model, modelId},
                {ContentType.Product, productId},
                {ContentType.Vendor, manufacturerId},
                {ContentType.Category, _categoryId},
                {ContentType.Site, SiteId}
            };

            var actionInformation = _leadService.GetActionInformation(levelWiseId, _leadTypeId);
            if (actionInformation != null && actionInformation.ActionContent != null && !actionInformation.ActionContent.Enabled)
                isEnable = false;

            return isEnable;
        }

        /// <summary>
        /// This method is used to populate the user information when 
        /// the registration is NOT required.
        /// </summary>
        /// <param name="userInformation">user information obejct</param>
        /// <returns>returns user information.</returns>
        private PublicUserInformation PopulateUserInformationWhenRegistrationNotRequired(PublicUserInformation userInformation)
        {
            // Same account lookup as the registration path, but no PublicUserLogin is attached and
            // no password is generated.
            PublicUser putUser = _userService.GetPublicUser(this.SiteId, this.UserEmail);

            if (putUser == null)
            {
                putUser = new PublicUser();
                putUser.SiteId = this.SiteId;
                putUser.Email = this.UserEmail;
                putUser.Enabled = true;
            }
            else
            {
                PublicUserProfile userProfile = _userService.GetPublicUserProfileByUserId(putUser.Id);
                if (userProfile != null)
                {
                    _userProfile.Id = userProfile.Id;
                }
            }

            userInformation.User = putUser;
            userInformation.Profile = _userProfile;
            if (this.UserFieldInformationCollection != null)
            {
                userInformation.Fields.AddRange(this.UserFieldInformationCollection);
            }

            return userInformation;
        }

       private void GetProductLeadFormInformation(ProductCollection secondaryLeads, string ip, long numericalIp, LeadCollection leads)
        {
            int manufacturerId = 0;
            // A fixed vendor from the request limits every product lead to that vendor and skips
            // the eligibility checks below.
            int? tempVendorId = this._vendorId;

            // lead submission for other vendor products.
            if (this._submitLeadsForOtherVendorProducts)
            {
                tempVendorId = null;
                foreach (var otherProduct in this._productService.GetProductsForOtherVendors(_categoryId, _selectedProducts, _userLocation))
                {
                    var vendorProduct = _productService.GetManufacturer(otherProduct.Id);
                    var disableForOtherVendor = _productService.GetVendorParameter(vendorProduct.Id, ParameterType.DisableLeadSubmissionFromOtherLeadForms);

                    if (disableForOtherVendor == null || disableForOtherVendor.ParameterValue != "1")
                    {
                        secondaryLeads.Add(otherProduct);
                    }
                }
                // Appending the extra products to _selectedProducts makes the loop below create
                // leads for them too; secondaryLeads still identifies them, so their leads get the
                // OtherVendor origin.
                _selectedProducts.AddRange(secondaryLeads);
            }

            foreach (var selectedProduct in _selectedProducts)
            {
                var vendorCollection = _productService.GetProductVendorsByProductId(selectedProduct.Id);

                // The first manufacturer entry's Id feeds the vendor level of the action lookup.
                var temp = vendorCollection.Where(item => item.IsManufacturer).Select(item => item.Id);

                if (temp.Count() > 0)
                {
                    manufacturerId = temp.ElementAt(0);
                }

                if (!tempVendorId.HasValue)
                {
                    foreach (var productVendor in vendorCollection)
                    {
                        // A vendor qualifies when the product is not fully action-disabled, the
                        // vendor is enabled and not fully action-disabled, and ProductService
                        // reports leads enabled for the pair. GetVendor must return a vendor here,
                        // since Enabled is read from it directly.
                        if (!_productService.IsAllActionsDisableProduct(productVendor.ProductId) && _productService.GetVendor(productVendor.VendorId).Enabled && !_productService.IsAllActionsDisable(productVendor.VendorId) && _productService.LeadEnabled(productVendor.VendorId, productVendor.ProductId))
                        {
                            // With IgonreLeadTypeValidation set, the per-lead-type action settings
                            // are skipped and every otherwise eligible vendor gets a lead.
                            if (this.IgonreLeadTypeValidation)
                            {
                                Lead Lead = this.GetProductLead(productVendor.VendorId, selectedProduct.Id, ip, numericalIp, secondaryLeads);
                                leads.Add(Lead);
                            }
                            else
                            {
                                if (this.IsLeadActionEnableInContentLevels(productVendor.ProductId, manufacturerId))
                                {
                                    Lead Lead = this.GetProductLead(productVendor.VendorId, selectedProduct.Id, ip, numericalIp, secondaryLeads);
                                    leads.Add(Lead);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A fixed vendor gives exactly one lead per selected product.
                    Lead Lead = this.GetProductLead(tempVendorId.Value, selectedProduct.Id, ip, numericalIp, secondaryLeads);
                    leads.Add(Lead);

                }
            }           
        }

        private Lead GetProductLead(int vendorId, int productId, string ip, long numericalIp, ProductCollection secondaryLeads)
        {
            // Every product lead starts Created, enabled and not archived, and carries the loaded
            // form's id, so GetLeadForm must have set _leadForm first.
            var lead = new Lead();
            lead.SiteId = this.SiteId;
            lead.ActionId = _leadTypeId;
            lead.ContentType = ContentType.Product;
            lead.ContentId = productId;
            lead.VendorId = vendorId;
            lead.IP = ip;
            lead.IPNumeric = numericalIp;
            lead.LeadStatus = LeadStatus.Created;
            lead.Archived = false;
            lead.Enabled = true;
            lead.LeadFormId = this._leadForm.Id;

            // Origin depends only on whether the product id is among the other-vendor products:
            // selected product 10 gives LeadForm, an added product 20 gives OtherVendor.
            if (secondaryLeads.Count(p => p.Id == productId) > 0)
            {
                lead.Origin = LeadOriginType.OtherVendor;
            }
            else
            {
                lead.Origin = LeadOriginType.LeadForm;
            }

            return lead;
        }

        /// <summary>
        /// This mehtod is used to populate the category leads.
        /// </summary>
        private void PopulateCategoryLeads(LeadCollection leads, string ip, long numericalIp)
        {            
            // Each public vendor in the category yields either one category lead or, when its
            // VendorSubmitLeadsForIndividualProducts parameter is exactly 1, one lead per product
            // of that vendor in this category and site that passes LeadEnabled(product, vendor).
            var categoryVendors = _productService.GetPublicVendorsByCategoryId(_category.Id);

            foreach (var vendor in categoryVendors)
            {
                var vendorParameter = _productService.GetVendorParameter(vendor.Id, ParameterType.VendorSubmitLeadsForIndividualProducts);
                if (vendorParameter != null && vendorParameter.ParameterValue == "1")
                {
                    var productsList = _productService.GetProductsByCategoryIdVendorId(_category.Id, vendor.Id, this.SiteId);
                    foreach (var product in productsList)
                    {
                        if (LeadEnabled(product, vendor))
                        {
                            // An empty secondary list makes the origin of these leads LeadForm.
                            leads.Add(this.GetProductLead(vendor.Id, product.Id, ip, numericalIp, new ProductCollection()));
                        }
                    }
                }
                else
                {
                    // Otherwise the vendor as a whole must pass LeadEnabled(Vendor) to get one
                    // category lead.
                    if (LeadEnabled(vendor))
                    {
                        leads.Add(this.GetCategoryLead(_category.Id, vendor.Id, ip, numericalIp));
                    }
                }
            }
            
        }

        //Private method to check mfr/prod has disabled all action.
        private bool LeadEnabled(Product product)
        {
            bool isValid = false;

            // A product qualifies when it is enabled and its DisableAllActionProduct parameter is
            // missing or 0, with the same operator precedence as the vendor check.
            if (product.Enabled == true)
            {
                ProductParameter parameter = _productService.GetProductParameter(product.Id, ParameterType.DisableAllActionProduct);
                if (parameter != null && parameter.ParameterValue == "0" || parameter == null)
                {
                    isValid = true;
                }
            }
            return isValid;
        }

        private Boolean LeadEnabled(Product product, Vendor vendor)
        {
            bool isValid = false;

            // The product and vendor checks must both pass, then the product-vendor link must
            // exist with LeadEnabled set, then the action settings at product, vendor, category
            // and site level must not disable this lead type.
            if (LeadEnabled(product) && LeadEnabled(vendor))
            {
                ProductVendor productVendor = _productService.GetProductVendor(product.Id, vendor.Id);

                if (productVendor != null && productVendor.LeadEnabled == true)
                {
                    Dictionary<ContentType, int> levelWiseId = new Dictionary<ContentType, int> {
                        {ContentType.Product, product.Id},
                        {ContentType.Vendor, vendor.Id},
                        {ContentType.Category, _categoryId},
                        {ContentType.Site, SiteId}
                    };

                    var actionInformation = _leadService.GetActionInformation(levelWiseId, _leadTypeId);
                    if (actionInformation != null && actionInformation.ActionContent != null && !actionInformation.ActionContent.Enabled)
                        isValid = false;
                    else
                        isValid = true;
                }
            }
            return isValid;
        }

        private Lead GetCategoryLead(int categoryId, int vendorId, string ip, long numericalIp)
        {
            // Category leads carry the category as their content and set no LeadFormId, unlike
            // product leads.
            return new Lead
            {
                SiteId = this.SiteId,
                ActionId = _leadTypeId,
                ContentType = ContentType.Category,
                ContentId = categoryId,
                VendorId = vendorId,
                IP = ip,
                IPNumeric = numericalIp,
                LeadStatus = LeadStatus.Created,
                Archived = false,
                Enabled = true,
                Origin = LeadOriginType.LeadForm
            };
        }

        private Lead GetVendorLead(int vendorId, string ip, long numericalIp)
        {
            // For vendor-level leads the content id and the vendor id are both the vendor's id.
            return new Lead
            {
                SiteId = this.SiteId,
                ActionId = _leadTypeId,
                ContentType = ContentType.Vendor,
                ContentId = vendorId,
                VendorId = vendorId,
                IP = ip,
                IPNumeric = numericalIp,
                LeadStatus = LeadStatus.Created,
                Archived = false,
                Enabled = true,
                Origin = LeadOriginType.LeadForm
            };
        }


        /// <summary>
        /// Method to check if the lead action is enabled in the category, vendor and product levels
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="manufacturerId"></param>
        /// <returns></returns>
        private bool IsLeadActionEnableInContentLevels(int productId, int manufacturerId)
        {
            bool isEnable = true; 
            // Four-level variant without a model level; the same rule applies, and only an
            // explicitly disabled ActionContent returns false.
            Dictionary<ContentType, int> levelWiseId = new Dictionary<ContentType, int> {
                {ContentType.Product, productId},
                {ContentType.Vendor, manufacturerId},
                {ContentType.Category, _categoryId},
                {ContentType.Site, SiteId}
            };

            var actionInformation = _leadService.GetActionInformation(levelWiseId, _leadTypeId);
            if (actionInformation != null && actionInformation.ActionContent != null && !actionInformation.ActionContent.Enabled)
                isEnable = false; 

            return isEnable;
        }

        private Lead GetModelLead(int vendorId, int modelId, string ip, long numericalIp, ProductCollection secondaryLeads)
        {
             // Model leads mirror product leads but carry the model as their content and set no
             // LeadFormId.
             var lead = new Lead();
             lead.SiteId = this.SiteId;
             lead.ActionId = _leadTypeId;
             lead.ContentType = ContentType.Model;
             lead.ContentId = modelId;
             lead.VendorId = vendorId;
             lead.IP = ip;
             lead.IPNumeric = numericalIp;
             lead.LeadStatus = LeadStatus.Created;
             lead.Archived = false;
             lead.Enabled = true;

            if (secondaryLeads.Count(p => p.Id == modelId) > 0)
            {
                lead.Origin = LeadOriginType.OtherVendor;
            }
            else
            {
                lead.Origin = LeadOriginType.LeadForm;
            }

            return lead;
        }


        /// <summary>
        /// This method is used to validate whether the 
        /// field is required or not.
        /// </summary>
        /// <param name="formField"></param>
        /// <param name="contrlValue"></param>
        /// <returns></returns>
        private bool ValidateRequiredField(LeadFormPopupFeild formField, string contrlValue)
        {
            bool isValidated = true;
            // Only null or empty counts as missing, so a single space passes; a field that is not
            // required always passes.
            if (formField.IsRequired && string.IsNullOrEmpty(contrlValue))
            {
                isValidated = false;
            }
            return isValidated;
        }

        /// <summary>
        /// This method is used to validate whether the given value
        /// is matched with the regular expression or not.
        /// </summary>
        /// <param name="formField"></param>
        /// <param name="controlValue"></param>
        /// <returns></returns>
        private bool ValidateRegularExpressionField(LeadFormPopupFeild formField, string controlValue)
        {
            bool isValidated = true;
            // Empty values and fields without a pattern pass, leaving the required rule to
            // ValidateRequiredField.
            if (!string.IsNullOrEmpty(controlValue) && !string.IsNullOrEmpty(formField.RegularExpression))
            {
                // The one-second timeout bounds matching time, and a timeout counts as a failed
                // match. An invalid pattern throws ArgumentException from the constructor, which
                // sits before the try.
                Regex regex = new Regex(formField.RegularExpression, RegexOptions.None, TimeSpan.FromSeconds(1));
                try
                {
                    isValidated = regex.IsMatch(controlValue);
                }
                catch (RegexMatchTimeoutException)
                {
                    isValidated = false;
                }
            }

            return isValidated;
        }

        /// <summary>
        /// This method is used to get the lead form based on site id and lead type.
        /// </summary>
        private void GetLeadForm()
        {
            // Only product requests with a positive lead type load a form; otherwise _leadForm
            // keeps its prior value, which is null on a new instance.
            if (_leadTypeId > 0 && this.LeadRequestContentType == ContentType.Product)
            {
               GetPreferenceLeadFormForProductType(this.IsUserLogged);
            }
        }

        /// <summary>
        /// This method is used to get the preference lead form if it is product type.
        /// </summary>
        /// <param name="userLogged">is user logged.</param>
        private void GetPreferenceLeadFormForProductType(bool userLogged)
        {
            if (this._selectedProducts != null && this._selectedProducts.Count > 0)
            {
                // The form is chosen at site level for the lead type and the signed-in flag, and
                // only when at least one product was selected.
                _leadForm = _leadService.GetLeadForm(_leadTypeId, ContentType.Site, this.SiteId, userLogged);              
            }
        }

        #endregion

        public string GetSetting(string settingName, string defaultValue = null)
        {
            // Settings exist only after Submit stores the module information; before that, or when
            // the key is absent, the default is returned.
            if (_leadFormModuleSettings != null && _leadFormModuleSettings.ModuleInstanceSettings.Contains(settingName))
            {
                return _leadFormModuleSettings.ModuleInstanceSettings[settingName].Value;
            }
            return defaultValue;
        }

        public LeadFormPopupResponse GetLeadPopupResponse()
        {  
            var leadFormPopupResponse = new LeadFormPopupResponse();
            string navigationUrl;
            
            // When _behindLead is set the visitor stays on the current raw URL. Otherwise the
            // target is chosen in order: the RedirectUrl property, the
            // LeadFormLeadSubmittedRedirectUrl setting, the lead type action's landing page, and
            // finally a thank-you page.
            if (!_behindLead)
            {
                string redirectUrl = string.Empty;
                if (!string.IsNullOrEmpty(this.RedirectUrl))
                {
                    redirectUrl = this.RedirectUrl;
                    // IsRedirect marks an explicitly configured target; a landing page found
                    // through the action leaves it false.
                    leadFormPopupResponse.IsRedirect = true;
                }
                else
                {
                    // An empty setting falls through to the landing page of the lead type's
                    // action, if it has one.
                    redirectUrl = GetSetting("LeadFormLeadSubmittedRedirectUrl", string.Empty);
                    if (string.IsNullOrEmpty(redirectUrl))
                    {
                        if (LeadTypeAction.LandingPageId.HasValue)
                        {
                            redirectUrl = UrlProvider.GenerateNavigateUrl(ContentType.Page, LeadTypeAction.LandingPageId.Value, this.SiteId);
                        }
                    }
                    else
                    {
                        leadFormPopupResponse.IsRedirect = true;
                    }
                }

                var queryStringParameters = new StringDictionary();
                // Only the first lead's id is passed on, or empty text when no lead was created.
                queryStringParameters.Add(LeadFormQueryStringParameters.LeadIds, LeadInformation.Leads.FirstOrDefault()?.Id.ToString() ?? string.Empty);
                queryStringParameters.Add(LeadFormQueryStringParameters.Successfull, "1");
                // This reads _leadForm.Id, so a lead form must have been loaded by GetLeadForm.
                queryStringParameters.Add(LeadFormQueryStringParameters.FormId, this._leadForm.Id.ToString(CultureInfo.InvariantCulture));
                queryStringParameters.Add(LeadFormQueryStringParameters.ContentTypeId, ((int)this.LeadRequestContentType).ToString(CultureInfo.InvariantCulture));
                queryStringParameters.Add(LeadFormQueryStringParameters.LeadType, this._leadTypeId.ToString(CultureInfo.InvariantCulture));
                queryStringParameters.Add(LeadFormQueryStringParameters.LeadSuccessEventTracked, "1");
                
                // The new-registration flag is added only for a guest on a single-page form that
                // requires registration.
                if (!this.IsUserLogged && this._numberOfPages == 1 && _registrationRequired)
                {
                    queryStringParameters.Add(LeadFormQueryStringParameters.TrackNewUserRegistration, "1");
                }

                if (this.LeadRequestContentType == ContentType.Product)
                {
                    queryStringParameters.Add(LeadFormQueryStringParameters.CategoryId, this._categoryId.ToString(CultureInfo.InvariantCulture));
                }

                if (this.SubscribedToBulkEmails("LeadFormNewsletterOption"))
                {
                    // Each flag is added as the text True when the user's stored options include
                    // the configured option.
                    queryStringParameters.Add(LeadFormQueryStringParameters.SubscribedToNewsletters, bool.TrueString);
                }

                if (this.SubscribedToBulkEmails("LeadFormOptinOption"))
                {
                    queryStringParameters.Add(LeadFormQueryStringParameters.SubscribedToOptins, bool.TrueString);
                }

                // With no redirect target a thank-you page is built, and a non-empty
                // _secondaryLeadType selects the secondary one.
                if (string.IsNullOrEmpty(redirectUrl))
                {
                    if (!string.IsNullOrEmpty(_secondaryLeadType))
                    {
                        navigationUrl = GetLeadFormSecondaryThankYouPage(queryStringParameters);
                    }
                    else
                    {
                        navigationUrl = GetLeadFormThankYouPage(queryStringParameters);
                    }
                }
                else
                {
                    // Relative targets get the query parameters through UrlProvider; anything
                    // starting with http in any case, https included, is used as given, without
                    // parameters.
                    if (!redirectUrl.ToLowerInvariant().StartsWith("http", StringComparison.InvariantCulture))
                    {
                        redirectUrl = UrlProvider.GenerateNavigateUrlFromFixedUrl(redirectUrl, queryStringParameters, this.SiteId);
                    }

                    navigationUrl = redirectUrl;
                }
            }
            else 
            {
                // Request.RawUrl keeps both the path and the query string of the current request.
                navigationUrl = Request.RawUrl;
            }

            leadFormPopupResponse.RedirectUrl = navigationUrl;
            return leadFormPopupResponse;
        }

        /// <summary>
        /// this method is used to find if user has subscribed to settings that is past down in LeadForm module settings.
        /// </summary>
        /// <param name="moduleSettingKey"></param>
        /// <returns></returns>
        private bool SubscribedToBulkEmails(string moduleSettingKey)
        {
            bool isSubscribed = false;

            // && binds tighter than ||, so this means more than one page, or exactly one page for
            // a guest; a signed-in user on a one-page form is not reported as subscribed.
            if(this._numberOfPages > 1 || this._numberOfPages == 1 && !this.IsUserLogged)
            {
                int optionId; 

                // The setting holds a field option id; for example 55 checks whether the user's
                // stored information for the field owning option 55 includes option 55. A missing
                // or non-positive setting, or a profile without PublicUserId, gives false.
                if (int.TryParse(this.GetSetting(moduleSettingKey, string.Empty), out optionId) && optionId > 0 && this._userProfile.PublicUserId > 0)
                {
                    var fieldOption = _fieldService.GetFieldOption(optionId);
                    var publicUserFieldinformation = fieldOption == null ? null : _userService.GetPublicUserFieldInformation(_userProfile.PublicUserId).FirstOrDefault(x => x.UserField.FieldId == fieldOption.FieldId);

                    if (fieldOption != null && publicUserFieldinformation != null)                
                    {
                        if(publicUserFieldinformation.UserFieldOptions.FirstOrDefault(x => x.FieldOptionId == optionId) != null)
                        {
                            isSubscribed = true;
                        }
                    }
                }                
            }

            return isSubscribed;
        }

        private string GetLeadFormThankYouPage(StringDictionary queryStringParameters)
        {
            // Builds the site's thank-you page URL, carrying the query parameters.
            return UrlProvider.GenerateNavigateUrl("LeadFormThankYou", queryStringParameters, this.SiteId);
        }

        private string GetLeadFormSecondaryThankYouPage(StringDictionary queryStringParameters)
        {
            return UrlProvider.GenerateNavigateUrl("LeadFormSecondaryThankYou", queryStringParameters, this.SiteId);
        }

        
        /// <summary>
        /// This method is used to send lead confirmation email to consumer.
        /// </summary>        
        private void ConfirmationEmailSend(PublicUserInformation updateUserInformation)
        {
            // Sent only when leads were built; EmailService receives the leads, the account, the
            // lead form and an application URL made of scheme, authority and application path.
            if (this.LeadInformation.Leads.Count > 0)
            {
                string applicationUrl = this.Request.Url.Scheme + "://" + this.Request.Url.Authority + "/" + this.Request.ApplicationPath;
                applicationUrl = MelraDex.Core.Helpers.StringHelper.RemoveEndingCharacter(applicationUrl, '/');
                this._emailService.SendLeadConfirmationEmail(this.LeadInformation.Leads, updateUserInformation.User, this._leadForm, applicationUrl);
            }
        }

        /// <summary>
        /// This method is used to send registration details to the user if user is signed up in the lead form.
        /// </summary>
        private void EmailPassword(PublicUserInformation updateUserInformation)
        {
            // A blank password means no email; the link points at the site's UserProfile page.
            if (!string.IsNullOrWhiteSpace(this._userPassword))
            {
                string applicationUrl = this.Request.Url.Scheme + "://" + this.Request.Url.Authority + UrlProvider.GenerateNavigateUrl("UserProfile", null, this.SiteId);
                this._emailService.EmailRegisteredUser(updateUserInformation.Login, applicationUrl, this._userPassword);
            }
        }

        /// <summary>
        /// This method is used to check whether Registration is Required or not to Submit Lead.
        /// </summary>
        private void SetIsRegistrationRequired()
        {
            // An explicit RegistrationRequiredToSubmitLead value wins. Otherwise the setting,
            // exactly True, turns registration on, and an rnr query value that bool.TryParse reads
            // as true, in any case, turns it off again; false or unparsable text changes nothing.
            // Example: setting True with rnr=true gives false.
            if (!this.RegistrationRequiredToSubmitLead.HasValue)
            {
                if (this.GetSetting("LeadFormRegisterRequiredToLeadSubmit", "False") == "True")
                {
                    this._registrationRequired = true;
                }

                // Request must already be assigned, since its query string is read here.
                var registrationRequired = this.Request.QueryString[LeadFormQueryStringParameters.RegisterNotRequiredToSubmitLeadAtFixedUrlLevel];
                bool isRegistrationRequired;
                if (!string.IsNullOrWhiteSpace(registrationRequired) && bool.TryParse(registrationRequired, out isRegistrationRequired))
                {
                    if (isRegistrationRequired)
                    {
                        this._registrationRequired = false;
                    }
                }
            }
            else
            {
                _registrationRequired = this.RegistrationRequiredToSubmitLead.Value;
            }
        }

        /// <summary>
        /// Holds lead form querystring parameters.
        /// </summary>
        private class LeadFormQueryStringParameters
        {
            /// <summary>
            /// Short query string keys used for the URLs built in GetLeadPopupResponse and for the
            /// value read back from the request in SetIsRegistrationRequired.
            /// </summary>
            internal const string LeadIds = "lids";
            internal const string Successfull = "s";
            internal const string FormId = "fid";
            internal const string ContentTypeId = "ctid";
            internal const string LeadType = "ltid";
            internal const string ContentId = "cid";
            internal const string CategoryId = "catid";            
            internal const string LeadSuccessEventTracked = "lset";
            internal const string TrackNewUserRegistration = "tnur";
            internal const string SubscribedToNewsletters = "stn";
            internal const string SubscribedToOptins = "sto";
            internal const string RegisterNotRequiredToSubmitLeadAtFixedUrlLevel = "rnr";
        }        

        /// <summary>
        /// One analytics collector per service instance; events added during Submit and
        /// GetLeadInformation accumulate here until Submit renders them into the response.
        /// </summary>
        private readonly WebAnalytics _webAnalytics = new WebAnalytics();
    }
}
