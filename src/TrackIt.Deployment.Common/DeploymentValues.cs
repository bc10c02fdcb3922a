using System;
using System.IO;

namespace TrackIt.Deployment.Common
{
    /// <summary>
    /// Values of the product's deployment that clients need.
    /// </summary>
    [Serializable]
    public class DeploymentValues
    {
        /// <summary>
        /// Where clients cache the data they fetch; null when the deployment names none.
        /// </summary>
        public DirectoryInfo ClientDataCacheDirectory { get; set; }
    }

    /// <summary>
    /// A web method's result, serialized by BinaryFormatter.
    /// </summary>
    public class WebServicePayload
    {
        public byte[] Payload { get; set; }
    }
}
