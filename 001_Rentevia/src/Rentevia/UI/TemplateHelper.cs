namespace Rentevia.UI
{
    /// <summary>
    /// The names of the template parts the toolkit controls look up.
    /// </summary>
    public static class TemplateHelper
    {
        public const string TemplateElementHyperlink = "PART_Hyperlink";

        public const string TemplateElementReveal = "PART_Reveal";

        public const string TemplateElementTextBox = "PART_TextBox";

        public const string TemplateElementPasswordBox = "PART_PasswordBox";

        public const string TemplateElementDialog = "PART_Dialog";
    }
}
