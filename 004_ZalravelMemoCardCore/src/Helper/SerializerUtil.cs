/*
 * Round-trips objects through XML strings with XmlSerializer. One method serializes to a string,
 * and the generic deserializer casts the result of the Type-based one.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace Zalravel.MemoCard.Core.Helper
{
	public static class SerializerUtil
	{
		public static string SerializeObject<T>(this T toSerialize)
		{
			// Uses the runtime type rather than T, so a derived instance is written with its own
			// members; a null argument throws at GetType.
			var xmlSerializer = new XmlSerializer(toSerialize.GetType());
			using (var textWriter = new StringWriter())
			{
				xmlSerializer.Serialize(textWriter, toSerialize);
				// StringWriter reports UTF-16, so the XML declaration in the returned string names
				// utf-16.
				return textWriter.ToString();
			}
		}

		public static T XmlDeserializeFromString<T>(this string objectData)
		{
			// The cast throws InvalidCastException if the XML deserializes to a type that is not
			// T.
			return (T)XmlDeserializeFromString(objectData, typeof(T));
		}

		public static object XmlDeserializeFromString(this string objectData, Type type)
		{
			var serializer = new XmlSerializer(type);
			object result;

			using (TextReader reader = new StringReader(objectData))
			{
				result = serializer.Deserialize(reader);
			}

			return result;
		}
	}
}
