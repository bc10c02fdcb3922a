using System;

namespace TrackIt.Utility.CodeGeneration
{
    /// <summary>
    /// Component metadata that holds one string.
    /// </summary>
    public abstract class ComponentValueAttribute : Attribute
    {
        private readonly string _value;

        protected ComponentValueAttribute(string value)
        {
            _value = value;
        }

        public string Value
        {
            get { return _value; }
        }
    }

    /// <summary>
    /// Names the component a class implements.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ComponentNameAttribute : ComponentValueAttribute
    {
        public ComponentNameAttribute(string name) : base(name) { }
    }

    /// <summary>
    /// The kind of component a class implements, such as "Service".
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ComponentTypeAttribute : ComponentValueAttribute
    {
        public ComponentTypeAttribute(string type) : base(type) { }
    }

    /// <summary>
    /// The kind of a component method; "visible" marks the service contract.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ComponentMethodTypeAttribute : ComponentValueAttribute
    {
        public ComponentMethodTypeAttribute(string methodType) : base(methodType) { }
    }
}
