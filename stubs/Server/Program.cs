// Stand-in for CHEAT_CHECKER's own server, which is not to be had: it serves the block database,
// the cheat database, the translations, the settings and the event pictures from a data folder,
// reading the files at each request.
using System.Net;
using System.Text.Json;

namespace Server
{
    public static class StubServer
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://localhost:5050/";
            string data = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "data");
            Start(prefix, data);
            Console.WriteLine($"Serving {data} on {prefix}");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts answering on prefix, with the files of data, until the listener is stopped.
        /// </summary>
        public static HttpListener Start(string prefix, string data)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = await listener.GetContextAsync();
                    }
                    catch (Exception) when (!listener.IsListening)
                    {
                        return;
                    }
                    Answer(context, data);
                }
            });
            return listener;
        }

        private static void Answer(HttpListenerContext context, string data)
        {
            using var response = context.Response;
            if (context.Request.HttpMethod != "GET")
            {
                response.StatusCode = 405;
                return;
            }
            string[] path = context.Request.Url!.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            byte[]? body = path switch
            {
                ["bans", var id] => FindBan(Path.Combine(data, "bans.json"), id),
                ["database"] => File.ReadAllBytes(Path.Combine(data, "database.json")),
                ["translations"] => File.ReadAllBytes(Path.Combine(data, "translations.json")),
                ["settings"] => File.ReadAllBytes(Path.Combine(data, "settings.json")),
                ["events", var name] when File.Exists(Path.Combine(data, "events", Path.GetFileName(name))) => File.ReadAllBytes(Path.Combine(data, "events", Path.GetFileName(name))),
                _ => null
            };
            if (body == null)
            {
                response.StatusCode = 404;
                return;
            }
            response.ContentType = path[0] == "events" ? "application/octet-stream" : "application/json";
            response.OutputStream.Write(body);
        }

        /// <summary>
        /// The entry of the ban list whose Id is id, or null.
        /// </summary>
        private static byte[]? FindBan(string file, string id)
        {
            using var bans = JsonDocument.Parse(File.ReadAllBytes(file));
            foreach (var ban in bans.RootElement.EnumerateArray())
            {
                if (ban.GetProperty("Id").GetString() == id)
                {
                    return JsonSerializer.SerializeToUtf8Bytes(ban);
                }
            }
            return null;
        }
    }
}
