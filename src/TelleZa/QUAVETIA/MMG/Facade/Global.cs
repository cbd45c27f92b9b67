/*
 * Holds process-wide static state shared by the facade and MMGService: the logger set in
 * MMGService's static constructor, the service URIs and network timeouts that LoadDllConfig
 * reloads on every send, and the authenticated user recorded by AuthenticationManager. Nothing
 * here is synchronized, and each value lasts until it is overwritten.
 */
using log4net;
using TelleZa.QUAVETIA.MMG.Facade.Caching;

namespace TelleZa.QUAVETIA.MMG.Facade
{
    public static class Global
    {
        #region Private Variables

        private static int _connectTimeout;
        private static int _sendTimeout;
        private static int _receiveTimeout;
        #endregion
        
        #region Public Variables

        /// <summary>
        /// Stays null until MMGService's static constructor assigns it, so facade code that logs
        /// relies on that constructor having run first.
        /// </summary>
        public static ILog Logger;

        private static string _uriQuavetiaService = null;
        public static string UriQuavetiaService
        {
            set { _uriQuavetiaService = value; }
            get { return (_uriQuavetiaService); }
        }

        private static string _uriMmgService = null;
        public static string UriMmgService
        {
            set { _uriMmgService = value; }
            get { return (_uriMmgService); }
        }

        /// <summary>
        /// A stored value of zero or less reads back as the default of 20. That covers the 0 that
        /// LoadDllConfig writes when the ini entry is missing or is not a number.
        /// </summary>
        public static int ConnectTimeout
        {
            get
            {
                if (_connectTimeout > 0)
                    return _connectTimeout;

                return 20;
            }
            set
            {
                _connectTimeout = value;
            }
        }

        public static int SendTimeout
        {
            get
            {
                if (_sendTimeout > 0)
                    return _sendTimeout;

                return 20;
            }
            set
            {
                _sendTimeout = value;
            }
        }

        /// <summary>
        /// Same rule as the other timeouts, but its fallback is 300 instead of 20.
        /// </summary>
        public static int ReceiveTimeout
        {
            get
            {
                if (_receiveTimeout > 0)
                    return _receiveTimeout;

                return 300;
            }
            set
            {
                _receiveTimeout = value;
            }
        }

        /// <summary>
        /// Set by AuthenticationManager.GetUserAuthentication and checked by UserIsAuthenticated,
        /// with no disk access.
        /// </summary>
        public static InfoUserAuthentication InfoUserAuthenticated = null;

        #endregion
        
    }
}
