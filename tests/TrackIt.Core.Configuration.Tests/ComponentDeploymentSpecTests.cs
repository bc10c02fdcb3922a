/*
 * Tests ComponentDeploymentSpec against the shipped store file: that saving writes only the values
 * changed on that object, that cancelling reverts to the stored values, and that restoring
 * defaults loads the default file without marking anything changed. Tests that write to the store
 * put the shipped files back in finally blocks so that later tests start from the same values.
 */
using System.IO;
using TrackIt.Framework.Component;
using Xunit;

namespace TrackIt.Core.Configuration.Tests
{
    /// <summary>
    /// xUnit runs the classes of one collection one after another, so tests sharing the store files
    /// do not interleave.
    /// </summary>
    [Collection("Store")]
    public class ComponentDeploymentSpecTests
    {
        private const string Namespace = "TrackIt.Core.Configuration";
        private static readonly string Shipped = Path.Combine("RampConfig", Namespace + ".xml");

        /// <summary>
        /// Reads the store afresh, not the spec object under test, so asserts see only what was
        /// saved.
        /// </summary>
        private static string StoredAttribute(string name)
        {
            return RampComponentConfiguration.GetDeploymentSpec(Namespace).GetAttributeValue(name);
        }

        [Fact]
        public void SavesOnlyTheChangedValues()
        {
            try
            {
                ComponentDeploymentSpec spec = new ComponentDeploymentSpec(Namespace);
                // A second spec loaded before the first saves; its host change must survive the
                // first spec's save.
                ComponentDeploymentSpec other = new ComponentDeploymentSpec(Namespace);
                other.RemotingHost = "otherhost";
                other.SaveChanges();

                spec.RemotingPort = 9100;
                spec.InstanceCreationStrategy = InstanceCreationStrategyType.ReuseInstance;
                // The stored name stays "ConfigurationService" after the save below, so this empty
                // assignment never reaches the store.
                spec.RemotingName = "";
                Assert.True(spec.IsDirty);
                spec.SaveChanges();

                Assert.False(spec.IsDirty);
                Assert.Equal("9100", StoredAttribute("remotingPort"));
                Assert.Equal("ReuseInstance", StoredAttribute("instanceCreationStrategy"));
                Assert.Equal("otherhost", StoredAttribute("remotingHost"));
                Assert.Equal("ConfigurationService", StoredAttribute("remotingName"));
                // A newly loaded spec reads 9100, so the save reached the store and not just this
                // object.
                Assert.Equal(9100, new ComponentDeploymentSpec(Namespace).RemotingPort);
            }
            finally
            {
                StoreFixture.Restore(Shipped);
            }
        }

        [Fact]
        public void CancelsChanges()
        {
            ComponentDeploymentSpec spec = new ComponentDeploymentSpec(Namespace);
            spec.RemotingPort = 9200;
            spec.WebServiceURI = "http://localhost:9200/";

            spec.CancelChanges();

            Assert.False(spec.IsDirty);
            // The shipped values: 9000, the asmx URI and NewInstance.
            Assert.Equal(9000, spec.RemotingPort);
            Assert.Equal("http://localhost:8080/ConfigurationWebService.asmx", spec.WebServiceURI);
            Assert.Equal(InstanceCreationStrategyType.NewInstance, spec.InstanceCreationStrategy);
        }

        [Fact]
        public void RestoresTheDefaults()
        {
            // Rewrites the default file so restored values (9300) differ from the stored ones
            // (9000).
            string defaults = Path.Combine(StoreFixture.CommonFiles, "RampConfig", Namespace + ".Default.xml");
            File.WriteAllText(defaults, File.ReadAllText(defaults).Replace("remotingPort=\"9000\"", "remotingPort=\"9300\""));
            try
            {
                ComponentDeploymentSpec spec = new ComponentDeploymentSpec(Namespace);
                spec.RemotingChannel = "HTTP";

                spec.RestoreDefaultValues();
                Assert.False(spec.IsDirty);
                Assert.Equal(9300, spec.RemotingPort);
                Assert.Equal("TCP", spec.RemotingChannel);
                Assert.Equal(9300, ((ComponentDeploymentSpec)new ComponentDeploymentSpec(Namespace).GetDefaultValues()).RemotingPort);

                // RestoreDefaultValues cleared IsDirty, so this save writes nothing and the stored
                // port stays 9000.
                spec.SaveChanges();
                Assert.Equal("9000", StoredAttribute("remotingPort"));
                spec.ObserverClass = "Observer";
                // Only observerClass changed after the restore, so only it is written;
                // remotingPort still reads 9000.
                spec.SaveChanges();
                Assert.Equal("9000", StoredAttribute("remotingPort"));
                Assert.Equal("Observer", StoredAttribute("observerClass"));
            }
            finally
            {
                // Both the stored and the default file were written, so both are put back.
                StoreFixture.Restore(Shipped);
                StoreFixture.Restore(Path.Combine("RampConfig", Namespace + ".Default.xml"));
            }
        }
    }
}
