namespace MelraDex.Core.Data.Entities
{
    using System;
    using System.Text;

    /// <summary>
    /// Represents an Author entity in VP.
    /// </summary>
    [Serializable()]
    public class Author : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets and sets the Site Id.
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets and sets the First Name.
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets and sets the Last Name.
        /// </summary>
        public string LastName { get; set; }

        /// <summary>
        /// Gets and sets the Title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets and sets the Organization.
        /// </summary>
        public string Organization { get; set; }

        /// <summary>
        /// Gets and sets the Position.
        /// </summary>
        public string Position { get; set; }

        /// <summary>
        /// Gets and sets the Department.
        /// </summary>
        public string Department { get; set; }

        /// <summary>
        /// Gets the full name of the author.
        /// </summary>
        public string FullName
        {
            // Title, FirstName and LastName are joined with single spaces and no empty-value
            // check, so a missing title gives a leading space. For example, Title "Dr", FirstName
            // "Ann", LastName "Lee" gives "Dr Ann Lee", and no title gives " Ann Lee".
            get { return this.Title + " " + this.FirstName + " " + this.LastName; }
        }

        /// <summary>
        /// Gets and sets the author's profile.
        /// </summary>
        public string ProfileHtml { get; set; }

        /// <summary>
        /// Gets and sets the HasImage flag.
        /// It has no actual use in the backend.
        /// It is used so we can avoid trips to the file system for an author's image 
        /// when displayed as a list on the frontends.
        /// </summary>
        public bool HasImage { get; set; }

        #endregion

        /// <summary>
        /// Returns the object values as a string.
        /// </summary>
        /// <returns>The string value of the Author.</returns>
        public override String ToString()
        {
            // The base entity text comes first and each property is added on its own line after
            // it. Null values print as empty text, because AppendFormat writes null arguments as
            // empty strings.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nSiteId = {0}", this.SiteId);
            builder.AppendFormat("\nFirstName = {0}", this.FirstName);
            builder.AppendFormat("\nLastName = {0}", this.LastName);
            builder.AppendFormat("\nTitle = {0}", this.Title);
            builder.AppendFormat("\nOrganization = {0}", this.Organization);
            builder.AppendFormat("\nPosition = {0}", this.Position);
            builder.AppendFormat("\nDepartment = {0}", this.Department);
            // FullName is printed as computed, so its leading space for a missing title shows up
            // here as well.
            builder.AppendFormat("\nFullName ={0}", this.FullName);
            builder.AppendFormat("\nProfileHtml = {0}", this.ProfileHtml);
            return builder.ToString();
        }

        /// <summary>
        /// Email, CountryId, Degree, SpeakerTitle and AuthorType are declared after ToString and
        /// are not part of its output.
        /// </summary>
        public string Email { get; set; }
        public int? CountryId { get; set; }
        public string Degree { get; set; }
        public string SpeakerTitle { get; set; }
        /// <summary>
        /// A new author starts with AuthorType.None rather than the enum's default value.
        /// </summary>
        public AuthorType AuthorType { get; set; } = AuthorType.None;
    }
}
