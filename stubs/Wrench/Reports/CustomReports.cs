// Stand-in for the Wrench Enterprise client's custom-report windows: plain windows.
using System.Data;
using Shared;

namespace Reports.CustomReports
{
    public class frmExportTemplate : WrenchWindow
    {
        public frmExportTemplate(ref Tools roTools, int iObjectType) : base(ref roTools, "Export Template")
        {
            ShowIds("Object type", iObjectType);
        }
    }

    public class frmGenerateTemplate : WrenchWindow
    {
        public bool bOk { get; set; }
        public DataSet oDsTemplateFiels { get; set; } = new DataSet();
        public bool bChooseCols { get; set; }
        public bool bBasic { get; set; }
        public string sFilePath { get; set; }

        public frmGenerateTemplate(ref Tools roTools, int iObjectType) : base(ref roTools, "Generate Template")
        {
            ShowIds("Object type", iObjectType);
        }
    }
}
