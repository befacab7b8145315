// Stand-in for the host's device extension base and the Multi Controller behind it: it keeps the
// plugged CAN interfaces and the connection, measurement and online calibration states, and
// reports their changes to the platform.
using System;
using System.Collections.Generic;
using System.ComponentModel;

using torneTec.Common.InterfaceDefinitions.DeviceInterfacesLib;

namespace torneTec.InterfaceDefinitions.PlatformManagement
{
    public abstract class DeviceExtensionBase
    {
        private readonly List<string> m_Channels = new List<string>();
        private bool m_Calibrating;

        protected abstract Guid GetDeviceGuid();
        protected abstract int GetSubModuleNumber();
        public abstract PlatformType ProvidedPlatformType { get; }

        public Guid DeviceGuid { get { return GetDeviceGuid(); } }
        public int SubModuleNumber { get { return GetSubModuleNumber(); } }

        public string Name { get; set; }
        public string DisplayName { get { return Name; } }
        public string UniqueName { get { return Name; } }
        public PlatformType Type { get { return ProvidedPlatformType; } }
        public ConnectionState ConnectionState { get; private set; }
        public MeasurementState MeasurementState { get; private set; }
        public bool IsAssignable { get { return ConnectionState == ConnectionState.csDisconnected; } }
        public Capabilities Capabilities { get { return Capabilities.cpMeasurement | Capabilities.cpOnlineCalibration; } }
        public List<object> VariableDescriptions { get; } = new List<object>();
        public object ActiveVariableDescription { get; set; }

        [Browsable(false)]
        public virtual string TypeInternal { get { return Type.ToString(); } }
        [Browsable(false)]
        public virtual string ActiveVariableDescriptionInternal { get { return ActiveVariableDescription == null ? "" : ActiveVariableDescription.ToString(); } }

        public virtual object[] ProvideWizardPages(WizardPurpose purpose, int commandID) { return new object[0]; }
        public virtual int OnSingleDevicePropertyChanged(string devicePropertyName) { return 0; }
        public virtual int OnMultipleDevicePropertiesChanged(ref string[] devicePropertyNames) { return 0; }

        public void Update(object sender, string propertyName)
        {
            TypeDescriptor.Refresh(sender);
        }

        protected int FireEvent(EventHandler<EventArgs> handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            return 0;
        }

        public string[] CANChannels { get { return m_Channels.ToArray(); } }

        public void Plug(string channel)
        {
            m_Channels.Add(channel);
            ((IConnectionDeviceEvents)this).OnPlatformPlugged();
        }

        public void Unplug(string channel)
        {
            m_Channels.Remove(channel);
            ((IConnectionDeviceEvents)this).OnPlatformUnplugged();
        }

        public void Connect()
        {
            ConnectionState = ConnectionState.csConnected;
            ((IConnectionDeviceEvents)this).OnPlatformConnected();
        }

        public void Disconnect()
        {
            StopMeasurement();
            ConnectionState = ConnectionState.csDisconnected;
            ((IConnectionDeviceEvents)this).OnPlatformDisconnected();
        }

        public bool CanStartMeasurement()
        {
            return ConnectionState == ConnectionState.csConnected && MeasurementState == MeasurementState.msStopped;
        }

        public bool CanStopMeasurement()
        {
            return MeasurementState == MeasurementState.msRunning;
        }

        public void StartMeasurement()
        {
            IMeasurementDeviceEvents events = (IMeasurementDeviceEvents)this;
            events.OnPlatformMeasurementStarting();
            if (CanStartMeasurement())
            {
                MeasurementState = MeasurementState.msRunning;
                events.OnPlatformMeasurementStarted();
            }
            else
            {
                events.OnPlatformMeasurementStartingFailed();
            }
        }

        public void StopMeasurement()
        {
            if (CanStopMeasurement())
            {
                MeasurementState = MeasurementState.msStopped;
                ((IMeasurementDeviceEvents)this).OnPlatformMeasurementStopped();
            }
        }

        public bool CanStartOnlineCalibration()
        {
            return ConnectionState == ConnectionState.csConnected && !m_Calibrating;
        }

        public bool CanStopOnlineCalibration()
        {
            return m_Calibrating;
        }

        public void StartOnlineCalibration()
        {
            if (CanStartOnlineCalibration())
            {
                m_Calibrating = true;
            }
        }

        public void StopOnlineCalibration()
        {
            m_Calibrating = false;
        }
    }
}
