/*
 * Opens a URL by splitting the platform browser's start command and launching the program it
 * names.
 */
using Fenvivia.Common;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

#nullable disable
internal sealed class BrowserLauncher : AbstractLauncher
{
  public override void LaunchWebsite(string url)
  {
    // Part 1 is the program and part 2 its arguments; fewer than three parts throws
    // IndexOutOfRangeException, which is not caught.
    string[] commandParts = Regex.Split(Fenvivia.Common.Browser.Browser.Implementation.GetBrowserStartingCommand(url), StringDecoder.it(1884242102));
    try
    {
      Process.Start(new ProcessStartInfo(commandParts[1], commandParts[2]));
    }
    catch (Win32Exception ex)
    {
      // Start failures become FileNotFoundException naming the program.
      throw new FileNotFoundException(((Exception) ex).Message, commandParts[1], (Exception) ex);
    }
  }
}
