// Stand-in for the Wrench Enterprise client's Shared.Manager: reads the client's XML configuration file
// (WrenchConfig.xml: <WrenchConfig><SECTION><KEY>value</KEY></SECTION></WrenchConfig>).
using System;
using System.IO;
using System.Xml;

namespace Shared
{
    public class Manager
    {
        /// <summary>
        /// Reads one key of one section: 1 when found, -1 with the reason otherwise.
        /// </summary>
        public static int ReadData(string sSection, string sKey, ref string rsValue, string sPath, ref string rsErr)
        {
            try
            {
                XmlDocument oDoc = new XmlDocument();
                using (FileStream oStream = File.OpenRead(sPath))
                    oDoc.Load(oStream);
                XmlNode oNode = oDoc.DocumentElement.SelectSingleNode(sSection + "/" + sKey);
                if (oNode == null)
                {
                    rsErr = "Key " + sSection + "/" + sKey + " is not in " + sPath;
                    return -1;
                }
                rsValue = oNode.InnerText;
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                return -1;
            }
        }
    }
}
