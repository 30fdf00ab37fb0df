/*
 * Maps the GameDefinition element of a game definition file into objects. Repeated data uses
 * XmlArray, so each list reads a wrapper element whose named children become items. Single-text
 * children use XmlText. The chain ExtendedProperties, GameTasks, Play, Primary, FileTask leads to
 * the primary launch path and its arguments. Any element or attribute that is absent leaves its
 * property null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Serializers
{
    [Serializable]
    public class GdfGameDefinition
    {
        [XmlAttribute(AttributeName = "gameID")]
        public string GameID { get; set; }

        [XmlElement(ElementName = "Name")]
        public string Name { get; set; }

        [XmlElement(ElementName = "Description")]
        public string Description { get; set; }

        /// <summary>
        /// Kept as raw text. No date parsing happens here, so any format in the file is accepted.
        /// </summary>
        [XmlElement(ElementName = "ReleaseDate")]
        public string ReleaseDate { get; set; }

        [XmlElement(ElementName = "Version")]
        public GdfVersion Version { get; set; }

        [XmlElement(ElementName = "SavedGames")]
        public GdfSavedGames SavedGames { get; set; }

        /// <summary>
        /// Expects a Genres wrapper holding Genre children; for example, two Genre elements give a
        /// list of two.
        /// </summary>
        [XmlArray(ElementName = "Genres")]
        [XmlArrayItem(ElementName = "Genre", Type = typeof(GdfGenre))]
        public List<GdfGenre> Genres { get; set; }

        /// <summary>
        /// Each Rating is read only from its two id attributes, not from text.
        /// </summary>
        [XmlArray(ElementName = "Ratings")]
        [XmlArrayItem(ElementName = "Rating", Type = typeof(GdfRating))]
        public List<GdfRating> Ratings { get; set; }

        [XmlArray(ElementName = "Developers")]
        [XmlArrayItem(ElementName = "Developer", Type = typeof(GdfDeveloper))]
        public List<GdfDeveloper> Developers { get; set; }

        [XmlArray(ElementName = "Publishers")]
        [XmlArrayItem(ElementName = "Publisher", Type = typeof(GdfPublisher))]
        public List<GdfPublisher> Publishers { get; set; }

        [XmlArray(ElementName = "GameExecutables")]
        [XmlArrayItem(ElementName = "GameExecutable", Type = typeof(GdfGameExecutable))]
        public List<GdfGameExecutable> GameExecutables { get; set; }

        [XmlElement(ElementName = "ExtendedProperties")]
        public GdfExtendedProperties ExtendedProperties { get; set; }
    }

    [Serializable]
    public class GdfRating
    {
        [XmlAttribute(AttributeName = "ratingID")]
        public string RatingID { get; set; }

        [XmlAttribute(AttributeName = "ratingSystemID")]
        public string RatingSystemID { get; set; }
    }

    [Serializable]
    public class GdfGenre
    {
        /// <summary>
        /// The element's text content becomes Name.
        /// </summary>
        [XmlText]
        public string Name { get; set; }
    }

    [Serializable]
    public class GdfVersion
    {
        [XmlElement(ElementName = "VersionNumber")]
        public GdfVersionNumber VersionNumber { get; set; }
    }

    [Serializable]
    public class GdfVersionNumber
    {
        /// <summary>
        /// The version sits in an attribute of the nested VersionNumber element and is kept as a
        /// string, without parsing.
        /// </summary>
        [XmlAttribute(AttributeName = "versionNumber")]
        public string VersionNumber { get; set; }
    }

    [Serializable]
    public class GdfSavedGames
    {
        [XmlAttribute(AttributeName = "path")]
        public string Path { get; set; }
    }

    [Serializable]
    public class GdfDeveloper
    {
        [XmlText]
        public string Name { get; set; }
    }

    [Serializable]
    public class GdfPublisher
    {
        [XmlText]
        public string Name { get; set; }
    }

    [Serializable]
    public class GdfGameExecutable
    {
        [XmlAttribute(AttributeName = "path")]
        public string Path { get; set; }
    }

    [Serializable]
    public class GdfExtendedProperties
    {

        [XmlElement(ElementName = "GameTasks")]
        public GdfGameTasks GameTasks { get; set; }
    }

    [Serializable]
    public class GdfGameTasks
    {
        [XmlElement(ElementName = "Play")]
        public GdfPlay Play { get; set; }
    }

    [Serializable]
    public class GdfPlay
    {
        [XmlElement(ElementName = "Primary")]
        public GdfPrimary Primary { get; set; }
    }

    [Serializable]
    public class GdfPrimary
    {
        /// <summary>
        /// The last step of the launch chain. A break anywhere in the chain leaves the objects
        /// below it null.
        /// </summary>
        [XmlElement(ElementName = "FileTask")]
        public GdfFileTask FileTask { get; set; }
    }

    [Serializable]
    public class GdfFileTask
    {
        /// <summary>
        /// Path and Arguments are attributes of FileTask, not child elements.
        /// </summary>
        [XmlAttribute(AttributeName = "path")]
        public string Path { get; set; }

        [XmlAttribute(AttributeName = "arguments")]
        public string Arguments { get; set; }
    }
}
