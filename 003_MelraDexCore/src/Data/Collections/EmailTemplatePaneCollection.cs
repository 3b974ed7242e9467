/*
 * Serializable typed list of EmailTemplatePane entities built on EntityCollection.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class EmailTemplatePaneCollection : EntityCollection<EmailTemplatePane>
    {
    }
}
