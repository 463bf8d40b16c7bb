/*
 * Static helpers open the app's modal dialogs. Each method creates its dialog inside a using
 * block, sets properties before ShowDialog, waits until the user closes it, then reads any result
 * before the dialog is disposed. SoftBanned and SoftUserBanned fill the same ban dialog and differ
 * by IsUserBan and which fields they set. Standart picks the visible buttons from a mode number
 * and returns the dialog's Result.
 */
using CHEAT_CHECKER.MaterialMessage;
using System.Collections.Generic;
using System.Windows;

namespace CHEAT_CHECKER.MaterialMessage
{
    public sealed class Show
    {
        
        public static void SoftBanned(string reason, string name)
        {
            using (MessageBoxUserBanned dialog = new MessageBoxUserBanned())
            {
                dialog.BannedName = name;
                // With IsUserBan false only BannedName and Reason are filled here; the date and
                // issue fields stay unset.
                dialog.IsUserBan = false;
                dialog.Reason = reason;
                dialog.ShowDialog();
            }
        }

        public static void SoftUserBanned(string reason, string dateStart, string dateEnd, string issue)
        {
            using (MessageBoxUserBanned dialog = new MessageBoxUserBanned())
            {
                // IsUserBan true goes with the date range and issue fields; BannedName is left
                // unset on this path.
                dialog.IsUserBan = true;
                dialog.DateStart = dateStart;
                dialog.DateEnd = dateEnd;
                dialog.Issue = issue;
                dialog.Reason = reason;
                dialog.ShowDialog();
            }
        }
        public static MessageBoxResult Standart(string text, int mode)
        {
            using (MessageBoxShow dialog = new MessageBoxShow())
            {
                // Both buttons start hidden so the mode decides them: 1 shows OK and Cancel, 2
                // shows only BtnOk_2, and any other value, such as 3, leaves BtnOk and BtnCancel
                // hidden and does not touch BtnOk_2.
                dialog.BtnOk.Visibility = Visibility.Hidden;
                dialog.BtnCancel.Visibility = Visibility.Hidden;
                dialog.Message_Text.Text = text;
                if (mode == 1)
                {
                    dialog.BtnOk.Visibility = Visibility.Visible;
                    dialog.BtnCancel.Visibility = Visibility.Visible;
                }
                else if (mode == 2)
                {
                    dialog.BtnOk_2.Visibility = Visibility.Visible;
                }
                dialog.ShowDialog();
                // Result is read after ShowDialog returns but before the using block disposes the
                // dialog.
                return dialog.Result;

            }
        }
        public static SearchOptions.SearchClassOptions SearchOptions()
        {
            using (SearchOptions dialog = new SearchOptions())
            {
                dialog.ShowDialog();
                return dialog.RESULT;
            }
        }
        public static List<string> CheckBlockDB()
        {
            using (MessageBoxCheckBlockDB dialog = new MessageBoxCheckBlockDB())
            {
                dialog.ShowDialog();
                // Returns null once the dialog closes, so callers receive no list from this
                // method.
                return null;
            }
        }
        public static List<string> CheckBlockDBIP(string IP)
        {
            // The IP is handed to the dialog's constructor; as in CheckBlockDB, null is returned
            // after the dialog closes.
            using (MessageBoxCheckBlockIPDB dialog = new MessageBoxCheckBlockIPDB(IP))
            {
                dialog.ShowDialog();
                return null;
            }
        }
    }


}
