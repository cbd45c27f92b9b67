using System;
using System.Runtime.Serialization;

namespace TelleZa.QUAVETIA.MMG.Facade.Caching
{
    /// <summary>
    /// Informazioni di autenticazione associate ad un utente
    /// (certificato x509 consegnato e password)
    /// </summary>
    [Serializable]
    public class InfoUserAuthentication : ISerializable
    {
        /// <summary>
        /// User Id
        /// </summary>
        private string _userName;

        /// <summary>
        /// Password
        /// </summary>
        private string _password;

        /// <summary>
        /// Mittente
        /// </summary>
        private string _mittente;

        /// <summary>
        /// Data di scadenza
        /// </summary>
        private DateTime _expireDate;

        /// <summary>
        /// Numero di serie del certificato
        /// </summary>
        private long _certSerialNumber;

        /// <summary>
        /// Data inizio validity del certificato
        /// </summary>
        private DateTime _certNotBefore;

        /// <summary>
        /// Data fine validity del certificato
        /// </summary>
        private DateTime _certNotAfter;

        /// <summary>
        /// User Id
        /// </summary>
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// Password
        /// </summary>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Mittente
        /// </summary>
        public string Mittente
        {
            get { return _mittente; }
            set { _mittente = value; }
        }

        /// <summary>
        /// Moment at which the cached entry stops being valid; it is separate from the
        /// certificate's own window in CertNotBefore and CertNotAfter.
        /// </summary>
        public DateTime ExpireDate
        {
            get { return _expireDate; }
            set { _expireDate = value; }
        }

        public long CertSerialNumber
        {
            get { return _certSerialNumber; }
            set { _certSerialNumber = value; }
        }

        public DateTime CertNotBefore
        {
            get { return _certNotBefore; }
            set { _certNotBefore = value; }
        }

        /// <summary>
        /// End of the certificate's validity window, kept apart from ExpireDate.
        /// </summary>
        public DateTime CertNotAfter
        {
            get { return _certNotAfter; }
            set { _certNotAfter = value; }
        }

        #region COSTRUTTORI

        /// <summary>
        /// Costruttore di default
        /// </summary>
        public InfoUserAuthentication()
        {
        }

        /// <summary>
        /// Costruttore specializzato
        /// </summary>
        /// <param name="userId">User Id</param>
        /// <param name="password">Password</param>
        /// <param name="mittente">Mittente</param>
        /// <param name="expireDate">Data e ora di scadenza</param>
        /// <param name="certSerialNumber">Numero di serie del certificato</param>
        /// <param name="certNotBefore">Data inizio validity del certificato</param>
        /// <param name="certNotAfter">Data fine validity del certificato</param>
        public InfoUserAuthentication(string userId, string password, string mittente, DateTime expireDate, long certSerialNumber, DateTime certNotBefore, DateTime certNotAfter)
        {
            // Values are stored as given, with no check that certNotBefore precedes certNotAfter
            // or that strings are non-null.
            _userName = userId;
            _password = password;
            _mittente = mittente;
            _expireDate = expireDate;
            _certSerialNumber = certSerialNumber;
            _certNotBefore = certNotBefore;
            _certNotAfter = certNotAfter;
        }

        /// <summary>
        /// Serialization constructor used when a cached entry is restored. GetValue throws
        /// SerializationException if a key is missing, so data written before a field was added
        /// cannot be read back unless that read is guarded.
        /// </summary>
        public InfoUserAuthentication(SerializationInfo info, StreamingContext ctxt)
        {
            _userName = (string)info.GetValue("UserId", typeof(string));
            _password = (string)info.GetValue("Password", typeof(string));
            _mittente = (string)info.GetValue("Mittente", typeof(string));
            _expireDate = (DateTime)info.GetValue("ExpireDate", typeof(DateTime));
            // The serial number is kept as a long, so it holds only values that fit in 64 signed
            // bits.
            _certSerialNumber = (long)info.GetValue("CertSerialNumber", typeof(long));
            _certNotBefore = (DateTime)info.GetValue("CertNotBefore", typeof(DateTime));
            _certNotAfter = (DateTime)info.GetValue("CertNotAfter", typeof(DateTime));
        }

        #endregion COSTRUTTORI

        /// <summary>
        /// Writes the fields under the names the serialization constructor reads back; both sides
        /// must keep the same seven keys and types. The user id is stored under "UserId", not
        /// "UserName", so renaming the property does not change the stream.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("UserId", this._userName);
            info.AddValue("Password", this._password);
            info.AddValue("Mittente", this._mittente);
            info.AddValue("ExpireDate", this._expireDate);
            info.AddValue("CertSerialNumber", this._certSerialNumber);
            info.AddValue("CertNotBefore", this._certNotBefore);
            info.AddValue("CertNotAfter", this._certNotAfter);
        }
    }
}
