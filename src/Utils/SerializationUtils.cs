/*
 * Reads and writes objects as XML through XmlSerializer, either to a file or to a string. Loading
 * returns null for a missing file or an empty string, or a fresh instance when
 * aCreateAnInstanceIfNotExists is true. Both save methods reject a null value. Strings pass
 * through UTF-8 bytes in both directions.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Daldevel.Utils
{

	public static class SerializationUtils
	{
		public static object LoadObjectFromFile(string aFileName, Type aType)
		{
			return SerializationUtils.LoadObjectFromFile(aFileName, aType, false);
		}

		public static object LoadObjectFromFile(string aFileName, Type aType, bool aCreateAnInstanceIfNotExists)
		{
			if (File.Exists(aFileName) == false)
			{
				if (aCreateAnInstanceIfNotExists)
				{
					// Activator.CreateInstance needs a public parameterless constructor and throws
					// MissingMethodException without one.
					return Activator.CreateInstance(aType);
				}
				return null;
			}

			// A serializer is built for the requested type on every call. Deserialize throws
			// InvalidOperationException when the XML does not match that type.
			XmlSerializer lSerializer = new XmlSerializer(aType);
			using (FileStream lStream = new FileStream(aFileName, FileMode.Open, FileAccess.Read))
			{
				return lSerializer.Deserialize(lStream);
			}
		}

		public static object LoadObjectFromString(string aString, Type aType, bool aCreateAnInstanceIfNotExists)
		{
			if (String.IsNullOrEmpty(aString) == true)
			{
				if (aCreateAnInstanceIfNotExists)
				{
					return Activator.CreateInstance(aType);
				}

				return null;
			}

			XmlSerializer lSerializer = new XmlSerializer(aType);
			using (MemoryStream lStream = new MemoryStream(Encoding.UTF8.GetBytes(aString)))
			{
				return lSerializer.Deserialize(lStream);
			}
		}

		public static void SaveObjectToFile(string aFileName, object aValue)
		{
			if (aValue == null)
			{
				throw new ArgumentNullException("aValue");
			}

			if (String.IsNullOrEmpty(aFileName))
			{
				throw new ArgumentNullException("aFileName");
			}

			// The serializer uses the runtime type of the value, so a derived object is written as
			// its own type.
			XmlSerializer lSerializer = new XmlSerializer(aValue.GetType());

			XmlSerializerNamespaces lNamespaces = new XmlSerializerNamespaces();
			lNamespaces.Add("", "");

			// FileMode.Create overwrites any existing file of that name.
			using (FileStream lStream = new FileStream(aFileName, FileMode.Create, FileAccess.Write))
			{
				lSerializer.Serialize(lStream, aValue);
			}
		}

		public static string SaveObjectToString(object aValue)
		{
			if (aValue == null)
			{
				throw new ArgumentNullException("aValue");
			}

			XmlSerializer lSerializer = new XmlSerializer(aValue.GetType());

			XmlSerializerNamespaces lNamespaces = new XmlSerializerNamespaces();
			lNamespaces.Add("", "");

			using (MemoryStream lStream = new MemoryStream())
			{
				lSerializer.Serialize(lStream, aValue);

				// ToArray copies the whole written buffer, which is then decoded as UTF-8.
				return Encoding.UTF8.GetString(lStream.ToArray());
			}
		}
	}


}
