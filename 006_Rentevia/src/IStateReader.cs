/// <summary>
/// Reads an active flag and an untyped value, and can reset both.
/// </summary>
internal interface IStateReader
{
    bool IsActive();

    object GetValue();

    void Reset();
}
