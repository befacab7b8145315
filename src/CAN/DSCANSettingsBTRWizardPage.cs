/*
 * Lays out two labelled hexadecimal spin boxes, one row each for BTR0 and BTR1, seeded from the
 * given BTRPropertiesData. Every change is written back through that object, which also sets the
 * same register on the CAN settings. The values are copied once, so later changes to the settings
 * do not show on an existing page.
 */
using System;
using System.Windows.Forms;

namespace torneTec.PlatformObjects.CAN
{
    /// <summary>
    /// Wizard page that edits the bus timing registers BTR0 and BTR1 as hexadecimal values.
    /// </summary>
    public class DSCANSettingsBTRWizardPage : UserControl
    {
        private NumericUpDown m_BTR0;
        private NumericUpDown m_BTR1;

        public DSCANSettingsBTRWizardPage(BTRPropertiesData data)
        {
            m_BTR0 = AddRegister("BTR0", data.BTR0, 0);
            m_BTR1 = AddRegister("BTR1", data.BTR1, 1);
            // The handlers are attached after the initial values, so seeding writes nothing back.
            // The byte casts cannot overflow, because each box ranges from 0 to 0xFF.
            m_BTR0.ValueChanged += delegate { data.BTR0 = (byte)m_BTR0.Value; };
            m_BTR1.ValueChanged += delegate { data.BTR1 = (byte)m_BTR1.Value; };
        }

        private NumericUpDown AddRegister(string name, byte value, int row)
        {
            Label label = new Label();
            label.Text = name;
            // Rows sit 30 pixels apart: for row 0 the label is at y 12 and the box at 10, for row
            // 1 at 42 and 40.
            label.SetBounds(8, 12 + row * 30, 50, 20);

            NumericUpDown register = new NumericUpDown();
            // The name is the key by which Controls["BTR0"] finds this box.
            register.Name = name;
            register.Hexadecimal = true;
            register.Maximum = 0xFF;
            register.Value = value;
            register.SetBounds(60, 10 + row * 30, 60, 20);

            Controls.Add(label);
            Controls.Add(register);
            return register;
        }
    }
}
