using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using torneTec.PlatformObjects;

namespace torneTec.PlatformObjects.InterfaceSelection
{
  /// <summary>
  /// Can be used to create a type editor for the interface selection.
  /// </summary>
  public class FlexRayInterfaceSelectionTypeEditor : System.Drawing.Design.UITypeEditor
  {
    private DeviceExtensionBase m_Device = null;

    public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
    {

      // The device is the edited object itself, or the first platform of the object array the grid
      // hands when it edits several objects at once; an earlier edit's device never answers.
      m_Device = context.Instance as DeviceExtensionBase;
      object[] p = context.Instance as object[];

      if (p != null)
      {
        foreach (object o in p)
        {
          if (o is DeviceExtensionBase)
          {
            m_Device = o as DeviceExtensionBase;
            break;
          }
        }
      }

      // The dialog edits the selection object in place, so the same value is returned.
      FlexRayInterfaceSelectionDialog interfaceSelUI = new FlexRayInterfaceSelectionDialog(value as PmFlexRayInterfaceSelection);
      interfaceSelUI.HelpRequested += new HelpEventHandler(OnHelpRequested);
      interfaceSelUI.ShowDialog();

      // A new delegate for the same method removes the earlier subscription, so the dialog does
      // not keep this editor alive.
      interfaceSelUI.HelpRequested -= new HelpEventHandler(OnHelpRequested);
      interfaceSelUI.Dispose();
      return value;
    }

    public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
    {
      return UITypeEditorEditStyle.Modal;
    }

    private void OnHelpRequested(object sender, HelpEventArgs e)
    {
      if (m_Device != null)
      {
        System.IntPtr hwnd = System.IntPtr.Zero;
        System.Windows.Forms.Form form = sender as System.Windows.Forms.Form;
        if (form != null)
        {
          hwnd = form.Handle;
        }
        // Only HelpIdEventArgs carries a help id; plain help requests are left unhandled for
        // default processing.
        HelpIdEventArgs args = e as HelpIdEventArgs;
        if (args != null)
        {
          m_Device.DisplayHelpMessage(String.Empty, args.HelpId, hwnd);
          args.Handled = true;
        }
        else
        {
          e.Handled = false;
        }
      }
    }
  }
}
