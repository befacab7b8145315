/*
 * Builds a window that shows the platform's configuration wizard pages and a property grid in
 * tabs, attaches a console printer to each of nine platform events, and plugs the CAN channels
 * given as arguments. Once the window is shown, it hands the platform to a worker thread that
 * reads and drives it only through IPmIMCPlatform. The message loop and the worker then run side
 * by side, and both write to the console.
 */
using System;
using System.Threading;
using System.Windows.Forms;

using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;

namespace IMCPlatformExample
{
    /// <summary>
    /// The host's part, and no more: it creates an IMCPlatform, plugs the CAN interfaces named on
    /// the command line, shows the platform's wizard pages and property grid, and drives the
    /// platform from a worker thread as a script would.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // The form comes first, so that this STA thread has its Windows Forms context when the
            // platform is created.
            Form form = new Form();
            form.Text = "IMCPlatform";
            form.SetBounds(0, 0, 500, 400);

            IMCPlatform platform = new IMCPlatform();
            platform.Name = "IMC1";
            platform.PlatformConnected += Print("PlatformConnected");
            platform.PlatformDisconnected += Print("PlatformDisconnected");
            platform.PlatformPlugged += Print("PlatformPlugged");
            platform.PlatformUnplugged += Print("PlatformUnplugged");
            platform.PlatformMeasurementDataLost += Print("PlatformMeasurementDataLost");
            platform.PlatformMeasurementStarted += Print("PlatformMeasurementStarted");
            platform.PlatformMeasurementStarting += Print("PlatformMeasurementStarting");
            platform.PlatformMeasurementStartingFailed += Print("PlatformMeasurementStartingFailed");
            platform.PlatformMeasurementStopped += Print("PlatformMeasurementStopped");
            // The handlers are attached before plugging, so any event that Plug raises is printed
            // too. Plugging also comes before the pages are built, because the interface selection
            // page reads the plugged channels only once, when it is constructed.
            foreach (string channel in args)
            {
                platform.Plug(channel);
            }

            TabControl tabs = new TabControl();
            tabs.Dock = DockStyle.Fill;
            // ProvideWizardPages returns object[], and the foreach casts each element to Control,
            // so an element that is not a control throws InvalidCastException here. Each tab is
            // titled with the page's class name, such as DSCANSettingsBTRWizardPage.
            foreach (Control page in platform.ProvideWizardPages(WizardPurpose.wpConfiguration, 0))
            {
                AddTab(tabs, page.GetType().Name, page);
            }
            PropertyGrid grid = new PropertyGrid();
            grid.SelectedObject = platform;
            AddTab(tabs, "Properties", grid);
            form.Controls.Add(tabs);

            // The worker starts only after the window is on screen, with the platform as its
            // thread argument. It is a foreground thread, so the process stays alive until
            // RunScript ends, even if the window is closed first.
            form.Shown += delegate { new Thread(RunScript).Start(platform); };
            Application.Run(form);
        }

        private static void AddTab(TabControl tabs, string title, Control content)
        {
            TabPage tab = new TabPage(title);
            content.Dock = DockStyle.Fill;
            tab.Controls.Add(content);
            tabs.TabPages.Add(tab);
        }

        private static EventHandler<EventArgs> Print(string eventName)
        {
            return delegate { Console.WriteLine("event: " + eventName); };
        }

        private static void Show(string what, object value)
        {
            // String concatenation calls ToString on the value; a null value prints as "what: "
            // with nothing after it.
            Console.WriteLine(what + ": " + value);
        }

        /// <summary>
        /// Acts as a script: every call goes through the scripting interface from this worker thread.
        /// </summary>
        private static void RunScript(object platform)
        {
            IPmIMCPlatform script = (IPmIMCPlatform)platform;
            Show("Name", script.Name);
            Show("Type", script.Type);
            Show("ConnectionState", script.ConnectionState);

            IPmCANInterfaceSelection selection = script.InterfaceSelection;
            Show("AvailableChannels", string.Join(", ", selection.AvailableChannels));
            // Takes the first listed channel, or null when the list is empty, as when no arguments
            // were given.
            selection.CurrentSelection = selection.AvailableChannels.Length > 0 ? selection.AvailableChannels[0] : null;
            Show("CurrentSelection", selection.CurrentSelection ?? "(none)");

            Show("BTR0", script.CANSettings.BTR0.ToString("X2"));
            Show("BTR1", script.CANSettings.BTR1.ToString("X2"));

            // Starting before Connect is a failure case: the ordering test expects
            // PlatformMeasurementStarting, then PlatformMeasurementStartingFailed, with the state
            // staying msStopped.
            Console.WriteLine("StartMeasurement while disconnected");
            script.StartMeasurement();
            Show("MeasurementState", script.MeasurementState);
            script.Connect();
            Show("ConnectionState", script.ConnectionState);
            Show("CanStartMeasurement", script.CanStartMeasurement());
            script.StartMeasurement();
            Show("MeasurementState", script.MeasurementState);
            script.StopMeasurement();
            Show("MeasurementState", script.MeasurementState);
            // CanStopOnlineCalibration is expected to report true after the start and false after
            // the stop; the ordering test records no platform event for either call.
            script.StartOnlineCalibration();
            Show("CanStopOnlineCalibration", script.CanStopOnlineCalibration());
            script.StopOnlineCalibration();
            Show("CanStopOnlineCalibration", script.CanStopOnlineCalibration());
            script.Disconnect();
            Show("ConnectionState", script.ConnectionState);
            Console.WriteLine("Script done; close the window to end.");
        }
    }
}
