/*
 * Implements the automation interface IPmIMCPlatform explicitly, so each member is reachable only
 * through an interface reference and forwards to the class member of the same name. Every member
 * follows one pattern. When the shared m_STAInvoker reports InvokeRequired, the work is wrapped in
 * a call wrapper and handed to m_STAInvoker.Call, and its result is returned. Otherwise the class
 * member is called directly inside an AutomationFlag(true) scope. Property getters place the flag
 * scope inside their delegate, so both branches read under the flag, while the methods wrap the
 * interface member itself. Results pass back unchanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;

using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.Common.Automation;
 
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.CAN;
using torneTec.PlatformManagement.Automation;

namespace torneTec.PlatformObjects
{
    /// <summary>
    /// Device extension that represents CAN interfaces in a Multi Controller. 
    /// </summary>
    public partial class IMCPlatform : IPmIMCPlatform
    {
        #region IPmIMCPlatform Members

        /// <summary>
        /// There is one invoker per platform instance, created with the object and consulted by
        /// every member below to choose between a direct call and a wrapped call.
        /// </summary>
        private STAInvoker m_STAInvoker = new STAInvoker();

        /// <summary>
        /// Reads through the class property InterfaceSelection, so on either branch the channel
        /// list and current selection are refreshed before the object reaches the automation
        /// client.
        /// </summary>
        torneTec.PlatformManagement.Automation.IPmCANInterfaceSelection torneTec.PlatformManagement.Automation.IPmIMCPlatform.InterfaceSelection
        {
            // This attribute suppresses the code-analysis complexity warning for the getter, and
            // the same attribute appears on every getter below.
            [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            get
            {
                // InvokeRequired is read on every call, so the branch is chosen anew each time
                // rather than once per instance.
                if (m_STAInvoker.InvokeRequired)
                {
                    // The delegate captures this and performs the same flagged read as the direct
                    // branch, so both branches yield the same object; only the route to the read
                    // differs.
                    STAInvoker.STACallWrapper<IPmCANInterfaceSelection> callWrapper = new STAInvoker.STACallWrapper<IPmCANInterfaceSelection>(
                        delegate()
                        {
                            IPmCANInterfaceSelection result;
                            // The using block disposes the AutomationFlag as soon as the read
                            // finishes, even if the getter throws, so the flag spans exactly this
                            // one read.
                            using (new AutomationFlag(true))
                            {
                                // this.InterfaceSelection resolves to the public class property,
                                // not this explicit implementation, because explicit interface
                                // members are reachable only through an interface reference, so
                                // the getter does not recurse.
                                result = this.InterfaceSelection;
                            }
                            return result;
                        });
                    // Hands the wrapper to the invoker and returns whatever Call yields, typed as
                    // IPmCANInterfaceSelection.
                    return m_STAInvoker.Call<IPmCANInterfaceSelection>(callWrapper);
                }
                else
                {
                    // In the direct branch the same flagged read runs without a wrapper.
                    IPmCANInterfaceSelection result;
                    using (new AutomationFlag(true))
                    {
                        result = this.InterfaceSelection;
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Returns the shared CANSettings object through the same two branches. Unlike
        /// InterfaceSelection, nothing is refreshed before the object is handed out.
        /// </summary>
        torneTec.PlatformManagement.Automation.IPmCANSettings torneTec.PlatformManagement.Automation.IPmIMCPlatform.CANSettings
        {
            [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmCANSettings> callWrapper = new STAInvoker.STACallWrapper<IPmCANSettings>(
                        delegate()
                        {
                            IPmCANSettings result;
                            using (new AutomationFlag(true))
                            {
                                result = this.CANSettings;
                            }
                            return result;
                        });
                    return m_STAInvoker.Call<IPmCANSettings>(callWrapper);
                }
                else
                {
                    IPmCANSettings result;
                    using (new AutomationFlag(true))
                    {
                        result = this.CANSettings;
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Returns the shared CAN-based DAQ settings object unchanged, using the same two-branch
        /// pattern.
        /// </summary>
        torneTec.PlatformManagement.Automation.IPmCANbasedDAQSettings torneTec.PlatformManagement.Automation.IPmIMCPlatform.DAQSettings
        {
            [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<IPmCANbasedDAQSettings> callWrapper = new STAInvoker.STACallWrapper<IPmCANbasedDAQSettings>(
                        delegate()
                        {
                            IPmCANbasedDAQSettings result;
                            using (new AutomationFlag(true))
                            {
                                result = this.DAQSettings;
                            }
                            return result;
                        });
                    return m_STAInvoker.Call<IPmCANbasedDAQSettings>(callWrapper);
                }
                else
                {
                    IPmCANbasedDAQSettings result;
                    using (new AutomationFlag(true))
                    {
                        result = this.DAQSettings;
                    }
                    return result;
                }
            }
        }

        #endregion

        #region IPlatform Members

        /// <summary>
        /// Forwards to the class member Name under the flag and returns the string unchanged.
        /// </summary>
        string torneTec.PlatformManagement.Automation.IPmIMCPlatform.Name
        {
            [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> callWrapper = new STAInvoker.STACallWrapper<string>(
                        delegate()
                        {
                            string result;
                            using (new AutomationFlag(true))
                            {
                                result = this.Name;
                            }
                            return result;
                        });
                    return m_STAInvoker.Call<string>(callWrapper);
                }
                else
                {
                    string result;
                    using (new AutomationFlag(true))
                    {
                        result = this.Name;
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as Name, for DisplayName; the value is not altered on the way
        /// back.
        /// </summary>
        string torneTec.PlatformManagement.Automation.IPmIMCPlatform.DisplayName
        {
            [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> callWrapper = new STAInvoker.STACallWrapper<string>(
                        delegate()
                        {
                            string result;
                            using (new AutomationFlag(true))
                            {
                                result = this.DisplayName;
                            }
                            return result;
                        });
                    return m_STAInvoker.Call<string>(callWrapper);
                }
                else
                {
                    string result;
                    using (new AutomationFlag(true))
                    {
                        result = this.DisplayName;
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// The declaration is split over two lines for layout only; it follows the same pattern as
        /// Name, for UniqueName.
        /// </summary>
        string
            torneTec.PlatformManagement.Automation.IPmIMCPlatform.UniqueName
        {
            [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<string> callWrapper = new STAInvoker.STACallWrapper<string>(
                        delegate()
                        {
                            string result;
                            using (new AutomationFlag(true))
                            {
                                result = this.UniqueName;
                            }
                            return result;
                        });
                    return m_STAInvoker.Call<string>(callWrapper);
                }
                else
                {
                    string result;
                    using (new AutomationFlag(true))
                    {
                        result = this.UniqueName;
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// The bool travels through STACallWrapper&lt;bool&gt;, so the value comes back already
        /// typed and needs no cast.
        /// </summary>
        bool torneTec.PlatformManagement.Automation.IPmIMCPlatform.IsAssignable
        {
            [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<bool> callWrapper = new STAInvoker.STACallWrapper<bool>(
                        delegate()
                        {
                            bool result;
                            using (new AutomationFlag(true))
                            {
                                result = this.IsAssignable;
                            }
                            return result;
                        });
                    return m_STAInvoker.Call<bool>(callWrapper);
                }
                else
                {
                    bool result;
                    using (new AutomationFlag(true))
                    {
                        result = this.IsAssignable;
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Returns the class ConnectionState enum value, read under the flag.
        /// </summary>
        ConnectionState
            torneTec.PlatformManagement.Automation.IPmIMCPlatform.ConnectionState
        {
            [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<ConnectionState> callWrapper = new STAInvoker.STACallWrapper<ConnectionState>(
                        delegate()
                        {
                            ConnectionState result;
                            using (new AutomationFlag(true))
                            {
                                result = this.ConnectionState;
                            }
                            return result;
                        });
                    return m_STAInvoker.Call<ConnectionState>(callWrapper);
                }
                else
                {
                    ConnectionState result;
                    using (new AutomationFlag(true))
                    {
                        result = this.ConnectionState;
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Returns the class Capabilities value, read under the flag on either branch.
        /// </summary>
        Capabilities
            torneTec.PlatformManagement.Automation.IPmIMCPlatform.Capabilities
        {
            [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<Capabilities> callWrapper = new STAInvoker.STACallWrapper<Capabilities>(
                        delegate()
                        {
                            Capabilities result;
                            using (new AutomationFlag(true))
                            {
                                result = this.Capabilities;
                            }
                            return result;
                        });
                    return m_STAInvoker.Call<Capabilities>(callWrapper);
                }
                else
                {
                    Capabilities result;
                    using (new AutomationFlag(true))
                    {
                        result = this.Capabilities;
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Exposed to automation as Type and forwarded to the class Type member. It does not read
        /// ProvidedPlatformType, the member that returns dsIMCPlatform in the other part of the
        /// class.
        /// </summary>
        PlatformType
            torneTec.PlatformManagement.Automation.IPmIMCPlatform.Type
        {
            [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<PlatformType> callWrapper = new STAInvoker.STACallWrapper<PlatformType>(
                        delegate()
                        {
                            PlatformType result;
                            using (new AutomationFlag(true))
                            {
                                result = this.Type;
                            }
                            return result;
                        });
                    return m_STAInvoker.Call<PlatformType>(callWrapper);
                }
                else
                {
                    PlatformType result;
                    using (new AutomationFlag(true))
                    {
                        result = this.Type;
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Returns the class MeasurementState value under the flag.
        /// </summary>
        MeasurementState
            torneTec.PlatformManagement.Automation.IPmIMCPlatform.MeasurementState
        {
            [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<MeasurementState> callWrapper = new STAInvoker.STACallWrapper<MeasurementState>(
                        delegate()
                        {
                            MeasurementState result;
                            using (new AutomationFlag(true))
                            {
                                result = this.MeasurementState;
                            }
                            return result;
                        });
                    return m_STAInvoker.Call<MeasurementState>(callWrapper);
                }
                else
                {
                    MeasurementState result;
                    using (new AutomationFlag(true))
                    {
                        result = this.MeasurementState;
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// The return attribute has COM marshal the result as an interface pointer rather than as a
        /// variant. The wrapper's Object type is the same type as object.
        /// </summary>
        object torneTec.PlatformManagement.Automation.IPmIMCPlatform.VariableDescriptions
        {
            [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            [return: MarshalAs(UnmanagedType.Interface)]
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<Object> callWrapper = new STAInvoker.STACallWrapper<Object>(
                        delegate()
                        {
                            Object result;
                            using (new AutomationFlag(true))
                            {
                                result = this.VariableDescriptions;
                            }
                            return result;
                        });
                    return m_STAInvoker.Call<Object>(callWrapper);
                }
                else
                {
                    Object result;
                    using (new AutomationFlag(true))
                    {
                        result = this.VariableDescriptions;
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Works the same way as VariableDescriptions, for the single active description, and is
        /// also marshaled as an interface pointer.
        /// </summary>
        object torneTec.PlatformManagement.Automation.IPmIMCPlatform.ActiveVariableDescription
        {
            [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
            [return: MarshalAs(UnmanagedType.Interface)]
            get
            {
                if (m_STAInvoker.InvokeRequired)
                {
                    STAInvoker.STACallWrapper<object> callWrapper = new STAInvoker.STACallWrapper<object>(
                        delegate()
                        {
                            object result;
                            using (new AutomationFlag(true))
                            {
                                result = this.ActiveVariableDescription;
                            }
                            return result;
                        });
                    return m_STAInvoker.Call<object>(callWrapper);
                }
                else
                {
                    object result;
                    using (new AutomationFlag(true))
                    {
                        result = this.ActiveVariableDescription;
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Unlike the getters, the wrapper is built from the interface member through a cast rather
        /// than from an inline delegate, so in this code the AutomationFlag scope is opened only in
        /// the direct branch.
        /// </summary>
        bool torneTec.PlatformManagement.Automation.IPmIMCPlatform.CanStartMeasurement()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool> callWrapper = new STAInvoker.STACallWrapper<bool>(
                    ((IPmIMCPlatform)this).CanStartMeasurement);
                return m_STAInvoker.Call<bool>(callWrapper);
            }
            else
            {
                bool result;
                using (new AutomationFlag(true))
                {
                    // this.CanStartMeasurement() resolves to the class member, not this explicit
                    // implementation, so the direct branch does not recurse.
                    result = this.CanStartMeasurement();
                }
                return result;
            }
        }

        /// <summary>
        /// Uses the same pattern as CanStartMeasurement, for the stop check.
        /// </summary>
        bool torneTec.PlatformManagement.Automation.IPmIMCPlatform.CanStopMeasurement()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool> callWrapper = new STAInvoker.STACallWrapper<bool>(
                    ((IPmIMCPlatform)this).CanStopMeasurement);
                return m_STAInvoker.Call<bool>(callWrapper);
            }
            else
            {
                bool result;
                using (new AutomationFlag(true))
                {
                    result = this.CanStopMeasurement();
                }
                return result;
            }
        }

        /// <summary>
        /// Void methods use STACallWrapperVoid and the untyped Call, and nothing is returned on
        /// either branch.
        /// </summary>
        void torneTec.PlatformManagement.Automation.IPmIMCPlatform.StartMeasurement()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid callWrapper = new STAInvoker.STACallWrapperVoid(((IPmIMCPlatform)this).StartMeasurement);
                m_STAInvoker.Call(callWrapper);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    this.StartMeasurement();
                }
            }
        }

        /// <summary>
        /// Uses the same void pattern as StartMeasurement, forwarding to the class StopMeasurement.
        /// </summary>
        void torneTec.PlatformManagement.Automation.IPmIMCPlatform.StopMeasurement()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid callWrapper = new STAInvoker.STACallWrapperVoid(((IPmIMCPlatform)this).StopMeasurement);
                m_STAInvoker.Call(callWrapper);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    this.StopMeasurement();
                }
            }
        }

        /// <summary>
        /// Forwards Connect through the invoker or directly under the flag.
        /// </summary>
        void torneTec.PlatformManagement.Automation.IPmIMCPlatform.Connect()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid callWrapper = new STAInvoker.STACallWrapperVoid(((IPmIMCPlatform)this).Connect);
                m_STAInvoker.Call(callWrapper);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    this.Connect();
                }
            }
        }

        /// <summary>
        /// Forwards Disconnect in the same way as Connect.
        /// </summary>
        void torneTec.PlatformManagement.Automation.IPmIMCPlatform.Disconnect()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid callWrapper = new STAInvoker.STACallWrapperVoid(((IPmIMCPlatform)this).Disconnect);
                m_STAInvoker.Call(callWrapper);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    this.Disconnect();
                }
            }
        }

        /// <summary>
        /// Bool check for online calibration, using the same pattern as CanStartMeasurement.
        /// </summary>
        bool torneTec.PlatformManagement.Automation.IPmIMCPlatform.CanStartOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool> callWrapper = new STAInvoker.STACallWrapper<bool>(
                    ((IPmIMCPlatform)this).CanStartOnlineCalibration);
                return m_STAInvoker.Call<bool>(callWrapper);
            }
            else
            {
                bool result;
                using (new AutomationFlag(true))
                {
                    result = this.CanStartOnlineCalibration();
                }
                return result;
            }
        }

        /// <summary>
        /// Uses the same pattern, for whether online calibration can be stopped.
        /// </summary>
        bool torneTec.PlatformManagement.Automation.IPmIMCPlatform.CanStopOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapper<bool> callWrapper = new STAInvoker.STACallWrapper<bool>(
                    ((IPmIMCPlatform)this).CanStopOnlineCalibration);
                return m_STAInvoker.Call<bool>(callWrapper);
            }
            else
            {
                bool result;
                using (new AutomationFlag(true))
                {
                    result = this.CanStopOnlineCalibration();
                }
                return result;
            }
        }

        /// <summary>
        /// Void forwarding of StartOnlineCalibration, following the StartMeasurement pattern.
        /// </summary>
        void torneTec.PlatformManagement.Automation.IPmIMCPlatform.StartOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid callWrapper = new STAInvoker.STACallWrapperVoid(((IPmIMCPlatform)this).StartOnlineCalibration);
                m_STAInvoker.Call(callWrapper);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    this.StartOnlineCalibration();
                }
            }
        }

        /// <summary>
        /// Void forwarding of StopOnlineCalibration, following the StartMeasurement pattern.
        /// </summary>
        void torneTec.PlatformManagement.Automation.IPmIMCPlatform.StopOnlineCalibration()
        {
            if (m_STAInvoker.InvokeRequired)
            {
                STAInvoker.STACallWrapperVoid callWrapper = new STAInvoker.STACallWrapperVoid(((IPmIMCPlatform)this).StopOnlineCalibration);
                m_STAInvoker.Call(callWrapper);
            }
            else
            {
                using (new AutomationFlag(true))
                {
                    this.StopOnlineCalibration();
                }
            }
        }

        #endregion
    }
}
