namespace Rentevia.UI.WPF.Views
{
    /// <summary>
    /// A page the bulk operation view shows after the run; it decides the buttons below it.
    /// </summary>
    public interface IBulkOperationPage
    {
        bool IsOkVisible();

        bool IsCancelVisible();

        string OkButtonText();
    }
}
