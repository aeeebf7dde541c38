// Stand-in for the Wrench Enterprise client's Shared helpers that the add-in uses: the open-window registry
// (UIOperations), the look-up cache (read from the stand-in server) and the return types.
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Shared
{
    public class UIOperations
    {
        public enum ExpViewOprTypes
        {
            eMakeCacheDirty = 0
        }

        /// <summary>
        /// The open window with this title, or null.
        /// </summary>
        public Form GetExistingFormObject(string sText)
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == sText && !f.IsDisposed);
        }

        /// <summary>
        /// Brings the open window with this title to the front: 1 when there is one, 0 when not.
        /// </summary>
        public int ShowExistingForm(string sText)
        {
            Form oForm = GetExistingFormObject(sText);
            if (oForm == null)
                return 0;
            oForm.BringToFront();
            return 1;
        }

        /// <summary>
        /// Closes the open window with this title.
        /// </summary>
        public void DisposeExistingTransForm(string sText)
        {
            Form oForm = GetExistingFormObject(sText);
            if (oForm != null)
                oForm.Dispose();
        }

        /// <summary>
        /// The client registers a window it loads; bLoad tells whether it may be shown.
        /// </summary>
        public static void Load(string sText, Form oForm, ref bool rbLoad)
        {
            rbLoad = true;
        }

        public static void ExplorerViewOperations(ExpViewOprTypes eOperation)
        {
        }
    }

    public class CacheManager
    {
        Tools oTools = null;

        public CacheManager(ref Tools roTools)
        {
            oTools = roTools;
        }

        /// <summary>
        /// A look-up table of the server, by its name.
        /// </summary>
        public int GetFromCache(string sName, ref DataSet roDs, ref string rsErr)
        {
            roDs = new DataSet();
            return oTools.GetData(oTools.Native, new string[] { "*,SELECT * FROM " + sName }, ref roDs, ref rsErr);
        }
    }

    public class FunctionReturn
    {
        public enum Result
        {
            eSUCCESS = 1,
            eFAILED = 0,
            eERROR = -1
        }

        public Result FunctionResult { get; set; } = Result.eSUCCESS;
        public string Message { get; set; } = string.Empty;
    }

    public class CReturn
    {
        public enum RETRUNCODE
        {
            FAIL = 0,
            SUCCESS = 1
        }
    }

    public class CAppGlobaliser
    {
        public enum Modules
        {
            DOC = 1
        }
    }

    public class Nucleus_Workflow
    {
        public enum WF_ROUTE_SUB_TYPES
        {
            eMULTIFUNCTIONAL = 1
        }
    }
}
