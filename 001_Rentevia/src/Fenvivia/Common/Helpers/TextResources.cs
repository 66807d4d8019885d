namespace Fenvivia.Common.Helpers
{
    /// <summary>
    /// The texts of SecObservableObject's argument checks.
    /// </summary>
    internal static class TextResources
    {
        public const string Error_Argument = "propertyExpression";
        public const string Error_PropertyExpressionIsNull = "propertyExpression";
        public const string Error_PropertyExpressionBody = "The expression is not a member access expression.";
        public const string Error_PropertyExpressionBodyMemberExpression = "The member access expression does not access a property.";
    }
}
