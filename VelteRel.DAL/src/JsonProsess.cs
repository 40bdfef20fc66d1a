/*
 * Converts objects to and from JSON text with DataContractJsonSerializer. Serialize writes with
 * the object's runtime type and returns UTF-8 text.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;

namespace VelteRel.DAL
{
    public class JsonProsess
    {
        public static string Serialize<T>(T obj)
        {
            var serializer = new DataContractJsonSerializer(obj.GetType()); 
            var ms = new MemoryStream();
            serializer.WriteObject(ms, obj);
            var retVal = Encoding.UTF8.GetString(ms.ToArray());
            return retVal;
        }
        public static T Deserialize<T>(string json)
        {
            // This instance only supplies the type, so T needs a parameterless constructor. The
            // text is handed to the reader as UTF-16 bytes.
            T obj = Activator.CreateInstance<T>();
            MemoryStream ms = new MemoryStream(Encoding.Unicode.GetBytes(json));
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(obj.GetType());
            obj = (T)serializer.ReadObject(ms);
            ms.Close();
            return obj;
        }
    }
}
