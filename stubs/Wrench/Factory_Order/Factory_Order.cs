// Stand-in for the Wrench Enterprise client's factory-order search: lists FO_HDR and gives back the pick.
using System.Data;
using Shared;

namespace Factory_Order
{
    public class frmSearchFO : PickWindow
    {
        public DataSet coDsSearchResults { get { return coDsPicked; } }

        public frmSearchFO(ref Tools roTools) : base(ref roTools, "Factory Order Search", "*,SELECT FO_ID, FO_NO FROM FO_HDR")
        {
        }
    }
}
