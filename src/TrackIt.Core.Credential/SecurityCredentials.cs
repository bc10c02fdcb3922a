using System;

namespace TrackIt.Core.Credential
{
    /// <summary>
    /// The credentials a component is initialized with; null for a local caller.
    /// </summary>
    [Serializable]
    public class SecurityCredentials
    {
    }
}
