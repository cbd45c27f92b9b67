namespace TelleZa.QUAVETIA.MMG.Facade
{
    public class Enumerators
    {
        /// <summary>
        /// Codici di errore restituiti dal servizio MMG (errorInfo.errorCode)
        /// </summary>
        public enum EnumError
        {
            WRONG_PWD_MATCH = 1,
            WRONG_PWD_FORMAT = 2,
            OLD_PASSWORD_USED = 3,
            UNKNOWN_DEVICE_NO_CERT = 4,
            BAD_CERTIFICATE_SERIAL_NUMBER = 5,
            EXPIRED_CERTIFICATE = 6,
        }
    }
}
