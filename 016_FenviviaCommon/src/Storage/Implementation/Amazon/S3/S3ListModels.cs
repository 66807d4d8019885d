/*
 * Maps the XML reply of an Amazon S3 bucket listing onto objects for XmlSerializer.
 * ListBucketResult is the root, in the S3 2006-03-01 namespace, and holds the repeated entries,
 * common prefixes, paging markers and an Owner. Child elements take that namespace too, so each
 * element name here must match the reply exactly, case included. Most scalar values are kept as
 * strings, which leaves their parsing to callers; only IsTruncated is typed.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;


namespace Fenvivia.Common.Storage.Implementation.Amazon.S3 {
	[XmlRoot("ListBucketResult", Namespace = "http://s3.amazonaws.com/doc/2006-03-01/")]
	public class ListBucketResult {

		/// <summary>
		/// With no XmlArray wrapper, each Contents element sitting directly under the root becomes
		/// one item of this list.
		/// </summary>
		[XmlElement("Contents", IsNullable = true)]
		public List<Contents> Contents { get; set; }

		[XmlElement("CommonPrefixes", IsNullable = true)]
		public List<CommonPrefixes> CommonPrefixes { get; set; }

		[XmlElement("Delimiter", IsNullable = true)]
		public string Delimiter { get; set; }

		[XmlElement("DisplayName", IsNullable = true)]
		public string DisplayName { get; set; }

		[XmlElement("Encoding-Type", IsNullable = true)]
		public string EncodingType { get; set; }

		[XmlElement("ETag", IsNullable = true)]
		public string ETag { get; set; }

		[XmlElement("Id", IsNullable = true)]
		public string Id { get; set; }

		/// <summary>
		/// Read as xs:boolean, so true, false, 1 or 0 are accepted; when the element is absent the
		/// value stays false, which reads as not truncated.
		/// </summary>
		[XmlElement("IsTruncated")]
		public bool IsTruncated { get; set; }

		[XmlElement("Key", IsNullable = true)]
		public string Key { get; set; }

		[XmlElement("LastModified", IsNullable = true)]
		public string LastModified { get; set; }

		[XmlElement("Marker", IsNullable = true)]
		public string Marker { get; set; }

		[XmlElement("MaxKeys", IsNullable = true)]
		public string MaxKeys { get; set; }

		[XmlElement("Name", IsNullable = true)]
		public string Name { get; set; }

		[XmlElement("NextMarker", IsNullable = true)]
		public string NextMarker { get; set; }

		[XmlElement("Owner", IsNullable = true)]
		public Owner Owner { get; set; }

		[XmlElement("Prefix", IsNullable = true)]
		public string Prefix { get; set; }

		[XmlElement("Size", IsNullable = true)]
		public string Size { get; set; }

		[XmlElement("StorageClass", IsNullable = true)]
		public string StorageClass { get; set; }
	}

	[XmlRoot("Owner")]
	public class Owner {

		/// <summary>
		/// Matches ID in capitals, unlike the top-level Id element; XML names are case-sensitive,
		/// so the two are not interchangeable.
		/// </summary>
		[XmlElement("ID", IsNullable = true)]
		public string Id { get; set; }

		[XmlElement("DisplayName", IsNullable = true)]
		public string DisplayName { get; set; }
	}
}
