/*
 * Turns objects into JSON and back with DataContractJsonSerializer, using UTF-8 bytes in a memory
 * stream. Each call creates a serializer for the static type T.
 */
using System.Linq;
using System.Web;
using System.Runtime.Serialization.Json;
using System.IO;

namespace Dalvato.Go.Presentation.Web.Data
{
    public class JsonHelper
    {
        public static string JsonSerializer<T>(T t)
        {
            //创建一个人在内存操作的字符流
            MemoryStream stream = new MemoryStream();
            //创建序列化器   这里需要传入一个Type类型的参数，表示序列化的对象类型
            DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));
            ser.WriteObject(stream, t);
            // ToArray returns only the bytes written, which are then decoded as UTF-8.
            string jsonString = System.Text.Encoding.UTF8.GetString(stream.ToArray());
            stream.Close();
            return jsonString;
        }

        public static T JsonDeserialize<T>(string jsonString)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
            // The string is encoded to UTF-8, matching the encoding used by the serializer.
            using (MemoryStream ms = new MemoryStream(System.Text.UTF8Encoding.UTF8.GetBytes(jsonString)))
            {
                T result = (T)serializer.ReadObject(ms);
                return result;
            }
        }
    }
}
