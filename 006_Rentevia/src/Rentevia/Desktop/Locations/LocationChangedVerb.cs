/*
 * Names the kinds of change a desktop location can undergo.
 */
namespace Rentevia.Desktop.Locations
{
  public enum LocationChangedVerb
  {
      Added,
      Removed,
      Disabled,
      Enabled,
      AutoDisabled,
      AutoEnabled,
      Updated
  } 
}
