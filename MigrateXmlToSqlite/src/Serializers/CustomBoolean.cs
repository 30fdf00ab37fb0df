/*
 * Boolean wrapper with its own XML form: it reads true, false, 1 or 0 in any letter case, writes
 * lowercase true or false, and converts implicitly to and from bool; its default value is false.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Serializers
{
	[Serializable]
	public struct CustomBoolean : IXmlSerializable
	{
		bool internalValue;

		public static implicit operator bool(CustomBoolean value)
		{
			return value.internalValue;
		}

		public static implicit operator CustomBoolean(bool value)
		{
			return new CustomBoolean() { internalValue = value };
		}

		public XmlSchema GetSchema()
		{
			return (null);
		}

		/// <summary>
		/// Any other text, such as "yes", throws a schema validation exception.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			var output = reader.ReadElementContentAsString();
			switch (output.ToLowerInvariant())
			{
				case "true":
				case "1":
					internalValue = true;
					break;
				case "false":
				case "0":
					internalValue = false;
					break;
				default:
					throw new XmlSchemaValidationException(string.Format("Value {0} is incompatible with Boolean type.", output));
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			writer.WriteString(internalValue ? "true" : "false");
		}

		public override string ToString()
		{
			return internalValue.ToString();
		}
	}
}
