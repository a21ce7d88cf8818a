/*
 * Persists one object of type T as XML text under a single SecurePlayerPrefs key. The constructor
 * loads once and Get returns that loaded copy. Save writes straight to storage without refreshing
 * it, so a manager sees later saves only when a new one is built. With no stored key, Load gives a
 * fresh T from its parameterless constructor.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;

namespace SecPlayerPrefs
{
	public class SecureDataManager<T> where T : new()
	{
		// stats object
		private T stats;
		
		// where do we save it.
		private string key;	
		
		// ctor.
		public SecureDataManager(string filename)
		{    
			key = filename;
			stats = Load();
		}
		
		// return stats object.
		public T Get(){ return stats;}
			
		// load player data
		private T Load()
		{	
			// handle the non default case.
			if(!SecurePlayerPrefs.HasKey(key))
				return new T();	
			
			// otherwise grab our xml string from player prefs.
			var ret = SecurePlayerPrefs.GetString(key);
			
			// DTDs are prohibited and no resolver is set, so text holding a DOCTYPE throws instead
			// of being read; malformed XML throws too, out of the constructor.
			var extracted = DeserializeObject(ret);
			
			return extracted;
		}					
		
		// save data.
		public void Save(T stats)
		{
			// serialize our object to xml.
			var xml = SerializeObject(stats);
			
			// save it.
			SecurePlayerPrefs.SetString(key,xml);
			SecurePlayerPrefs.Save();
		}
		
		// serialize.
		private string SerializeObject(T pObject)
		{
			string XmlizedString = null;
			MemoryStream memoryStream = new MemoryStream();
			XmlSerializer xs = new XmlSerializer(typeof(T));
			XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
			xs.Serialize(xmlTextWriter, pObject);
			// The writer's underlying stream is this same MemoryStream, so its full contents
			// become the returned string.
			memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
			XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
			
			return XmlizedString;
		}
		
		// Deserialize.
		private  T DeserializeObject(string pXmlizedString)
		{
			XmlSerializer xs = new XmlSerializer(typeof(T));
			MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
			var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
			using (var xmlReader = XmlReader.Create(memoryStream, settings))
			{
				return (T)xs.Deserialize(xmlReader);
			}
		}
		
		
		static string UTF8ByteArrayToString(Byte[] characters) 
		{      
			UTF8Encoding encoding = new UTF8Encoding();
			string constructedString = encoding.GetString(characters);
			return (constructedString);
		}
		static Byte[] StringToUTF8ByteArray(string pXmlString) 
		{
			UTF8Encoding encoding = new UTF8Encoding();
			Byte[] byteArray = encoding.GetBytes(pXmlString);
			return byteArray;
		}
	}
}
