/*
 * Enumerates four item layouts: list or grid, each with or without thumbnails.
 */
namespace Rentevia.Core.Location
{
	public enum BrowserItemViewType
	{
        List,
        Grid,
        ListThumbnail,
        GridThumbnail
	}
}
