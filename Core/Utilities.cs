using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace Core
{
    public static class Utilities
    {
        public static readonly string Folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CHEAT_CHECKER");

        /// <summary>
        /// Appends one dated line, under the given name, to Folder/log.txt.
        /// </summary>
        public static void SaveLog(string? name, string text)
        {
            Directory.CreateDirectory(Folder);
            File.AppendAllText(Path.Combine(Folder, "log.txt"), $"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] {name}: {text}{Environment.NewLine}");
        }

        public static void SaveFileToLocaly(string fileName, string text)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, fileName), text);
        }

        /// <summary>
        /// The CN value of an X.500 subject such as "CN=Name, O=Org", or null when it has none.
        /// </summary>
        public static string? GetCommonName(string subject)
        {
            return new X500DistinguishedName(subject).EnumerateRelativeDistinguishedNames()
                .FirstOrDefault(n => n.GetSingleElementType().Value == "2.5.4.3")?.GetSingleElementValue();
        }

        public static void Exit()
        {
            Environment.Exit(0);
        }
    }
}
