namespace WrenchoutLookAddIn
{
    /// <summary>
    /// Contains the Datatransfer functions
    /// </summary>
    public class cDatatransfer
    {
        /// <summary>
        /// Starts false, so CanContinue reports false until a caller sets it.
        /// </summary>
        bool bContinue = false;

        /// <summary>
        /// Default Ctor
        /// </summary>
        public cDatatransfer()
        {
        }

        /// <summary>
        /// The Property for checking the Datatransfer file
        /// </summary>
        public bool CanContinue
        {
            get
            {
                return bContinue;
            }
            // Only callers change the flag; this class never does.
            set
            {
                bContinue = value;
            }
        }

    }
}
