// Stand-in for the Wrench Enterprise client's Document.DocumentTools: document operations on the stand-in server.
using Shared;

namespace Document
{
    public class DocumentTools
    {
        Tools oTools = null;

        public DocumentTools(ref Tools roTools)
        {
            oTools = roTools;
        }
    }
}
