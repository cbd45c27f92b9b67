/*
 * Tests authentication end to end through AuthenticationManager, the MMGService entry point and
 * CertificateManager. DialogDriver drives the forms: it answers each expected dialog with a button
 * click and optional field values, and collects every message box text. Every test inherits a
 * fresh working folder and a started library from WorkingFolder. The server calls are expected to
 * fail, so each test follows the failure branches.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using TelleZa.QUAVETIA.MMG.Facade;
using TelleZa.QUAVETIA.MMG.Facade.Caching;
using TelleZa.QUAVETIA.MMG.Facade.Managers;
using TelleZa.QUAVETIA.MMG.ServiceLayer;
using Xunit;
using Service = TelleZa.QUAVETIA.MMG.MMGService;

namespace MMGService.Tests
{
    public class AuthenticationTests : WorkingFolder
    {
        /// <summary>
        /// The same text appears for a failed reset in AuthenticateForm and for a failed service
        /// call in the change-password form.
        /// </summary>
        private const string Unexpected = "Impossibile procedere. Errore imprevisto.";
        // CN=MEDICO01, serial number 7A3F00112233445566778899AABBCCDD (16 bytes), valid until 2126
        private const string LongSerialCertificate = "MIICADCCAWmgAwIBAgIQej8AESIzRFVmd4iZqrvM3TANBgkqhkiG9w0BAQsFADATMREwDwYDVQQDDAhNRURJQ08wMTAgFw0yNjEyMTQyMjU1MjdaGA8yMTI2MTEyMDIyNTUyN1owEzERMA8GA1UEAwwITUVESUNPMDEwgZ8wDQYJKoZIhvcNAQEBBQADgY0AMIGJAoGBAMqr+BG/pWAWNnuHL7aK16DIi94ibD0z4ZPWDyrAtA2dX6Pehv+QuLOGiNiglZADOenc9MWOCSptt2al7NtdJNGirCC+nt7KSTsOsqvmf8jJRov5HBwC2TbsV2vUmEfrJIYnaQVGOeHGmb13az5ZcJx+z0JBXIFjRrXBx/gquzy5AgMBAAGjUzBRMB0GA1UdDgQWBBRGUL5xvWgsNthjJoWSudXCHTGC9zAfBgNVHSMEGDAWgBRGUL5xvWgsNthjJoWSudXCHTGC9zAPBgNVHRMBAf8EBTADAQH/MA0GCSqGSIb3DQEBCwUAA4GBAGe1ErT5Zlw70FUXI4NBiPSjEFwA6WEBiwsGtsRrZ9aJ3vg9JEhSLQXdLJ5DRWSvkjNQ+tyFXJ7RMyXmVi0gogM+xsC7bMo2KbsYT1RCiDARZXEFegrftvXYbvTF5v2qxQNhfIA3JWrnV3FXoTaiiyGlse0JV+pCM1Mp/VTXxJez";

        [Fact]
        public void ValidCacheIsUsedWithoutDialogAndExpiredCacheIsNot()
        {
            // A cache that expires an hour from now counts as valid, so this call must return
            // without a dialog; no DialogDriver is active yet.
            WriteCache(DateTime.Now.AddHours(1));
            Global.UriQuavetiaService = "https://localhost:8443/ampere/services/AmpereService";

            AuthenticationManager.GetUserAuthentication(Mittente);

            Assert.Equal("secret", Global.InfoUserAuthenticated.Password);
            Assert.True(AuthenticationManager.UserIsAuthenticated(Mittente));
            // The cached login belongs to one identifier and does not authenticate another doctor.
            Assert.False(AuthenticationManager.UserIsAuthenticated("MEDICO02"));

            // The expiry is rewritten into the past on disk, which is confirmed by reading the
            // cache file back.
            AuthenticationManager.ExpiringCacheUserAuthentication(Mittente);
            InfoUserAuthentication expired = (InfoUserAuthentication)new Serializer().DeSerializeObject(Path.Combine("cache", Mittente));
            Assert.True(expired.ExpireDate < DateTime.Now);

            // With the cache expired, the password dialog must appear. Annulla makes
            // GetUserAuthentication throw a plain Exception, and Done shows the whole script was
            // used.
            using (DialogDriver doctor = new DialogDriver().On("AuthenticateForm", "Annulla"))
            {
                Exception failed = Assert.Throws<Exception>(() => AuthenticationManager.GetUserAuthentication(Mittente));
                Assert.Equal("MMG authentication failed!", failed.Message);
                Assert.True(doctor.Done);
            }
        }

        [Fact]
        public void PasswordDialogRefusesEmptyAndWrongPasswordsAndReachesChangeAndReset()
        {
            // isStatusOK starts at -1 so the test can see SendMessageS overwrite it with 0.
            int isStatusOK = -1, status = 0;
            // The steps run in this order: an empty password, a wrong one, a reset that fails,
            // then change password opened and cancelled, and finally cancelling the login. Each
            // Ok() dismisses the message box raised by the click before it; the cancelled change
            // shows none.
            using (DialogDriver doctor = new DialogDriver()
                .On("AuthenticateForm", "Conferma").Ok()
                .On("AuthenticateForm", "Conferma", "txtPassword", "wrong").Ok()
                .On("AuthenticateForm", "Password dimenticata").Ok()
                .On("AuthenticateForm", "Cambio password")
                .On("ChangePasswordForm", "Annulla")
                .On("AuthenticateForm", "Annulla"))
            {
                // No cache is written, so SendMessageS has to open the password dialog.
                Service.SendMessageS(ref isStatusOK, ref status, "PRESCRIZIONE", Mittente, Message);

                Assert.True(doctor.Done);
                Assert.Equal(new[] { "Impossibile procedere. Inserire la password.", "Impossibile procedere. Password non valida.", Unexpected }, doctor.Messages);
            }
            // A cancelled login ends the send with isStatusOK 0 and status 509, and no cache file
            // is left behind.
            Assert.Equal(0, isStatusOK);
            Assert.Equal(509, status);
            Assert.False(File.Exists(Path.Combine("cache", Mittente)));
        }

        [Fact]
        public void ChangePasswordRefusesBadInputLocallyAndReportsServiceFailure()
        {
            Global.UriMmgService = "https://localhost:8443/mmg/services/ampereservice";
            // Field values set in one step stay for the next ones. Step 1 fills only the current
            // password. Step 2 makes the new password equal the old one. Step 3 gives two
            // different new passwords. Step 4 corrects only the confirmation, so every local check
            // passes and the service failure shows Unexpected.
            using (DialogDriver doctor = new DialogDriver()
                .On("ChangePasswordForm", "Conferma", "txtPasswordCorrente", "old").Ok()
                .On("ChangePasswordForm", "Conferma", "txtNuovaPassword", "old", "txtConfNuovaPassword", "old").Ok()
                .On("ChangePasswordForm", "Conferma", "txtNuovaPassword", "new1", "txtConfNuovaPassword", "new2").Ok()
                .On("ChangePasswordForm", "Conferma", "txtConfNuovaPassword", "new1").Ok()
                .On("ChangePasswordForm", "Annulla"))
            {
                // Cancelling after the failed attempt makes ChangePassword return false.
                Assert.False(AuthenticationManager.ChangePassword(Mittente));

                Assert.True(doctor.Done);
                Assert.Equal(new[]
                {
                    "Impossibile procedere. Compilare tutti i campi del modulo.",
                    "Impossibile procedere. La nuova password non può essere uguale alla precedente.",
                    "Impossibile procedere. La nuova password non corrisponde alla password di conferma.",
                    Unexpected
                }, doctor.Messages);
            }
        }

        [Fact]
        public void CertificateWithSerialNumberLongerThan8BytesIsCheckedWithTheServer()
        {
            Global.UriMmgService = "https://localhost:8443/mmg/services/ampereservice";
            // The certificate goes into the current user's personal store only for this test; the
            // finally block removes it, so later runs and other tests never see it.
            X509Certificate2 certificate = new X509Certificate2(Convert.FromBase64String(LongSerialCertificate));
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(certificate);
            try
            {
                // The expected server text comes from calling checkCertificate directly with the
                // same arguments, so the assertion does not depend on the server's wording. It
                // only requires CheckClientCertificate to reach the server and add its fixed
                // prefix.
                string serverError;
                using (MmgWebService service = new MmgWebService())
                    serverError = service.checkCertificate(Mittente, "secret", 1).errorInfo.errorMessage;

                Exception failed = Assert.Throws<Exception>(() => CertificateManager.CheckClientCertificate(Mittente, "secret"));
                Assert.Equal("Error check client X509 certificate. Error GetValidX509Certificate(). " + serverError, failed.Message);
            }
            finally
            {
                store.Remove(certificate);
                store.Close();
            }
        }
    }
}
