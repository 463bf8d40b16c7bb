/*
 * Exercises start-up against the stub server: the HWID ban check, the staged resource loader with
 * settings, translations and the event picture, and how each piece behaves once the server is
 * unreachable. Tests share static state, so the constructor resets the server address and
 * language, and tests that edit served files restore them in finally blocks.
 */
using System.Net.Http;
using Core;

namespace CHEAT_CHECKER.Tests
{
    /// <summary>
    /// The start-up path as Startup joins it: the ban check, then the resource loader's stages.
    /// </summary>
    public class StartupTests
    {
        public StartupTests()
        {
            TestServer.Use();
            // One test switches Language to 2, so each test starts back at English.
            Translations.Language = 1;
        }

        /// <summary>
        /// What Startup does at each stage, less the window work.
        /// </summary>
        private static async Task RunLoader(List<int> stages, List<string?> eventAtStage)
        {
            // Empties the cache so an event picture from an earlier run cannot pass for a fresh
            // download.
            Cheat_checker_Cache_reducer.Cache.init();
            await NetworkResourceLoader.LoadResourcesAsync(async stage =>
            {
                stages.Add(stage);
                switch (stage)
                {
                    // Settings are loaded here so the loader finds the Event name once stage 84
                    // returns.
                    case 30:
                        await Download_SettingsFiles.FileRequest();
                        break;
                    case 55:
                        Download_Translations.TranslatFileRequest();
                        break;
                    case 60:
                        new Eac_Ghost().Ghost_Run();
                        break;
                    // By stage 95 the loader has set or cleared the event path, so this records
                    // its final value.
                    case 95:
                        eventAtStage.Add(NetworkResourceLoader.Load_Events());
                        break;
                }
            });
        }

        [Fact]
        public async Task BanCheckAnswersForThisMachineAndForAnIp()
        {
            var bans = Path.Combine(TestServer.Data, "bans.json");
            var original = File.ReadAllText(bans);
            try
            {
                // The copied ban list has no entry for this machine's HWID, so the check passes
                // and leaves an empty status.
                Assert.True(await Requests.HWIDRequest());
                Assert.Empty(Requests.status_connection);

                // The stub server rereads bans.json on each request, so a ban keyed by this HWID
                // takes effect at once.
                File.WriteAllText(bans, $"[{{\"Id\": \"{Requests.HWID}\", \"Name\": \"Admin\", \"DateStart\": \"2026-12-01\", \"DateEnd\": \"2027-12-01\", \"Reason\": \"Cheats\"}}]");
                Assert.False(await Requests.HWIDRequest());
                Assert.Equal(new object?[] { "Admin", "2026-12-01", "2027-12-01", "Cheats" }, Requests.status_connection);

                // A ban without dates leaves them null, which sends Startup to the SoftBanned notice.
                File.WriteAllText(bans, $"[{{\"Id\": \"{Requests.HWID}\", \"Name\": \"This copy\", \"Reason\": \"Withdrawn\"}}]");
                Assert.False(await Requests.HWIDRequest());
                Assert.Equal(new object?[] { "This copy", null, null, "Withdrawn" }, Requests.status_connection);
            }
            finally
            {
                File.WriteAllText(bans, original);
            }

            var ipBan = await Requests.BlockDBRequest("203.0.113.7");
            Assert.Equal(("Moderator", "2027-01-01", "Cheat seller"), (ipBan?.Name, ipBan?.DateEnd, ipBan?.Reason));
            Assert.Null(await Requests.BlockDBRequest("198.51.100.1"));
        }

        [Fact]
        public async Task LoaderRunsTheStagesInOrderAndLoadsSettingsTranslationsAndTheEvent()
        {
            var stages = new List<int>();
            var eventAtStage = new List<string?>();
            await RunLoader(stages, eventAtStage);

            Assert.Equal(new[] { 0, 30, 55, 60, 76, 84, 95, 100 }, stages);
            Assert.Equal("#FF1E1E1E", Download_SettingsFiles.Settings["Background"]);
            Assert.Equal("Loading", Translations.GetTranslationString("Loading"));
            // Changing Language picks another inner dictionary without reloading anything.
            Translations.Language = 2;
            Assert.Equal("Загрузка", Translations.GetTranslationString("Loading"));
            Assert.Equal("NoSuchKey", Translations.GetTranslationString("NoSuchKey"));
            // Exactly one value is recorded, at stage 95: the cached file named by the Event
            // setting, byte-identical to the served picture.
            var picture = Assert.Single(eventAtStage);
            Assert.Equal(Path.Combine(Cheat_checker_Cache_reducer.Cache.Folder, "event.png"), picture);
            Assert.Equal(File.ReadAllBytes(Path.Combine(TestServer.Data, "events", "event.png")), File.ReadAllBytes(picture!));
        }

        [Fact]
        public async Task LoaderWithoutAnEventGivesNoPicture()
        {
            var settings = Path.Combine(TestServer.Data, "settings.json");
            var original = File.ReadAllText(settings);
            // Without an Event key the loader skips the download and records null.
            File.WriteAllText(settings, "{\"Background\": \"#FF000000\"}");
            try
            {
                var eventAtStage = new List<string?>();
                await RunLoader(new List<int>(), eventAtStage);
                Assert.Equal(new string?[] { null }, eventAtStage);
            }
            finally
            {
                File.WriteAllText(settings, original);
            }
        }

        [Fact]
        public async Task ServerDownKeepsTheDatabaseLetsTheBanCheckPassAndFailsTheLoader()
        {
            await CheatDatabase.LoadDatabases();
            var names = CheatDatabase.database_names;
            // Nothing answers on port 1, so each request fails with HttpRequestException.
            Requests.Server = "http://localhost:1/";

            Assert.Null(await Initializing.GetDatabaseData());
            await CheatDatabase.LoadDatabases();
            // A failed reload keeps the earlier names list, the very same instance, rather than
            // clearing it.
            Assert.Same(names, CheatDatabase.database_names);
            Assert.NotEmpty(names);

            // Only the ban check swallows the connection error and lets start-up go on; the direct
            // lookups and the loader throw.
            Assert.True(await Requests.HWIDRequest());
            await Assert.ThrowsAsync<HttpRequestException>(() => Requests.BlockDBRequest("203.0.113.7"));
            await Assert.ThrowsAsync<HttpRequestException>(Download_SettingsFiles.FileRequest);
            Assert.Throws<HttpRequestException>(Download_Translations.TranslatFileRequest);
            await Assert.ThrowsAsync<HttpRequestException>(() => RunLoader(new List<int>(), new List<string?>()));
        }
    }
}
