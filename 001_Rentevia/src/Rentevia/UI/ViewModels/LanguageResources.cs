using Rentevia.Assets.Strings;

namespace Rentevia.UI.ViewModels
{
    /// <summary>
    /// Texts of the app's string resources looked up by their key, in the current language.
    /// </summary>
    public static class LanguageResources
    {
        public static string GetString(string key)
        {
            return SecStrings.ResourceManager.GetString(key, SecStrings.Culture);
        }
    }
}
