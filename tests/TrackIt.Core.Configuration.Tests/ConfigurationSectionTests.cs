/*
 * Tests ConfigurationSection as a tree of sections holding typed parameters with string
 * attributes. SetParameterValue picks the parameter type from the value's type, and the required
 * getters raise ConfigurationException with a code for each case. Paths are resolved from the root
 * down. A change to a parameter value, a subsection or the content resets the root's CrcValue to
 * 0, while other edits leave it as set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using TrackIt.Framework.ErrorHandling;
using Xunit;

namespace TrackIt.Core.Configuration.Tests
{
    public class ConfigurationSectionTests
    {
        /// <summary>
        /// Builds root/a/b/c: each child is built with its parent and then attached with
        /// SetSubsection.
        /// </summary>
        private static ConfigurationSection NewTree(out ConfigurationSection child, out ConfigurationSection grandChild)
        {
            ConfigurationSection root = new ConfigurationSection("root", "/", null);
            child = new ConfigurationSection("a", "/", root);
            root.SetSubsection(child);
            grandChild = new ConfigurationSection("b", "/", child);
            child.SetSubsection(grandChild);
            grandChild.SetSubsection(new ConfigurationSection("c", "/", grandChild));
            return root;
        }

        [Fact]
        public void TypedParametersKeepTheirValues()
        {
            ConfigurationSection root = new ConfigurationSection("root", "/", null);
            DateTime since = new DateTime(2026, 12, 14, 10, 0, 0, DateTimeKind.Utc);
            List<string> items = new List<string> { "a", "b" };

            // Each value type maps to a parameter class: int to Integer, string to String, float
            // to Float, DateTime to DateTime, Calendar to Date, List to List.
            root.SetParameterValue("retries", 3);
            root.SetParameterValue("name", "value");
            root.SetParameterValue("ratio", 0.5f);
            root.SetParameterValue("since", since);
            root.SetParameterValue("calendar", new GregorianCalendar());
            root.SetParameterValue("list", items);
            // The list parameter keeps ["a","b"] after this, so later changes to the caller's list
            // do not reach it.
            items.Add("c");
            // Setting an existing name replaces its value: retries reads 4.
            root.SetParameterValue("retries", 4);

            Assert.Equal(4, ((IntegerConfigurationParameter)root.GetParameter("retries")).Value);
            Assert.Equal("value", root.GetStringParameterValue("name"));
            Assert.Equal(0.5, ((FloatConfigurationParameter)root.GetParameter("ratio")).Value);
            Assert.Equal(since, ((DateTimeConfigurationParameter)root.GetParameter("since")).Value);
            Assert.IsType<GregorianCalendar>(((DateConfigurationParameter)root.GetParameter("calendar")).Value);
            ListConfigurationParameter list = (ListConfigurationParameter)root.GetParameter("list");
            Assert.Equal(new[] { "a", "b" }, list.Value);
            // ToString ends every item with a newline, the last one included.
            Assert.Equal("a" + Environment.NewLine + "b" + Environment.NewLine, list.ToString());
            // A parameter's Path is its section's path, here "/root".
            Assert.Equal("/root", list.Path);
            Assert.Null(root.GetParameter("missing"));
            // A string for a name that held an int replaces it with a parameter that reads back as
            // a string.
            root.SetParameterValue("retries", "text");
            Assert.Equal("text", root.GetStringParameterValue("retries"));
        }

        [Fact]
        public void AttributesAreSetOnStringParameters()
        {
            ConfigurationSection root = new ConfigurationSection("root", "/", null);
            // Creates "spec" as a string parameter with an empty value, holding the attribute.
            root.SetParameterAttributeValue("spec", "port", "9000");
            ParameterAttribute port = root.GetParameter("spec").GetAttribute("port");
            // Updates the attribute object taken above rather than replacing it, so port.Value
            // also reads 9100.
            root.SetParameterAttributeValue("spec", "port", "9100");

            Assert.Equal("", root.GetStringParameterValue("spec"));
            Assert.Equal("9100", root.GetAttributeValue("spec", "port"));
            Assert.Equal("9100", port.Value);
            Assert.Null(root.GetAttributeValue("spec", "host"));
            Assert.Null(root.GetAttributeValue("other", "port"));
            string value;
            Assert.False(root.GetParameter("spec").TryGetAttributeValue("host", out value));
            // A failed TryGetAttributeValue sets the out value to an empty string, not null.
            Assert.Equal(String.Empty, value);
        }

        [Fact]
        public void RequiredGettersRaiseTheirErrorCodes()
        {
            ConfigurationSection root = new ConfigurationSection("root", "/", null);
            root.SetParameterValue("empty", "");
            root.SetParameterAttributeValue("spec", "port", "");

            ConfigurationException missing = Assert.Throws<ConfigurationException>(() => root.GetStringParameterValue("name", true));
            Assert.Same(ConfigurationErrorCode.MissingConfigurationParameter, missing.ErrorCode);
            Assert.Equal("Missing configuration parameter: name", missing.Message);
            // An empty value counts as missing when it is required.
            Assert.Same(ConfigurationErrorCode.MissingConfigurationParameter,
                Assert.Throws<ConfigurationException>(() => root.GetStringParameterValue("empty", true)).ErrorCode);
            // Asking for an attribute of an absent parameter reports the parameter as missing,
            // while an empty attribute on an existing parameter reports MissingParameterAttribute.
            Assert.Same(ConfigurationErrorCode.MissingConfigurationParameter,
                Assert.Throws<ConfigurationException>(() => root.GetAttributeValue("other", "port", true)).ErrorCode);
            ConfigurationException attribute = Assert.Throws<ConfigurationException>(() => root.GetAttributeValue("spec", "port", true));
            Assert.Same(ConfigurationErrorCode.MissingParameterAttribute, attribute.ErrorCode);
            Assert.Equal("Missing parameter attribute: port", attribute.Message);
            Assert.Same(ConfigurationErrorCode.InvalidConfigurationSection,
                Assert.Throws<ConfigurationException>(() => root.GetSubsection("a", true)).ErrorCode);
            // The general NullObjectParameter code still comes wrapped in a
            // ConfigurationException.
            Assert.Same(ErrorCode.NullObjectParameter,
                Assert.Throws<ConfigurationException>(() => root.SetSubsection(null)).ErrorCode);
        }

        [Fact]
        public void GetSubSectionFollowsPaths()
        {
            ConfigurationSection child, grandChild;
            ConfigurationSection root = NewTree(out child, out grandChild);

            Assert.Same(root, ConfigurationSection.GetSubSection(root, "/"));
            // "/" alone is the root, and a first segment matching the root's name in any case also
            // resolves to the root.
            Assert.Same(root, ConfigurationSection.GetSubSection(root, "/ROOT"));
            Assert.Same(child, ConfigurationSection.GetSubSection(root, "a"));
            Assert.Same(child, ConfigurationSection.GetSubSection(root, "/a"));
            // Empty segments from "//" and a trailing slash are skipped.
            Assert.Same(grandChild, ConfigurationSection.GetSubSection(root, "a//b/"));
            Assert.Equal("c", ConfigurationSection.GetSubSection(root, "/a/b/c").Name);
            // An unknown segment anywhere on the path gives null.
            Assert.Null(ConfigurationSection.GetSubSection(root, "a/x/c"));
            Assert.Null(ConfigurationSection.GetSubSection(root, "x/b"));
            Assert.Same(root, ConfigurationSection.GetRootSection(grandChild));
        }

        [Fact]
        public void ChangesMarkTheRootAsUnsaved()
        {
            ConfigurationSection child, grandChild;
            ConfigurationSection root = NewTree(out child, out grandChild);
            grandChild.SetParameterValue("port", "9000");
            grandChild.SetParameterAttributeValue("port", "kind", "tcp");

            // Each step below leaves CrcValue at 7: setting an attribute value directly, deleting
            // a parameter that does not exist, and setting the locator.
            root.CrcValue = 7;
            grandChild.GetParameter("port").GetAttribute("kind").Value = "udp";
            grandChild.DeleteParameter("missing");
            root.Locator = new SystemConfigurationLocator("key");
            Assert.Equal(7, root.CrcValue);

            ((StringConfigurationParameter)grandChild.GetParameter("port")).Value = "9100";
            // A parameter value change two levels down resets the root's CrcValue to 0.
            Assert.Equal(0, root.CrcValue);

            root.CrcValue = 7;
            // Deleting a subsection resets the CRC even when no subsection has that name.
            child.DeleteSubsection("missing");
            Assert.Equal(0, root.CrcValue);

            root.CrcValue = 7;
            grandChild.ConfigurationData.Content = new byte[] { 1 };
            Assert.Equal(0, root.CrcValue);

            root.CrcValue = 7;
            ConfigurationSection detached = new ConfigurationSection("other", "/", null);
            // Moving grandChild under another root leaves the old root at 7, and GetRootSection
            // then follows the new parent.
            detached.SetSubsection(grandChild);
            Assert.Equal(7, root.CrcValue);
            Assert.Same(detached, ConfigurationSection.GetRootSection(grandChild));
        }
    }
}
