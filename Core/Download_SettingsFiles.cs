using System.Net.Http;
using System.Net.Http.Json;

namespace Core
{
    public static class Download_SettingsFiles
    {
        public static Dictionary<string, string> Settings = new();

        /// <summary>
        /// Loads the server's settings; throws on failure.
        /// </summary>
        public static async Task FileRequest()
        {
            Settings = (await Requests.Client.GetFromJsonAsync<Dictionary<string, string>>(Requests.Server + "settings"))!;
        }
    }
}
