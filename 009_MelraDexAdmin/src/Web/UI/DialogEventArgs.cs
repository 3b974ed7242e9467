/*
 * Event data carrying a dialog's result, a message and whether the dialog should close. All three
 * are set only in the constructor and exposed read-only, so handlers cannot change them.
 */
using System;

namespace MelraDex.Admin.Web.UI
{
    public class DialogEventArgs : EventArgs
    {
        private string _message;
        private DialogEventResult _result;
        private bool _closeDialog;

        public string Message
        {
            get { return _message; }
        }
        public DialogEventResult Result
        {
            get { return _result; }
        }

        public bool CloseDialog
        {
            get { return _closeDialog; }
        }

        public DialogEventArgs(DialogEventResult result, string message, bool closeDialog)
        {
            _result = result;
            _message = message;
            _closeDialog = closeDialog;
        }
    }
}
