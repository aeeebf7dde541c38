// Stand-in for the Wrench Enterprise client's Nucleus_GateWay.cDocument: the server's document calls.
using Shared;

namespace Nucleus_GateWay
{
    public class cDocument
    {
        Tools oTools = null;

        public cDocument(ref Tools roTools)
        {
            oTools = roTools;
        }
    }
}
