/*
 * Declares the platform's connection and measurement events together with one public trigger
 * method per event. Each trigger passes its event's current delegate to base.FireEvent and returns
 * that call's integer result; no other state is kept here.
 */
using System;


using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;
using torneTec.Common.Logging.Log4NetHandler;

namespace torneTec.PlatformObjects
{
    public partial class IMCPlatform : IConnectionEvents, IMeasurementEvents, IConnectionDeviceEvents, IMeasurementDeviceEvents
    {
        #region IConnectionEvents Members

        /// <summary>
        /// These are the connection lifecycle events; handlers attached here are passed to
        /// FireEvent by the matching On method below.
        /// </summary>
        public event EventHandler<EventArgs> PlatformConnected;

        public event EventHandler<EventArgs> PlatformDisconnected;

        public event EventHandler<EventArgs> PlatformPlugged;

        public event EventHandler<EventArgs> PlatformUnplugged;

        #endregion

        #region IMeasurementEvents Members

        /// <summary>
        /// These are the measurement lifecycle events, including starting, failed-start and
        /// data-lost notifications.
        /// </summary>
        public event EventHandler<EventArgs> PlatformMeasurementDataLost;

        public event EventHandler<EventArgs> PlatformMeasurementStarted;

        public event EventHandler<EventArgs> PlatformMeasurementStarting;

        public event EventHandler<EventArgs> PlatformMeasurementStartingFailed;

        public event EventHandler<EventArgs> PlatformMeasurementStopped;

        #endregion

        #region Fire events

        public int OnPlatformConnected()
        {
            // The event delegate is read at call time, so FireEvent receives exactly the handlers
            // attached when this method runs.
            return base.FireEvent(PlatformConnected);
        }

        public int OnPlatformDisconnected()
        {
            return base.FireEvent(PlatformDisconnected);
        }

        public int OnPlatformPlugged()
        {
            return base.FireEvent(PlatformPlugged);
        }

        public int OnPlatformUnplugged()
        {
            return base.FireEvent(PlatformUnplugged);
        }

        public int OnPlatformMeasurementDataLost()
        {
            return base.FireEvent(PlatformMeasurementDataLost);
        }

        public int OnPlatformMeasurementStarted()
        {
            return base.FireEvent(PlatformMeasurementStarted);
        }

        public int OnPlatformMeasurementStarting()
        {
            // Like every trigger here, this returns the result of base.FireEvent unchanged.
            return base.FireEvent(PlatformMeasurementStarting);
        }

        public int OnPlatformMeasurementStartingFailed()
        {
            return base.FireEvent(PlatformMeasurementStartingFailed);
        }

        public int OnPlatformMeasurementStopped()
        {
            return base.FireEvent(PlatformMeasurementStopped);
        }

        #endregion
    }
}
