/*
 * Turns the ProxyConfigurations section of the settings XML into ProxyConfiguration objects, one
 * per ProxyConfiguration child element, each holding a name and a set of service URLs. One
 * XmlSerializer, built once by the static constructor, deserializes each child element from its
 * own markup. ReadConfiguration reports any failure as null rather than throwing, and
 * ReadConfigurationAndFindByName builds on it to pick a single entry by name.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Elsazo.CF.MatrixMobileXDock
{
    /// <summary>
    /// Plain data holder filled by XmlSerializer. Name comes from an XML attribute, each URL
    /// property comes from a child element of the same name, and an absent element leaves its
    /// property null.
    /// </summary>
    public class ProxyConfiguration
    {
        private string m_Name;

        private string m_CommonProxyURL;

        private string m_DiagnosticProxyURL;

        private string m_AdHocShipmentProxyURL;

        private string m_ShipmentTrackingProxyURL;

        private string m_AuthenticationProxyURL;

        private string m_ConfigurationProxyURL;

        [XmlAttribute]
        public string Name
        {
            get
            {
                return this.m_Name;
            }
            set
            {
                this.m_Name = value;
            }
        }

        public string CommonProxyURL
        {
            get
            {
                return this.m_CommonProxyURL;
            }
            set
            {
                this.m_CommonProxyURL = value;
            }
        }

        public string DiagnosticProxyURL
        {
            get
            {
                return this.m_DiagnosticProxyURL;
            }
            set
            {
                this.m_DiagnosticProxyURL = value;
            }
        }

        public string AdHocShipmentProxyURL
        {
            get
            {
                return this.m_AdHocShipmentProxyURL;
            }
            set
            {
                this.m_AdHocShipmentProxyURL = value;
            }
        }

        public string ShipmentTrackingProxyURL
        {
            get
            {
                return this.m_ShipmentTrackingProxyURL;
            }
            set
            {
                this.m_ShipmentTrackingProxyURL = value;
            }
        }

        public string AuthenticationProxyURL
        {
            get
            {
                return this.m_AuthenticationProxyURL;
            }
            set
            {
                this.m_AuthenticationProxyURL = value;
            }
        }

        public string ConfigurationProxyURL
        {
            get
            {
                return this.m_ConfigurationProxyURL;
            }
            set
            {
                this.m_ConfigurationProxyURL = value;
            }
        }
    }
    public static class ProxyConfigurationSectionHandler
    {
        private static XmlSerializer m_ProxyConfigurationSerializer;

        /// <summary>
        /// Creating an XmlSerializer is costly, so one instance is built here and reused on every
        /// call. Its expected root element is the class name, ProxyConfiguration, which matches the
        /// element filter in ReadConfiguration.
        /// </summary>
        static ProxyConfigurationSectionHandler()
        {
            m_ProxyConfigurationSerializer = new XmlSerializer(typeof(ProxyConfiguration));
        }

        /// <summary>Converts XmlNodes describing proxy configurations to proxy configuration objects.</summary>        
        /// <param name="proxyConfigurationSection">An XmlNode containing one or more proxy configuration nodes</param>
        public static ProxyConfiguration[] ReadConfiguration(XmlNode proxyConfigurationSection)
        {
            try
            {
                // Any other element name returns null, the same result as a failure, so callers
                // cannot tell the two cases apart.
                if (proxyConfigurationSection.Name != "ProxyConfigurations")
                {
                    return null;
                }

                List<ProxyConfiguration> configurations = new List<ProxyConfiguration>();
                // Non-element children such as comments and whitespace are skipped, as are
                // elements with another name. A section with no matching child returns an empty
                // array, not null.
                foreach (XmlNode childNode in proxyConfigurationSection.ChildNodes)
                {
                    XmlElement childElement = childNode as XmlElement;
                    if (childElement != null && childElement.Name == "ProxyConfiguration")
                    {
                        // Each child's markup is taken as text and read back on its own, so the
                        // serializer sees it as a standalone document with ProxyConfiguration as
                        // the root.
                        StringReader sr = new StringReader(childElement.OuterXml);
                        ProxyConfiguration configuration = (ProxyConfiguration) m_ProxyConfigurationSerializer.Deserialize(sr);
                        configurations.Add(configuration);
                    }                    
                }

                return configurations.ToArray();
            }
            catch 
            {
                // Any exception, including a null section or child content the serializer cannot
                // read, is reported as null.
                return null;
            }
        }

        /// <summary>Converts XmlNodes describing proxy configurations to proxy configuration objects, and returns the one with the requested name.</summary>        
        /// <param name="proxyConfigurationSection">An XmlNode containing one or more proxy configuration nodes</param>
        public static ProxyConfiguration ReadConfigurationAndFindByName(XmlNode proxyConfigurationSection, string name)
        {
            // Returns the first entry whose Name matches exactly and case-sensitively; this
            // differs from ConfigurationManager's matching, where the last match wins. Returns
            // null when reading fails or nothing matches.
            ProxyConfiguration[] configurations = ReadConfiguration(proxyConfigurationSection);
            if (configurations != null)
            {
                foreach (ProxyConfiguration configuration in configurations)
                {
                    if (configuration.Name == name)
                    {
                        return configuration;
                    }                    
                }
            }

            return null;
        }
    }
}
