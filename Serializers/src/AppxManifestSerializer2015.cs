/*
 * Root of the Windows 10 Package manifest for XmlSerializer. It differs from the 2010 class only
 * in its namespaces and its nested types. Properties and Applications are filled from the XML, and
 * the XmlIgnore Output properties read them on demand.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Serializers
{
    [Serializable]
    [XmlSerializerAssembly(Constants.XmlSerializationAssemblyName)]
    [XmlRoot(ElementName = "Package", Namespace = "http://schemas.microsoft.com/appx/manifest/foundation/windows10")]
    public class AppxManifestSerializer2015 : AppxManifestSerializer
    {
        [XmlElement(ElementName = "Properties")]
        public AppxProperties2015 Properties { get; set; }

        [XmlElement(ElementName = "Applications")]
        public AppxApplications2015 Applications { get; set; }

        [XmlIgnore]
        public override String OutputDisplayName
        {
            get
            {
                // Reads Properties with no null check, so the Properties element must have been
                // parsed before any Output string property is read.
                return Properties.DisplayName;
            }
        }

        [XmlIgnore]
        public override String OutputDescription
        {
            get
            {
                return Properties.Description;
            }
        }

        [XmlIgnore]
        public override String OutputPublisherDisplayName
        {
            get
            {
                return Properties.PublisherDisplayName;
            }
        }

        [XmlIgnore]
        public override String OutputLogo
        {
            get
            {
                return Properties.Logo;
            }
        }

        /// <summary>
        /// A lazy iterator that builds new AppxApplication objects on each enumeration.
        /// </summary>
        [XmlIgnore]
        public override IEnumerable<AppxApplication> OutputApplications
        {
            get
            {
                // A missing Applications element or an empty list gives an empty sequence, not
                // null.
                if ((null != Applications) && (null != Applications.ApplicationsList))
                {
                    if (0 < Applications.ApplicationsList.Count)
                    {
                        foreach (AppxApplication2015 AppxApplication in Applications.ApplicationsList)
                        {
                            yield return new AppxApplication()
                            {
                                Executable = AppxApplication.Executable,
                                Id = AppxApplication.Id,
                                ImageFileName = AppxApplication?.VisualElements?.DefaultTile?.Square310x310Logo
                            };
                        }
                    }
                }
            }
        }
    }
}
