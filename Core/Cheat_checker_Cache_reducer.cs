using System.IO;

namespace Core
{
    public static class Cheat_checker_Cache_reducer
    {
        public static class Cache
        {
            public static readonly string Folder = Path.Combine(Utilities.Folder, "Cache");

            /// <summary>
            /// Deletes what an earlier run left in the cache and makes sure the folder exists.
            /// </summary>
            public static void init()
            {
                if (Directory.Exists(Folder))
                {
                    foreach (var file in Directory.GetFiles(Folder))
                    {
                        File.Delete(file);
                    }
                }
                Directory.CreateDirectory(Folder);
            }
        }
    }
}
