/*
 * Describes this machine by its name and a hardware id that is cached in the application settings.
 * The constructor starts a background task that reads HardwareId once, so the id is usually
 * computed and stored before callers ask for it.
 */
using Fenvivia.Common.Cache;
using Fenvivia.Common.Helpers;
using System.Threading.Tasks;

namespace Rentevia.Core
{
  public class DeviceInfo
  {
    public DeviceInfo(string deviceName)
    {
      _DeviceName(deviceName);
      Task.Factory.StartNew(_HardwareId);
    }

    private string _deviceName;
    public string DeviceName
    {
      get
      {
        return _deviceName;
      }
    }
    private void _DeviceName(string value)
    {
      _deviceName = value;
    }

    public string HardwareId
    {
      get
      {
        // A blank or whitespace-only id counts as missing, so it is computed again.
        if (string.IsNullOrWhiteSpace(Settings.DefaultRenteviaSettings.Instance.ApplicationSettings.HardwareId))
        {
          Settings.DefaultRenteviaSettings.Instance.ApplicationSettings.HardwareId = Memoizer.Execute(nameof(EnvironmentUtils.GetHardwareId), EnvironmentUtils.GetHardwareId);
        }

        return Settings.DefaultRenteviaSettings.Instance.ApplicationSettings.HardwareId;
      }
    }

    public static DeviceInfo Default
    {
      get
      {
        return new DeviceInfo(EnvironmentUtils.MachineName);
      }
    }

    private void _HardwareId()
    {
      var foo = HardwareId;
    }
  }
}
