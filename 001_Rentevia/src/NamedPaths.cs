/// <summary>
/// Mutable holder of a name plus source and target path strings; ToString returns only the name.
/// </summary>
internal sealed class NamedPaths
{
    public string Name;
    public string Source;
    public string Target;

    public NamedPaths(string name, string source, string target)
    {
        Name = name;
        Source = source;
        Target = target;
    }

    public override string ToString()
    {
        return Name;
    }
}
