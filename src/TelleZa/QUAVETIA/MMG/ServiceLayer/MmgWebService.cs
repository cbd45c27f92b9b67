/*
 * Wraps the MMG SOAP service for certificate, password and cache-validity operations on behalf of
 * a sender. Every public call first goes through OpenChannel, which builds a client over the
 * username-token HTTPS binding from GetCustomHttpBinding and keeps it in _client for later calls
 * on the same instance; Dispose closes it. checkCertificate, changePassword, verifyPassword and
 * resetPassword turn failures into a response whose errorInfo describes them. getCertificate
 * rethrows, and getCacheExpireDate falls back to a default duration. The constructor installs a
 * server certificate check for the whole process.
 */
using System;
using System.Text;
using TelleZa.QUAVETIA.MMG.Facade;
using TelleZa.QUAVETIA.MMG.ServiceLayer.ServiceReference;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using Exception = System.Exception;

namespace TelleZa.QUAVETIA.MMG.ServiceLayer
{
    public class MmgWebService : IDisposable
    {
        /// <summary>
        /// Created lazily by OpenChannel and reused while it stays Opened. It is null until the
        /// first call, which is why Dispose checks it.
        /// </summary>
        private MMGServiceClient _client;
        
        #region COSTRUTTORI
        
        public MmgWebService()
        {
            // This overwrites the same process-wide callback that QuavetiaService sets. Whichever
            // constructor runs last wins.
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CertificateHandler);
        }
        #endregion

        #region METODI

        /// <summary>
        /// Requests the certificate for the sender, authenticating with the sender name and the
        /// given password. Unlike the other calls, any failure, including one while opening the
        /// channel, is logged and rethrown, so callers must handle exceptions rather than inspect
        /// errorInfo.
        /// </summary>
        public getCertificateResponseDTO getCertificate (string mittente, string userNameTokenPassword)
        {
            Global.Logger.Debug("Begin method MmgWebService.getCertificate()");

            getCertificateResponseDTO getCertificateResponse = null;
            try
            {
                OpenChannel(mittente, userNameTokenPassword);

                getCertificateRequestDTO getCertificateRequest = new getCertificateRequestDTO()
                {
                    username = mittente
                };

                Global.Logger.Info("Calling Mmg WebService - getCertificate");
                getCertificateResponse = _client.getCertificate(getCertificateRequest);
                Global.Logger.Info("Calling Mmg WebService - getCertificate OK");
            }
            catch (Exception exc)
            {
                Global.Logger.Error("Error call Mmg WebService - getCertificate. " + exc.Message);
                throw exc;
            }

            Global.Logger.Debug("End method MmgWebService.getCertificate()");

            return getCertificateResponse;
        }
        /// <summary>
        /// Asks the service whether the certificate with this serial number is valid for the
        /// sender, which is sent as the alias. On any failure it returns valid = false with isError
        /// set, so a failed call reads as an invalid certificate that also reports an error.
        /// </summary>
        public checkCertificateResponseDTO checkCertificate (string mittente, string userNameTokenPassword, Int64 serialNumber)
        {
            Global.Logger.Debug("Begin method MmgWebService.checkCertificate()");

            checkCertificateResponseDTO checkCertificateResponse = null;
            try
            {
                OpenChannel(mittente, userNameTokenPassword);

                checkCertificateRequestDTO checkCertificateRequest = new checkCertificateRequestDTO()
                {
                    alias = mittente,
                    serialNumber = serialNumber
                };

                Global.Logger.Info("Calling Mmg WebService - checkCertificate");
                checkCertificateResponse = _client.checkCertificate(checkCertificateRequest);
                Global.Logger.Info("Calling Mmg WebService - checkCertificate OK. Valid: " + checkCertificateResponse.valid);
            }
            catch (Exception exc)
            {
                Global.Logger.Error("Error call Mmg WebService - checkCertificate. " + exc.Message);
                // Each catch builds the same kind of fallback: a fresh DTO with its success flag
                // false and errorInfo holding the fixed code 9999 and the exception message.
                checkCertificateResponse = new checkCertificateResponseDTO();
                checkCertificateResponse.valid = false;
                checkCertificateResponse.errorInfo = new errorInfoDTO()
                {
                    isError = true,
                    errorCode = 9999,
                    errorMessage = exc.Message
                };
            }

            Global.Logger.Debug("End method MmgWebService.checkCertificate()");

            return checkCertificateResponse;
        }
        /// <summary>
        /// The old password authenticates the channel and is also sent in the request body.
        /// Failures come back as changePasswordOk = false with errorInfo set.
        /// </summary>
        public changePasswordResponseDTO changePassword (string mittente, string oldPassword, string newPassword)
        {
            Global.Logger.Debug("Begin method MmgWebService.changePassword()");

            changePasswordResponseDTO changePasswordResponse = null;
            try
            {
                OpenChannel(mittente, oldPassword);

                changePasswordRequestDTO changePasswordRequest = new changePasswordRequestDTO()
                {
                    username = mittente,
                    oldPassword = oldPassword,
                    newPassword = newPassword
                };

                Global.Logger.Info("Calling Mmg WebService - changePassword");
                changePasswordResponse = _client.changePassword(changePasswordRequest);
                Global.Logger.Info("Calling Mmg WebService - changePassword OK");
            }
            catch (Exception exc)
            {
                Global.Logger.Error("Error call Mmg WebService - changePassword. " + exc.Message);
                changePasswordResponse = new changePasswordResponseDTO();
                changePasswordResponse.changePasswordOk = false;
                changePasswordResponse.errorInfo = new errorInfoDTO()
                {
                    isError = true,
                    errorCode = 9999,
                    errorMessage = exc.Message
                };
            }

            Global.Logger.Debug("End method MmgWebService.changePassword()");

            return changePasswordResponse;
        }       
        /// <summary>
        /// The password is both the channel credential and the value the request checks. An
        /// authentication failure on the channel therefore also ends as valid = false with
        /// errorInfo, not as an exception.
        /// </summary>
        public verifyPasswordResponseDTO verifyPassword (string mittente, string userNameTokenPassword)
        {
            Global.Logger.Debug("Begin method MmgWebService.verifyPassword()");

            verifyPasswordResponseDTO verifyPasswordResponse = null;
            try
            {
                OpenChannel(mittente, userNameTokenPassword);

                verifyPasswordRequestDTO verifyPasswordRequest = new verifyPasswordRequestDTO()
                {
                    username = mittente,
                    password = userNameTokenPassword
                };

                Global.Logger.Info("Calling Mmg WebService - verifyPassword");
                verifyPasswordResponse = _client.verifyPassword(verifyPasswordRequest);
                Global.Logger.Info("Calling Mmg WebService - verifyPassword OK.");
            }
            catch (Exception exc)
            {
                Global.Logger.Error("Error call Mmg WebService - verifyPassword. " + exc.Message);
                verifyPasswordResponse = new verifyPasswordResponseDTO();
                verifyPasswordResponse.valid = false;
                verifyPasswordResponse.errorInfo = new errorInfoDTO()
                {
                    isError = true,
                    errorCode = 9999,
                    errorMessage = exc.Message
                };
            }

            Global.Logger.Debug("End method MmgWebService.verifyPassword()");

            return verifyPasswordResponse;
        }        
        /// <summary>
        /// Takes only the sender, and the channel is opened with an empty password. Failures return
        /// resetOk = false with errorInfo set.
        /// </summary>
        public resetPasswordResponseDTO resetPassword (string mittente)
        {
            Global.Logger.Debug("Begin method MmgWebService.resetPassword()");

            resetPasswordResponseDTO resetPasswordResponse = null;
            try
            {
                OpenChannel(mittente, "");

                resetPasswordRequestDTO resetPasswordRequest = new resetPasswordRequestDTO()
                {
                    username = mittente,
                };

                Global.Logger.Info("Calling Mmg WebService - resetPassword");
                resetPasswordResponse = _client.resetPassword(resetPasswordRequest);
                Global.Logger.Info("Calling Mmg WebService - resetPassword OK.");
            }
            catch (Exception exc)
            {
                Global.Logger.Error("Error call Mmg WebService - resetPassword. " + exc.Message);
                resetPasswordResponse = new resetPasswordResponseDTO();
                resetPasswordResponse.resetOk = false;
                resetPasswordResponse.errorInfo = new errorInfoDTO()
                {
                    isError = true,
                    errorCode = 9999,
                    errorMessage = exc.Message
                };
            }

            Global.Logger.Debug("End method MmgWebService.resetPassword()");

            return resetPasswordResponse;
        }

        /// <summary>
        /// Returns the local time at which the caller's cache should expire. This is now plus the
        /// minutes the server reports, or 120 minutes when the call fails, errorInfo reports an
        /// error, or the value is 0. Example: a reply of 30 at 10:00 gives 10:30, and a failed call
        /// at 10:00 gives 12:00. Exceptions from the service call are swallowed here.
        /// </summary>
        public DateTime getCacheExpireDate (string mittente, string userNameTokenPassword)
        {
            Global.Logger.Debug("Begin method MmgWebService.getCacheValidity()");

            getCacheValidityResponseDTO getCacheValidityResponse = null;
            int cacheValidityMinutes = 0;
            try
            {
                OpenChannel(mittente, userNameTokenPassword);

                getCacheValidityRequestDTO getCacheValidityRequest = new getCacheValidityRequestDTO()
                {
                    username = mittente,
                };

                Global.Logger.Info("Calling Mmg WebService - getCacheValidity");
                getCacheValidityResponse = _client.getCacheValidity(getCacheValidityRequest);
                Global.Logger.Info("Calling Mmg WebService - getCacheValidity OK");
            }
            catch (Exception exc)
            {
                // Only logged; the finally block below substitutes the default.
                Global.Logger.Error("Error call Mmg WebService - getCacheValidity. " + exc.Message);
            }
            finally
            {                
                // Runs whether or not the try succeeded. The null test comes first, so a failed
                // call never reaches the errorInfo check.
                if (getCacheValidityResponse == null || getCacheValidityResponse.errorInfo.isError || getCacheValidityResponse.cacheValidity == 0)
                {
                    cacheValidityMinutes = 120;
                    Global.Logger.Warn("MmgWebService.getCacheValidity() dont't return a valid value. The cache validiy is set to default value: " + cacheValidityMinutes + " minuts");
                }                    
                else
                {
                    cacheValidityMinutes = getCacheValidityResponse.cacheValidity;
                    Global.Logger.Info("Recuperato da server minuti di validità cache: " + cacheValidityMinutes);
                }
            }

            Global.Logger.Debug("End method MmgWebService.getCacheValidity()");

            // DateTime.Now is local time, so the expiry is in local time too.
            return System.DateTime.Now.AddMinutes(cacheValidityMinutes);
        }
        #endregion

        #region DISPOSING
        /// <summary>
        /// Does nothing when no call has created a client yet. CloseChannel logs its own errors, so
        /// closing does not throw out of Dispose.
        /// </summary>
        public void Dispose()
        {
            if (_client != null)
                CloseChannel();
        }
        #endregion

        #region HELPER
        /// <summary>
        /// Same as the two-argument overload, but it reads its credentials from
        /// Global.InfoUserAuthenticated.
        /// </summary>
        private void OpenChannel()
        {
            try
            {
                // A new client is built only when none exists or the current one is not Opened,
                // for example after a fault; an open client is reused unchanged.
                if (_client == null || _client.State != CommunicationState.Opened)
                {
                    CustomBinding customBinding = this.GetCustomHttpBinding();                    
                    EndpointAddress edp = new EndpointAddress(Global.UriMmgService);
                    _client = new MMGServiceClient(customBinding, edp);

                    _client.ClientCredentials.UserName.UserName = Global.InfoUserAuthenticated.UserName;
                    _client.ClientCredentials.UserName.Password = Global.InfoUserAuthenticated.Password;

                    Global.Logger.Info("Opening channel to Mmg WebService");
                    _client.Open();
                    Global.Logger.Info("Opening channel to Mmg WebService OK");
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        private void OpenChannel(string userName, string password)
        {
            try
            {
                // Because an open client is reused as it is, userName and password take effect
                // only on the call that creates the client. Later calls on this instance with
                // other credentials still carry the first ones.
                if (_client == null || _client.State != CommunicationState.Opened)
                {
                    CustomBinding customBinding = this.GetCustomHttpBinding();           
                    EndpointAddress edp = new EndpointAddress(Global.UriMmgService);
                    _client = new MMGServiceClient(customBinding, edp);

                    _client.ClientCredentials.UserName.UserName = userName;
                    _client.ClientCredentials.UserName.Password = password;

                    Global.Logger.Info("Opening channel to Mmg WebService");
                    _client.Open();
                    Global.Logger.Info("Opening channel to Mmg WebService OK");                    
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }            
        }
        private void CloseChannel()
        {
            try
            {
                Global.Logger.Info("Closing channel to Mmg WebService");
                // A faulted WCF client throws on Close, so it is aborted instead. Otherwise Close
                // is given up to the 20-second CloseTimeout.
                if (_client.State == CommunicationState.Faulted)
                    _client.Abort();
                else
                    _client.Close();

                Global.Logger.Info("Closing channel to Mmg WebService OK");
            }
            catch (Exception exc)
            {
                // Close errors, such as a timeout, are logged and swallowed so that disposing does
                // not throw.
                Global.Logger.Error("Exception method MmgWebService.CloseChannel()", exc);
            }
        }
        /// <summary>
        /// Builds a fresh binding for each client: a username token over HTTPS, SOAP 1.1 text in
        /// UTF-8, and HTTPS transport. Elements are added in the order security, encoding,
        /// transport, because WCF requires the transport element to be last.
        /// </summary>
        private CustomBinding GetCustomHttpBinding()
        {
            //Creo binding
            CustomBinding httpsBinding = new CustomBinding();
            // TimeSpan(0, 0, n) is n seconds, so a ConnectTimeout of 30 gives a 30-second open
            // timeout. Closing is fixed at 20 seconds.
            httpsBinding.OpenTimeout = new TimeSpan(0, 0, Global.ConnectTimeout);
            httpsBinding.CloseTimeout = new TimeSpan(0, 0, 20);
            httpsBinding.SendTimeout = new TimeSpan(0, 0, Global.SendTimeout);
            httpsBinding.ReceiveTimeout = new TimeSpan(0, 0, Global.ReceiveTimeout);

            //SICUREZZA - Username Token
            SecurityBindingElement securityBindingElement = SecurityBindingElement.CreateUserNameOverTransportBindingElement();
            // WS-Security 1.1 with the Basic Security Profile. The username token travels in the
            // SOAP header while HTTPS protects the message.
            securityBindingElement.MessageSecurityVersion = System.ServiceModel.MessageSecurityVersion.WSSecurity11WSTrustFebruary2005WSSecureConversationFebruary2005WSSecurityPolicy11BasicSecurityProfile10;
            // Accepts replies from the service that carry no security header.
            securityBindingElement.EnableUnsecuredResponse = true;
            // Keeps the username token from being sent over plain HTTP.
            securityBindingElement.AllowInsecureTransport = false;
            securityBindingElement.IncludeTimestamp = true;
            // Keys are used directly, without derived keys, and the security header follows the
            // strict layout.
            securityBindingElement.SetKeyDerivation(false);
            securityBindingElement.SecurityHeaderLayout = System.ServiceModel.Channels.SecurityHeaderLayout.Strict;
            securityBindingElement.KeyEntropyMode = SecurityKeyEntropyMode.ClientEntropy;
            securityBindingElement.DefaultAlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Basic128Rsa15;
            httpsBinding.Elements.Add(securityBindingElement);

            //MESSAGE ENCODING
            var messageEncoding = new TextMessageEncodingBindingElement(MessageVersion.Soap11, Encoding.UTF8);
            // Allows arrays and strings of up to 50,000,000 in received messages, far above WCF's
            // reader defaults.
            messageEncoding.ReaderQuotas.MaxArrayLength = 50000000;
            messageEncoding.ReaderQuotas.MaxStringContentLength = 50000000;
            httpsBinding.Elements.Add(messageEncoding);

            //TRASPORTO
            var httpTransport = new HttpsTransportBindingElement();
            // Same 50 MB limits as the Quavetia binding. MaxBufferSize must stay no larger than
            // MaxReceivedMessageSize.
            httpTransport.MaxBufferSize = 50000000;
            httpTransport.MaxReceivedMessageSize = 50000000;
            httpTransport.MaxBufferPoolSize = 50000000;
            // Requests go through the system's default proxy.
            httpTransport.UseDefaultWebProxy = true;
            httpsBinding.Elements.Add(httpTransport);

            return httpsBinding;
        }
        /// <summary>
        /// Accepts the server's TLS certificate only when SslPolicyErrors is None. Any name
        /// mismatch, chain error or missing certificate rejects the connection.
        /// </summary>
        private bool CertificateHandler(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors SSLerror)
        {
            return SSLerror == System.Net.Security.SslPolicyErrors.None;
        }
        #endregion
    }
}
