using Fenvivia.Common.Helpers;


// ReSharper disable once CheckNamespace
internal sealed class NullConsole : AbstractConsole
{
  /// <summary>
  /// Discards all output, for use where no console is wanted.
  /// </summary>
  public override void WriteLine(string value)
  {
  }
}
