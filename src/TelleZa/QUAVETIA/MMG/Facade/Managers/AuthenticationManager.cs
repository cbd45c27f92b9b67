/*
 * Makes sure the current mittente holds a valid authentication and, when it doesn't, gets one from
 * the user. GetUserAuthentication first looks in .\cache for a serialized InfoUserAuthentication
 * kept in one file per mittente, and accepts it while its ExpireDate has not passed. Otherwise it
 * pings the service host, shows AuthenticateForm, checks the client certificate, asks the MMG web
 * service for a cache expiry, and writes a new cache entry. Either way the result ends up in
 * Global.InfoUserAuthenticated, which UserIsAuthenticated reads. ExpiringCacheUserAuthentication
 * backdates a cached entry so the next lookup has to prompt again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using TelleZa.QUAVETIA.MMG.Facade.Caching;
using TelleZa.QUAVETIA.MMG.Facade.Forms;
using TelleZa.QUAVETIA.MMG.ServiceLayer;

namespace TelleZa.QUAVETIA.MMG.Facade.Managers
{
    public class AuthenticationManager
    {
        public static void GetUserAuthentication(string mittente)
        {
            InfoUserAuthentication userAuthenticated = null;

            #region Create Dir cache if not exists
            // The directory has to exist before the entry is written back at the end of the prompt
            // path. Like the other paths here, it is relative to the working directory.
            if (!Directory.Exists(@".\cache"))
                Directory.CreateDirectory(@".\cache");
            #endregion

            #region Check File Cache Authentication
            Serializer ser = new Serializer();

            string cacheFile = GetCacheFilePath(mittente);

            bool userFindInCache = false;
            if (File.Exists(cacheFile))
            {
                try
                {
                    // A corrupt or unreadable file is logged and leaves userAuthenticated null.
                    // The method then takes the interactive path, and its new entry overwrites the
                    // bad file.
                    userAuthenticated = ser.DeSerializeObject(cacheFile) as InfoUserAuthentication;
                }
                catch (Exception exSer)
                {
                    Global.Logger.Error(@"Error deserialize objext", exSer);
                }

                // Uses local time. An entry stays valid up to and including the ExpireDate
                // instant.
                if (userAuthenticated != null && userAuthenticated.ExpireDate >= DateTime.Now)
                {
                    userFindInCache = true;
                    Global.Logger.Debug(@"MMG authentication found in cache. MMG: " + mittente);
                }
            }
            #endregion

            #region Show Authentication Form and get certificate
            if (!userFindInCache)
            {
                Global.Logger.Info(@"MMG authentication NOT found in cache. Creating item cache for MMG: " + mittente);

                // Global.UriQuavetiaService has to be loaded first. If it is null or malformed,
                // IsHostServiceAvailable catches the Uri error and returns false, so this throws
                // before any dialog is shown.
                if (!IsHostServiceAvailable(Global.UriQuavetiaService))
                    throw new Exception("Host connection is down!");

                AuthenticateForm authenticateForm = new AuthenticateForm(mittente);
                // Modal: blocks the calling thread until the user closes the form.
                authenticateForm.ShowDialog();

                // A cancelled or failed login throws without writing to the cache, so the next
                // call prompts again.
                if (!authenticateForm.UserAuthenticated)
                    throw new Exception("MMG authentication failed!");

                X509Certificate2 mmgCertificate = CertificateManager.CheckClientCertificate(mittente, authenticateForm.TxtPassword);

                DateTime cachePasswordExpireDate;

                using (MmgWebService mmgWebService = new MmgWebService())
                {
                    cachePasswordExpireDate = mmgWebService.getCacheExpireDate(mittente, authenticateForm.TxtPassword);
                }

                // Set date expired of cache
                DateTime tmpDate = authenticateForm.PwdExpireDate < cachePasswordExpireDate ? authenticateForm.PwdExpireDate : cachePasswordExpireDate;
                // The cache expiry is the earliest of three limits: the password expiry from the
                // form, the web service's cache expiry and the certificate's NotAfter. For
                // example, a password valid for 30 more days, a service expiry 7 days away and a
                // certificate valid for a year give an entry that expires in 7 days.
                tmpDate = tmpDate < mmgCertificate.NotAfter ? tmpDate : mmgCertificate.NotAfter;

                // The stored entry keeps the password typed in the form, plus the certificate's
                // serial number and validity window, so a later cache hit needs no prompt and no
                // certificate lookup.
                userAuthenticated = new InfoUserAuthentication(
                    mittente,
                    authenticateForm.TxtPassword,
                    mittente,
                    tmpDate,
                    CertificateManager.GetSerialNumber(mmgCertificate),
                    mmgCertificate.NotBefore,
                    mmgCertificate.NotAfter);

                Global.Logger.Info(@"MMG authentication user: " + userAuthenticated.UserName);
                Global.Logger.Info(@"MMG authentication expireDate: " + userAuthenticated.ExpireDate);
                Global.Logger.Info(@"MMG authentication certificate Serial Number: " + userAuthenticated.CertSerialNumber);
                Global.Logger.Info(@"MMG authentication certificate date Not Before: " + userAuthenticated.CertNotBefore.ToShortDateString());
                Global.Logger.Info(@"MMG authentication certificate date Not After: " + userAuthenticated.CertNotAfter.ToShortDateString());

                // The form is disposed only after all its values have been read above.
                authenticateForm.Dispose();

                // Write cache
                ser.SerializeObject(cacheFile, userAuthenticated);

                // Logged after the entry has been serialized to the per-mittente cache file,
                // replacing any stale entry.
                Global.Logger.Info("Item cache for MMG: " + mittente + " created");
            }
            #endregion

            // Set user authenticated in global variable
            Global.InfoUserAuthenticated = userAuthenticated;
        }

        /// <summary>
        /// Sets the cached ExpireDate to midnight at the start of yesterday, which is always
        /// earlier than DateTime.Now, so the next GetUserAuthentication misses the cache.
        /// Global.InfoUserAuthenticated is not touched, so an in-memory entry still passes
        /// UserIsAuthenticated until its own ExpireDate. If no cache file exists, nothing happens.
        /// </summary>
        public static void ExpiringCacheUserAuthentication(string mittente)
        {
            InfoUserAuthentication userAuthenticated = null;

            #region Setting Expired Item Cache Authentication
            Serializer ser = new Serializer();

            string cacheFile = GetCacheFilePath(mittente);

            if (File.Exists(cacheFile))
            {
                Global.Logger.Info("Setting item cache for MMG authentication to expired. MMG: " + mittente);

                userAuthenticated = ser.DeSerializeObject(cacheFile) as InfoUserAuthentication;
                userAuthenticated.ExpireDate = DateTime.Now.AddDays(-1).Date;

                // Write in cache expired
                ser.SerializeObject(cacheFile, userAuthenticated);

                Global.Logger.Info("Setting item cache for MMG authentication to expired OK");
            }
            #endregion

        }

        /// <summary>
        /// Builds the full path and requires its parent to be exactly the cache directory, compared
        /// without regard to case. A mittente holding a separator or "..", such as "a\b" or "..\x",
        /// is rejected with ArgumentException. So is an empty mittente, because it resolves to the
        /// cache directory itself, whose parent is a different directory.
        /// </summary>
        private static string GetCacheFilePath(string mittente)
        {
            string cacheDir = Path.GetFullPath(@".\cache");
            string filePath = Path.GetFullPath(Path.Combine(cacheDir, mittente));

            if (!string.Equals(Path.GetDirectoryName(filePath), cacheDir, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("Invalid mittente for cache authentication: " + mittente);

            return filePath;
        }

        /// <summary>
        /// Checks only the in-memory entry: it has to exist, belong to the same mittente and not be
        /// past its ExpireDate.
        /// </summary>
        public static bool UserIsAuthenticated(string mittente)
        {
            bool userIsAuthenticated = false;

            // Check Local Variable
            if (Global.InfoUserAuthenticated != null && Global.InfoUserAuthenticated.Mittente == mittente && Global.InfoUserAuthenticated.ExpireDate >= DateTime.Now)
            {
                userIsAuthenticated = true;
            }

            return userIsAuthenticated;
        }

        /// <summary>
        /// Returns the form's ChangePwdOk flag after the modal dialog closes, and disposes the form
        /// after reading the flag.
        /// </summary>
        public static bool ChangePassword(string mittente)
        {
            bool pwdChangedOk = false;

            Global.Logger.Debug(@"Show dialog for change password");

            ChangePasswordForm changePasswordForm = new ChangePasswordForm(mittente);
            changePasswordForm.ShowDialog();

            pwdChangedOk = changePasswordForm.ChangePwdOk;
            changePasswordForm.Dispose();

            return (pwdChangedOk);
        }

        /// <summary>
        /// Tests only whether the host part of the URI answers one ping; the port and path play no
        /// part. Every error, including a null or malformed address, is logged and yields false.
        /// </summary>
        public static bool IsHostServiceAvailable(string address)
        {
            bool returnValue = false;

            try
            {
                Uri serviceAddress = new Uri(address);

                Global.Logger.Debug("Start check host connection. Host: " + serviceAddress.Host);

                Ping pingSender = new Ping();
                PingOptions options = new PingOptions();

                // Use the default Ttl value which is 128, 
                // but change the fragmentation behavior.
                options.DontFragment = true;

                // Create a buffer of data to be transmitted. 
                string data = "CheckHost";
                byte[] buffer = Encoding.ASCII.GetBytes(data);
                // Ping.Send takes its timeout in milliseconds, so the host gets 1.5 seconds to
                // reply.
                int timeout = 1500;

                PingReply reply;
                // Disposes the Ping object after its single send; a reply status other than
                // Success counts as unreachable.
                using (pingSender)
                    reply = pingSender.Send(serviceAddress.Host, timeout, buffer, options);
                if (reply.Status == IPStatus.Success)
                {
                    returnValue = true;
                    Global.Logger.Debug("Host connection is OK");
                }
                else
                {
                    returnValue = false;
                    Global.Logger.Error("Host connection is KO");
                }
            }
            catch (Exception exPing)
            {
                Global.Logger.Error("Check host connection is - Error: " + exPing.Message);
            }

            return ( returnValue );
        }
    }
}
