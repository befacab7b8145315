using System.ComponentModel;

using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.CAN
{
    /// <summary>
    /// CAN settings of the platform: the bus timing registers.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class PmCANSettings : IPmCANSettings
    {
        public PmCANSettings(DeviceExtensionBase owner)
        {
        }

        /// <summary>
        /// Bus timing register 0.
        /// </summary>
        public byte BTR0 { get; set; }

        /// <summary>
        /// Bus timing register 1.
        /// </summary>
        public byte BTR1 { get; set; }
    }
}
