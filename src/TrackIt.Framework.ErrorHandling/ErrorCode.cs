using System;

namespace TrackIt.Framework.ErrorHandling
{
    /// <summary>
    /// Identifies an error. Each code is a static field of this class or of a subclass, and the
    /// field's DefaultErrorMessageAttribute holds the message raised with it.
    /// </summary>
    [Serializable]
    public class ErrorCode
    {
        private readonly string _code;

        protected ErrorCode(string code)
        {
            _code = code;
        }

        /// <summary>
        /// The code string, unique among all codes.
        /// </summary>
        public string Code
        {
            get { return _code; }
        }

        public override string ToString()
        {
            return _code;
        }

        [DefaultErrorMessage("Component initialization error: {0}")]
        public static readonly ErrorCode ComponentInitializationError = new ErrorCode("Framework.ErrorHandling.001");

        [DefaultErrorMessage("Invalid configuration value: {0}")]
        public static readonly ErrorCode InvalidConfigurationValue = new ErrorCode("Framework.ErrorHandling.002");

        [DefaultErrorMessage("Null object parameter: {0}")]
        public static readonly ErrorCode NullObjectParameter = new ErrorCode("Framework.ErrorHandling.003");
    }

    /// <summary>
    /// The message format of the error code held by the field it marks.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DefaultErrorMessageAttribute : Attribute
    {
        private readonly string _message;

        public DefaultErrorMessageAttribute(string message)
        {
            _message = message;
        }

        public string Message
        {
            get { return _message; }
        }
    }
}
