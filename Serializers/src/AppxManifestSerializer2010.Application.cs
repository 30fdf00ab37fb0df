/*
 * Maps the parts of a 2010-namespace Package manifest below the root that the 2010 manifest class
 * reads. Elements that set no namespace of their own are matched in the root's namespace.
 * Attributes are matched in no namespace.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Serializers;

namespace Serializers
{
    [Serializable]
    public class AppxProperties2010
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
    public class AppxApplications2010
    {
        /// <summary>
        /// XmlElement on a list means each Application child sits directly under Applications, with
        /// no extra wrapper element, and each one becomes one list entry.
        /// </summary>
        [XmlElement(ElementName = "Application", Type = typeof(AppxApplication2010))]
        public List<AppxApplication2010> ApplicationsList { get; set; }
    }

    [Serializable]
    public class AppxApplication2010
    {
        [XmlAttribute(AttributeName = "Executable")]
        public String Executable { get; set; }

        [XmlAttribute(AttributeName = "Id")]
        public String Id { get; set; }

        /// <summary>
        /// VisualElements is matched only in the 2013 namespace, not the root's. A VisualElements
        /// element in any other namespace is not bound, and the property stays null.
        /// </summary>
        [XmlElement(ElementName = "VisualElements", Namespace = "http://schemas.microsoft.com/appx/2013/manifest")]
        public AppxVisualElements2010 VisualElements { get; set; }
    }

    [Serializable]
    public class AppxVisualElements2010
    {
        [XmlAttribute(AttributeName = "Description")]
        public String Description { get; set; }

        [XmlElement(ElementName = "DefaultTile")]
        public AppxDefaultTile2010 DefaultTile { get; set; }
    }

    [Serializable]
    public class AppxDefaultTile2010
    {
        /// <summary>
        /// A missing attribute leaves this null, and the flattened ImageFileName is then null too.
        /// </summary>
        [XmlAttribute(AttributeName = "Square310x310Logo")]
        public String Square310x310Logo { get; set; }
    }
}
