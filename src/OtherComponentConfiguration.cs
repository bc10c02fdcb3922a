using System;
using TrackIt.Utility.Common;

namespace TrackIt.Core.Configuration
{
    /// <summary>
    /// This is the base configuration for all components other than RAMP compliant components. 
    /// This is referring to out-of-the-box components and core components which do not 
    /// completely respect the dynamic information defined in the RAMP Deployment.xml file. 
    /// In other words, a configuration base for all those components which were developed 
    /// before the inception of the BootStrapper.
    /// </summary>
    /// <history>
    /// Revision #  Date        Description
    /// 10.0.5.0    5/8/2007    Initial version.
    /// </history>
    public abstract class OtherComponentConfiguration : ConfigurationDataHandler
    {
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="componentNamespace"></param>
        public OtherComponentConfiguration(string componentNamespace)
            : base(componentNamespace)
        {
        }

        /// <summary>
        /// Configures object properties with default values
        /// </summary>
        /// <history>
        /// Revision #  Date        Description
        /// 10.0.5.0    5/8/2007    Initial version.
        /// </history>
        public override ConfigurationDataHandler GetDefaultValues()
        {
            // Both overrides throw, so subclasses must override them before defaults or saving can
            // be used.
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Saves the current state of a configuration data handler object.
        /// </summary>
        /// <param name="latestComponentRootSection"></param>
        protected override void SaveChangesCore(ConfigurationSection latestComponentRootSection)
        {
            // Saving through this base always throws unless a subclass overrides it.
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
