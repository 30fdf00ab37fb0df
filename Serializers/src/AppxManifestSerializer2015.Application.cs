/*
 * Maps the parts of a Windows 10 Package manifest below the root that the 2015 manifest class
 * reads. Elements that set no namespace of their own are matched in the root's foundation
 * namespace. Attributes are matched in no namespace.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Serializers
{

    [Serializable]
    public class AppxProperties2015
    {
        [XmlElement(ElementName = "DisplayName")]
        public String DisplayName { get; set; }

        [XmlElement(ElementName = "Description")]
        public String Description { get; set; }

        [XmlElement(ElementName = "PublisherDisplayName")]
        public String PublisherDisplayName { get; set; }

        [XmlElement(ElementName = "Logo")]
        public String Logo { get; set; }
    }

    [Serializable]
    public class AppxApplications2015
    {
        /// <summary>
        /// Each Application child sits directly under Applications, with no wrapper, and each one
        /// becomes one list entry.
        /// </summary>
        [XmlElement(ElementName = "Application", Type = typeof(AppxApplication2015))]
        public List<AppxApplication2015> ApplicationsList { get; set; }
    }

    [Serializable]
    public class AppxApplication2015
    {
        [XmlAttribute(AttributeName = "Executable")]
        public String Executable { get; set; }

        [XmlAttribute(AttributeName = "Id")]
        public String Id { get; set; }

        /// <summary>
        /// VisualElements is matched only in the uap namespace, not the root's foundation
        /// namespace. If the element is in another namespace, it is not bound and stays null.
        /// </summary>
        [XmlElement(ElementName = "VisualElements", Namespace = "http://schemas.microsoft.com/appx/manifest/uap/windows10")]
        public AppxVisualElements2015 VisualElements { get; set; }
    }

    [Serializable]
    public class AppxVisualElements2015
    {
        [XmlAttribute(AttributeName = "Description")]
        public String Description { get; set; }

        [XmlElement(ElementName = "DefaultTile")]
        public AppxDefaultTile2015 DefaultTile { get; set; }
    }

    [Serializable]
    public class AppxDefaultTile2015
    {
        /// <summary>
        /// A missing attribute leaves this null, and the flattened ImageFileName is then null.
        /// </summary>
        [XmlAttribute(AttributeName = "Square310x310Logo")]
        public String Square310x310Logo { get; set; }
    }
}
