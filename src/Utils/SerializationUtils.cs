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

		/// <summary>
		/// With aCreateAnInstanceIfNotExists, a missing file yields a default instance of aType,
		/// which needs a public parameterless constructor.
		/// </summary>
		public static object LoadObjectFromFile(string aFileName, Type aType, bool aCreateAnInstanceIfNotExists)
		{
			if (File.Exists(aFileName) == false)
			{
				if (aCreateAnInstanceIfNotExists)
				{
					return Activator.CreateInstance(aType);
				}
				return null;
			}

			XmlSerializer aSerializer = new XmlSerializer(aType);
			using (FileStream aStream = new FileStream(aFileName, FileMode.Open, FileAccess.Read))
			{
				return aSerializer.Deserialize(aStream);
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

			XmlSerializer aSerializer = new XmlSerializer(aType);
			using (MemoryStream aStream = new MemoryStream(Encoding.UTF8.GetBytes(aString)))
			{
				return aSerializer.Deserialize(aStream);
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

			XmlSerializer aSerializer = new XmlSerializer(aValue.GetType());

			// The empty namespace set is built but not passed to Serialize, so the default xsi and
			// xsd declarations are still written.
			XmlSerializerNamespaces aNamespace = new XmlSerializerNamespaces();
			aNamespace.Add("", "");

			using (FileStream aStream = new FileStream(aFileName, FileMode.Create, FileAccess.Write))
			{
				aSerializer.Serialize(aStream, aValue);
			}
		}

		public static string SaveObjectToString(object aValue)
		{
			if (aValue == null)
			{
				throw new ArgumentNullException("aValue");
			}

			XmlSerializer aSerializer = new XmlSerializer(aValue.GetType());

			XmlSerializerNamespaces aNamespace = new XmlSerializerNamespaces();
			aNamespace.Add("", "");

			using (MemoryStream aStream = new MemoryStream())
			{
				aSerializer.Serialize(aStream, aValue);

				return Encoding.UTF8.GetString(aStream.ToArray());
			}
		}
	}


}
