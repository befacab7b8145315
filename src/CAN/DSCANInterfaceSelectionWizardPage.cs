/*
 * Lists the plugged CAN channels in a list box that fills the page and keeps the selection
 * object's current choice in step with the highlighted row. The channels are read once, in the
 * constructor, so channels plugged later appear only on a newly built page.
 */
using System;
using System.Windows.Forms;

namespace torneTec.PlatformObjects.CAN
{
    /// <summary>
    /// Wizard page that lists the available CAN interfaces; the chosen row becomes the current
    /// selection.
    /// </summary>
    public class DSCANInterfaceSelectionWizardPage : UserControl
    {
        private PmCANInterfaceSelection m_Selection;
        private ListBox m_Channels = new ListBox();

        public DSCANInterfaceSelectionWizardPage(PmCANInterfaceSelection selection)
        {
            m_Selection = selection;
            // Refreshing first means the list holds the channels plugged now, and a choice that
            // was unplugged is already null.
            m_Selection.UpdateAvailableChannelsAndCurrentSelection();

            m_Channels.Dock = DockStyle.Fill;
            m_Channels.Items.AddRange(m_Selection.AvailableChannels);
            // This is set before the handler is attached, so showing the stored choice does not
            // write it back; a null choice leaves no row highlighted.
            m_Channels.SelectedItem = m_Selection.CurrentSelection;
            m_Channels.SelectedIndexChanged += new EventHandler(OnChannelSelected);
            Controls.Add(m_Channels);
        }

        private void OnChannelSelected(object sender, EventArgs e)
        {
            // When the highlight is cleared, SelectedItem is null, and so is the stored choice.
            m_Selection.CurrentSelection = (string)m_Channels.SelectedItem;
        }
    }
}
