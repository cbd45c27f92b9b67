/*
 * Exception that carries an MMGServiceErrorType next to its message, so callers can tell the
 * failure category. QuavetiaService raises it with SOAPError.
 */
using System;
using TelleZa.QUAVETIA.MMG.Facade;

namespace TelleZa.QUAVETIA.MMG.ServiceLayer.Exceptions
{
    internal class ServiceLayerException : ApplicationException
    {
        /// <summary>
        /// Set once by either constructor and exposed read-only through ErrorType.
        /// </summary>
        private MMGServiceErrorType _errorType;

        public ServiceLayerException(string message, MMGServiceErrorType errorType):
            base(message)
        {
            _errorType = errorType;
        }
        public ServiceLayerException(string message, Exception innerException, MMGServiceErrorType errorType)
            : base(message, innerException)
        {
            _errorType = errorType;
        }

        #region PROPRIETA'
        public MMGServiceErrorType ErrorType
        {
            get
            {
                return _errorType;
            }
        }
        #endregion
    }
}
