/*
 * Maps SugarSync XML documents onto objects for XmlSerializer: authorization, folder listings with
 * their collection and file entries, file and folder metadata, image, quota, sharing and
 * public-link details. Any of these classes can be passed to the serializer as the root type. When
 * a class is nested, the element name on its property decides the match and its XmlRoot is not
 * used. CollectionFile and SugarSyncFile share the root name file, so the type a caller picks
 * decides which fields are filled.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Fenvivia.Common.Storage.Implementation.SugarSync
{
	[XmlRoot("authorization")]
	public class Authorization
	{

		/// <summary>
		/// Kept as raw text, so the time format in the reply is not checked here; a caller that
		/// needs a time must parse it.
		/// </summary>
		[XmlElement("expiration")]
		public string Expiration { get; set; }

		[XmlElement("user")]
		public string User { get; set; }
	}

	[XmlRoot("collectionContents")]
	public class CollectionContents
	{

		/// <summary>
		/// Start, end and hasMore are attributes on the root element; a missing attribute leaves 0
		/// or false, so a reply without hasMore reads as the final page.
		/// </summary>
		[XmlAttribute("start")]
		public int Start { get; set; }

		[XmlAttribute("hasMore")]
		public bool HasMore { get; set; }

		[XmlAttribute("end")]
		public int End { get; set; }
		
		/// <summary>
		/// Each repeated collection or file child becomes one list item, so folders and files land
		/// in separate lists.
		/// </summary>
		[XmlElement("collection")]
		public List<CollectionFolder> Collections { get; set; }

		[XmlElement("file")]
		public List<CollectionFile> Files { get; set; }
	}

	[XmlRoot("file")]
	public class CollectionFile
	{

		[XmlElement("displayName")]
		public string DisplayName { get; set; }
		
		[XmlElement("ref", IsNullable = true)]
		public string Ref { get; set; }

		[XmlElement("size")]
		public long Size { get; set; }
		
		/// <summary>
		/// Parsed as xs:dateTime; text in any other format makes the whole deserialization throw.
		/// </summary>
		[XmlElement("lastModified")]
		public DateTime LastModified { get; set; }

		[XmlElement("mediaType", IsNullable = true)]
		public string MediaType { get; set; }

		/// <summary>
		/// Null both when the element is absent and when it carries xsi:nil; otherwise it holds
		/// true or false.
		/// </summary>
		[XmlElement("presentOnServer", IsNullable = true)]
		public bool? PresentOnServer { get; set; }
		
		[XmlElement("fileData", IsNullable = true)]
		public string FileData { get; set; }

	}

	[XmlRoot("collection")]
	public class CollectionFolder
	{

		[XmlAttribute("type")]
		public string Type { get; set; }
		
		[XmlElement("displayName")]
		public string DisplayName { get; set; }

		[XmlElement("ref")]
		public string Reference { get; set; }

		/// <summary>
		/// Raw text of the contents element, not a nested list of entries.
		/// </summary>
		[XmlElement("contents")]
		public string Contents { get; set; }
		
	}

	[XmlRoot("image")]
	public class Image
	{

		/// <summary>
		/// Height, width and rotation come from child elements; width and rotation are read as
		/// strings.
		/// </summary>
		[XmlElement("height")]
		public int Height { get; set; }

		/// <summary>
		/// Width and rotation stay strings, so non-numeric text cannot make the parse fail, unlike
		/// Height.
		/// </summary>
		[XmlElement("width")]
		public string Width { get; set; }

		[XmlElement("rotation")]
		public string Rotation { get; set; }
		
	}

	[XmlRoot("publicLink")]
	public class PublicLink
	{

		[XmlAttribute("enabled")]
		public bool Enabled { get; set; }
		
	}

	[XmlRoot("quota")]
	public class Quota
	{

		/// <summary>
		/// Both stay 0 when their element is absent, which looks the same as a real zero.
		/// </summary>
		[XmlElement("limit")]
		public long Limit { get; set; }

		[XmlElement("usage")]
		public long Usage { get; set; }
		
	}

	[XmlRoot("sharing")]
	public class Sharing
	{

		/// <summary>
		/// The attribute name is enabled; a reply that uses another name leaves this
		/// false.
		/// </summary>
		[XmlAttribute("enabled")]
		public bool Enabled { get; set; }
		
	}

	[XmlRoot("file")]
	public class SugarSyncFile
	{

		[XmlElement("displayName")]
		public string DisplayName { get; set; }

		[XmlElement("dsid", IsNullable = true)]
		public string Dsid { get; set; }

		[XmlElement("parent", IsNullable = true)]
		public string Parent { get; set; }
		
		[XmlElement("size")]
		public long Size { get; set; }

		[XmlElement("lastModified")]
		public DateTime LastModified { get; set; }
		
		[XmlElement("timeCreated")]
		public DateTime TimeCreated { get; set; }

		[XmlElement("mediaType", IsNullable = true)]
		public string MediaType { get; set; }

		[XmlElement("presentOnServer", IsNullable = true)]
		public bool? PresentOnServer { get; set; }
		
		[XmlElement("fileData", IsNullable = true)]
		public string FileData { get; set; }

		[XmlElement("versions", IsNullable = true)]
		public string Versions { get; set; }
		
		[XmlElement("publicLink", IsNullable = true)]
		public PublicLink PublicLink { get; set; }

		[XmlElement("image", IsNullable = true)]
		public Image Image { get; set; }
		
	}

	[XmlRoot("folder")]
	public class SugarSyncFolder
	{

		[XmlElement("displayName")]
		public string DisplayName { get; set; }

		[XmlElement("dsid", IsNullable = true)]
		public string Dsid { get; set; }

		[XmlElement("parent", IsNullable = true)]
		public string Parent { get; set; }
		
		[XmlElement("timeCreated")]
		public DateTime TimeCreated { get; set; }
		
		[XmlElement("collections")]
		public string Collections { get; set; }

		[XmlElement("files")]
		public string Files { get; set; }

		/// <summary>
		/// Element names are case-sensitive, so only capitalized Contents and Sharing elements fill
		/// these two properties; lowercase ones leave them null.
		/// </summary>
		[XmlElement("Contents")]
		public string Contents { get; set; }
		
		[XmlElement("Sharing")]
		public string Sharing { get; set; }
		
	}
}
