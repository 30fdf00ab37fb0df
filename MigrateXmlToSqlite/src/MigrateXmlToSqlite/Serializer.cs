using Serializers;
using Support;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.Xsl;

namespace MigrateXmlToSqlite
{
	/// <summary>
	/// Static XML helpers that read and write the legacy data files, upgrading older files through
	/// the bundled XSLT stylesheets before they are deserialized.
	/// </summary>
	public static class Serializer
	{
		/// <summary>
		/// Loads a list from a serialized file.
		/// Each item is loaded consecutively, so only one item is loaded into memory at any given time.
		/// </summary>
		/// <param name="rootElementName">
		/// Specifies the name of the root element in the file.
		/// </param>
		/// <param name="listElementName">
		/// Specifies the name of the list element in the file, so each element in the list can be read separately.
		/// </param>
		public static IEnumerable<InputType> LoadFromListFile<InputType>(string fileName, string rootElementName, string listElementName, int currentSchemaVersion) where InputType : class
		{
			// Work with a copy of the original file stream, so that we can update it for the latest schema
			using (MemoryStream fileStream = new MemoryStream())
			{
				// The whole file is copied into memory so the schema upgrade can rewrite it in
				// place without touching the file on disk.
				using (var sourceFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
					sourceFileStream.CopyTo(fileStream);

				// Update old schema file for newer database schema, if necessary
				if (currentSchemaVersion != default(int) && !UpdateFileToCurrentVersion(fileName, fileStream, currentSchemaVersion))
					throw new Exception("Unable to update XML file schema for [" + fileName + "]");

				// One serializer for the element type is built once and reused for every list
				// item.
				var serializer = new XmlSerializer(typeof(InputType));

				// The upgrade step leaves the stream at its end, so it must be rewound before
				// reading or the reader sees nothing.
				fileStream.Seek(0, SeekOrigin.Begin);

				using (var reader = XmlReader.Create(fileStream))
				{
					// Go to root element
					if (!reader.ReadToDescendant(rootElementName))
						throw new Exception("Unable to read root element in [" + fileName + "]");

					// If we can't find any list element, we exit and continue with our day
					if (!reader.ReadToDescendant(listElementName))
						yield break;

					// Items are yielded lazily, so the memory stream and reader stay open until
					// the caller finishes or disposes the enumeration, and exceptions surface
					// during enumeration rather than at the call.
					do
					{
						// we load element by element to allow optimized object serialization
						InputType settingsListItem;
						// A subtree reader limits deserialization to the current list element;
						// disposing it leaves the outer reader on that element's end tag, so
						// ReadToNextSibling continues from there.
						using (var subtreeReader = reader.ReadSubtree())
							settingsListItem = (InputType)serializer.Deserialize(subtreeReader);

						if (settingsListItem == null)
							throw new Exception("Unable to deserialize item in [" + fileName + "]");

						yield return settingsListItem;
					}
					while (reader.ReadToNextSibling(listElementName));
				}
			}
		}

		/// <summary>
		/// Saves a list made of the given serializable objects to an XML file.
		/// Each item is saved consecutively, so only one item is loaded into memory at any given time.
		/// </summary>
		/// <typeparam name="OutputType">Data type of the item to be saved to file.</typeparam>
		/// <typeparam name="InputType">Data type of the item to be used for verification.</typeparam>
		/// <param name="schemaNamespace">
		/// Specifies the namespace to be used in the generated file.
		/// </param>
		/// <param name="rootElementName">
		/// Specifies the name of the root element in the file.
		/// </param>
		/// <param name="listElementName">
		/// Specifies the name of the list element in the file, so each element in the list can be read separately.
		/// </param>
		/// <param name="listItems">
		/// Specifies the sequence with the items to be saved to file.
		/// </param>
		/// <param name="currentSchemaVersion">
		/// Specifies the current schema version number of the file.
		/// </param>
		public static bool SaveToListFile<OutputType, InputType>(string fileName, string schemaNamespace, string rootElementName, string listElementName, IEnumerable<OutputType> listItems, int currentSchemaVersion)
			where OutputType : class
			where InputType : class
		{
			// Stays false unless the write, the read-back check and the rename all complete.
			bool success = false;
			// Writing goes to a sibling file with a trailing "~", so a failure leaves the existing
			// file untouched.
			var tempFileName = fileName + "~";

			try
			{
				var serializerOutput = new XmlSerializer(typeof(OutputType));
				var writerSettingsOutput = new XmlWriterSettings
				{
					Encoding = Encoding.UTF8,
					Indent = true,
					NewLineHandling = NewLineHandling.Entitize,
					OmitXmlDeclaration = false
				};
				var writerSettingsItem = new XmlWriterSettings
				{
					Encoding = Encoding.UTF8,
					Indent = true,
					NewLineHandling = NewLineHandling.Entitize,
					OmitXmlDeclaration = true,
					ConformanceLevel = ConformanceLevel.Fragment
				};
				// An empty prefix mapped to an empty namespace stops each item from repeating the
				// xsi and xsd declarations already written on the root.
				var namespaces = new XmlSerializerNamespaces();
				namespaces.Add(string.Empty, string.Empty);

				// Write root element
				using (var xmlTextWriterOutput = XmlWriter.Create(tempFileName, writerSettingsOutput))
				{
					xmlTextWriterOutput.WriteStartElement(rootElementName, schemaNamespace);
					xmlTextWriterOutput.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
					xmlTextWriterOutput.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
					xmlTextWriterOutput.WriteStartAttribute("SchemaVersion");
					xmlTextWriterOutput.WriteValue(currentSchemaVersion);
					xmlTextWriterOutput.WriteEndAttribute();

					// Write each list element separately
					using (var sw = new StringWriter())
					{
						using (var xmlTextWriterItem = XmlWriter.Create(sw, writerSettingsItem))
						{
							foreach (var settingsListItem in listItems)
							{
								// The string writer is reused across items, so its buffer is
								// cleared before each item is serialized.
								sw.GetStringBuilder().Clear();
								// Writing empty whitespace makes the fragment writer flush any
								// pending state before the next item is serialized.
								xmlTextWriterItem.WriteWhitespace(String.Empty);
								serializerOutput.Serialize(xmlTextWriterItem, settingsListItem, namespaces);
								// Each item's text is written raw into the root element, so it
								// must already be well formed.
								xmlTextWriterOutput.WriteRaw(sw.ToString());
							}
						}
					}

					xmlTextWriterOutput.WriteEndElement();
				}

				// The temp file is read back with the input type to confirm that every item
				// written can be deserialized again before it replaces the original.
				var serializerItem = new XmlSerializer(typeof(InputType));

				// Check if original file can be read without any type of corruption
				using (var fileStream = new FileStream(tempFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
					using (var reader = XmlReader.Create(fileStream))
					{
						// A missing root counts as corruption; an empty list is still accepted.
						if (!reader.ReadToDescendant(rootElementName))
							return false;

						if (reader.ReadToDescendant(listElementName))
						{
							do
							{
								InputType readItem;
								using (var subtreeReader = reader.ReadSubtree())
									readItem = (InputType)serializerItem.Deserialize(subtreeReader);

								if (readItem == null)
									return false;
							}
							while (reader.ReadToNextSibling(listElementName));
						}
					}

				// Make sure original file is deleted before doing the renaming
				File.Delete(fileName);
				// File.Move fails if the target exists, which is why the original is deleted
				// first; between the two calls the data exists only in the temp file.
				File.Move(tempFileName, fileName);

				success = true;
			}
			catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
			{
				Log.LogExceptionToFile(ex);
				return false;
			}
			finally
			{
				try
				{
					// On success the temp file is already gone after the move; this removes it
					// only after a failure.
					if (File.Exists(tempFileName))
						File.Delete(tempFileName);
				}
				catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
				{
					Log.LogExceptionToFile(ex);
				}
			}

			return success;
		}

		/// <summary>
		/// Loads a serializable object.
		/// If there is a custom namespace for the XML file, make sure it is marked in the C# class structure.
		/// </summary>
		/// <param name="currentSchemaVersion">Specifies the current schema version number of the file.</param>
		public static object LoadFromFile(string fileName, Type serializableType, string customNamespace, int currentSchemaVersion)
		{
			object loadedObject;

			try
			{
				var serializer = new XmlSerializer(serializableType);

				using (var tempFileStream = new MemoryStream())
				{
					// Work with a copy of the original file stream, so that we can update it for the latest schema
					using (var sourceFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
						sourceFileStream.CopyTo(tempFileStream);

					// Update old schema file for newer database schema, if necessary
					if (currentSchemaVersion != default(int) && !UpdateFileToCurrentVersion(fileName, tempFileStream, currentSchemaVersion))
						return null;

					// The upgrade leaves the stream positioned at its end, so it is rewound before
					// deserializing.
					tempFileStream.Seek(0, SeekOrigin.Begin);
					using (var reader = XmlReader.Create(tempFileStream))
						loadedObject = serializer.Deserialize(reader);
				}
			}
			catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
			{
				Log.LogExceptionToFile(ex);
				loadedObject = null;
			}

			return loadedObject;
		}

		/// <summary>
		/// Saves a serializable object to file.
		/// If there is a custom namespace for the XML file, make sure it is marked in the C# class structure.
		/// </summary>
		public static bool SaveToFile(string fileName, Type serializableType, object serializableObject)
		{
			// Same temp-file-then-rename pattern as SaveToListFile.
			var tempFileName = fileName + "~";

			try
			{
				var serializer = new XmlSerializer(serializableType);
				var writerSettings = new XmlWriterSettings
				{
					Encoding = Encoding.UTF8,
					OmitXmlDeclaration = false,
					Indent = true,
					NewLineHandling = NewLineHandling.Entitize
				};

				// Reserialize object to drop fields that are not serializable
				using (var xmlTextWriter = XmlWriter.Create(tempFileName, writerSettings))
					serializer.Serialize(xmlTextWriter, serializableObject);

				// The deserialized object is assigned only to the local parameter; the read-back
				// only checks that the written file parses.
				using (var fileStream = new FileStream(tempFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
					using (var reader = XmlReader.Create(fileStream))
						serializableObject = serializer.Deserialize(reader);

				// Make sure original file is deleted before doing the renaming
				File.Delete(fileName);
				File.Move(tempFileName, fileName);

				return true;
			}
			catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
			{
				Log.LogExceptionToFile(ex);
				return false;
			}
			finally
			{
				try
				{
					if (File.Exists(tempFileName))
						File.Delete(tempFileName);
				}
				catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException))
				{
					Log.LogExceptionToFile(ex);
				}
			}
		}

		/// <summary>
		/// Updates the file to the last schema version using the XSLT specified in the file.
		/// </summary>
		/// <returns>
		/// TRUE on success, FALSE on failure.
		/// </returns>
		private static bool UpdateFileToCurrentVersion(string fileName, Stream fileStream, int currentSchemaVersion)
		{
			var fileSchemaVersion = GetFileSchemaVersion(fileStream);

			// Check if the XML matching XSLT transformations must be applied
			if (fileSchemaVersion < currentSchemaVersion)
			{
				using (var stream = new MemoryStream())
				{
					// Every intermediate version must have a stylesheet; a single missing one
					// aborts the whole upgrade.
					for (int version = fileSchemaVersion + 1; version <= currentSchemaVersion; version++)
					{
						using (var xsltTransformStream = XmlTransformations.GetXmlTransformationStream(version, fileName))
						{
							if (xsltTransformStream != null)
							{
								// The compiled style sheet is immutable and can be shared across threads and processed by multiple XslTransform objects simultaneously
								var xslTransform = new XslCompiledTransform();
								using (var reader = XmlReader.Create(xsltTransformStream))
									xslTransform.Load(reader);

								fileStream.Seek(0, SeekOrigin.Begin);
								using (var reader = XmlReader.Create(fileStream))
								{
									// Reset transformed file stream
									stream.SetLength(0);

									// The arguments list supplies external resources to the transformation
									xslTransform.Transform(reader, new XsltArgumentList(), stream);
								}

								stream.Seek(0, SeekOrigin.Begin);

								// Reset original file stream
								fileStream.SetLength(0);

								// Copy the transformed stream back to the original file stream
								stream.CopyTo(fileStream);
							}
							else
							{
								Log.LogEventToFile("Unable to find XSLT resource: v" + version + ", file name = " + fileName);
								return false;
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Gets the information schema version of the file.
		/// If the schema version attribute is missing, returns version 1.
		/// </summary>
		private static int GetFileSchemaVersion(Stream fileStream)
		{
			fileStream.Seek(0, SeekOrigin.Begin);
			using (var reader = XmlReader.Create(fileStream))
			{
				while (reader.MoveToContent() == XmlNodeType.Element)
				{
					if (!String.IsNullOrEmpty(reader.Name))
					{
						int version;
						if (!Int32.TryParse(reader.GetAttribute(Constants.SchemaVersionAttributeName), out version))
							break;
						return version;
					}
				}
			}

			return 1;
		}
	}
}
