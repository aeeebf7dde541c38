using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace WrenchoutLookAddIn.Tests
{
    /// <summary>
    /// Answers the windows a call opens the way a user would: a WinForms timer, started before the call,
    /// finds the open form and hands it to the answer, on the form's own thread.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// The timers are kept here so CloseAll can stop the ones that never found a window.
        /// </summary>
        static readonly List<Timer> lTimers = new List<Timer>();

        public static void WhenShown<T>(Action<T> answer, Func<T, bool> match = null) where T : Form
        {
            // A WinForms timer ticks on the UI thread, and a modal window's own message loop keeps
            // it ticking while the call under test is blocked.
            Timer oTimer = new Timer { Interval = 50 };
            lTimers.Add(oTimer);
            // After 20 seconds without a match the timer stops and no answer is given.
            DateTime dEnd = DateTime.Now.AddSeconds(20);
            oTimer.Tick += (s, e) =>
            {
                // Closed forms can still be listed for a moment, so only visible, undisposed forms
                // are taken.
                T oForm = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && !f.IsDisposed && (match == null || match(f)));
                if (oForm == null && DateTime.Now < dEnd)
                    return;
                oTimer.Stop();
                if (oForm != null)
                    oForm.Invoke(new Action(() => answer(oForm)));
            };
            oTimer.Start();
        }

        /// <summary>
        /// Logs in through the next login window with the name and password given, then does what is given with the window.
        /// </summary>
        public static void WhenLogin(string sLoginName, string sPassword, Action<Utilities.frmLogin> then = null)
        {
            WhenShown<Utilities.frmLogin>(f =>
            {
                Field<TextBox>(f, "txtLoginName").Text = sLoginName;
                Field<TextBox>(f, "txtPassword").Text = sPassword;
                Field<Button>(f, "btnLogin").PerformClick();
                then?.Invoke(f);
            });
        }

        /// <summary>
        /// Records the text of the next message box, closes it, then does what is given.
        /// </summary>
        public static void WhenMessage(List<string> lMessages, Action then = null)
        {
            // The message box form is matched by its type name, because its class is not public.
            WhenShown<Form>(f => { lMessages.Add(MessageText(f)); f.Close(); then?.Invoke(); }, f => f.GetType().Name == "MessageBoxForm");
        }

        public static string MessageText(Form oMessageBox)
        {
            // A renamed field makes GetField return null, and this throws NullReferenceException.
            return (string)oMessageBox.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oMessageBox);
        }

        public static T Field<T>(object oObject, string sName)
        {
            // Controls are private fields of the form, so they are read by reflection.
            return (T)oObject.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oObject);
        }

        /// <summary>
        /// Closes the windows left open and stops the answers that found none.
        /// </summary>
        public static void CloseAll()
        {
            // The timers are stopped first, so no tick can answer a form while it is being
            // disposed.
            lTimers.ForEach(t => t.Stop());
            lTimers.Clear();
            // The list is copied because disposing a form removes it from OpenForms, which would
            // break the loop.
            foreach (Form oForm in Application.OpenForms.Cast<Form>().ToList())
                oForm.Invoke(new Action(oForm.Dispose));
        }
    }
}
