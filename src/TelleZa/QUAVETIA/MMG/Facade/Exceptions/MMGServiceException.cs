/*
 * Carries an MMGServiceErrorType along with the message, so that MMGService can turn a failure
 * into the numeric status it hands back through its ref parameter. The type is set when the
 * exception is built and is read-only after that.
 */
using System;

namespace TelleZa.QUAVETIA.MMG.Facade.Exceptions
{
    internal class MMGServiceException : ApplicationException
    {
        private MMGServiceErrorType _errorType;

        public MMGServiceException(string message, MMGServiceErrorType errorType)
            : base(message)
        {
            _errorType = errorType;
        }
        public MMGServiceException(string message, Exception innerException, MMGServiceErrorType errorType)
            : base(message, innerException)
        {
            _errorType = errorType;
        }

        public MMGServiceErrorType ErrorType
        {
            get { return _errorType; }
        }
    }

}
