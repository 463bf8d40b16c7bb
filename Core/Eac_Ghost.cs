using System.Diagnostics;

namespace Core
{
    public class Eac_Ghost
    {
        /// <summary>
        /// Logs whether an Easy Anti-Cheat process is running.
        /// </summary>
        public void Ghost_Run()
        {
            bool running = Process.GetProcesses().Any(p => p.ProcessName.StartsWith("EasyAntiCheat"));
            Utilities.SaveLog(nameof(Ghost_Run), running ? "Easy Anti-Cheat is running" : "Easy Anti-Cheat is not running");
        }
    }
}
