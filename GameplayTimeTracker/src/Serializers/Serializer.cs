/*
 * Reads and writes XML files through XmlSerializer, either as one object per file or as a root
 * element holding a run of same-named item elements. Both save methods write to a sibling file
 * named with "~" appended and read it back as a check. Only then do they delete the original and
 * rename the temp file into its place, and a finally block removes any temp file left behind. Save
 * failures and single-object load failures are logged and turned into false or null, while the
 * list loader throws. OutOfMemoryException is kept out of every catch filter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Serializers {
    public static class Serializer {
        /// <summary>
        /// Because this is an iterator, nothing is opened until enumeration starts. A missing file,
        /// missing root or undeserializable item therefore surfaces as an exception from MoveNext,
        /// not from this call.
        /// </summary>
        public static IEnumerable<InputType> LoadFromListFile<InputType>(string fileName, 
                                                                         string rootElementName,
                                                                         string listElementName,
                                                                         int currentSchemaVersion)
                                                                         where InputType : class {
            var listItemsSerializer = new XmlSerializer(typeof(InputType));
            // The whole file is copied into memory and its handle closed before parsing, so the
            // file is not held open while items are yielded to the caller.
            using (var memoryStream = new MemoryStream()) {
                using (var schemasFileStream = new FileStream(fileName, FileMode.Open, 
                                                              FileAccess.Read, FileShare.Read)) {
                    schemasFileStream.CopyTo(memoryStream);
                }

                memoryStream.Seek(0, SeekOrigin.Begin);

                using (var xmlReader = XmlReader.Create(memoryStream)) {
                    // A missing root throws, but a root with no list elements yields an empty
                    // sequence.
                    if (!xmlReader.ReadToDescendant(rootElementName)) {
                        throw new Exception("Unable to read root element in [" + fileName + "]");
                    }

                    if (xmlReader.ReadToDescendant(listElementName)) {
                        do {
                            InputType item;
                            // ReadSubtree limits the serializer to the current item element.
                            // Disposing it leaves the outer reader on that element's end, from
                            // which ReadToNextSibling finds the next item with the same name.
                            using (var subReader = xmlReader.ReadSubtree()) {
                                item = listItemsSerializer.Deserialize(subReader) as InputType;
                            }

                            if (item == null) {
                                throw new Exception("Unable to deserialize item in [" + fileName + "]");
                            }

                            yield return item;
                        } while (xmlReader.ReadToNextSibling(listElementName));
                    }
                }
            }
        }

        /// <summary>
        /// Items are written as OutputType and must each read back as InputType. The method returns
        /// true only when that check passes and the temp file has replaced fileName.
        /// </summary>
        public static bool SaveToListFile<OutputType, InputType>(string fileName, 
                                                                 string schemaNamespace,
                                                                 string rootElementName,
                                                                 string listElementName,
                                                                 IEnumerable<OutputType> listItems,
                                                                 int currentSchemaVersion)
                                                                 where OutputType : class 
                                                                 where InputType : class {
            var tempFileName = fileName + "~";
            try {
                var listItemsSerializer = new XmlSerializer(typeof(OutputType));

                var xmlWriterSettings = new XmlWriterSettings();
                xmlWriterSettings.Encoding = System.Text.Encoding.UTF8;
                xmlWriterSettings.Indent = true;
                xmlWriterSettings.NewLineHandling = NewLineHandling.Entitize;
                xmlWriterSettings.OmitXmlDeclaration = false;

                var innerXmlWriterSettings = new XmlWriterSettings();
                innerXmlWriterSettings.Encoding = System.Text.Encoding.UTF8;
                innerXmlWriterSettings.Indent = true;
                innerXmlWriterSettings.NewLineHandling = NewLineHandling.Entitize;
                innerXmlWriterSettings.OmitXmlDeclaration = true;
                innerXmlWriterSettings.ConformanceLevel = ConformanceLevel.Fragment;

                // An empty prefix mapping stops each serialized item from carrying its own xsi and
                // xsd namespace declarations; those are declared once on the root below.
                var xsn = new XmlSerializerNamespaces();
                xsn.Add(String.Empty, String.Empty);

                using (var xmlWriter = XmlWriter.Create(tempFileName, xmlWriterSettings)) {
                    // The root gets the schema namespace and a SchemaVersion attribute, for
                    // example SchemaVersion="3" when currentSchemaVersion is 3.
                    xmlWriter.WriteStartElement(rootElementName, schemaNamespace);
                    xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                    xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
                    xmlWriter.WriteStartAttribute("SchemaVersion");
                    xmlWriter.WriteValue(currentSchemaVersion);
                    xmlWriter.WriteEndAttribute();

                    using (var innerWriter = new StringWriter()) {
                        // Fragment conformance with no declaration lets each item be written
                        // alone, without an XML declaration appearing in the middle of the outer
                        // document.
                        using (var innerXmlWriter = XmlWriter.Create(innerWriter, innerXmlWriterSettings)) {
                            foreach (var listItem in listItems) {
                                // Clearing the builder before each item makes ToString return only
                                // that item's text, so earlier items are not written into the
                                // outer document again.
                                innerWriter.GetStringBuilder().Clear();

                                innerXmlWriter.WriteWhitespace(String.Empty);
                                listItemsSerializer.Serialize(innerXmlWriter, listItem, xsn);
                                xmlWriter.WriteRaw(innerWriter.ToString());
                            }
                        }
                    }
                    xmlWriter.WriteEndElement();
                }

                // Read file as sanity check
                var listItemsDeserializer = new XmlSerializer(typeof(InputType));
                // The temp file is reopened and checked. A missing root or an item that does not
                // deserialize as InputType returns false, leaving fileName untouched and letting
                // the finally block delete the temp file. An empty list passes.
                using (var stream = new FileStream(tempFileName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                    using (var xmlReader = XmlReader.Create(stream)) {
                        if (!xmlReader.ReadToDescendant(rootElementName)) {
                            return false;
                        }

                        if (xmlReader.ReadToDescendant(listElementName)) {
                            do {
                                using (var subReader = xmlReader.ReadSubtree()) {
                                    InputType x = listItemsDeserializer.Deserialize(subReader) as InputType;
                                    if (x == null) {
                                        return false;
                                    }
                                }
                            } while (xmlReader.ReadToNextSibling(listElementName));
                        }
                    }
                }

                // Reached only after the check passes. File.Delete does nothing when fileName does
                // not yet exist, so a first save still succeeds.
                File.Delete(fileName);
                File.Move(tempFileName, fileName);
                return true;
            } catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException)) {
                Support.Log.LogExceptionToFile(ex);
                return false;
            } finally {
                // Cleanup has its own try so that failing to delete the temp file is logged
                // instead of replacing the method's result or exception.
                try {
                    if (File.Exists(tempFileName)) {
                        File.Delete(tempFileName);
                    }
                } catch (Exception ex) when (ex.GetType() != typeof(OutOfMemoryException)) {
                    Support.Log.LogExceptionToFile(ex);
                }
            }
        }

        /// <summary>
        /// Deserializes the whole file as serializableType and returns it as object for the caller
        /// to cast. On a missing file, unreadable file or XML that does not fit the type, it logs
        /// and returns null instead.
        /// </summary>
        public static object LoadFromFile(string fileName, Type serializableType, 
                                          string customNamespace = null, int currentSchemaVersion = 0) {
            try {
                var listItemsDeserializer = new XmlSerializer(serializableType);
                using (var memoryStream = new MemoryStream()) {
                    using (var schemasFileStream = new FileStream(fileName, FileMode.Open, 
                                                                  FileAccess.Read, FileShare.Read)) {
                        schemasFileStream.CopyTo(memoryStream);
                    }

                    memoryStream.Seek(0, SeekOrigin.Begin);

                    using (var xmlReader = XmlReader.Create(memoryStream)) {
                        var item = listItemsDeserializer.Deserialize(xmlReader);
                        return item;
                    }
                }
            } catch (Exception e) when (e.GetType() != typeof(OutOfMemoryException)) {
                Support.Log.LogExceptionToFile(e);
                return null;
            }
        }

        /// <summary>
        /// Uses the same temp-file, read-back and replace sequence as SaveToListFile, for a single
        /// object and with one serializer for both writing and checking.
        /// </summary>
        public static bool SaveToFile(string fileName, Type serializableType, object serializableObject) {
            var tempFileName = fileName + "~";
            try {
                var serializer = new XmlSerializer(serializableType);

                var xmlWriterSettings = new XmlWriterSettings();
                xmlWriterSettings.Encoding = System.Text.Encoding.UTF8;
                xmlWriterSettings.OmitXmlDeclaration = false;
                xmlWriterSettings.Indent = true;
                xmlWriterSettings.NewLineHandling = NewLineHandling.Entitize;

                using (var xmlWriter = XmlWriter.Create(tempFileName, xmlWriterSettings)) {
                    serializer.Serialize(xmlWriter, serializableObject);
                }

                using (var stream = new FileStream(tempFileName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                    using (var xmlReader = XmlReader.Create(stream)) {
                        // Deserializing the temp file is the check: an exception here skips the
                        // replacement below, returns false and leaves the original file as it was.
                        serializableObject = serializer.Deserialize(xmlReader);
                    }
                }

                File.Delete(fileName);
                File.Move(tempFileName, fileName);
                return true;
            } catch (Exception e) when (e.GetType() != typeof(OutOfMemoryException)) {
                Support.Log.LogExceptionToFile(e);
                return false;
            } finally {
                try {
                    if (File.Exists(tempFileName)) {
                        File.Delete(tempFileName);
                    }
                } catch (Exception e) when (e.GetType() != typeof(OutOfMemoryException)) {
                    Support.Log.LogExceptionToFile(e);
                }
            }
        }
    }
}
