/*
 * One piece of content placed in a named pane of an email template, with its type, id and content
 * text.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable]
    public class CampaignContent : EntityBase
    {
        public int ContentId { get; set; }
        public ContentType ContentType { get; set; }
        public string Pane { get; set; }
        public string Content { get; set; }
        public int EmailTemplateId { get; set; }
    }
}
