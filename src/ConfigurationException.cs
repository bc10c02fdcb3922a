/*
 * Defines the exception type raised for configuration failures; every constructor forwards its
 * arguments unchanged to BaseException, which receives the error code, format parameters and any
 * wrapped exception.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using TrackIt.Framework.ErrorHandling;

namespace TrackIt.Core.Configuration
{
    [DebuggerNonUserCode]
    [Serializable]
    public class ConfigurationException : BaseException
    {
        public ConfigurationException()
            : base()
        {
        }

        public ConfigurationException(ErrorCode code, params Object[] parameters)
            : base(code, parameters)
        {
        }

        public ConfigurationException(Exception wrappedException, ErrorCode code, params Object[] parameters)
            : base(wrappedException, code, parameters)
        {
        }

        public ConfigurationException(Exception wrappedException)
            : base(wrappedException)
        {
        }

        /// <summary>
        /// Serialization constructor that lets this [Serializable] exception be rebuilt when it is
        /// deserialized, for example across a remoting or AppDomain boundary.
        /// </summary>
        protected ConfigurationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
