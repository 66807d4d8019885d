/*
 * Pairs a FileStream, fixed at construction, with a mutable integer Counter on a CbfsContext.
 */
namespace Rentevia.FileSystem
{
	using Fenvivia.Common.IO;
	
	public class NamedStreamContext : CbfsContext
	{
		public int Counter;
		public readonly FileStream Stream;

		public NamedStreamContext (FileStream stream)
		{
			this.Stream = stream;
		}
	}
}
