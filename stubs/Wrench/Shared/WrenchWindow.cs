// Stand-in base for the Wrench Enterprise client's windows: a plain form that shows its title and the ids
// it was opened with.
using System.Windows.Forms;

namespace Shared
{
    public class WrenchWindow : Form
    {
        protected Tools oTools = null;
        protected Label lblDetails = new Label();

        public WrenchWindow()
        {
            lblDetails.Dock = DockStyle.Fill;
            Controls.Add(lblDetails);
        }

        public WrenchWindow(ref Tools roTools, string sTitle) : this()
        {
            oTools = roTools;
            Text = sTitle;
            lblDetails.Text = sTitle;
        }

        /// <summary>
        /// The ids the window was opened with, as shown in it.
        /// </summary>
        public string Details
        {
            get { return lblDetails.Text; }
        }

        protected void ShowIds(params object[] oaNamesAndValues)
        {
            string sText = Text;
            for (int i = 0; i + 1 < oaNamesAndValues.Length; i += 2)
                sText += "\r\n" + oaNamesAndValues[i] + ": " + oaNamesAndValues[i + 1];
            lblDetails.Text = sText;
        }
    }
}
