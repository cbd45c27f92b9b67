using System;
using System.IO;
using TelleZa.QUAVETIA.MMG.Facade;
using TelleZa.QUAVETIA.MMG.Facade.Caching;
using TelleZa.QUAVETIA.MMG.Facade.Managers;
using Xunit;
using Service = TelleZa.QUAVETIA.MMG.MMGService;

namespace MMGService.Tests
{
    public class AuthenticationTests : WorkingFolder
    {
        private const string Unexpected = "Impossibile procedere. Errore imprevisto.";

        [Fact]
        public void ValidCacheIsUsedWithoutDialogAndExpiredCacheIsNot()
        {
            WriteCache(DateTime.Now.AddHours(1));
            Global.UriQuavetiaService = "https://localhost:8443/ampere/services/AmpereService";

            AuthenticationManager.GetUserAuthentication(Mittente);

            Assert.Equal("secret", Global.InfoUserAuthenticated.Password);
            Assert.True(AuthenticationManager.UserIsAuthenticated(Mittente));
            Assert.False(AuthenticationManager.UserIsAuthenticated("MEDICO02"));

            AuthenticationManager.ExpiringCacheUserAuthentication(Mittente);
            InfoUserAuthentication expired = (InfoUserAuthentication)new Serializer().DeSerializeObject(Path.Combine("cache", Mittente));
            Assert.True(expired.ExpireDate < DateTime.Now);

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
            int isStatusOK = -1, status = 0;
            using (DialogDriver doctor = new DialogDriver()
                .On("AuthenticateForm", "Conferma").Ok()
                .On("AuthenticateForm", "Conferma", "txtPassword", "wrong").Ok()
                .On("AuthenticateForm", "Password dimenticata").Ok()
                .On("AuthenticateForm", "Cambio password")
                .On("ChangePasswordForm", "Annulla")
                .On("AuthenticateForm", "Annulla"))
            {
                Service.SendMessageS(ref isStatusOK, ref status, "PRESCRIZIONE", Mittente, Message);

                Assert.True(doctor.Done);
                Assert.Equal(new[] { "Impossibile procedere. Inserire la password.", "Impossibile procedere. Password non valida.", Unexpected }, doctor.Messages);
            }
            Assert.Equal(0, isStatusOK);
            Assert.Equal(509, status);
            Assert.False(File.Exists(Path.Combine("cache", Mittente)));
        }

        [Fact]
        public void ChangePasswordRefusesBadInputLocallyAndReportsServiceFailure()
        {
            Global.UriMmgService = "https://localhost:8443/mmg/services/ampereservice";
            using (DialogDriver doctor = new DialogDriver()
                .On("ChangePasswordForm", "Conferma", "txtPasswordCorrente", "old").Ok()
                .On("ChangePasswordForm", "Conferma", "txtNuovaPassword", "old", "txtConfNuovaPassword", "old").Ok()
                .On("ChangePasswordForm", "Conferma", "txtNuovaPassword", "new1", "txtConfNuovaPassword", "new2").Ok()
                .On("ChangePasswordForm", "Conferma", "txtConfNuovaPassword", "new1").Ok()
                .On("ChangePasswordForm", "Annulla"))
            {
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
    }
}
