/*
 * Builds a UI-side field description, with its selectable options, from a data field entity and
 * its stored option entities. GetField copies the id, text and type, then adds each stored option.
 * Only when there are no stored options does it fall back to a predefined list of salutations or
 * countries, chosen by the field's predefined field id. FieldInformation groups these fields.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelraDex.Admin.Web.UI.BulkEmail
{
    public class Field
    {
        #region Declare private variable
        /// <summary>
        /// Created up front and exposed without a setter, so callers add to the list rather than
        /// replace it.
        /// </summary>
        private List<FieldOption> _options = new List<FieldOption>();
        #endregion
        #region Property
        public int Id
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public int TypeId
        {
            get;
            set;
        }
        public List<FieldOption> Options
        {
            get
            {
                return _options;
            }
        }
        #endregion
        #region methods

        /// <summary>
        /// Appends to Options without clearing it, so calling this twice on one instance repeats
        /// the options. A null fieldEntity leaves the object unchanged, although both services are
        /// still created.
        /// </summary>
        public void GetField(Core.Data.Entities.Field fieldEntity, Core.Data.Collections.FieldOptionCollection fieldOptionEntities)
        {
            var userService = Core.Services.ServiceFactory.CreateService<Core.Services.UserService>();
            var locationService = Core.Services.ServiceFactory.CreateService<Core.Services.LocationService>();

            if (fieldEntity != null) {
                this.Id = fieldEntity.Id;
                this.Name = fieldEntity.FieldText;
                this.TypeId = (int)fieldEntity.FieldType;
                // fieldOptionEntities is enumerated here, so it must be non-null whenever
                // fieldEntity is non-null.
                foreach (var fieldOptionEntity in fieldOptionEntities)
                {
                    var option = new FieldOption()
                    {
                        Id = fieldOptionEntity.Id,
                        Value = fieldOptionEntity.FieldOptionValue
                    };
                    this.Options.Add(option);
                }

                // Predefined lists are only a fallback. For example, a Country field with no
                // stored options gets every country, using the country's id and name.
                if (fieldOptionEntities.Count == 0)
                {
                    if (fieldEntity.PredefinedFieldId.HasValue)
                    {
                        // Predefined types other than Salutation and Country leave Options empty.
                        switch ((Core.Data.Entities.PredefinedFieldType)fieldEntity.PredefinedFieldId.Value)
                        {
                            case Core.Data.Entities.PredefinedFieldType.Salutation:
                                var salulations = userService.GetSalutations();
                                this.Options.AddRange(salulations.Select(salutation => 
                                    new FieldOption() {
                                        Id = salutation.Id, Value = salutation.Text 
                                    }
                                ));
                                break;

                            case Core.Data.Entities.PredefinedFieldType.Country:
                                var countries = locationService.GetCountries();
                                this.Options.AddRange(countries.Select(country =>
                                    new FieldOption() { Id = country.Id, Value = country.Name }));
                                break;
                        }
                    }
                    
                }
}
        }
        #endregion
        
    }
}
