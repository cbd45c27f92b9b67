/*
 * Checks MMGService's sending entry points. The tests cover their status outputs, the queue files
 * written by the asynchronous variant, and the log level taken from quavetia.ini. Settings are
 * rewritten after start-up, and behaviour is expected to follow the file at each call.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using log4net.Core;
using TelleZa.QUAVETIA.MMG.Facade.Configuration;
using Xunit;
using Service = TelleZa.QUAVETIA.MMG.MMGService;

namespace MMGService.Tests
{
    public class MessagingTests : WorkingFolder
    {
        [Fact]
        public void SendMessageA_QueuesTheMessageAndAnswersOkWhenTheGatewayCannotBeReached()
        {
            // A valid cache keeps any password dialog from opening.
            WriteCache(DateTime.Now.AddHours(1));
            int isStatusOK = 0, status = 0;

            string reply = Service.SendMessageA(ref isStatusOK, ref status, "PRESCRIZIONE", Mittente, Message);

            // An unreachable gateway still gives an OK reply code. The message is queued instead:
            // isStatusOK -1 and status 0.
            Assert.Equal(-1, isStatusOK);
            Assert.Equal(0, status);
            Assert.Contains("<CodEsitoOperazione>00</CodEsitoOperazione>", reply);
            // Single() also asserts that exactly one message was queued. Its .xml body shares the
            // .ini file's base name.
            string ini = Directory.GetFiles("queue", "*.ini").Single();
            IniFile queued = new IniFile(ini);
            Assert.Equal("https://localhost:8443/ampere/services/AmpereService", queued.IniReadValue("param", "p1"));
            Assert.Equal("PRESCRIZIONE", queued.IniReadValue("param", "p2"));
            Assert.Equal(Mittente, queued.IniReadValue("param", "p3"));
            XmlDocument xml = new XmlDocument();
            xml.Load(Path.ChangeExtension(ini, ".xml"));
            Assert.Equal("MEDICO01", xml.DocumentElement["CFMedico"].InnerText);
        }

        [Fact]
        public void ErrorCodes()
        {
            WriteCache(DateTime.Now.AddHours(1));
            // The ref values carry over between calls, and each call overwrites status.
            int isStatusOK = -1, status = 0;

            // An empty message type and a malformed XML body both give status 300.
            Service.SendMessageS(ref isStatusOK, ref status, "", Mittente, Message);
            Assert.Equal(0, isStatusOK);
            Assert.Equal(300, status);

            Service.SendMessageA(ref isStatusOK, ref status, "PRESCRIZIONE", Mittente, "<notificaRicetta>");
            Assert.Equal(300, status);

            Service.SendMessageS(ref isStatusOK, ref status, "PRESCRIZIONE", Mittente, Message);
            Assert.Equal(509, status);

            // A plain file named queue blocks the queue folder, which gives status 402.
            File.WriteAllText("queue", "not a folder");
            Service.SendMessageA(ref isStatusOK, ref status, "PRESCRIZIONE", Mittente, Message);
            Assert.Equal(402, status);

            // A settings file with no URL gives 501, showing the file is read again on each send.
            File.WriteAllText("quavetia.ini", "[QUAVETIA]\n");
            Service.SendMessageS(ref isStatusOK, ref status, "PRESCRIZIONE", Mittente, Message);
            Assert.Equal(0, isStatusOK);
            Assert.Equal(501, status);
        }

        [Fact]
        public void LogLevelComesFromTheSettings()
        {
            File.WriteAllText("quavetia.ini", "[LOG_SETTINGS]\nLEVEL=warning\n");
            // Without a LOG_SETTINGS section the level falls back to Error.
            Assert.Equal(Level.Warn, Logger.GetLevel());

            File.WriteAllText("quavetia.ini", "[QUAVETIA]\nURL=x\n");
            Assert.Equal(Level.Error, Logger.GetLevel());
        }
    }
}
