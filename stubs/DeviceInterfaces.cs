// Stand-in: the host's interfaces through which the device reports to a platform.
namespace torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib
{
    public interface IConnectionDeviceEvents
    {
        int OnPlatformConnected();
        int OnPlatformDisconnected();
        int OnPlatformPlugged();
        int OnPlatformUnplugged();
    }

    public interface IMeasurementDeviceEvents
    {
        int OnPlatformMeasurementDataLost();
        int OnPlatformMeasurementStarted();
        int OnPlatformMeasurementStarting();
        int OnPlatformMeasurementStartingFailed();
        int OnPlatformMeasurementStopped();
    }
}
