/*
 * Sends HL7 buffers to the Quavetia SOAP service through sendMessageA or sendMessageS on behalf of
 * a logged-in sender. Each call first makes sure the sender is authenticated through
 * AuthenticationManager. OpenChannel then builds or reuses a client that carries the credentials
 * in Global.InfoUserAuthenticated and the certificate whose subject name is the sender.
 * ValidateResponse checks each reply, and every failure in a call is rethrown as a
 * ServiceLayerException of type SOAPError. Security failures and some error codes clear the shared
 * authentication and expire the sender's cache, which also forces a new channel on the next call.
 */
using System;
using System.Text;
using TelleZa.QUAVETIA.MMG.Facade;
using TelleZa.QUAVETIA.MMG.ServiceLayer.ServiceReference;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Channels;
using System.ServiceModel.Security;
using TelleZa.QUAVETIA.MMG.Facade.Exceptions;
using TelleZa.QUAVETIA.MMG.Facade.Managers;
using System.Security.Cryptography.X509Certificates;
using TelleZa.QUAVETIA.MMG.ServiceLayer.Exceptions;
using Exception = System.Exception;

namespace TelleZa.QUAVETIA.MMG.ServiceLayer
{
    internal class QuavetiaService: IDisposable
    {
        /// <summary>
        /// Kept between calls. OpenChannel rebuilds it when it is closed, faulted or tied to a
        /// different authentication, and Dispose closes it.
        /// </summary>
        private AmperePortTypeClient _client;
        // The authentication whose credentials and certificate the open client carries.
        private Facade.Caching.InfoUserAuthentication _clientAuthentication;

        #region COSTRUTTORI
        /// <summary>
        /// Sets the process-wide server certificate callback, replacing any earlier one, including
        /// the one MmgWebService sets.
        /// </summary>
        public QuavetiaService()
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CertificateHandler);
        }
        #endregion

        #region METODI
        /// <summary>
        /// mittenteLogged drives authentication, the channel credentials and the certificate
        /// lookup. mittenteBufferElement is what goes to the service as its sender field. Returns
        /// the reply string once ValidateResponse accepts it.
        /// </summary>
        public string sendMessageA (string servizio, string mittenteLogged, string mittenteBufferElement, string hl7Buffer)
        {
            Global.Logger.Debug("Begin method QuavetiaService.sendMessageA()");
                
            // Cleared only by security failures or the listed error codes; the finally block then
            // invalidates the cached authentication.
            bool cacheValid = true;

            string response = string.Empty;
            try
            {
                // Authentication is settled before OpenChannel, which reads
                // Global.InfoUserAuthenticated for the client credentials.
                if (!AuthenticationManager.UserIsAuthenticated(mittenteLogged))
                    AuthenticationManager.GetUserAuthentication(mittenteLogged);                   

                OpenChannel(mittenteLogged);

                Global.Logger.Info("Calling Quavetia WebService - sendMessageA");
                response = _client.sendMessageA(servizio, mittenteBufferElement, hl7Buffer);
                // A rejected reply throws here and is wrapped by the generic catch below like any
                // other failure.
                this.ValidateResponse(response);

                Global.Logger.Info("Calling Quavetia WebService - sendMessageA OK");
            }
            catch (CommunicationException cExc)
            {
                // WCF security exceptions always mark the cache invalid. Other communication
                // errors are checked for a numeric message: TryParse leaves errCode at 0 for text
                // such as "Connection refused". Only a message that parses to 100, 101, 201 or 204
                // invalidates the cache. Example: a fault whose message is "201" clears the cache,
                // while "2010" does not.
                if (cExc is MessageSecurityException || cExc is SecurityAccessDeniedException || cExc is SecurityNegotiationException)
                    cacheValid = false;
                else
                {
                    int errCode;
                    int.TryParse(cExc.Message, out errCode);
                    switch (errCode)
                    {
                        case 100:
                        case 101:
                        case 201:
                        case 204:
                            cacheValid = false;
                            break;
                    }
                }

                // Only the message is passed on, so callers see every failure as SOAPError
                // whatever its original type.
                throw new ServiceLayerException(cExc.Message, MMGServiceErrorType.SOAPError);
            }
            catch (TimeoutException tExc)
            {
                // TimeoutException is not a CommunicationException, so it needs its own catch, and
                // it leaves the cache untouched.
                throw new ServiceLayerException(tExc.Message, MMGServiceErrorType.SOAPError);
            }
            catch (Exception exc)
            {
                throw new ServiceLayerException(exc.Message, MMGServiceErrorType.SOAPError);
            }
            finally
            {
                //Se il certificato non e' piu' valido
                //Invalido la cache dell'utente, in questo modo al prossimo giro ricarichero un nuovoe certificato se ne esiste uno nuovo
                //in autoritativa, altrimenti ricarico la cache di autorizzazione
                if (!cacheValid)
                {
                    // Runs after the catch has thrown, so the wrapped exception still reaches the
                    // caller. Once the shared authentication is nulled, it no longer matches
                    // _clientAuthentication, so the next OpenChannel builds a new client.
                    Global.InfoUserAuthenticated = null;
                    AuthenticationManager.ExpiringCacheUserAuthentication(mittenteLogged);
                }
            }

            Global.Logger.Debug("End method QuavetiaService.sendMessageA()");

            return response;
        }
        /// <summary>
        /// Same flow as sendMessageA, except that one sender name serves for authentication, for
        /// the certificate and as the sender field sent to the service.
        /// </summary>
        public string sendMessageS(string servizio, string mittente, string hl7Buffer)
        {
            Global.Logger.Debug("Begin method QuavetiaService.sendMessageS()");

            bool cacheValid = true;

            string response = string.Empty;
            try
            {
                if (!AuthenticationManager.UserIsAuthenticated(mittente))
                    AuthenticationManager.GetUserAuthentication(mittente);
               
                OpenChannel(mittente);
                Global.Logger.Info("Calling Quavetia WebService - sendMessageS");
                response = _client.sendMessageS(servizio, mittente, hl7Buffer);
                this.ValidateResponse(response);

                Global.Logger.Info("Calling Quavetia WebService - sendMessageS OK");
            }
            catch (CommunicationException cExc)
            {
                // Same rule as sendMessageA: security exceptions, or a message that parses to 100,
                // 101, 201 or 204, invalidate the cached authentication.
                if (cExc is MessageSecurityException || cExc is SecurityAccessDeniedException || cExc is SecurityNegotiationException)
                    cacheValid = false;
                else
                {
                    int errCode;
                    int.TryParse(cExc.Message, out errCode);
                    switch (errCode)
                    {
                        case 100:
                        case 101:
                        case 201:
                        case 204:
                            cacheValid = false;
                            break;
                    }
                }

                throw new ServiceLayerException(cExc.Message, MMGServiceErrorType.SOAPError);
            }
            catch (TimeoutException tExc)
            {
                throw new ServiceLayerException(tExc.Message, MMGServiceErrorType.SOAPError);
            }
            catch (Exception exc)
            {
                throw new ServiceLayerException(exc.Message, MMGServiceErrorType.SOAPError);
            }
            finally
            {
                //Se il certificato non e' piu' valido
                //Invalido la cache dell'utente, in questo modo al prossimo giro ricarichero un nuovoe certificato se ne esiste uno nuovo
                //in autoritativa, altrimenti ricarico la cache di autorizzazione
                if (!cacheValid)
                {
                    Global.InfoUserAuthenticated = null;
                    AuthenticationManager.ExpiringCacheUserAuthentication(mittente);
                }
            }

            Global.Logger.Debug("End method QuavetiaService.sendMessageS()");

            return response;
        }        
        #endregion

        #region DISPOSING
        /// <summary>
        /// Closes the channel only if one was created. Close errors are logged, not thrown.
        /// </summary>
        public void Dispose()
        {
            if (_client != null)
                CloseChannel();
        }
        #endregion

        #region HELPER
        /// <summary>
        /// aliasCertificate is used three ways: as the DNS identity expected of the service, and as
        /// the subject name used to find both the client and the service certificate in the current
        /// user's personal store.
        /// </summary>
        private void OpenChannel(string aliasCertificate)
        {
            try
            {
                // A channel that is already open is reused only for the authentication it was opened
                // with. Another sender, or a reloaded authentication, gets a new channel, and the old
                // one is closed (or aborted when faulted).
                if (_client == null || _client.State != CommunicationState.Opened || _clientAuthentication != Global.InfoUserAuthenticated)
                {                    
                    if (_client != null)
                        CloseChannel();

                    CustomBinding customBinding = this.GetCustomHttpBinding();                    
                    DnsEndpointIdentity identity = new DnsEndpointIdentity(aliasCertificate);

                    EndpointAddress edp = new EndpointAddress(new Uri(Global.UriQuavetiaService), identity, new AddressHeaderCollection());
                    _client = new AmperePortTypeClient(customBinding, edp);

                    _client.ClientCredentials.UserName.UserName = Global.InfoUserAuthenticated.UserName;
                    _client.ClientCredentials.UserName.Password = Global.InfoUserAuthenticated.Password;                   
                    // Remembered so that a later call can tell whether the shared authentication
                    // has changed since this client was built.
                    _clientAuthentication = Global.InfoUserAuthenticated;

                    // FindBySubjectName matches a substring of the subject, so an alias that is
                    // part of another certificate's subject can match that certificate too.
                    _client.ClientCredentials.ClientCertificate.SetCertificate(StoreLocation.CurrentUser, StoreName.My, X509FindType.FindBySubjectName, aliasCertificate);
                    _client.ClientCredentials.ServiceCertificate.SetDefaultCertificate(StoreLocation.CurrentUser, StoreName.My, X509FindType.FindBySubjectName, aliasCertificate);

                    Global.Logger.Info("Opening channel to Quavetia WebService");
                    _client.Open();
                    Global.Logger.Info("Opening channel to Quavetia WebService OK");
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// Aborts a faulted client, because Close would throw on it, and otherwise closes it within
        /// the 20-second CloseTimeout. Errors are logged and swallowed, so OpenChannel and Dispose
        /// can carry on.
        /// </summary>
        private void CloseChannel()
        {
            try
            {
                Global.Logger.Info("Closing channel to Quavetia WebService");
                if (_client.State == CommunicationState.Faulted)
                    _client.Abort();
                else
                    _client.Close();

                Global.Logger.Info("Closing channel to Quavetia WebService OK");
            }
            catch (Exception exc)
            {
                Global.Logger.Error("Exception method QuavetiaService.CloseChannel()", exc);
            }
        }
        /// <summary>
        /// Builds message-level X.509 security over HTTPS. The client signs with its own
        /// certificate, which is always sent, and refers to the service certificate by issuer and
        /// serial without sending it. A signed username token goes with each request. SOAP 1.1 text
        /// in UTF-8 and HTTPS transport follow, with the transport last as WCF requires.
        /// </summary>
        private CustomBinding GetCustomHttpBinding()
        {
            //Creo binding
            CustomBinding httpsBinding = new CustomBinding();
            // Timeouts are in seconds, taken from Global; closing is fixed at 20 seconds.
            httpsBinding.OpenTimeout = new TimeSpan(0, 0, Global.ConnectTimeout);
            httpsBinding.CloseTimeout = new TimeSpan(0, 0, 20);
            httpsBinding.SendTimeout = new TimeSpan(0, 0, Global.SendTimeout);
            httpsBinding.ReceiveTimeout = new TimeSpan(0, 0, Global.ReceiveTimeout);
                        
            //USERNAME TOKEN                       
            System.ServiceModel.Security.Tokens.UserNameSecurityTokenParameters userNameSecurityTokenParameters = new System.ServiceModel.Security.Tokens.UserNameSecurityTokenParameters();
            userNameSecurityTokenParameters.InclusionMode = System.ServiceModel.Security.Tokens.SecurityTokenInclusionMode.AlwaysToRecipient;

            //Opzioni di sicurezza canale            
            var securityBindingElement = new AsymmetricSecurityBindingElement();            
            // Accepts replies that carry no security header, even though requests are secured.
            securityBindingElement.EnableUnsecuredResponse = true;
            securityBindingElement.IncludeTimestamp = true;
            securityBindingElement.RecipientTokenParameters = new System.ServiceModel.Security.Tokens.X509SecurityTokenParameters(System.ServiceModel.Security.Tokens.X509KeyIdentifierClauseType.IssuerSerial, System.ServiceModel.Security.Tokens.SecurityTokenInclusionMode.Never);
            securityBindingElement.InitiatorTokenParameters = new System.ServiceModel.Security.Tokens.X509SecurityTokenParameters(System.ServiceModel.Security.Tokens.X509KeyIdentifierClauseType.IssuerSerial, System.ServiceModel.Security.Tokens.SecurityTokenInclusionMode.AlwaysToRecipient);
            securityBindingElement.DefaultAlgorithmSuite = SecurityAlgorithmSuite.Basic128Rsa15;            
            securityBindingElement.SecurityHeaderLayout = SecurityHeaderLayout.Strict;
            securityBindingElement.SetKeyDerivation(false);
            securityBindingElement.EndpointSupportingTokenParameters.Signed.Add(userNameSecurityTokenParameters);            
            // The message is signed first and then encrypted.
            securityBindingElement.MessageProtectionOrder = MessageProtectionOrder.SignBeforeEncrypt;
            securityBindingElement.MessageSecurityVersion = MessageSecurityVersion.WSSecurity11WSTrustFebruary2005WSSecureConversationFebruary2005WSSecurityPolicy11BasicSecurityProfile10;
            httpsBinding.Elements.Add(securityBindingElement);

            //MESSAGE ENCODING
            TextMessageEncodingBindingElement messageEncoding = new TextMessageEncodingBindingElement();
            messageEncoding.MessageVersion = MessageVersion.Soap11;
            messageEncoding.WriteEncoding = Encoding.UTF8;
            // Reader limits of 50,000,000 match the transport sizes below, so large HL7 buffers
            // are not cut off by WCF's default quotas.
            messageEncoding.ReaderQuotas.MaxArrayLength = 50000000;
            messageEncoding.ReaderQuotas.MaxStringContentLength = 50000000;
            httpsBinding.Elements.Add(messageEncoding);

            //TRASPORTO
            var httpTransport = new HttpsTransportBindingElement();
            httpTransport.MaxBufferSize = 50000000;
            httpTransport.MaxReceivedMessageSize = 50000000;
            httpTransport.MaxBufferPoolSize = 50000000;
            httpTransport.UseDefaultWebProxy = true;
            httpsBinding.Elements.Add(httpTransport);

            return httpsBinding;
        }
        /// <summary>
        /// Rejects a null or empty reply, or AMPERE-ERROR in any letter case: ToUpper means
        /// "ampere-error" fails too. The reply is logged and a plain Exception is thrown, which the
        /// send methods wrap as SOAPError.
        /// </summary>
        private void ValidateResponse(string response)
        {
            if (response == null || response.Length == 0 || response.ToUpper() == "AMPERE-ERROR")
            {
                Global.Logger.Error("Error validation response Ampere. Response: " + response);
                throw new Exception("Error validation response Ampere. Response: " + response);
            }
        }
        /// <summary>
        /// Accepts the server's TLS certificate only when SslPolicyErrors is None, so any name or
        /// chain problem fails the call.
        /// </summary>
        private bool CertificateHandler(object sender, X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors SSLerror)
        {
            return SSLerror == System.Net.Security.SslPolicyErrors.None;
        }
        #endregion        
    }
}
