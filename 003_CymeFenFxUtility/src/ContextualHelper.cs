/*
 * Opens a help page for a numeric help ID by formatting the ID into a link and handing it to the
 * shell, and shows a message box instead when the launch fails.
 */
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;

namespace CymeFen.FxUtility
{
    public class ContextualHelper
    {
        public ContextualHelper()
        {

        }
        public static void ShowContextualHelp(int contextualHelpID)
        {
            try
            {
                // The ID is inserted as it is, so an ID of 42 gives a link ending in LinkID=42.
                string url = string.Format("http://help.example/ContextHelpLink/Helplink.aspx?LinkID={0}", contextualHelpID);
                Process.Start(url);
            }
            catch(System.ComponentModel.Win32Exception ex)
            {
                MessageBox.Show("Unable to show the contextual help for SI 5.5. Sorry for the inconvenience.", "Show SI 5.5 Contextual Help", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
