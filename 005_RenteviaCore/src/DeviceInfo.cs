/*
 * Describes the local device by name and hardware identifiers. The constructor starts a background
 * task that reads both identifier properties once, so later reads find them already computed. The
 * current hardware identifier is kept in the shared application settings and computed only when
 * the stored value is blank; the legacy identifiers are only memoized.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Fenvivia.Common.Cache;
using Fenvivia.Common.Helpers;
using System.Threading.Tasks;

namespace Rentevia.Core
{
    public class DeviceInfo
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		string _deviceName;

		public DeviceInfo(string deviceName)
        {
            _deviceName = deviceName;
            // Fire-and-forget: the task is neither awaited nor kept, so the caller never sees any
            // exception it throws.
            Task.Factory.StartNew(PreloadHardwareIds);
		}

        public string DeviceName
        {
            get
            {
                return _deviceName;
            }
            private set
            {
                _deviceName = value;
            }
        }

        public string HardwareId
        {
            get
            {
                // A blank or whitespace value counts as missing; the memoized result under the
                // "HardwareId" key is then written into the settings and read back below.
                if(string.IsNullOrWhiteSpace(DefaultRenteviaSettings.Instance.ApplicationSettings.HardwareId))
                {
                    DefaultRenteviaSettings.Instance.ApplicationSettings.HardwareId = Memoizer.Execute<string>("HardwareId", () => EnvironmentUtils.GetHardwareId());
                }

                var hardwareId = DefaultRenteviaSettings.Instance.ApplicationSettings.HardwareId;

                return hardwareId;
            }
        }

        public List<string> LegacyHardwareIds
        {
            get
            {
                var cacheKey = "LegacyHardwareIds";

                var deviceHardwareIds = Memoizer.Execute<List<string>>(cacheKey, () => EnvironmentUtils.GetLegacyHardwareIds());

                return deviceHardwareIds;
            }
        }

        public static DeviceInfo Default
        {
            get
            {
                // Builds a new instance on every read, and each one starts its own preload task.
                var deviceInfo = new DeviceInfo(EnvironmentUtils.MachineName);

                return deviceInfo;
            }
        }

        private void PreloadHardwareIds()
        {
            _ = HardwareId;
            _ = LegacyHardwareIds;
        }
    }
}
