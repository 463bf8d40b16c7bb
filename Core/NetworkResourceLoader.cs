using System.IO;
using System.Net.Http;

namespace Core
{
    public static class NetworkResourceLoader
    {
        private static string? eventPath;

        /// <summary>
        /// Reports each stage to progress and waits for it, so a stage can rely on the ones
        /// before it. The event picture is fetched after stage 84, when the settings are in.
        /// </summary>
        public static async Task LoadResourcesAsync(Func<int, Task> progress)
        {
            foreach (int stage in new[] { 0, 30, 55, 60, 76, 84 })
            {
                await progress(stage);
            }

            eventPath = null;
            if (Download_SettingsFiles.Settings.TryGetValue("Event", out var name) && name != "")
            {
                string path = Path.Combine(Cheat_checker_Cache_reducer.Cache.Folder, name);
                await File.WriteAllBytesAsync(path, await Requests.Client.GetByteArrayAsync(Requests.Server + "events/" + Uri.EscapeDataString(name)));
                eventPath = path;
            }

            await progress(95);
            await progress(100);
        }

        /// <summary>
        /// The event picture's path, or null when the settings name none.
        /// </summary>
        public static string? Load_Events()
        {
            return eventPath;
        }
    }
}
