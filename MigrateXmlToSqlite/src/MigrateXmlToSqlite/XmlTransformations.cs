using System.IO;
using System.Reflection;

namespace MigrateXmlToSqlite
{
	/// <summary>
	/// Looks up the XSLT upgrade stylesheets embedded in this assembly.
	/// </summary>
	static class XmlTransformations
	{
		/// <summary>
		/// Gets a stream with the xslt file from the current assembly resources, or null if the resource does not exist:
		/// 1. Namespace = "MigrateXmlToSqlite.XSLT"
		/// 2. FileName = v"targetSchemeVersion".fileNameWithoutExtension.xslt:
		/// ___e.g. If XML file name = "Config.xml" and targetSchemeVersion = 3 => "MigrateXmlToSqlite.XSLT.v3.config.xslt"
		/// </summary>
		public static Stream GetXmlTransformationStream(int version, string fileName)
		{
			var myAssembly = Assembly.GetExecutingAssembly();
			var myNamespace = typeof(Program).Namespace;
			// The file name is lowercased, so embedded resource names must use lowercase file
			// names.
			return myAssembly.GetManifestResourceStream(myNamespace + ".XSLT." + "v" + version + "." + Path.GetFileNameWithoutExtension(fileName).ToLower() + ".xslt");
		}
	}
}
