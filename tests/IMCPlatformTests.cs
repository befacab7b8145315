/*
 * xUnit tests that build an IMCPlatform with plugged channels and check its identity, how its
 * interface selection follows plugging, its wizard pages and property-grid editor, scripting calls
 * made from another thread, and the order of its events. Events are observed by attaching a
 * recorder to every public event through reflection. Controls are created and driven without being
 * shown, except in the threading test, which runs a real message loop on its own STA thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing.Design;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using torneTec.Common.Automation;
using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.CAN;
using torneTec.PlatformObjects.UITypeEditors;
using Xunit;

// The tests create Windows Forms controls and share the automation flag.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace torneTec.PlatformBase.Tests
{
    public class IMCPlatformTests
    {
        /// <summary>
        /// Names the platform IMC1, which the threading test reads back, and plugs the channels in
        /// the given order.
        /// </summary>
        private static IMCPlatform CreatePlatform(params string[] channels)
        {
            IMCPlatform platform = new IMCPlatform();
            platform.Name = "IMC1";
            foreach (string channel in channels)
            {
                platform.Plug(channel);
            }
            return platform;
        }

        /// <summary>
        /// Records the name of every platform event as it is raised, checking its sender.
        /// </summary>
        private static List<string> RecordEvents(IMCPlatform platform)
        {
            List<string> events = new List<string>();
            // Every public event of IMCPlatform gets an EventHandler<EventArgs>, and
            // AddEventHandler throws for an event of another delegate type. The name is copied
            // into a loop-local variable so each handler records its own event. A wrong sender
            // makes the Assert throw inside the call that raised the event.
            foreach (EventInfo info in typeof(IMCPlatform).GetEvents())
            {
                string name = info.Name;
                info.AddEventHandler(platform, new EventHandler<EventArgs>(delegate(object sender, EventArgs e)
                {
                    Assert.Same(platform, sender);
                    events.Add(name);
                }));
            }
            return events;
        }

        [Fact]
        public void Identity()
        {
            IMCPlatform platform = CreatePlatform();

            // Type is read through the scripting interface; the GUID and the submodule number 50
            // are pinned exactly as the platform reports them.
            Assert.Equal(PlatformType.dsIMCPlatform, ((IPmIMCPlatform)platform).Type);
            Assert.Equal(new Guid("A769833B-3BFC-42CA-B4A4-49BCA95B7BC3"), platform.DeviceGuid);
            Assert.Equal(50, platform.SubModuleNumber);
        }

        [Fact]
        public void InterfaceSelectionFollowsThePluggedChannels()
        {
            IMCPlatform platform = CreatePlatform("CAN1", "CAN2");

            Assert.Equal(new[] { "CAN1", "CAN2" }, platform.InterfaceSelection.AvailableChannels);

            platform.InterfaceSelection.CurrentSelection = "CAN2";
            // Unplugging the channel that is not chosen keeps the choice, and the property-grid
            // wrapper's ToString gives that channel's name.
            platform.Unplug("CAN1");
            Assert.Equal("CAN2", platform.InterfaceSelection.CurrentSelection);
            Assert.Equal("CAN2", platform.InterfaceSelectionForPropertyGrid.ToString());

            // Unplugging the chosen channel resets the choice to null and leaves no channels.
            platform.Unplug("CAN2");
            Assert.Null(platform.InterfaceSelection.CurrentSelection);
            Assert.Empty(platform.InterfaceSelection.AvailableChannels);
        }

        [Fact]
        public void WizardPagesEditTheSelectionAndTheBusTiming()
        {
            IMCPlatform platform = CreatePlatform("CAN1", "CAN2");
            platform.InterfaceSelection.CurrentSelection = "CAN1";
            platform.CANSettings.BTR0 = 0x12;
            platform.CANSettings.BTR1 = 0x34;

            object[] pages = platform.ProvideWizardPages(WizardPurpose.wpConfiguration, 0);
            // This change comes after the pages are built, so the assert below still expects 0x12:
            // the bus timing page copies its values when it is made.
            platform.CANSettings.BTR0 = 0x56;

            Assert.Equal(2, pages.Length);
            // The selection page holds only its list box, so Controls[0] is that list.
            ListBox channels = (ListBox)Assert.IsType<DSCANInterfaceSelectionWizardPage>(pages[0]).Controls[0];
            DSCANSettingsBTRWizardPage busTimingPage = Assert.IsType<DSCANSettingsBTRWizardPage>(pages[1]);
            NumericUpDown btr0 = (NumericUpDown)busTimingPage.Controls["BTR0"];
            NumericUpDown btr1 = (NumericUpDown)busTimingPage.Controls["BTR1"];
            Assert.Equal(0x12, btr0.Value);
            Assert.Equal(0x34, btr1.Value);

            // Setting the box raises ValueChanged, which writes through the page data into the CAN
            // settings.
            btr1.Value = 0xAB;
            Assert.Equal(0xAB, platform.CANSettings.BTR1);

            Assert.Equal(new object[] { "CAN1", "CAN2" }, channels.Items.Cast<object>());
            Assert.Equal("CAN1", channels.SelectedItem);
            // Changing the index raises SelectedIndexChanged, which stores the newly highlighted
            // channel.
            channels.SelectedIndex = 1;
            Assert.Equal("CAN2", platform.InterfaceSelection.CurrentSelection);
        }

        /// <summary>
        /// Serves as both service provider and editor service. It records the control passed to
        /// DropDownControl instead of showing it, so EditValue returns at once.
        /// </summary>
        private class DropDownService : IServiceProvider, IWindowsFormsEditorService
        {
            public Control Shown;

            public object GetService(Type serviceType)
            {
                return serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            }

            public void DropDownControl(Control control)
            {
                Shown = control;
            }

            public void CloseDropDown()
            {
            }

            public DialogResult ShowDialog(Form dialog)
            {
                return DialogResult.None;
            }
        }

        [Fact]
        public void PropertyGridShowsTheResourceTextsAndTheSelectionEditor()
        {
            IMCPlatform platform = CreatePlatform("CAN1");
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(platform);
            PropertyDescriptor selection = properties["InterfaceSelectionForPropertyGrid"];

            // Category, display name and description are checked as the grid reads them, along
            // with the categories of the two settings entries.
            Assert.Equal("CAN interface", selection.Category);
            Assert.Equal("Interface selection", selection.DisplayName);
            Assert.Equal("The CAN interface of the Multi Controller that the platform uses.", selection.Description);
            Assert.Equal("CAN settings", properties["CANSettings"].Category);
            Assert.Equal("DAQ settings", properties["DAQSettings"].Category);

            // The selection entry must yield the drop-down editor; the fake service then receives
            // the page instead of a real drop-down.
            UITypeEditor editor = Assert.IsType<DSCANInterfaceSelectionTypeEditor>(selection.GetEditor(typeof(UITypeEditor)));
            DropDownService service = new DropDownService();
            // The value the grid holds is the platform's own selection object, and EditValue
            // returns it unchanged.
            Assert.Same(platform.InterfaceSelection, editor.EditValue(null, service, selection.GetValue(platform)));
            ListBox channels = (ListBox)Assert.IsType<DSCANInterfaceSelectionWizardPage>(service.Shown).Controls[0];
            Assert.Equal(new object[] { "CAN1" }, channels.Items.Cast<object>());
        }

        [Fact]
        public void ScriptingFromAnotherThreadRunsOnTheSTAThread()
        {
            IMCPlatform platform = null;
            Form form = null;
            ManualResetEventSlim shown = new ManualResetEventSlim();
            // The form and the platform are created on this STA thread, which then runs the
            // message loop until the form closes.
            Thread staThread = new Thread(delegate()
            {
                form = new Form();
                platform = CreatePlatform();
                form.Shown += delegate { shown.Set(); };
                Application.Run(form);
            });
            staThread.SetApartmentState(ApartmentState.STA);
            staThread.Start();
            // Waits up to ten seconds for the loop to run, so that form and platform are set
            // before they are used.
            Assert.True(shown.Wait(10000));
            ManualResetEventSlim busy = new ManualResetEventSlim();
            try
            {
                IPmIMCPlatform script = platform;
                Thread handlerThread = null;
                bool automationFlag = false;
                platform.PlatformConnected += delegate
                {
                    handlerThread = Thread.CurrentThread;
                    automationFlag = AutomationFlag.IsAutomationCall;
                };

                // While the STA thread is busy, a read made off it waits for it.
                form.BeginInvoke(new Action(delegate { busy.Wait(); }));
                string name = null;
                Thread reader = new Thread(delegate() { name = script.Name; });
                reader.Start();
                // A reader still running after 300 ms shows the read is held by the blocked STA
                // thread; releasing that thread lets the read finish with the name.
                Assert.False(reader.Join(300));
                busy.Set();
                reader.Join();
                Assert.Equal("IMC1", name);

                // Connect, called from the test thread, is expected to run the handler on the STA
                // thread with the automation flag set, and to clear the flag afterwards.
                script.Connect();
                Assert.Same(staThread, handlerThread);
                Assert.True(automationFlag);
                Assert.False(AutomationFlag.IsAutomationCall);
                Assert.Equal(ConnectionState.csConnected, script.ConnectionState);
            }
            finally
            {
                // Releases the STA thread in case an assert failed while it was blocked, so that
                // Close can run there and end the loop before the join.
                busy.Set();
                form.Invoke(new Action(form.Close));
                staThread.Join();
            }
        }

        [Fact]
        public void ConnectionAndMeasurementRaiseTheirEventsInOrder()
        {
            IMCPlatform platform = CreatePlatform();
            IPmIMCPlatform script = platform;
            List<string> events = RecordEvents(platform);

            // Starting while disconnected fails: both events are raised, the state stays
            // msStopped, and online calibration cannot start.
            script.StartMeasurement();
            Assert.Equal(new[] { "PlatformMeasurementStarting", "PlatformMeasurementStartingFailed" }, events);
            Assert.Equal(MeasurementState.msStopped, script.MeasurementState);
            Assert.False(script.CanStartOnlineCalibration());

            events.Clear();
            script.Connect();
            Assert.True(script.CanStartMeasurement());
            script.StartMeasurement();
            Assert.Equal(MeasurementState.msRunning, script.MeasurementState);
            Assert.True(script.CanStopMeasurement());
            script.StopMeasurement();
            Assert.True(script.CanStartOnlineCalibration());
            script.StartOnlineCalibration();
            Assert.True(script.CanStopOnlineCalibration());
            script.StopOnlineCalibration();
            Assert.False(script.CanStopOnlineCalibration());
            script.Disconnect();

            // The Can queries and the online calibration calls add no entries, and Disconnect
            // after the stop raises only PlatformDisconnected.
            Assert.Equal(new[] { "PlatformConnected", "PlatformMeasurementStarting", "PlatformMeasurementStarted", "PlatformMeasurementStopped", "PlatformDisconnected" }, events);
            Assert.Equal(ConnectionState.csDisconnected, script.ConnectionState);
        }

        [Fact]
        public void XGridCallbacksUpdateNothingWhileUpdateXGridPropertyRefreshesTheGrids()
        {
            IMCPlatform platform = CreatePlatform();
            // A property grid that shows the platform reads its properties first.
            TypeDescriptor.GetProperties(platform);
            int refreshes = 0;
            // Refreshed fires for every component, so only refreshes of this platform are counted.
            RefreshEventHandler refreshed = delegate(RefreshEventArgs e)
            {
                if (e.ComponentChanged == platform)
                {
                    refreshes++;
                }
            };
            TypeDescriptor.Refreshed += refreshed;
            try
            {
                string[] names = { "Name", "ConnectionState" };
                // Both grid callbacks return 0 and cause no refresh.
                Assert.Equal(0, platform.OnSingleDevicePropertyChanged("Name"));
                Assert.Equal(0, platform.OnMultipleDevicePropertiesChanged(ref names));
                Assert.Equal(0, refreshes);

                // Exactly one refresh of the platform is expected for one UpdateXGridProperty
                // call.
                platform.UpdateXGridProperty("InterfaceSelection");
                Assert.Equal(1, refreshes);
            }
            finally
            {
                // The event is static, so removing the handler keeps later tests from counting
                // into this closure.
                TypeDescriptor.Refreshed -= refreshed;
            }
        }

        [Fact]
        public void PluggingAndDataLossRaisePlatformEvents()
        {
            IMCPlatform platform = CreatePlatform();
            List<string> events = RecordEvents(platform);

            platform.Plug("CAN1");
            platform.Unplug("CAN1");
            // Data loss is reported by calling the platform's device callback directly and is
            // expected to arrive as PlatformMeasurementDataLost.
            platform.OnPlatformMeasurementDataLost();

            Assert.Equal(new[] { "PlatformPlugged", "PlatformUnplugged", "PlatformMeasurementDataLost" }, events);
        }
    }
}
