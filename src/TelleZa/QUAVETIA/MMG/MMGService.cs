/*
 * Exposes the library's static entry points. SendMessageS sends one message synchronously;
 * SendMessageA queues a message on disk and then tries to flush the queue. Each send reloads
 * quavetia.ini into Global, checks its inputs and turns any failure into the ref pair isStatusOK
 * (-1 on success, 0 on failure) and status (an error-type code), so no exception reaches the
 * caller. A queued message is a timestamp-named .ini file holding servizio and mittente plus an
 * .xml file with the same name holding the body; files are sent oldest first. After a
 * service-layer failure, the static _lockCallQuavetiaService flag stops flushing until a
 * SendMessageS succeeds or StartSole is called.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using log4net;
using TelleZa.QUAVETIA.MMG.Facade;
using TelleZa.QUAVETIA.MMG.Facade.Configuration;
using TelleZa.QUAVETIA.MMG.Facade.Exceptions;
using TelleZa.QUAVETIA.MMG.Facade.Managers;
using TelleZa.QUAVETIA.MMG.ServiceLayer;
using TelleZa.QUAVETIA.MMG.ServiceLayer.Exceptions;

namespace TelleZa.QUAVETIA.MMG
{
    public class MMGService
    {
        /// <summary>
        /// Set when a flush stops on a ServiceLayerException. While it is set, SendMessageA only
        /// queues and returns the fixed OK response. volatile makes writes from one thread visible
        /// to reads on another.
        /// </summary>
        private static volatile bool _lockCallQuavetiaService = false;

        /// <summary>
        /// Runs before any entry point, so Global.Logger is set before first use. Calling
        /// Logger.Create also triggers Logger's static constructor, which attaches the appenders.
        /// </summary>
        static MMGService()
        {
            Facade.Global.Logger = Logger.Create();
            Facade.Global.Logger.Info("+++++++++++++++++ Inizialize DLL MMGService +++++++++++++++++");
        }

        /// <summary>
        /// Only clears the queue lock, so the next SendMessageA tries to flush again. Nothing in
        /// the try block can throw, so it returns true.
        /// </summary>
        public static bool StartSole()
        {
            bool isOk = false;

            if (Facade.Global.Logger.IsDebugEnabled)
            {
                Facade.Global.Logger.Debug("Begin method StartSole()");
            }

            try
            {
                _lockCallQuavetiaService = false;


                isOk = true;
                if (Facade.Global.Logger.IsInfoEnabled)
                {
                    Facade.Global.Logger.Info("StartSole OK");
                }
            }
            catch (Exception excp)
            {
                if (Facade.Global.Logger.IsErrorEnabled)
                {
                    Facade.Global.Logger.Error("Exception StartSole()", excp);
                }
                isOk = false;
            }

            if (Facade.Global.Logger.IsDebugEnabled) Facade.Global.Logger.Debug("End method StartSole()");

            return isOk;
        }

        /// <summary>
        /// Only writes log lines; it releases no state and does not touch the queue.
        /// </summary>
        public static void StopSole()
        {
            if (Facade.Global.Logger.IsDebugEnabled)
            {
                Facade.Global.Logger.Debug("Begin method StopSole()");
            }
            try
            {
                if (Facade.Global.Logger.IsInfoEnabled)
                {
                    Facade.Global.Logger.Info("StopSole OK");
                }
            }
            catch (Exception excp)
            {
                if (Facade.Global.Logger.IsErrorEnabled)
                {
                    Facade.Global.Logger.Error("Exception StopSole()", excp);
                }
            }

            if (Facade.Global.Logger.IsDebugEnabled)
            {
                Facade.Global.Logger.Debug("End method StopSole()");
            }
        }

        /// <summary>
        /// Returns the service response, or an empty string on any failure. The outcome is reported
        /// through isStatusOK and status.
        /// </summary>
        public static string SendMessageS(ref int isStatusOK, ref int status, string servizio, string mittente, string buf)
        {
            if (Facade.Global.Logger.IsDebugEnabled)
            {
                Facade.Global.Logger.Debug("Begin method SendMessageS()");
            }

            // Both outputs are reset first, so the caller never sees values left over from an
            // earlier call.
            isStatusOK = 0;
            status = 0;
            string respS = string.Empty;

            try
            {
                if (Facade.Global.Logger.IsInfoEnabled)
                {
                    Facade.Global.Logger.Info("Sending message S. Servizio: " + servizio + " - Mittente: " + mittente);
                }
                if (Facade.Global.Logger.IsDebugEnabled)
                {
                    Facade.Global.Logger.Debug("Buffer: " + buf);
                }

                #region Load Config
                // The configuration is reloaded on every call, so edits to quavetia.ini take
                // effect on the next message without a restart.
                LoadDllConfig();
                #endregion

                #region Validate Parameter
                ValidateMessageParameters(servizio, mittente, buf);
                #endregion

                #region call QUAVETIA Service
                using (QuavetiaService serviceQuavetia = new QuavetiaService())
                {
                    // A ServiceLayerException thrown here skips the unlock and the flush below and
                    // is mapped to its error type.
                    respS = serviceQuavetia.sendMessageS(servizio, mittente, buf);

                    // A successful synchronous call shows the service is reachable, so the lock is
                    // cleared and the queued asynchronous messages are flushed under this
                    // mittente. The flush logs its own errors and never throws, and its return
                    // value is discarded, so it cannot change this call's status.
                    _lockCallQuavetiaService = false;
                    #region Send messages from buffer
                    SendMessagesAFromBuffer(mittente);
                    #endregion

                    isStatusOK = -1;
                    if (Facade.Global.Logger.IsInfoEnabled)
                    {
                        Facade.Global.Logger.Info("Sending message S OK");
                    }
                    if (Facade.Global.Logger.IsDebugEnabled)
                    {
                        Facade.Global.Logger.Debug("Response Hl7: " + respS);
                    }
                }
                #endregion
            }
            catch (MMGServiceException exMMG)
            {
                isStatusOK = 0;
                // Uses the error type the facade attached when building the exception, for example
                // MissingMessageParameters from validation.
                status = (int)exMMG.ErrorType;

                if (Facade.Global.Logger.IsErrorEnabled)
                {
                    Facade.Global.Logger.Error("MMGServiceException SendMessageS()", exMMG);
                }
            }
            catch (ServiceLayerException exSL)
            {
                isStatusOK = 0;
                // The service layer's own error type is passed through as the status code.
                status = (int)exSL.ErrorType;

                if (Facade.Global.Logger.IsErrorEnabled)
                {
                    Facade.Global.Logger.Error("ServiceLayerException SendMessageS()", exSL);
                }
            }
            catch (Exception exception)
            {
                isStatusOK = 0;
                // Any other exception maps to HandleError, so status is nonzero on every failure
                // path.
                status = (int)MMGServiceErrorType.HandleError;

                if (Facade.Global.Logger.IsErrorEnabled)
                {
                    Facade.Global.Logger.Error("Exception SendMessageS()", exception);
                }
            }
            finally
            {
                // Runs on success and failure alike, logging the final pair before it is returned.
                if (Facade.Global.Logger.IsDebugEnabled)
                {
                    Facade.Global.Logger.Debug("Return codes. isStatusOK = " + isStatusOK + " - status = " + status);
                }
            }

            if (Facade.Global.Logger.IsDebugEnabled)
            {
                Facade.Global.Logger.Debug("End method SendMessageS()");
            }

            return respS;
        }

        /// <summary>
        /// Queues the message first and then tries to flush the whole queue. Success means the
        /// message reached the disk queue, not that the service received it.
        /// </summary>
        public static string SendMessageA(ref int isStatusOK, ref int status, string servizio, string mittente, string buf)
        {
            if (Facade.Global.Logger.IsDebugEnabled)
            {
                Facade.Global.Logger.Debug("Begin method SendMessageA()");
            }

            isStatusOK = 0;
            status = 0;

            string respA = string.Empty;

            try
            {
                if (Facade.Global.Logger.IsInfoEnabled)
                {
                    Facade.Global.Logger.Info("Sending message A. Servizio: " + servizio + " - Mittente: " + mittente);
                }

                #region Load Config
                LoadDllConfig();
                #endregion

                #region Validate Parameter
                ValidateMessageParameters(servizio, mittente, buf);
                #endregion

                #region Add message in Buffer
                // Writing the message to disk before any send keeps it queued even if the flush
                // fails. If writing fails, this throws an MMGServiceException carrying
                // AddMessageToBufferError, and that message is not sent.
                AddMessageInBuffer(servizio, mittente, buf);
                #endregion

                // Success is set as soon as the message is queued. Flush errors are handled inside
                // SendMessagesAFromBuffer and never change it.
                isStatusOK = -1;

                #region Send messages from buffer
                // While locked, the flush is skipped completely and the message waits in the
                // queue.
                if (!_lockCallQuavetiaService)
                {
                    respA = SendMessagesAFromBuffer(mittente);
                }
                #endregion

                // The flush returns only the last queued file's response, or empty if that file
                // failed. So when the last file failed, when the call was locked, or when this
                // flush set the lock, the caller gets this fixed OK reply.
                if( respA == string.Empty || _lockCallQuavetiaService )
                {
                    respA = @"<notificaRicettaResponse><NRE/><CodEsitoOperazione>00</CodEsitoOperazione><DescEsitoOperazione>OK</DescEsitoOperazione></notificaRicettaResponse>";
                }
            }
            catch (MMGServiceException exMMG)
            {
                isStatusOK = 0;
                status = (int)exMMG.ErrorType;

                if (Facade.Global.Logger.IsErrorEnabled)
                {
                    Facade.Global.Logger.Error("MMGServiceException SendMessageA()", exMMG);
                }
            }
            catch (ServiceLayerException exSL)
            {
                isStatusOK = 0;
                status = (int)exSL.ErrorType;

                if (Facade.Global.Logger.IsErrorEnabled)
                {
                    Facade.Global.Logger.Error("ServiceLayerException SendMessageA()", exSL);
                }
            }
            catch (Exception exception)
            {
                isStatusOK = 0;
                status = (int)MMGServiceErrorType.HandleError;

                if (Facade.Global.Logger.IsErrorEnabled)
                {
                    Facade.Global.Logger.Error("Exception SendMessageA()", exception);
                }                
            }
            finally
            {
                if (Facade.Global.Logger.IsDebugEnabled)
                {
                    Facade.Global.Logger.Debug("Return codes. isStatusOK = " + isStatusOK + " - status = " + status);
                }
            }

            if (Facade.Global.Logger.IsDebugEnabled)
            {
                Facade.Global.Logger.Debug("End method SendMessageA()");
            }

            return respA;
        }

        /// <summary>
        /// Sends every queued message oldest first. For each .ini file it reads servizio (p2) and
        /// the stored mittente (p3), loads the matching .xml body, checks the fields, and sends
        /// with mittenteLogged alongside the stored mittente. Both files are deleted only after a
        /// successful send. Its return value is the response to the last file in the list, and only
        /// if that file went through. Every exception is caught, so it never throws.
        /// </summary>
        private static string SendMessagesAFromBuffer(string mittenteLogged)
        {
            string respA = string.Empty;

            try
            {
                if (Facade.Global.Logger.IsInfoEnabled)
                {
                    Facade.Global.Logger.Info("Sending messages A from buffer");
                }

                string servizio;
                string mittente;
                string buf;

                using (QuavetiaService serviceQuavetia = new QuavetiaService())
                {
                    string pathQueue = ".\\queue";

                    if (!Directory.Exists(pathQueue))
                        Directory.CreateDirectory(pathQueue);

                    DirectoryInfo dir = new DirectoryInfo(pathQueue);
                    // Sorted by file creation time. The timestamp names written by
                    // AddMessageInBuffer would sort in the same order.
                    FileInfo[] files = dir.GetFiles("*.ini", SearchOption.TopDirectoryOnly).OrderBy(f => f.CreationTime).ToArray();

                    int msgCount = 0;

                    foreach (FileInfo file in files)
                    { 
                        try 
                        {
                            if (Facade.Global.Logger.IsInfoEnabled)
                            {
                                Facade.Global.Logger.Info("Get message info from buffer: " + file.Name);
                            }

                            // Counts failed attempts too, so the comparison below always finds the
                            // last file in the list. For example, with 3 files where the second
                            // fails, the count still reaches 3 on the third, and that file's
                            // response is returned.
                            msgCount++;

                            IniFile iniFileItem = new IniFile(file.FullName);

                            // p1, the URL recorded when the message was queued, is not read here.
                            servizio = iniFileItem.IniReadValue("param", "p2");
                            mittente = iniFileItem.IniReadValue("param", "p3");

                            if (Facade.Global.Logger.IsInfoEnabled)
                            {
                                Facade.Global.Logger.Info("Reading message hl7 from buffer: " + file.Name.Replace(".ini", ".xml"));
                            }

                            // The body file has the same name with .xml. If it is missing, opening
                            // it throws, which is logged as a per-file error, and the .ini stays
                            // queued.
                            TextReader tr = File.OpenText(file.FullName.Replace(".ini", ".xml"));
                            buf = tr.ReadToEnd();
                            tr.Close();
                            tr.Dispose();

                            // A queued entry that fails the check throws an MMGServiceException.
                            // The general per-file catch logs it and leaves both files in place,
                            // so the entry is tried again on every flush.
                            ValidateMessageParameters(servizio, mittente, buf);

                            if (Facade.Global.Logger.IsInfoEnabled)
                            {
                                Facade.Global.Logger.Info("Sending message A. Servizio: " + servizio + " - Mittente: " + mittente);
                            }
                            if (Facade.Global.Logger.IsDebugEnabled)
                            {
                                Facade.Global.Logger.Debug("Buffer: " + buf);
                            }

                            string tmpRespA = serviceQuavetia.sendMessageA(servizio, mittenteLogged, mittente, buf);

                            if (msgCount == files.Length)
                            {
                                respA = tmpRespA;
                            }

                            if (Facade.Global.Logger.IsInfoEnabled)
                            {
                                Facade.Global.Logger.Info("Sending message A OK");
                            }
                            if (Facade.Global.Logger.IsDebugEnabled)
                            {
                                Facade.Global.Logger.Debug("Response Hl7: " + respA);
                            }
                            if (Facade.Global.Logger.IsInfoEnabled)
                            {
                                Facade.Global.Logger.Info("Deleting items from buffer");
                            }

                            // Deleting only after a successful send means a message that failed
                            // stays in the queue to be retried.
                            File.Delete(file.FullName);
                            File.Delete(file.FullName.Replace(".ini", ".xml"));

                        }
                        catch (ServiceLayerException exSL)
                        {
                            if (Facade.Global.Logger.IsErrorEnabled)
                            {
                                Facade.Global.Logger.Error("ServiceLayerException SendMessagesAFromBuffer()", exSL);
                            }

                            // A service-layer failure locks further flushing and stops the loop,
                            // so the remaining files stay queued in order until SendMessageS
                            // succeeds or StartSole clears the lock.
                            _lockCallQuavetiaService = true;
                            break;
                        }
                        catch (Exception exSendMsgFromBuff)
                        {
                            // Any other per-file failure is logged and the loop moves on to the
                            // next file.
                            if (Facade.Global.Logger.IsErrorEnabled)
                            {
                                Facade.Global.Logger.Error("Exception (foreach files) SendMessagesAFromBuffer()", exSendMsgFromBuff);
                            }
                        }
                    }
                }
                
            }
            catch (Exception exGen)
            {
                if (Facade.Global.Logger.IsErrorEnabled)
                {
                    Facade.Global.Logger.Error("Exception (generic) SendMessagesAFromBuffer()", exGen);
                }
            }

            return (respA);
        }

        /// <summary>
        /// Writes one queued message as two files sharing a timestamp name. Any failure is rethrown
        /// as an MMGServiceException with AddMessageToBufferError, keeping only the original
        /// message text.
        /// </summary>
        private static void AddMessageInBuffer(string servizioA, string mittenteA, string bufferA)
        {
            try
            {
                if (Facade.Global.Logger.IsInfoEnabled)
                {
                    Facade.Global.Logger.Info("Add message to buffer");
                }

                DirectoryInfo dir = new DirectoryInfo(".\\queue");
                if (!dir.Exists)
                {
                    dir.Create();
                }

                // The format goes down to ten-thousandths of a second, and because the fields run
                // from largest to smallest, sorting the names as text puts them in time order.
                string nameFile = DateTime.Now.ToString("yyyyMMddHHmmssffff");
                // A message queued earlier in the same clock tick holds this name: wait for the next tick
                while (File.Exists(".\\queue\\" + nameFile + ".ini"))
                {
                    System.Threading.Thread.Sleep(1);
                    nameFile = DateTime.Now.ToString("yyyyMMddHHmmssffff");
                }

                if (Facade.Global.Logger.IsInfoEnabled)
                {
                    Facade.Global.Logger.Info("Adding message info to buffer: " + nameFile + ".ini");
                }

                // Write File param for call Service
                IniFile iniFileItem = new IniFile(".\\queue\\" + nameFile + ".ini");

                // The URL in use at queuing time is recorded alongside servizio (p2) and mittente
                // (p3).
                iniFileItem.IniWriteValue("param", "p1", Facade.Global.UriQuavetiaService);
                iniFileItem.IniWriteValue("param", "p2", servizioA);
                iniFileItem.IniWriteValue("param", "p3", mittenteA);

                if (Facade.Global.Logger.IsInfoEnabled)
                {
                    Facade.Global.Logger.Info("Adding message hl7 to buffer: " + nameFile + ".xml");
                }

                // Write file item xml hl7
                XmlDocument docXmlA = new XmlDocument();
                // With no resolver, parsing does not fetch any external resource the body refers
                // to.
                docXmlA.XmlResolver = null;
                // Parsing here means the body is written back from the parsed document rather than
                // copied as raw text. Since PreserveWhitespace is left false, the saved file may
                // differ from the input in insignificant whitespace.
                docXmlA.LoadXml(bufferA);

                docXmlA.Save(".\\queue\\" + nameFile + ".xml");

                if (Facade.Global.Logger.IsInfoEnabled)
                {
                    Facade.Global.Logger.Info("Add message to buffer OK");
                }
            }
            catch (Exception exBuf)
            {
                throw new MMGServiceException("Error to add message to buffer. Exception: " + exBuf.Message, MMGServiceErrorType.AddMessageToBufferError);
            }
        }

        /// <summary>
        /// Reads the service URL and timeouts from quavetia.ini into Global. Any failure, including
        /// the missing-URL check below, is rethrown as an MMGServiceException with
        /// MissingQuavetiaServiceParameters; only the original message text is kept.
        /// </summary>
        private static void LoadDllConfig()
        {
            try
            {
                Facade.Global.Logger.Info("Loading DLL setting");

                string serviceNome = "URL";
                IniFile iniFile = new IniFile(@".\quavetia.ini");

                Facade.Global.UriQuavetiaService = iniFile.IniReadValue("QUAVETIA", serviceNome);
                // The MMG URI is the service URL fully lower-cased, with the segment "/ampere/"
                // replaced by "/mmg/". For example, a URL ending in /Ampere/svc becomes one ending
                // in /mmg/svc, with the host lower-cased too.
                Facade.Global.UriMmgService = Facade.Global.UriQuavetiaService.ToLower().Replace("/ampere/", "/mmg/");

                Facade.Global.Logger.Info("IniFile:" + iniFile.path);
                Facade.Global.Logger.Info("UriQuavetiaService - " + serviceNome + ":" + Facade.Global.UriQuavetiaService);
                Facade.Global.Logger.Info("UriMmgService:" + Facade.Global.UriMmgService);

                // The values are logged first, so a missing URL still shows up in the log before
                // the exception.
                if (Facade.Global.UriQuavetiaService == string.Empty)
                {
                    throw new MMGServiceException(
                        string.Format("Setting parameter '{0}' not found in section QUAVETIA in the configuration file.", serviceNome),
                        MMGServiceErrorType.MissingQuavetiaServiceParameters);
                }

                int timeout = 0;

                // TryParse leaves timeout at 0 when the entry is missing or not a number, and the
                // Global getters turn 0 into their defaults. For example, "abc" for ConnectTimeout
                // reads back as 20.
                Int32.TryParse(iniFile.IniReadValue("NET_SETTINGS", "ConnectTimeout"), out timeout);
                Facade.Global.ConnectTimeout = timeout;

                Int32.TryParse(iniFile.IniReadValue("NET_SETTINGS", "SendTimeout"), out timeout);
                Facade.Global.SendTimeout = timeout;

                Int32.TryParse(iniFile.IniReadValue("NET_SETTINGS", "ReceiveTimeout"), out timeout);
                Facade.Global.ReceiveTimeout = timeout;

                Facade.Global.Logger.Info("Loading DLL setting OK");
            }
            catch (Exception exLoad)
            {
                throw new MMGServiceException(
                    "Error to load configuration file. Exception: " + exLoad.Message,
                    MMGServiceErrorType.MissingQuavetiaServiceParameters);
            }
        }

        private static bool IsQuavetiaNetwork()
        {
            bool isQuavetiaNetwork = false;

            return isQuavetiaNetwork;
        }

        /// <summary>
        /// Rejects a null or empty servizio, mittente or buffer, and then a buffer that does not
        /// parse as XML. Both cases throw with MissingMessageParameters. The error message shows
        /// only the first 10 characters of a longer buffer; a buffer of 10 characters or fewer is
        /// shown whole.
        /// </summary>
        private static void ValidateMessageParameters(string servizio, string mittente, string buf)
        {
            if (servizio == string.Empty || servizio == null ||
                mittente == string.Empty || mittente == null ||
                buf == string.Empty || buf == null)
            {
                string bufPreview = (buf != null && buf.Length > 10) ? buf.Substring(0, 10) : buf;

                throw new MMGServiceException(
                    "One or more message input parameters are empty. Servizio: " + servizio + " - mittente: " + mittente + " - buffer hl7: " + bufPreview + " ....... ",
                    MMGServiceErrorType.MissingMessageParameters);
            }

            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, validation parses the body without fetching any external
                // resource it refers to.
                doc.XmlResolver = null;
                doc.LoadXml(buf);
            }
            catch (Exception exBuf)
            {
                // The parse error is kept as the inner exception, so its details reach the log
                // written by the caller.
                throw new MMGServiceException("XML Hl7 is incorrect", exBuf, MMGServiceErrorType.MissingMessageParameters);
            }
        }

        private static void ClearCacheAuthentication()
        {
            try
            {
                Facade.Global.Logger.Info("Clear cache authentication");

                DirectoryInfo dic = new DirectoryInfo(@".\cache");

                if (dic.Exists)
                {
                    foreach (FileInfo file in dic.GetFiles() )
                    {
                        Facade.Global.Logger.Debug("Delete file cache authentication: " + file.Name);
                        file.Delete();
                    }
                }
            }
            catch (Exception exCacheClean)
            {
                Facade.Global.Logger.Error("Error clear cache authentication", exCacheClean);
            }

        }
    }
}
