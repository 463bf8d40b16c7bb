using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Core;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CHEAT_CHECKER.Tests
{
    /// <summary>
    /// One server stand-in for the whole run, serving a copy of its data folder that a test may
    /// change, and pointing Requests at it.
    /// </summary>
    public static class TestServer
    {
        public const string Address = "http://localhost:5071/";
        public static readonly string Data = Path.Combine(Path.GetTempPath(), "cheat_checker_tests_" + Guid.NewGuid().ToString("N"));

        static TestServer()
        {
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data"), "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(Data, Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "data"), file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy)!);
                File.Copy(file, copy);
            }
            Server.StubServer.Start(Address, Data);
        }

        public static void Use()
        {
            Requests.Server = Address;
        }

        /// <summary>
        /// A DER certificate file whose subject has the given common name.
        /// </summary>
        public static void WriteCertificate(string path, string commonName)
        {
            using var key = ECDsa.Create();
            using var cert = new CertificateRequest($"CN={commonName}, O=Tests", key, HashAlgorithmName.SHA256).CreateSelfSigned(DateTimeOffset.Now, DateTimeOffset.Now.AddDays(1));
            File.WriteAllBytes(path, cert.Export(X509ContentType.Cert));
        }
    }
}
