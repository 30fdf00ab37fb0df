/*
 * Root of a game definition file for XmlSerializer. Its single GameDefinition child carries all
 * the game data.
 */
using System;
using System.Dynamic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace Serializers
{
    [Serializable]
    [XmlSerializerAssembly(Constants.XmlSerializationAssemblyName)]
    [XmlRoot(ElementName = "GameDefinitionFile", Namespace = GdfManifestSerializer.SerializerNamespace)]
    public class GdfManifestSerializer
    {
        /// <summary>
        /// A const, because the XmlRoot attribute needs a compile-time constant. Child elements
        /// that set no namespace are matched in this namespace too.
        /// </summary>
        public const string SerializerNamespace = "urn:schemas-microsoft-com:GameDescription.v1";

        [XmlElement(ElementName = "GameDefinition")]
        public GdfGameDefinition GameDefinition { get; set; }
    }
}
