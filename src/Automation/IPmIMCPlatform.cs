/*
 * The contract a script sees: identity and state as read-only properties, the three settings
 * objects, and queries and actions in pairs, such as CanStartMeasurement beside StartMeasurement,
 * so a caller can check before it acts.
 */
using System.Runtime.InteropServices;

using torneTec.InterfaceDefinitions.PlatformManagement;

namespace torneTec.PlatformManagement.Automation
{
    /// <summary>
    /// Scripting interface of the Multi Controller CAN platform.
    /// </summary>
    public interface IPmIMCPlatform
    {
        IPmCANInterfaceSelection InterfaceSelection { get; }
        IPmCANSettings CANSettings { get; }
        IPmCANbasedDAQSettings DAQSettings { get; }
        string Name { get; }
        string DisplayName { get; }
        string UniqueName { get; }
        bool IsAssignable { get; }
        ConnectionState ConnectionState { get; }
        Capabilities Capabilities { get; }
        PlatformType Type { get; }
        MeasurementState MeasurementState { get; }
        /// <summary>
        /// For COM callers, MarshalAs(UnmanagedType.Interface) on the getter passes the returned
        /// object as an interface pointer instead of a VARIANT; managed callers just get the
        /// object.
        /// </summary>
        object VariableDescriptions { [return: MarshalAs(UnmanagedType.Interface)] get; }
        object ActiveVariableDescription { [return: MarshalAs(UnmanagedType.Interface)] get; }
        bool CanStartMeasurement();
        bool CanStopMeasurement();
        void StartMeasurement();
        void StopMeasurement();
        void Connect();
        void Disconnect();
        bool CanStartOnlineCalibration();
        bool CanStopOnlineCalibration();
        void StartOnlineCalibration();
        void StopOnlineCalibration();
    }
}
