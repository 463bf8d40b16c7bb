/*
 * Fetches the server's cheat database as JSON through the shared Requests client, using whatever
 * address Requests.Server holds at the time of the call.
 */
using System.Net.Http;
using System.Net.Http.Json;
using Core.Classes;

namespace Core
{
    public static class Initializing
    {
        /// <summary>
        /// The server's cheat database, or null on any failure.
        /// </summary>
        public static async Task<DatabaseData?> GetDatabaseData()
        {
            try
            {
                return await Requests.Client.GetFromJsonAsync<DatabaseData>(Requests.Server + "database");
            }
            catch (Exception ex)
            {
                // The full exception, stack trace included, goes to the log file before the null
                // return.
                Utilities.SaveLog(nameof(GetDatabaseData), ex.ToString());
                return null;
            }
        }
    }
}
