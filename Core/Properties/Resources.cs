using System.IO;

namespace Core.Properties
{
    /// <summary>
    /// The sounds embedded in Core. Each call opens a new stream, so every SoundPlayer owns its own.
    /// </summary>
    public static class Resources
    {
        public static Stream Click2 => Open("Click2.wav");
        public static Stream Banned => Open("Banned.wav");

        private static Stream Open(string name)
        {
            return typeof(Resources).Assembly.GetManifestResourceStream("Core.Properties." + name)!;
        }
    }
}
