using System.Net.Http;
using System.Text.Json;

namespace Core
{
    public static class Translations
    {
        /// <summary>
        /// 1 English, 2 Russian, 3 Ukrainian, 4 Chinese.
        /// </summary>
        public static int Language = 1;

        /// <summary>
        /// The strings of every language, by language number ("1" to "4") and then by key.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> Strings = new();

        /// <summary>
        /// The string for the current language, else the key itself.
        /// </summary>
        public static string GetTranslationString(string key)
        {
            return Strings.TryGetValue(Language.ToString(), out var strings) && strings.TryGetValue(key, out var text) ? text : key;
        }
    }

    public static class Download_Translations
    {
        /// <summary>
        /// Loads the server's translations of all four languages. Synchronous, because the loader
        /// does not await it; throws on failure.
        /// </summary>
        public static void TranslatFileRequest()
        {
            using var response = Requests.Client.Send(new HttpRequestMessage(HttpMethod.Get, Requests.Server + "translations"));
            response.EnsureSuccessStatusCode();
            Translations.Strings = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, string>>>(response.Content.ReadAsStream())!;
        }
    }
}
