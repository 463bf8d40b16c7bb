/*
 * Tests the cheat database against the stub server's data: matching a single file by name,
 * extension and certificate signer, and folder scans whose two flags add signature matches and
 * hidden files. Each test works in its own temporary folder, which Dispose deletes.
 */
namespace CHEAT_CHECKER.Tests
{
    public class DatabaseTests : IDisposable
    {
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;

        public DatabaseTests()
        {
            TestServer.Use();
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private FileInfo Write(string name)
        {
            var path = Path.Combine(folder, name);
            File.WriteAllText(path, "data");
            return new FileInfo(path);
        }

        [Fact]
        public async Task LoadedDatabaseMatchesByNameExtensionAndSignature()
        {
            await CheatDatabase.LoadDatabases();

            // Name matching ignores case and finds the name inside a longer file name:
            // "My_AIMBOT_v2.exe" gives "aimbot".
            Assert.Equal("aimbot", CheatDatabase.GetCheatInfo_Name(Write("My_AIMBOT_v2.exe")));
            // Extensions also match regardless of case and come back with their dot.
            Assert.Equal(".ct", CheatDatabase.GetCheatInfo_Extension(Write("table.CT")));
            Assert.Null(CheatDatabase.GetCheatInfo_Name(Write("notes.txt")));
            Assert.Null(CheatDatabase.GetCheatInfo_Extension(Write("notes.txt")));

            // Only the signer's common name is looked up: "Aimbot Labs" maps to the cheat "AimLab
            // Loader", and "Honest Software" maps to nothing.
            TestServer.WriteCertificate(Path.Combine(folder, "signed.exe"), "Aimbot Labs");
            TestServer.WriteCertificate(Path.Combine(folder, "other.exe"), "Honest Software");
            Assert.Equal("AimLab Loader", CheatDatabase.GetCheatInfo_Signature(new FileInfo(Path.Combine(folder, "signed.exe")))?.CheatName);
            Assert.Null(CheatDatabase.GetCheatInfo_Signature(new FileInfo(Path.Combine(folder, "other.exe"))));
            // An unsigned file is no match, not an error.
            Assert.Null(CheatDatabase.GetCheatInfo_Signature(Write("unsigned.exe")));
        }

        [Fact]
        public async Task ScanFindsSignaturesAndHiddenFilesOnlyWhenAsked()
        {
            await CheatDatabase.LoadDatabases();
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            Write(Path.Combine("sub", "wallhack.exe"));
            Write("script.ahk");
            Write("clean.txt");
            TestServer.WriteCertificate(Path.Combine(folder, "vendor.dll"), "Cheat Vendor Ltd");
            var hidden = Write(".hidden_aimbot.exe");
            // Because it is hidden, this file is left out when both flags are false, even though
            // its name matches.
            hidden.Attributes |= FileAttributes.Hidden;

            var plain = CheatDatabase.FindCheats(new[] { folder }, false, false);
            // The missing subfolder does not make the scan fail.
            var all = CheatDatabase.FindCheats(new[] { folder, Path.Combine(folder, "missing") }, true, true);

            // Each hit reads as the full path, an em dash and the match; Order sorts them, so the
            // scan's own order does not matter.
            Assert.Equal(new[] { $"{Path.Combine(folder, "script.ahk")} — .ahk", $"{Path.Combine(folder, "sub", "wallhack.exe")} — wallhack" }, plain.Order());
            Assert.Equal(new[]
            {
                $"{hidden.FullName} — aimbot",
                $"{Path.Combine(folder, "script.ahk")} — .ahk",
                $"{Path.Combine(folder, "sub", "wallhack.exe")} — wallhack",
                $"{Path.Combine(folder, "vendor.dll")} — VendorHack",
            }, all.Order());
        }
    }
}
