// Stand-in: the host's platform types and the events a platform offers.
using System;

namespace torneTec.InterfaceDefinitions.PlatformManagement
{
    public enum PlatformType { dsIMCPlatform }

    public enum ConnectionState { csDisconnected, csConnected }

    public enum MeasurementState { msStopped, msRunning }

    [Flags]
    public enum Capabilities { cpMeasurement = 1, cpOnlineCalibration = 2 }

    public enum WizardPurpose { wpConfiguration }

    public interface IConnectionEvents
    {
        event EventHandler<EventArgs> PlatformConnected;
        event EventHandler<EventArgs> PlatformDisconnected;
        event EventHandler<EventArgs> PlatformPlugged;
        event EventHandler<EventArgs> PlatformUnplugged;
    }

    public interface IMeasurementEvents
    {
        event EventHandler<EventArgs> PlatformMeasurementDataLost;
        event EventHandler<EventArgs> PlatformMeasurementStarted;
        event EventHandler<EventArgs> PlatformMeasurementStarting;
        event EventHandler<EventArgs> PlatformMeasurementStartingFailed;
        event EventHandler<EventArgs> PlatformMeasurementStopped;
    }

    public interface IPlatformMeasurement { }
}
