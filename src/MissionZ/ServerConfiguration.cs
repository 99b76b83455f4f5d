/*
 * Defines the messages exchanged with the config server and converts any of them to and from XML
 * bytes with XmlSerializer.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;


namespace MissionZ
{
	public class ErrorReply
	{
		public string Message;
	}
	
	#region Configuration
	
	[Serializable]
	public class ConfigRequest
	{
		public float BuildVersion;
	}
	
	public class ConfigReply
	{
		public string Configuration;		
	}

	#endregion


	#region PackageConverter
	
	public class PackageConverter
	{		
		public static byte[] ToByteArray<T>(T requset)
		{
			var serializer = new XmlSerializer(typeof(T));
			var stream = new MemoryStream();
			serializer.Serialize(stream, requset);
			var buffer = stream.ToArray();
			stream.Dispose();
			return buffer;
		}
		
		/// <summary>
		/// Reading prohibits DTDs and resolves no external resources; a payload that deserializes
		/// to another type yields default(T) instead of a cast failure.
		/// </summary>
		public static T FromByteArray<T>(byte[] bytes)
		{
			var serializer = new XmlSerializer(typeof(T));
			var stream = new MemoryStream(bytes);
			var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
			var reply = serializer.Deserialize(XmlReader.Create(stream, settings));
			return reply is T ? (T)reply : default(T);
		}	
	}
	
	#endregion
}
