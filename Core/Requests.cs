using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text;
using Core.Classes;

namespace Core
{
    public static class Requests
    {
        public static string Server = Environment.GetEnvironmentVariable("CHEAT_CHECKER_SERVER") ?? "http://localhost:5050/";
        public static readonly HttpClient Client = new();
        public static readonly string HWID = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + Environment.UserName + Environment.ProcessorCount)));

        /// <summary>
        /// After HWIDRequest: empty when there is no ban, else {Name, DateStart, DateEnd, Reason}.
        /// </summary>
        public static object?[] status_connection = Array.Empty<object>();

        /// <summary>
        /// The ban that the server's block database holds for an id (a HWID or an IP), or null.
        /// </summary>
        public static async Task<Ban?> BlockDBRequest(string id)
        {
            using var response = await Client.GetAsync(Server + "bans/" + Uri.EscapeDataString(id));
            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                return null;
            }
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadFromJsonAsync<Ban>();
        }

        /// <summary>
        /// False when this machine is banned. An unreachable server lets the start go on: the
        /// resource loader then fails on the same server.
        /// </summary>
        public static async Task<bool> HWIDRequest()
        {
            try
            {
                var ban = await BlockDBRequest(HWID);
                status_connection = ban == null ? Array.Empty<object>() : new object?[] { ban.Name, ban.DateStart, ban.DateEnd, ban.Reason };
                return ban == null;
            }
            catch (HttpRequestException ex)
            {
                Utilities.SaveLog(nameof(HWIDRequest), ex.ToString());
                return true;
            }
        }
    }
}
