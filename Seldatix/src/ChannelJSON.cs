/*
 * Nested classes mirroring a paged JSON channel listing: the root holds paging totals, a next-page
 * token and a list of items, and each item carries a snippet (titles, description, publish time,
 * thumbnails in three sizes, localized text) and statistics. Each property takes its value from
 * the JSON key with the same lowercase name.
 */
namespace Seldatix
{
	using System.Collections.Generic;
	internal class ChannelJSON
	{
		public class PageInfo
		{
			public int totalResults { get; set; }
			public int resultsPerPage { get; set; }
		}

		public class Default
		{
			public string url { get; set; }
		}

		public class Medium
		{
			public string url { get; set; }
		}

		public class High
		{
			public string url { get; set; }
		}

		public class Thumbnails
		{
			/// <summary>
			/// The @ prefix lets the C# keyword default serve as the property name.
			/// </summary>
			public Default @default { get; set; }
			public Medium medium { get; set; }
			public High high { get; set; }
		}

		public class Localized
		{
			public string title { get; set; }
			public string description { get; set; }
		}

		public class Snippet
		{
			public string title { get; set; }
			public string description { get; set; }
			public string publishedAt { get; set; }
			public Thumbnails thumbnails { get; set; }
			public Localized localized { get; set; }
			public string country { get; set; }
			public string channelId { get; set; }
		}

		public class Statistics
		{
			/// <summary>
			/// Counts are typed as strings, so callers must parse them; only hiddenSubscriberCount
			/// is typed as bool.
			/// </summary>
			public string viewCount { get; set; }
			public string commentCount { get; set; }
			public string subscriberCount { get; set; }
			public bool hiddenSubscriberCount { get; set; }
			public string videoCount { get; set; }
		}

		public class Item
		{
			public string kind { get; set; }
			public string etag { get; set; }
			public string id { get; set; }
			public Snippet snippet { get; set; }
			public Statistics statistics { get; set; }
		}

		public class RootObject
		{
			public string kind { get; set; }
			public string etag { get; set; }
			public PageInfo pageInfo { get; set; }
			public string nextPageToken { get; set; }
			public List<Item> items { get; set; }
		}
	}
}
