/*
 * Scans directory trees for files that match a cheat database and returns one line per hit.
 * LoadDatabases fills the four shared static lists, and the three GetCheatInfo lookups read those
 * lists. The lists start empty, so every lookup returns null until loading succeeds. FindCheats
 * walks the files and tries the lookups in a fixed order.
 */
using System.Security.Cryptography.X509Certificates;
using System.IO;
using Core;



namespace CHEAT_CHECKER
{
    public class CheatDatabase
    {
        /// <summary>
        /// Each list is replaced wholesale by LoadDatabases and read by the lookups below.
        /// </summary>
        public static List<Core.Classes.Cheat> database_signatures = new();
        public static List<string> database_names = new();
        public static List<string> database_extensions = new();
        public static List<string> database_icons = new();



        #region DATABASES LOADING
        /// <summary>
        /// When a section of the fetched data is missing, its list becomes empty. When the whole
        /// fetch returns null, all four lists keep their previous contents. isDebug defaults to
        /// true, so callers must pass false to suppress the console dump.
        /// </summary>
        public static async Task LoadDatabases(bool isDebug = true)
        {
            var data = await Core.Initializing.GetDatabaseData();
            if (data != null)
            {
                // Each hash entry is copied into a new Cheat object that carries only these three
                // fields.
                database_signatures = data.FilesHashes?.Select(h => new Core.Classes.Cheat { File_Sha256 = h.File_Sha256, File_SignatureName = h.File_SignatureName, CheatName = h.CheatName }).ToList() ?? new List<Core.Classes.Cheat>();
                database_names = data.FilesNames?.Select(n => n.Name).ToList() ?? new List<string>();
                database_extensions = data.FilesExtensions?.Select(e => e.Extension).ToList() ?? new List<string>();
                database_icons = data.FilesIcons?.Select(i => i.Icon).ToList() ?? new List<string>();

                if (isDebug)
                {
                    Console.WriteLine("Signatures:");
                    foreach (var sig in database_signatures)
                    {
                        Console.WriteLine($"File_Sha256: {sig.File_Sha256}, File_SignatureName: {sig.File_SignatureName}, CheatName: {sig.CheatName}");                
                    }
                    Console.WriteLine("\nNames:");
                    foreach (var name in database_names)
                    {
                        Console.WriteLine(name);
                    }
                    Console.WriteLine("\nExtensions:");
                    foreach (var ext in database_extensions)
                    {
                        Console.WriteLine(ext);
                    }
                    Console.WriteLine("\nIcons:");
                    foreach (var icon in database_icons)
                    {
                        Console.WriteLine(icon);
                    }
                }
            }
            else
            {
                // The failure is printed only in debug mode, and nothing else signals it to the
                // caller.
                if (isDebug) Console.WriteLine("Failed to fetch data from the server.");
            }
        }
        #endregion



        #region FIND CHEAT INFO (NAME)
        public static string? GetCheatInfo_Name(FileInfo f)
        {
            try
            {
                // Both sides are lowercased, so the entry "aim" matches "AimBot.exe". The first
                // matching entry in list order wins.
                var cheat = database_names.FirstOrDefault(cheat => f.Name.ToLower().Contains(cheat.ToLower()));

                return cheat;
            }
            catch (Exception ex)
            {
                // An exception returns null, just as no match does, so callers cannot tell the two
                // apart.
                Utilities.SaveLog(System.Reflection.MethodBase.GetCurrentMethod()?.Name, ex.ToString());
                return null;
            }
        }
        #endregion



        #region FIND CHEAT INFO (EXTENSION)
        public static string? GetCheatInfo_Extension(FileInfo f)
        {
            try
            {
                // Extension entries are matched anywhere in the file name, not only at its end.
                // For example, ".dll" matches "x.dll.bak".
                var cheat = database_extensions.FirstOrDefault(cheat => f.Name.ToLower().Contains(cheat.ToLower()));

                return cheat;
            }
            catch (Exception ex)
            {
                Utilities.SaveLog(System.Reflection.MethodBase.GetCurrentMethod()?.Name, ex.ToString());
                return null;
            }
        }
        #endregion



        #region FIND CHEAT INFO (SIGNATURE)
        public static Core.Classes.Cheat? GetCheatInfo_Signature(FileInfo f)
        {
            try
            {
                // A file without a readable certificate throws here and ends in the catch, which
                // returns null. The using statement disposes the certificate.
                using var cert = new X509Certificate2(f.FullName);
                // The subject's common name must appear inside a stored signature name. Entries
                // with an empty signature name are skipped.
                var checkparam = Utilities.GetCommonName(cert.Subject);
                var cheat = database_signatures.FirstOrDefault(cheat => !string.IsNullOrEmpty(cheat.File_SignatureName) && cheat.File_SignatureName.Contains(checkparam));

                if (cheat != null)
                {
                    return cheat;
                }
                return null;
            }
            catch (Exception ex)
            {
                Utilities.SaveLog(System.Reflection.MethodBase.GetCurrentMethod()?.Name, ex.ToString());
                return null;
            }
        }
        #endregion



        #region FIND CHEATS (SCAN)
        public static List<string> FindCheats(IEnumerable<string> directories, bool signatures, bool hidden)
        {
            // Every file under the directories, recursively. Folders that cannot be read are
            // skipped, and hidden and system files are only taken when asked for.
            var options = new EnumerationOptions { RecurseSubdirectories = true, IgnoreInaccessible = true, AttributesToSkip = hidden ? 0 : FileAttributes.Hidden | FileAttributes.System };
            var found = new List<string>();
            // Paths that do not exist are skipped silently.
            foreach (var directory in directories.Where(Directory.Exists))
            {
                foreach (var f in new DirectoryInfo(directory).EnumerateFiles("*", options))
                {
                    // The name is tried first, then the extension, then, when asked, the signature.
                    var match = GetCheatInfo_Name(f) ?? GetCheatInfo_Extension(f) ?? (signatures ? GetCheatInfo_Signature(f)?.CheatName : null);
                    if (match != null)
                    {
                        // The text after the dash is the matched name or extension entry, or the
                        // cheat name from a signature hit.
                        found.Add($"{f.FullName} — {match}");
                    }
                }
            }
            // Each file appears at most once per directory walk. If the given directories overlap,
            // the same file can be listed twice.
            return found;
        }
        #endregion
    }
}
