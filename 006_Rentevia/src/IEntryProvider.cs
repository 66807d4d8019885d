/// <summary>
/// Hands out an IStateReader through which callers query or reset state.
/// </summary>
internal interface IEntryProvider
{
    IStateReader GetStateReader();
}
