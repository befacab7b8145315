/*
 * Gives a Multi Controller device extension three CAN-related settings objects: interface
 * selection, CAN bus settings and CAN-based DAQ settings. It reports itself as the dsIMCPlatform
 * platform type. The constructor builds each settings object once, passing this instance, and the
 * property grid, the setup wizard and the automation layer in the other partial files all receive
 * those same instances. Interface selection is refreshed on every read; the other two are returned
 * as they stand. Device property change callbacks map each name through
 * DevicePropertyNameToInterfacePropertyName before asking the base class to update the grid.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

using torneTec.InterfaceDefinitions.PlatformManagement;
using torneTec.Common.Automation;
using torneTec.Visualization;

using torneTec.PlatformManagement.Automation;
using torneTec.PlatformObjects;
using torneTec.PlatformObjects.CAN;
using torneTec.PlatformObjects.UITypeEditors;

using torneTec.Common.Logging;
using torneTec.Common.Logging.Log4NetHandler;
using torneTec.Common.Logging.Log4NetHandler.TORNETEC;

namespace torneTec.PlatformObjects
{
    /// <summary>
    /// Device extension that represents CAN interfaces in a Multi Controller. 
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComDefaultInterface(typeof(IPmIMCPlatform))]
    [ComVisible(true)]
    public partial class IMCPlatform : DeviceExtensionBase, IPmIMCPlatform, IPlatformMeasurement
    {
        #region Property definitions
        /// <summary>
        /// Assigned once in the constructor and never reassigned here, so every getter and wizard
        /// page works on the same three objects, and a change made through one view shows in the
        /// others.
        /// </summary>
        private PmCANInterfaceSelection m_CANInterfaceSelection;
        private PmCANSettings m_CANSettings;
        private PmCANbasedDAQSettings m_CANbasedDAQSettings;
        #endregion

        public IMCPlatform()
            : base()
        {
            // Each settings object is constructed with this instance as its argument. All three
            // are set here, before any getter or ProvideWizardPages can run, so those members
            // never see an unset field.
            m_CANInterfaceSelection = new PmCANInterfaceSelection(this);
            m_CANSettings = new PmCANSettings(this);
            m_CANbasedDAQSettings = new PmCANbasedDAQSettings(this);
        }

        #region IDeviceExtension overrides

        protected override Guid GetDeviceGuid()
        {
            // A new Guid is parsed on each call, but the value is constant, so comparisons against
            // it give the same result every time.
            return new Guid("A769833B-3BFC-42CA-B4A4-49BCA95B7BC3");
        }

        [Browsable(false)]
        public override PlatformType ProvidedPlatformType
        {
            get
            {
                return PlatformType.dsIMCPlatform;
            }
        }

        protected override int GetSubModuleNumber()
        {
            return 50;
        }

        #endregion

        #region CAN Interface Selection

        /// <summary>
        /// Refreshes the available channels and the current selection before returning the shared
        /// object. That way InterfaceSelection, InterfaceSelectionForPropertyGrid and the
        /// automation getter built on InterfaceSelection each see current data on every read.
        /// </summary>
        private PmCANInterfaceSelection GetCANInterfaceSelection()
        {
            m_CANInterfaceSelection.UpdateAvailableChannelsAndCurrentSelection();
            return m_CANInterfaceSelection;
        }

        public override object[] ProvideWizardPages(WizardPurpose Purpose, int commandID)
        {
            // The two CAN pages come first, followed by every base page in its original order. For
            // example, three base pages give a five-slot array: [0] interface selection, [1] BTR
            // settings, [2..4] base pages 0..2.
            object[] basePages = base.ProvideWizardPages(Purpose, commandID);
            object[] extendedPages = new Object[basePages.Length + 2];

            // The interface selection page gets the field directly, without the channel refresh
            // that GetCANInterfaceSelection performs.
            DSCANInterfaceSelectionWizardPage interfaceSelectionWizardPage = new DSCANInterfaceSelectionWizardPage(this.m_CANInterfaceSelection);
            // BTR0 and BTR1 are read from the CAN settings at the moment the pages are requested
            // and handed over together with the settings object.
            DSCANSettingsBTRWizardPage settingsBTRWizardPage = new DSCANSettingsBTRWizardPage(new BTRPropertiesData(this.m_CANSettings, this.m_CANSettings.BTR0, this.m_CANSettings.BTR1));

            extendedPages[0] = interfaceSelectionWizardPage;
            extendedPages[1] = settingsBTRWizardPage;

            for (int i = 2; i < extendedPages.Length; i++)
            {
                // The index is offset by two because slots 0 and 1 already hold the CAN pages.
                extendedPages[i] = basePages[i - 2];
            }

            return extendedPages;
        }

        #region Override type and active variable description

        /// <summary>
        /// Overridden only to mark the inherited value Browsable(true) so it appears in the
        /// property grid; the value comes unchanged from the base class.
        /// </summary>
        [Browsable(true)]
        public override string TypeInternal
        {
            get
            {
                return base.TypeInternal;
            }
        }

        /// <summary>
        /// Like TypeInternal, this shows the base value in the property grid without altering it.
        /// </summary>
        [Browsable(true)]
        public override string ActiveVariableDescriptionInternal
        {
            get
            {
                return base.ActiveVariableDescriptionInternal;
            }
        }    
	    #endregion    
       #endregion
        #region IPmIMCPlatform

        #region PmCANInterfaceSelection Selection

		/// <summary>
		/// PmCANInterfaceSelection object.
		/// </summary>
		[Browsable(false)]
        public PmCANInterfaceSelection InterfaceSelection
        {
            // Hidden from the property grid, which uses InterfaceSelectionForPropertyGrid instead;
            // both return the same refreshed object.
            get
            {
                return this.GetCANInterfaceSelection();
            }
        }

        /// <summary>
        /// PmCANInterfaceSelection object for in Property Grid.
        /// </summary>
        [HelpID(50372610)]
        [Editor(typeof(DSCANInterfaceSelectionTypeEditor), typeof(UITypeEditor))]
        [PropertyGrid.DependencyInvokeBinding("ConnectionState", ConnectionState.csDisconnected)]
        [PropertyGrid.LocalizableCategoryAttribute("Category_CANInterfaceSelection_DisplayString", "torneTec.PlatformObjects.CAN.Resources.CanResources", "torneTec.PlatformBase", 29000)]
        [PropertyGrid.LocalizableDisplayName("Property_CANInterfaceSelection_DisplayString", "torneTec.PlatformObjects.CAN.Resources.CanResources", "torneTec.PlatformBase")]
        [PropertyGrid.LocalizableDescriptionAttribute("Property_CANInterfaceSelection_Description", "torneTec.PlatformObjects.CAN.Resources.CanResources", "torneTec.PlatformBase")]
        public PmCANInterfaceSelection InterfaceSelectionForPropertyGrid
        {
            // Returns the same refreshed object as InterfaceSelection, edited in the grid through
            // the custom type editor under a localized category, name and description.
            get
            {
                return this.GetCANInterfaceSelection();
            }
        }

		#endregion

        #region CAN settings       
        /// <summary> 
        /// CAN settings
        /// </summary>
        [HelpID(90210)]
        [PropertyGrid.LocalizableCategoryAttribute("Category_CANSettings_DisplayString", "torneTec.PlatformObjects.CAN.Resources.CanResources", "torneTec.PlatformBase", 28000)]
        public PmCANSettings CANSettings
        {
            get
            {
                return this.m_CANSettings;
            }
        }
	    #endregion
        
        #region CAN based DAQ settings
        ///<summary>
        /// CAN based daq settings
        /// </summary>
        [PropertyGrid.LocalizableCategory("IDS_CATEGORY_DAQSETTINGS", "torneTec.PlatformObjects.CAN.Resources.CanBasedDaqResources", "torneTec.PlatformBase", 27000)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public PmCANbasedDAQSettings DAQSettings
        {
            get
            {
                // The ExpandableObjectConverter lets the grid expand the DAQ settings members in
                // place.
                return m_CANbasedDAQSettings;
            }
        }
        #endregion

        #endregion

        #region XGrid callback implementation
        /// <summary>
        /// Updates the automation object's property from device extension level.
        /// </summary>
        /// <param name="InterfacePropertyName">The name of the property.</param>
        public void UpdateXGridProperty(string InterfacePropertyName)
        {
            // Passes this instance and the interface property name to the base Update; the change
            // callbacks call it only for a non-empty mapped name.
            this.Update(this, InterfacePropertyName);
        }
        /// <summary>
        /// Converts a device extension's property name to a PmIMCPlatform property name.
        /// </summary>
        /// <param name="DevicePropertyName">The name of the device property.</param>
        /// <returns>The name of the platform object's property or an empty string.</returns>
        public string DevicePropertyNameToInterfacePropertyName(string DevicePropertyName)
        {
            // Every device property name maps to the empty string here, which the two change
            // callbacks treat as having no matching platform property.
            return "";
        }

        /// <summary>
        /// XGrid callback to be notified of configuration changes made in the device extensions
        /// e.g. changed property grid description file.
        /// </summary>
        /// <param name="DevicePropertyName">The device property name.</param>
        /// <returns>(not used: returns always 0)</returns>
        public override int OnSingleDevicePropertyChanged(string DevicePropertyName)
        {
            string propertyViewName = this.DevicePropertyNameToInterfacePropertyName(DevicePropertyName);
            // An empty name means there is no matching platform property, so nothing is updated;
            // the method returns 0 either way.
            if (propertyViewName != "")
            {
                this.UpdateXGridProperty(propertyViewName);
            }
            return 0;
        }

        /// <summary>
        /// XGrid callback to be notified of multiple configuration changes made in the device extensions 
        /// e.g. changed property grid description file.
        /// </summary>
        /// <param name="DevicePropertyNames">The device property name.</param>
        /// <returns>(not used: returns always 0)</returns>
        public override int OnMultipleDevicePropertiesChanged(ref string[] DevicePropertyNames)
        {
            // Each name is mapped and handled on its own, in array order, and an empty array
            // updates nothing. The array is passed by ref but is neither replaced nor modified.
            foreach (string DevicePropertyName in DevicePropertyNames)
            {
                string propertyViewName = this.DevicePropertyNameToInterfacePropertyName(DevicePropertyName);
                if (propertyViewName != "")
                {
                    this.UpdateXGridProperty(propertyViewName);
                }
            }
            return 0;
        }
        #endregion
    }
}
