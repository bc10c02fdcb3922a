using System;

namespace TrackIt.Framework.Component
{
    /// <summary>
    /// The framework component contract: the lifecycle every component and service implements.
    /// </summary>
    public interface IComponent : IDisposable
    {
        void OnDispose();

        void OnInit(object initData);

        void OnReinit(object initData);

        void OnRegister();

        void OnRelease();

        InstanceInformation GetInstanceInformation();
    }

    /// <summary>
    /// A component that serves other components.
    /// </summary>
    public interface IService : IComponent
    {
    }

    /// <summary>
    /// Where a component instance runs.
    /// </summary>
    [Serializable]
    public class InstanceInformation
    {
        private readonly string _hostName;
        private readonly int _processId;

        public InstanceInformation(string hostName, int processId)
        {
            _hostName = hostName;
            _processId = processId;
        }

        public string HostName
        {
            get { return _hostName; }
        }

        public int ProcessId
        {
            get { return _processId; }
        }
    }

    public enum ComponentInstanceType
    {
        LocalInstance,
        DynamicInstance
    }

    public enum InstanceCreationStrategyType
    {
        ReuseInstance,
        NewInstance
    }
}
