namespace torneTec.PlatformObjects.CAN
{
    /// <summary>
    /// The bus timing values that the bus timing wizard page edits; each change is passed on to the
    /// CAN settings.
    /// </summary>
    public class BTRPropertiesData
    {
        private PmCANSettings m_Settings;
        private byte m_BTR0;
        private byte m_BTR1;

        public BTRPropertiesData(PmCANSettings settings, byte btr0, byte btr1)
        {
            m_Settings = settings;
            m_BTR0 = btr0;
            m_BTR1 = btr1;
        }

        public byte BTR0
        {
            get
            {
                return m_BTR0;
            }
            set
            {
                m_BTR0 = value;
                m_Settings.BTR0 = value;
            }
        }

        public byte BTR1
        {
            get
            {
                return m_BTR1;
            }
            set
            {
                m_BTR1 = value;
                m_Settings.BTR1 = value;
            }
        }
    }
}
