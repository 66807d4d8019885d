/*
 * Holds a display name and icon path for one location entry.
 */
namespace Rentevia.UI.ViewModels
{
	public class LocationViewModel
	{

		public LocationViewModel(string name, string iconPath)
		{
			this.Name = name;
			this.IconPath = iconPath;
		}

		public string IconPath { get; set; }

		public string Name { get; set; }
	}
}
