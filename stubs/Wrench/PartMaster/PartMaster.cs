// Stand-in for the Wrench Enterprise client's PartMaster windows: plain windows showing the ids they were
// opened with; the part search gives back the part the user picks from PART_MASTER.
using System.Data;
using Shared;

namespace PartMaster
{
    public class frmPartDetails : WrenchWindow
    {
        public int CalledFrom { get; set; }
        public int LockEdit { get; set; }

        public frmPartDetails(int iPartId, ref Tools roTools) : base(ref roTools, "Part Details")
        {
            ShowIds("Part ID", iPartId);
        }
    }

    public class frmPartSearch : PickWindow
    {
        public DataSet PropDsSearchResults { get { return coDsPicked; } }

        public frmPartSearch(ref Tools roTools, int iCalledFrom, string sFilter) : base(ref roTools, "Part Search", "*,SELECT PART_ID, PART_NO FROM PART_MASTER")
        {
        }
    }
}
