using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// ForumThreadInformation
	/// </summary>
	[Serializable]
	public class ForumThreadInformation
	{
		/// <summary>
		/// ForumThread
		/// </summary>
		public ForumThread ForumThread
		{
			get; set; }


		/// <summary>
		/// PostCount
		/// </summary>
		public int PostCount
		{
			// Count supplied by whoever fills this record; nothing here keeps it in step with the
			// thread.
			get; set; }


		/// <summary>
		/// LastPostModifiedDate
		/// </summary>
		public Nullable<DateTime> LastPostModifiedDate  { get; set; }


		/// <summary>
		/// ThreadAuthor
		/// </summary>
		public string ThreadAuthor
		{
			get; set; }


		/// <summary>
		/// LastPostAuthor
		/// </summary>
		public string LastPostAuthor
		{
			get; set; }


		/// <summary>
		/// ForumTopicTitle
		/// </summary>
		public string ForumTopicTitle
		{
			get; set; }
	}
}
