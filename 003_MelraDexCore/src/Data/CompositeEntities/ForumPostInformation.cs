/*
 * Carries one forum post's subject and body with its thread, post and site ids, the site name and
 * an email address, all as plain auto-properties.
 */
using System;

namespace MelraDex.Core.Data.CompositeEntities
{
    [Serializable]
    public class ForumPostInformation
    {
        public string Post
        {
            get; set; }

        public string PostSubject
        {
            get; set; }

        public string SiteName
        {
            get; set; }

        public string Email
        {
            get; set; }

        public int ThreadId
        {
            get; set; }

        public int PostId
        {
            get; set; }

        public int SiteId
        {
            get; set; }
    }
}
