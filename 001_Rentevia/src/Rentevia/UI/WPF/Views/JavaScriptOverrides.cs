namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// Scripts run in the embedded browser's pages.
    /// </summary>
    public static class JavaScriptOverrides
    {
        /// <summary>
        /// Drops the target of a link when it is clicked, so that it opens in the same view (the
        /// browser refuses new windows).
        /// </summary>
        public static string GetUntagClicksOverride()
        {
            return "document.addEventListener('click', function (e) { for (var n = e.target; n; n = n.parentElement) { if (n.tagName === 'A') { n.removeAttribute('target'); break; } } }, true);";
        }
    }
}
