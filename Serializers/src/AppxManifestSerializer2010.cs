/*
 * Root of the 2010 Package manifest for XmlSerializer. Properties and Applications are filled from
 * the XML. The XmlIgnore Output properties are left out of the mapping and read from those parsed
 * objects on demand.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Serializers
{
    /// <summary>
    /// XmlSerializer looks for a pregenerated serializer in the assembly named by this constant.
    /// </summary>
    [Serializable]
    [XmlSerializerAssembly(Constants.XmlSerializationAssemblyName)]
    [XmlRoot(ElementName = "Package", Namespace = "http://schemas.microsoft.com/appx/2010/manifest")]
    public class AppxManifestSerializer2010 : AppxManifestSerializer
    {
        [XmlElement(ElementName = "Properties")]
        public AppxProperties2010 Properties { get; set; }

        [XmlElement(ElementName = "Applications")]
        public AppxApplications2010 Applications { get; set; }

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
        /// A lazy iterator: nothing is read until it is enumerated, and each pass builds new
        /// AppxApplication objects.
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
                        foreach (AppxApplication2010 AppxApplication in Applications.ApplicationsList)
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
