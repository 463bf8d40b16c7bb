using CHEAT_CHECKER.Properties;
using Core;

namespace CHEAT_CHECKER
{
    public static class SettingsShell
    {
        /// <summary>
        /// On the first launch of a version, the settings saved by the previous version are carried
        /// over.
        /// </summary>
        public static void StartUpCick()
        {
            if (Settings.Default.FirstLaunch)
            {
                Settings.Default.Upgrade();
                Settings.Default.FirstLaunch = false;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// The saved language becomes the language of the translations loaded before it.
        /// </summary>
        public static void TriggerSettingsActive()
        {
            Translations.Language = Settings.Default.AppLanguage;
        }
    }
}
