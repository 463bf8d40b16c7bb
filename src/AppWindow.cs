namespace CHEAT_CHECKER
{
    /// <summary>
    /// The notice shown at start-up when this user is banned.
    /// </summary>
    public class AppWindow : MaterialMessage.MessageBoxUserBanned
    {
        public AppWindow(string issue, string dateStart, string dateEnd, string reason)
        {
            IsUserBan = true;
            Issue = issue;
            DateStart = dateStart;
            DateEnd = dateEnd;
            Reason = reason;
        }
    }
}
