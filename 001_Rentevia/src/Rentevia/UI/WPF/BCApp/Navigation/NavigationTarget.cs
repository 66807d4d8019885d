namespace Rentevia.UI.WPF.BCApp.Navigation
{
    public enum NavigationTarget
    {
        Quit
    }
}
