using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.CAN
{
    /// <summary>
    /// CAN based DAQ settings of the platform.
    /// </summary>
    public class PmCANbasedDAQSettings : IPmCANbasedDAQSettings
    {
        public PmCANbasedDAQSettings(DeviceExtensionBase owner)
        {
        }
    }
}
