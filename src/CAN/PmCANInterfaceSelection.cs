using System;

using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects.CAN
{
    /// <summary>
    /// The CAN interface of the owner's device that the platform uses.
    /// </summary>
    public class PmCANInterfaceSelection : IPmCANInterfaceSelection
    {
        private DeviceExtensionBase m_Owner;

        public PmCANInterfaceSelection(DeviceExtensionBase owner)
        {
            m_Owner = owner;
            AvailableChannels = new string[0];
        }

        /// <summary>
        /// The CAN interfaces that the owner's device had plugged at the last update.
        /// </summary>
        public string[] AvailableChannels { get; private set; }

        /// <summary>
        /// The chosen CAN interface, or null when none is chosen.
        /// </summary>
        public string CurrentSelection { get; set; }

        /// <summary>
        /// Reads the plugged CAN interfaces again; a selection that is no longer among them is dropped.
        /// </summary>
        public void UpdateAvailableChannelsAndCurrentSelection()
        {
            AvailableChannels = m_Owner.CANChannels;
            if (Array.IndexOf(AvailableChannels, CurrentSelection) < 0)
            {
                CurrentSelection = null;
            }
        }

        public override string ToString()
        {
            return CurrentSelection;
        }
    }
}
