using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.Serialization;

namespace TrackIt.Framework.ErrorHandling
{
    /// <summary>
    /// Exception raised with an error code; its message is the code's default message formatted
    /// with the parameters.
    /// </summary>
    [Serializable]
    public class BaseException : Exception
    {
        private readonly ErrorCode _errorCode;

        public BaseException()
        {
        }

        public BaseException(ErrorCode code, params Object[] parameters)
            : this((Exception)null, code, parameters)
        {
        }

        public BaseException(Exception wrappedException, ErrorCode code, params Object[] parameters)
            : base(GetMessage(code, parameters), wrappedException)
        {
            _errorCode = code;
        }

        public BaseException(Exception wrappedException)
            : base(wrappedException.Message, wrappedException)
        {
        }

        protected BaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _errorCode = (ErrorCode)info.GetValue("ErrorCode", typeof(ErrorCode));
        }

        /// <summary>
        /// The code this exception was raised with; null when raised without one.
        /// </summary>
        public ErrorCode ErrorCode
        {
            get { return _errorCode; }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ErrorCode", _errorCode);
        }

        /// <summary>
        /// Finds the static field that holds the code in its class or a base class and formats
        /// the default message on it.
        /// </summary>
        private static string GetMessage(ErrorCode code, Object[] parameters)
        {
            string message = null;
            for (Type type = code.GetType(); message == null && type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
                {
                    ErrorCode fieldCode = field.GetValue(null) as ErrorCode;
                    DefaultErrorMessageAttribute attribute = (DefaultErrorMessageAttribute)Attribute.GetCustomAttribute(field, typeof(DefaultErrorMessageAttribute));
                    if (fieldCode != null && attribute != null && fieldCode.Code == code.Code)
                    {
                        message = attribute.Message;
                    }
                }
            }

            if (message == null)
            {
                message = code.Code;
            }
            return (parameters == null || parameters.Length == 0) ? message : String.Format(CultureInfo.InvariantCulture, message, parameters);
        }
    }

    public static class ErrorUtility
    {
        /// <summary>
        /// The stack trace of the caller, less the given number of its innermost frames.
        /// </summary>
        public static string GetCallerStackTrace(int skipFrames)
        {
            return new StackTrace(skipFrames + 1, true).ToString();
        }
    }
}
