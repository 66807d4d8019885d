/*
 * Reads settings from text lines and turns them into a file path. Each Load call checks one line
 * against three keyed prefixes and sets the enabled flag, the relative flag or the path from
 * whichever prefix matches. ResolvePath then returns that path, joined to a base path when the
 * relative flag is set.
 */
using System;
using Rentevia.Core.Annotations;
using Fenvivia.Common;
using Fenvivia.Common.IO;

sealed class FileConfig
{
    public bool IsEnabled;

    private bool isRelative;

    private string path;

    public FileConfig()
    {
        
    }

    /// <summary>
    /// Fields whose key the line lacks keep their earlier values, so calling Load once per line
    /// builds up a single config.
    /// </summary>
    public void Load(string line)
    {
        string enabledValue = this.ReadValue(StringDecoder.it(1884244270), line);
        bool hasEnabled = enabledValue != null;
        if (hasEnabled)
        {
            // Only an exact match with the decoded comparison string gives true; any other value
            // gives false.
            this.IsEnabled = (enabledValue == StringDecoder.it(1884244316));
        }
        string relativeValue = this.ReadValue(StringDecoder.it(1884244292), line);
        bool hasRelative = relativeValue != null;
        if (hasRelative)
        {
            this.isRelative = (relativeValue == StringDecoder.it(1884244316));
        }
        string pathValue = this.ReadValue(StringDecoder.it(1884244341), line);
        bool hasPath = pathValue != null;
        if (hasPath)
        {
            // Turns alternate separators into the primary separator, so that the stored path uses
            // only one kind.
            this.path = pathValue.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
        }
    }

    public string ResolvePath(string basePath)
    {
        string result;
        if (this.isRelative)
        {
            result = Path.Combine(new string[] { basePath, this.path });
        }
        else
        {
            result = this.path;
        }
        return result;
    }

    [CanBeNull]
    private string ReadValue(string key, string line)
    {
        string prefix = string.Format(StringDecoder.it(1884244320), key);
        bool matches = line.StartsWith(prefix);
        string result;
        if (matches)
        {
            // The returned value is whatever follows the prefix and may be empty; null means the
            // line did not match, and Load then leaves the field unchanged.
            result = line.Substring(prefix.Length);
        }
        else
        {
            result = null;
        }
        return result;
    }
}
