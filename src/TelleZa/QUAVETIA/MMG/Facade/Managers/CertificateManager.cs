/*
 * Keeps one usable client certificate for a subject in the current user's personal store.
 * CheckClientCertificate first looks for a local certificate that is inside its validity dates and
 * that the web service accepts by serial number. If none qualifies, it downloads a certificate and
 * installs it. InstallX509Certificate opens the downloaded bytes with a password, asking the user
 * again through CertificateForm when that fails. It then adds the certificate to the store and
 * removes every other certificate of the subject. Each level rethrows failures as a plain
 * Exception whose message is prefixed, so nested failures carry chained prefixes.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using TelleZa.QUAVETIA.MMG.ServiceLayer;

namespace TelleZa.QUAVETIA.MMG.Facade.Managers
{
    public class CertificateManager
    {
        /// <summary>
        /// Check client certificate
        /// </summary>
        public static X509Certificate2 CheckClientCertificate(String subject, String userPassword)
        {
            X509Certificate2 cert = null;
            try
            {
                Global.Logger.Info("Check client X509 certificate");

                // check certificato locale
                cert = GetValidX509Certificate(subject, userPassword);

                // richiedo e installo il certificato se non è presente sul client
                if (cert == null)
                {
                    // Reached only when no local certificate passed both the date check and the
                    // server check.
                    using (ServiceLayer.MmgWebService getCertificateService = new ServiceLayer.MmgWebService())
                    {
                        Global.Logger.Info("Request download client certificate");
                        MMG.ServiceLayer.ServiceReference.getCertificateResponseDTO responseGetCertificate = getCertificateService.getCertificate(subject, userPassword);

                        // If no certificate comes back and the error code is anything other than
                        // UNKNOWN_DEVICE_NO_CERT, nothing is thrown and the method returns null.
                        if (responseGetCertificate.certificate != null && responseGetCertificate.certificate.Length > 0)
                        {
                            Global.Logger.Info("Download client certificate completed. Ready to install on client");
                            cert = InstallX509Certificate(responseGetCertificate.certificate, subject, userPassword);
                            Global.Logger.Info("Client certificate installed with successfull");
                        }
                        else
                        {
                            if (responseGetCertificate.errorInfo.errorCode == (int)Enumerators.EnumError.UNKNOWN_DEVICE_NO_CERT)
                            {
                                MessageBox.Show("La Sua postazione non è stata ancora attivata. E' stata generata una richiesta ai servizi informativi QUAVETIA. Riceverà la comunicazione su email aziendale una volta completata l'identificazione della postazione. Da quel momento potrà operare normalmente.", "Autenticazione medico", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                // This is caught just below and rethrown, so the caller sees
                                // "Error check client X509 certificate. Certificate not ready from
                                // server".
                                throw new Exception("Certificate not ready from server");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error check client X509 certificate. " + ex.Message);
            }
            return cert;
        }

        /// <summary>
        /// install X509 certificate
        /// </summary>
        public static X509Certificate2 InstallX509Certificate(byte[] certificateBuffer, String subject, String userPassword)
        {
            X509Certificate2 cert = null;
            try
            {
                // MaxAllowed opens the store with the highest access the user has, which Add
                // needs.
                X509Store x509Store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                x509Store.Open(OpenFlags.MaxAllowed);

                String certificatePassword = userPassword;
                
                // The loop starts as if Retry had already been chosen, so the first attempt uses
                // the caller's password without prompting.
                DialogResult dr = DialogResult.Retry;
                int tryCount = 0;
                while (dr == DialogResult.Retry)
                {
                    try
                    {
                        tryCount++;
                        // PersistKeySet keeps the private key once this object is released, so the
                        // certificate left in the store stays usable.
                        cert = new X509Certificate2(certificateBuffer, certificatePassword, X509KeyStorageFlags.PersistKeySet);
                        x509Store.Add(cert);

                        MessageBox.Show("Installazione certificato di autenticazione completata.", "Autenticazione medico", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        break;
                    }
                    catch (System.Security.Cryptography.CryptographicException ex)
                    {
                        // The first failure shows no Retry/Cancel box: dr is still Retry, so the
                        // user is just asked for the password. From the second failure on,
                        // Retry/Cancel comes first. Trace: wrong password leads to a prompt; wrong
                        // again leads to Retry/Cancel; Cancel leads to the throw below.
                        if (tryCount > 1)
                        {
                            dr = MessageBox.Show("Installazione certificato non completata. Verificare la password.", "Autenticazione medico", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
                        }

                        if (dr == DialogResult.Retry)
                        {
                            Global.Logger.Error("Install Certificate X509 error. " + ex.Message);

                            certificatePassword = GetCertificatePassword(subject);
                        }
                        else
                        {
                            // Cancel ends the loop by throwing. The outer catch wraps the
                            // exception again, so the message carries both prefixes.
                            throw new Exception("Install Certificate X509 error. " + ex.Message);
                        }
                    }
                }

                // The store is closed before cleaning because CleanX509Store opens its own handle.
                // It runs only after a successful Add, so it always has the serial number just
                // installed to keep.
                x509Store.Close();

                // clear store
                CleanX509Store(subject, GetSerialNumber(cert));
            }
            catch (Exception ex)
            {
                throw new Exception("Error InstallX509Certificate(). " + ex.Message);
            }
            return cert;
        }


        /// <summary>
        /// return a certificate that match criteria subject, isn't expired or undefined or not verified
        /// </summary>
        private static X509Certificate2 GetValidX509Certificate(String subject, String userPassword)
        {
            X509Certificate2 cert = null;

            try
            {
                Global.Logger.Info("Verify client X509 certificate");
                X509Store x509Store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                x509Store.Open(OpenFlags.ReadOnly);

                // FindBySubjectName matches subject names that contain the text. Passing false for
                // validOnly returns certificates whatever their dates or chain, so the date checks
                // happen below.
                X509Certificate2Collection collection = x509Store.Certificates.Find(X509FindType.FindBySubjectName, subject, false);
                DateTime dtNow = DateTime.Now;

                foreach (X509Certificate2 c in collection)
                {
                    // Only certificates inside their validity window are checked with the server,
                    // and each one costs its own service call.
                    if (dtNow >= c.NotBefore && dtNow <= c.NotAfter)
                    {
                        Int64 serialNumber = GetSerialNumber(c);
                        using (MmgWebService service = new MmgWebService())
                        {
                            MMG.ServiceLayer.ServiceReference.checkCertificateResponseDTO response = service.checkCertificate(subject, userPassword, serialNumber);
                            // The loop does not stop at an accepted certificate, so when several
                            // are accepted, the last one accepted is returned.
                            if (response.valid == true)
                            {
                                cert = c;
                                Global.Logger.Info("Certificate X509 is VALID");
                            }
                            else
                            {
                                // Rejections for a bad serial number or an expired certificate are
                                // only logged, and the loop moves on to the next certificate. Any
                                // other error code aborts the whole check through the throw.
                                if (response.errorInfo.errorCode == (int)Enumerators.EnumError.BAD_CERTIFICATE_SERIAL_NUMBER)
                                {
                                    Global.Logger.Warn("Certificate X509 not valid on server: " + response.errorInfo.errorMessage);
                                }
                                else if (response.errorInfo.errorCode == (int)Enumerators.EnumError.EXPIRED_CERTIFICATE)
                                {
                                    Global.Logger.Warn("Certificate X509 not valid on server: " + response.errorInfo.errorMessage);
                                }
                                else
                                {
                                    throw new Exception(response.errorInfo.errorMessage);
                                }
                            }
                        }
                    }
                    else
                    {
                        // This branch runs when now is before NotBefore or after NotAfter. If it
                        // is not after NotAfter, the certificate is not yet valid; otherwise it
                        // has expired.
                        if (dtNow <= c.NotAfter)
                        {
                            Global.Logger.Warn("Certificate X509 is NOT YET VALID");
                        }
                        else if (dtNow >= c.NotBefore)
                        {
                            Global.Logger.Warn("Certificate X509 is EXPIRED");
                        }
                    }
                }

                if (cert == null)
                {
                    Global.Logger.Warn("Certificate X509 NOT FOUND");
                }

                x509Store.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("Error GetValidX509Certificate(). " + ex.Message);
            }
            return cert;
        }


        /// <summary>
        /// clean all certificates from X509 store except the valid certificate by serial number
        /// </summary>
        private static void CleanX509Store(String subject, Int64 validSerialNumber)
        {
            try
            {
                Global.Logger.Info("Clean X509 store");
                X509Store x509Store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                x509Store.Open(OpenFlags.MaxAllowed);

                X509Certificate2Collection collection = x509Store.Certificates.Find(X509FindType.FindBySubjectName, subject, false);
                foreach (X509Certificate2 c in collection)
                {
                    Int64 serialNumber = GetSerialNumber(c);
                    // Every certificate of the subject is removed except the one whose serial
                    // number matches, whether or not it has expired.
                    if (serialNumber != validSerialNumber)
                    {
                        x509Store.Remove(c);
                        Global.Logger.Info("Certificate X509 DELETED");
                    }
                }

                x509Store.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("Error CleanX509Store(). " + ex.Message);
            }
        }

        /// <summary>
        /// return the serial number as Int64: its low 64 bits, as serial numbers longer than 8 bytes don't fit
        /// </summary>
        public static Int64 GetSerialNumber(X509Certificate2 cert)
        {
            String serialNumber = cert.SerialNumber;
            // The last 16 hex digits, or fewer if the serial is shorter, are parsed as base 16.
            // Example: "0A1B" gives 2587. When the leading digit of a 16-digit slice is 8 to F,
            // the result is negative, because base-16 parsing fills all 64 bits. Install, clean
            // and the server check all use this same value.
            return Convert.ToInt64(serialNumber.Substring(Math.Max(0, serialNumber.Length - 16)), 16);
        }

        /// <summary>
        /// Return the password from user to install X509 certificate on PC
        /// </summary>
        private static String GetCertificatePassword(String subject)
        {
            String password = String.Empty;

            Global.Logger.Debug("Show dialog for get certificate password");
            Forms.CertificateForm certForm = new Forms.CertificateForm(subject);
            // ShowDialog blocks until the form closes, and the text is read before Dispose. If the
            // user closes the form without typing, the empty text is returned and used for the
            // next install attempt.
            certForm.ShowDialog();
            password = certForm.TxtPassword;
            certForm.Dispose();

            Global.Logger.Info("Get password certificate for " + subject + " completed");
            return password;
        }


    }
}
