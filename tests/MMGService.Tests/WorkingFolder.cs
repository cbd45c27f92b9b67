/*
 * xUnit builds a new test class instance for every test and disposes it afterwards. The
 * constructor and Dispose here therefore set up and remove a separate folder each time. The
 * working directory and Global are shared by the whole process, so parallel test runs are turned
 * off.
 */
using System;
using System.IO;
using TelleZa.QUAVETIA.MMG.Facade;
using TelleZa.QUAVETIA.MMG.Facade.Caching;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MMGService.Tests
{
    /// <summary>
    /// Each test runs in a fresh working folder holding its own quavetia.ini, as the clinical
    /// program would start the library; the library is started with StartSole.
    /// </summary>
    public abstract class WorkingFolder : IDisposable
    {
        /// <summary>
        /// Mittente matches the CFMedico element in Message.
        /// </summary>
        protected const string Mittente = "MEDICO01";
        protected const string Message = "<notificaRicetta><CFMedico>MEDICO01</CFMedico></notificaRicetta>";
        protected const string Ini = "[QUAVETIA]\nURL=https://localhost:8443/ampere/services/AmpereService\n[LOG_SETTINGS]\nLEVEL=DEBUG\n";

        /// <summary>
        /// Saved at construction so that Dispose can restore it.
        /// </summary>
        private readonly string _previous = Environment.CurrentDirectory;
        /// <summary>
        /// A GUID keeps folders from different tests or runs from colliding.
        /// </summary>
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "mmg-" + Guid.NewGuid().ToString("N"));

        protected WorkingFolder()
        {
            Directory.CreateDirectory(Folder);
            Environment.CurrentDirectory = Folder;
            File.WriteAllText("quavetia.ini", Ini);
            // Clears any login left by an earlier test before the library starts.
            Global.InfoUserAuthenticated = null;
            // StartSole runs after quavetia.ini exists and must report success.
            Assert.True(TelleZa.QUAVETIA.MMG.MMGService.StartSole());
        }

        /// <summary>
        /// Writes Mittente's cache file with the given expiry; the other two dates run from
        /// yesterday to a year ahead.
        /// </summary>
        protected static void WriteCache(DateTime expireDate)
        {
            Directory.CreateDirectory("cache");
            new Serializer().SerializeObject(Path.Combine("cache", Mittente),
                new InfoUserAuthentication(Mittente, "secret", Mittente, expireDate, 1, DateTime.Now.AddDays(-1), DateTime.Now.AddYears(1)));
        }

        public void Dispose()
        {
            TelleZa.QUAVETIA.MMG.MMGService.StopSole();
            Global.InfoUserAuthenticated = null;
            // The directory is restored before the delete, because Windows refuses to delete the
            // current directory.
            Environment.CurrentDirectory = _previous;
            Directory.Delete(Folder, true);
        }
    }
}
