/*
 * Exceptions for rejected desktop location folders. All of them share the base's recovery
 * suggestion to pick another directory. Each subclass builds its own failure reason from a
 * localized string with the path inserted.
 */
using Rentevia.Assets.Strings;

namespace Rentevia.Core.Exceptions
{
  /// <summary>
  /// Abstract, so only the specific subclasses are thrown; catching this type handles all six.
  /// </summary>
  public abstract class AddDesktopLocationFailedException : SecDetailedException
  {
    /// <summary>
    /// Folder path passed at construction; subclasses insert it as the first format argument.
    /// </summary>
    protected readonly string Path;

    protected AddDesktopLocationFailedException(string path)
    {
      this.Path = path;
    }

    public override string RecoverySuggestion
    {
      get
      {
        // One suggestion for every subclass, since none of them overrides it.
        return SecStrings.MSG_PleaseSelectAnotherDir;
      }
    }
  }

  public class AddDesktopLocationFolderAlreadyExistsException : AddDesktopLocationFailedException
  {
    public AddDesktopLocationFolderAlreadyExistsException(string path) : base(path)
    {
    }

    public override string FailureReason
    {
      get
      {
        // The message takes only the path, as in the not-found, on-drive and policy cases.
        return string.Format(SecStrings.MSG_LocationXAlreadyExists, Path);
      }
    }
  }

  public class AddDesktopLocationFolderIsOnRenteviaDriveException : AddDesktopLocationFailedException
  {
    public AddDesktopLocationFolderIsOnRenteviaDriveException(string path) : base(path)
    {
    }

    public override string FailureReason
    {
      get
      {
        return string.Format(SecStrings.MSG_LocationXIsOnBcDrive, Path);
      }
    }
  }

  public class AddDesktopLocationFolderIsParentFolderOfExistingException : AddDesktopLocationFailedException
  {
    private readonly string _rootfoldername;

    public AddDesktopLocationFolderIsParentFolderOfExistingException(string path, string rootfoldername) : base(path)
    {
      _rootfoldername = rootfoldername;
    }

    public override string FailureReason
    {
      get
      {
        // The path fills the first placeholder and the existing root folder name fills the second.
        return string.Format(SecStrings.MSG_LocationXParentFolderOfLocationX, Path, _rootfoldername);
      }
    }
  }

  public class AddDesktopLocationFolderIsSubFolderOfExistingException : AddDesktopLocationFailedException
  {
    private readonly string _rootFoldername;

    public AddDesktopLocationFolderIsSubFolderOfExistingException(string path, string rootFoldername) : base(path)
    {
      _rootFoldername = rootFoldername;
    }

    public override string FailureReason
    {
      get
      {
        // Same argument order as the parent-folder case: the new path first, then the existing
        // root folder name.
        return string.Format(SecStrings.MSG_LocationXSubFolderOfLocationX, Path, _rootFoldername);
      }
    }
  }

  public class AddDesktopLocationFolderNotFoundException : AddDesktopLocationFailedException
  {
    public AddDesktopLocationFolderNotFoundException(string path) : base(path)
    {
    }

    public override string FailureReason
    {
      get
      {
        return string.Format(SecStrings.MSG_LocationXDoesNotExist, Path);
      }
    }
  }

  public class AddDesktopLocationNotWhitelistedException : AddDesktopLocationFailedException
  {
    public AddDesktopLocationNotWhitelistedException(string path) : base(path)
    {
    }

    public override string FailureReason
    {
      get
      {
        return string.Format(SecStrings.MSG_LocationXIsNotAllowedByCompanyPolicy, Path);
      }
    }
  }

}
