using System;

namespace FendaLin.Basic
{
    /// <summary>
    /// <see cref="ErrorException"/> is an exception type that is thrown when a FendaLin basic error condition
    /// occurs.
    /// </summary>
    public class ErrorException : Exception
    {
        private Error _error_;

        /// <summary>
        /// Gets a <see cref="Error"/>.
        /// </summary>
        public Error Error { get { return _error_; } }

        internal ErrorException(Error error) : base(error.Description, error.InnerException)
        {
            _error_ = error;
        }

        /// <summary>
        /// This overload lets the thrown exception carry an inner exception other than the one
        /// recorded in the error.
        /// </summary>
        internal ErrorException(Error error, Exception? innerException) : base(error.Description, innerException)
        {
            _error_ = error;
        }
    }
}
