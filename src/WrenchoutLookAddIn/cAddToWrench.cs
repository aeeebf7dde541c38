/*
 * Gets the add-in a working connection to the document server for a menu click. A caller sets
 * ClickedMenuItem, directly or through the constructor, along with CLientDllPath and, optionally,
 * ToolsObject and ConnectionObject, and then calls ProcessMenuClick. ProcessMenuClick only
 * initialises the connection and performs no further action. InitialiseTools either keeps the
 * injected objects or creates and connects a new pair, which it writes back through the
 * properties.
 */
using System;

using System.IO;
using System.Windows.Forms;
using Shared;
using WBizLogics;
using Document;

namespace WrenchoutLookAddIn
{
    public class cAddToWrench
    {
        #region Data Members
        Shared.Tools oTools = null;
        cWrenchConnection oConnection = null;
        string sLoginName = string.Empty;

        public int ClickedMenuItem { get; set; }

        public Object ToolsObject
        {
            get
            {
                return this.oTools;
            }
            set
            {
                // The setter casts, so a value of any other type throws InvalidCastException.
                this.oTools = (Shared.Tools)value;
            }
        }

        public Object ConnectionObject
        {
            get
            {
                return this.oConnection;
            }
            set
            {
                this.oConnection = (cWrenchConnection)value;
            }
        }

        public string CLientDllPath { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Default Ctor
        /// </summary>
        public cAddToWrench()
        {
        }

        public cAddToWrench(int iMenuClicked)
        {
            ClickedMenuItem = iMenuClicked;
        }

        #endregion

        #region Methods

        /// <summary>
        /// This will control the navigation function based on the menu clicked
        /// </summary>
        public void ProcessMenuClick()
        {
            string sError = string.Empty;
            try
            {
                Writelog("\r\n\r\n=====================" + System.DateTime.Now.ToString() + "=====================");
                Writelog("Enter ProcessMenuClick()");

                // A negative menu item skips initialisation entirely; any other value only
                // connects.
                if (ClickedMenuItem >= 0)
                {
                    #region Create Tools Object

                    if (!InitialiseTools(ref sError))
                    {
                        MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    #endregion
                }
            }
            catch (Exception ex)
            {
                Writelog("ProcessMenuClick() :" + ex.Message);
            }
        }


        /// <summary>
        /// This will Initialise the shared Tools and Connection object
        /// </summary>
        private bool InitialiseTools(ref string sError)
        {
            bool blnReturn = false;

            try
            {
                if (ToolsObject != null)
                {
                    oTools = (Shared.Tools)ToolsObject;
                    oConnection = (cWrenchConnection)ConnectionObject;
                    blnReturn = true;
                }

                // Rebuilds both objects when either is missing or the connection reports a failed
                // initialisation; the result then depends only on ConnectToWrenchSrv returning
                // greater than zero.
                if (ToolsObject == null || ConnectionObject == null || (ConnectionObject != null && ((cWrenchConnection)ConnectionObject).InilializationSuccess == false))
                {
                    blnReturn = false;
                    oTools = new Shared.Tools();
                    // Shows the client DLL path in a message box before each new connection
                    // attempt.
                    MessageBox.Show("Application Domain :" + CLientDllPath);
                    oConnection = new cWrenchConnection(ref oTools);
                    oConnection.sConfigPath = CLientDllPath;
                    if (oConnection.ConnectToWrenchSrv(ref sError) > 0)
                    {
                        ToolsObject = oTools;
                        ConnectionObject = oConnection;
                        blnReturn = true;
                    }
                }
            }
            catch (Exception ex)
            {
                sError = ex.Message;
            }
            return blnReturn;
        }

        /// <summary>
        /// This will write the Log into Log_Gotoobject.txt in the application folder
        /// </summary>
        private void Writelog(string sMsg)
        {
            try
            {
                // Appends the raw message with only a leading newline, to the application folder's
                // log alone.
                System.IO.File.AppendAllText(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Log_Gotoobject.txt"), "\r\n" + sMsg);
            }
            catch { }
        }
        #endregion
    }
}
