/*
 * Wraps MessageBox.Show in fixed shapes: a warning, an error from text or an exception, a list of
 * errors, an error shown at desktop level, and a yes/no confirmation. Each has a Russian caption
 * set in code. All of them are static and block until the box is closed, and only the confirmation
 * returns the button pressed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AK.WinForms.Messages
{
    public static class MsgBoxHelper
    {
        public static void MsgExclam(string text)
        {
            MessageBox.Show(text, "Внимание", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        public static void MsgErr(string text)
        {
            MessageBox.Show(text, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// An extension method, so a caught exception can call ex.MsgErr(). Only Message is shown,
        /// not the type or the stack.
        /// </summary>
        public static void MsgErr(this Exception ex)
        {
            MsgErr(ex.Message);
        }

        /// <summary>
        /// One message with a line per error.
        /// </summary>
        public static void MsgErr(IEnumerable<Exception> errors, string caption)
        {
            // The errors are enumerated once, and an empty sequence shows an empty box.
            MessageBox.Show(string.Join(Environment.NewLine, errors.Select(e => e.Message)), caption,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Shown above every window, for errors raised while no window of the program is active.
        /// </summary>
        public static void MsgErrOnTop(Exception ex)
        {
            MessageBox.Show(ex.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Error,
                MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
        }

        public static DialogResult QuestionAreYouReallyYesNo(string whatToDo)
        {
            // whatToDo is placed into the question sentence as it is. The caller compares the
            // result with DialogResult.Yes.
            return MessageBox.Show(string.Format("Вы действительно хотите {0}?", whatToDo), "Подтверждение",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
