/*
 * Lets a property grid edit a PmCANInterfaceSelection by dropping down the interface selection
 * wizard page under the entry. The page changes the selection object itself, so the editor hands
 * back the same value it was given.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

using torneTec.PlatformObjects.CAN;

namespace torneTec.PlatformObjects.UITypeEditors
{
    /// <summary>
    /// Property grid editor that chooses the CAN interface in a drop-down interface selection page.
    /// </summary>
    public class DSCANInterfaceSelectionTypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // DropDown makes the grid show an arrow button that calls EditValue.
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            PmCANInterfaceSelection selection = value as PmCANInterfaceSelection;
            // With no editor service, or with a value of another type, nothing is shown and the
            // value comes back unchanged.
            if (editorService != null && selection != null)
            {
                // DropDownControl shows the page and returns once the drop-down closes.
                editorService.DropDownControl(new DSCANInterfaceSelectionWizardPage(selection));
            }
            return value;
        }
    }
}
