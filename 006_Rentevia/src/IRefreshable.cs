/// <summary>
/// Contract for any type that can be asked to refresh itself.
/// </summary>
internal interface IRefreshable
{
    void Refresh();
}
