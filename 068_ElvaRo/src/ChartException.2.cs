    /// <summary>
    /// An exception that carries an integer error code alongside the usual message and optional
    /// inner exception.
    /// </summary>
    internal class ChartException : System.Exception
    {
        /// <summary>
        /// Stays 0 unless the code-taking constructor or the internal setter assigns it.
        /// </summary>
        private int errorCode;

        public ChartException() { }

        public ChartException(string message) : base(message) { }

        public ChartException(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

        public ChartException(string message, System.Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// The inner exception defaults to null, so callers can pass just a message and a code.
        /// </summary>
        public ChartException(string message, int code, System.Exception innerException = null) : base(message, innerException)
        {
            errorCode = code;
        }

        public int ErrorCode
        {
            get { return errorCode; }
            // Only code in the same assembly can change the code after construction.
            internal set { errorCode = value; }
        }
    }
