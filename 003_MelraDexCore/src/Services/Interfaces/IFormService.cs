using System;
using System.Web.Security;
using System.Data.Common;
using System.Xml.Xsl;
using System.Security.Principal;

using MelraDex.Core.Data;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Services.Interfaces
{
    /// <summary>
    /// Service contract for forms. A form can be looked up either by its own id or by the content
    /// type and content id it is attached to.
    /// </summary>
    public interface IFormService
    {
        /// <summary>
        /// Retrieves the specified form.
        /// </summary>
        /// <param name="formId">The form id.</param>        
        /// <returns></returns>
        Form RetrieveForm(int formId);

        /// <summary>
        /// Retrieves the specified form.
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="contentId">The content id.</param>        
        /// <returns></returns>
        Form RetrieveForm(ContentType contentType, int contentId);

        /// <summary>
        /// Deletes the form for a specified form id.
        /// </summary>
        /// <param name="formId">The form id</param> 
        void DeleteForm(int formId);

        /// <summary>
        /// Saves the specified form.
        /// </summary>
        /// <param name="form">The form </param> 
        void SaveForm(Form form);

    }
}
