/*
 * Runs the WPF application's startup checks. It lets only one copy run by owning a named mutex,
 * requires an elevated administrator token and offers an elevated restart otherwise, and then
 * shows the Startup window. It also holds a check on the loaded assembly named Core: the assembly
 * must be loaded and its file must exist, a string returned from a Core call must match
 * ExpectedPing, and the file's Authenticode signature must verify through WinVerifyTrust with a
 * signer thumbprint equal to ExpectedThumbprint. Each failed step shows a message box and ends the
 * process with exit code 0.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Threading;
using System.Windows;

namespace CHEAT_CHECKER
{
    public partial class App : Application
    {
        /// <summary>
        /// Without a Global\ prefix the name lives in the session namespace, so the single-copy
        /// check holds within one logon session.
        /// </summary>
        private const string MutexName = "CHEAT_CHECKER";
        private const string ExpectedThumbprint = "9EE1B1BA3BF945B93932EB452419C5E536DE9BC7";
        private const string CoreAssemblyName = "Core";
        private const string ExpectedPing = "G2Lk{S(2-@-l.11F]6XX_,9g8m.E[a)-R2-__66SnHd7m^-S.TlI=B6131Wd:wR9.a9{2.t}^X,M(,e.v8S_!~-a*t(I(J.zz3k-J&x=9n_3I3-qe#gi-#7Tb.X-9~3x.E9}zY-#P{Z8W8b0!g,K_-&eV3T_B7rL9x]90C3_c-Y0ww1DRd,x^#a5!_im).6P=[!2=H_#!1o&M=4aOs,.*=M&)K8NbEa-UU1h](sJ=.0R,rF*Bg=u(=s.B.!5[7}8@7~C4v=i@6&u1jA.=1@8l4Nfh-J^W5!1*.5*h*8f*o_9EW:=!-s1h^XD&hz}!,5U=z3M-_=h9oU7]~4_H0}=P}}e4#-Dh4~:=9=_.9*c.1-X~HkKzNRxZc=^z5_Nj!7ZHd{!qq9m19t!tVp.cgY2@_9Op=y0ds!!M@*5:o(0n5*2}1_ACP@NY8!.4y2xm!Y-=9xI[.,4C{*N}=";

        /// <summary>
        /// Held in a static field so the mutex object stays referenced for the whole process; a
        /// local could be collected, which would close the handle and let a second copy start.
        /// </summary>
        private static Mutex? _instanceMutex;

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            bool createdNew;
            // With initiallyOwned true the first copy owns the mutex; createdNew is false when
            // another process already holds the name, which is how a second copy is detected.
            _instanceMutex = new Mutex(true, MutexName, out createdNew);
            {
                if (!createdNew)
                {
                    MessageBox.Show("Программа уже запущена", "Ошибка запуска (Error 06)", MessageBoxButton.OK, MessageBoxImage.Error);
                    // Environment.Exit ends the process before WPF shows any window.
                    Environment.Exit(0);
                    return;
                }

                if (!IsRunningAsAdministrator())
                {
                    var result = MessageBox.Show("Программа запущена без прав администратора\n\nНажмите на [OK], чтобы ЗАПУСТИТЬ с необходимыми правами",
                        "Ошибка запуска (Error 07)", MessageBoxButton.OKCancel, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);

                    if (result == MessageBoxResult.OK)
                    {
                        // RestartAsAdministrator always ends this process, so this path never
                        // reaches the Startup window.
                        RestartAsAdministrator();
                    }
                    else
                    {
                        Environment.Exit(0);
                    }
                    return;
                }

                // Reached only when this copy owns the mutex and runs with an administrator token.
                var startupWindow = new Startup();
                startupWindow.Show();
            }
        }

        private bool IsRunningAsAdministrator()
        {
            // Under UAC a non-elevated token of an administrator user reports false for the
            // Administrator role, which is what leads to the restart prompt.
            var identity = WindowsIdentity.GetCurrent();
            var principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        private void RestartAsAdministrator()
        {
            // The "runas" verb asks Windows for elevation and works only with UseShellExecute set
            // to true. This process exits right after starting the new copy, or after the user
            // cancels the elevation prompt, which makes Process.Start throw.
            var processInfo = new ProcessStartInfo(Environment.ProcessPath)
            {
                Verb = "runas",
                UseShellExecute = true
            };
            try
            {
                Process.Start(processInfo);
            }
            catch (Win32Exception)
            {
            }
            Environment.Exit(0);
        }

        private bool IsCoreAssemblyValid()
        {
            // Searches only assemblies already loaded in this AppDomain, matching the simple name
            // while ignoring case.
            Assembly? coreAssembly = AppDomain.CurrentDomain.GetAssemblies()
                .FirstOrDefault(a => a.GetName().Name.Equals(CoreAssemblyName, StringComparison.OrdinalIgnoreCase));

            if (coreAssembly == null)
            {
                MessageBox.Show("Ядро программы было модифицировано, запуск невозможен",
                    "Ошибка запуска (Error 02)", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                Environment.Exit(0);
                return false;
            }

            string path = coreAssembly.Location;
            // Guards against the file being removed or moved after the assembly was loaded, since
            // the signature check below reads it by path.
            if (!File.Exists(path))
            {
                MessageBox.Show("Ядро программы было удалено, запуск невозможен",
                    "Ошибка запуска (Error 03)", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                Environment.Exit(0);
                return false;
            }

            string ping;
            // The result is compared with ExpectedPing by ordinal string equality, and any
            // difference exits with Error 01.
            ping = Core.voj654wo9vro5p06y33e7z8n08lh7e6147679wn1jk9elm8xokh6qkmp9844r0l299.р1156u4l4085fw66fpesq7g81h6ib5547ksrkc95ca37xyr5r910rx8k498p1oe0yr4t634brdd87tozm5g0b4g7t3mno0tz48m480079515ko6uupor89o9n679wf2cu8h8x();
            if (ping != ExpectedPing)
            {
                MessageBox.Show("Ядро программы было модифицировано, запуск невозможен", "Ошибка запуска (Error 01)", MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                Environment.Exit(0);
                return false;
            }

            // This loads the certificate that signed the file and compares its SHA-1 thumbprint
            // exactly, once WinVerifyTrust has found the file unchanged since it was signed. The
            // constant is in the same uppercase hex that Thumbprint returns.
            using (var cert = new X509Certificate2(path))
            {
                return IsSignatureValid(path) && cert.Thumbprint == ExpectedThumbprint;
            }
        }

        private static bool IsSignatureValid(string path)
        {
            // cbStruct must be the marshaled size because WinVerifyTrust uses it to read the
            // struct; hFile and pgKnownSubject stay zero, so the API opens the file by path
            // itself.
            var fileInfo = new WinTrustFileInfo { cbStruct = Marshal.SizeOf<WinTrustFileInfo>(), pcwszFilePath = path };
            // The file-info struct goes into unmanaged memory because WinTrustData refers to it
            // only through a pointer.
            IntPtr pFile = Marshal.AllocHGlobal(fileInfo.cbStruct);
            try
            {
                // fDeleteOld is false because the block is freshly allocated and holds nothing to
                // free yet.
                Marshal.StructureToPtr(fileInfo, pFile, false);
                // dwUIChoice 2 shows no UI, dwUnionChoice 1 checks a file.
                var data = new WinTrustData { cbStruct = Marshal.SizeOf<WinTrustData>(), dwUIChoice = 2, dwUnionChoice = 1, pFile = pFile };
                var action = new Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE"); // WINTRUST_ACTION_GENERIC_VERIFY_V2
                // Only a return of 0 means the signature verified, and any error code becomes
                // false. dwStateAction stays 0, so no state handle is left open that would need a
                // closing call.
                return WinVerifyTrust(IntPtr.Zero, ref action, ref data) == 0;
            }
            finally
            {
                // DestroyStructure frees the unmanaged copy of the path string made by
                // StructureToPtr before FreeHGlobal releases the block that holds its pointer.
                Marshal.DestroyStructure<WinTrustFileInfo>(pFile);
                Marshal.FreeHGlobal(pFile);
            }
        }

        [DllImport("wintrust.dll")]
        private static extern int WinVerifyTrust(IntPtr hwnd, ref Guid action, ref WinTrustData data);

        /// <summary>
        /// CharSet.Unicode marshals pcwszFilePath as a wide string, as the API expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct WinTrustFileInfo
        {
            public int cbStruct;
            public string pcwszFilePath;
            public IntPtr hFile;
            public IntPtr pgKnownSubject;
        }

        /// <summary>
        /// Field order follows the native WINTRUST_DATA layout, and the IntPtr fields keep pointer
        /// sizes right in both 32-bit and 64-bit processes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct WinTrustData
        {
            public int cbStruct;
            public IntPtr pPolicyCallbackData;
            public IntPtr pSIPClientData;
            public int dwUIChoice;
            public int fdwRevocationChecks;
            public int dwUnionChoice;
            public IntPtr pFile;
            public int dwStateAction;
            public IntPtr hWVTStateData;
            public IntPtr pwszURLReference;
            public int dwProvFlags;
            public int dwUIContext;
            public IntPtr pSignatureSettings;
        }
    }
}
