/*
 * Deep-copies an object by serializing it with BinaryFormatter into memory and reading it back.
 * Every type in the object graph must be marked serializable, or Serialize throws.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace PeltaLio.XaiConnect.Common.Class {
	public static class ObjectExtension {
		public static T DeepClone<T>(this T src) {
			using (var memoryStream = new MemoryStream()) {
				var binaryFormatter = new BinaryFormatter();
				binaryFormatter.Serialize(memoryStream, src);
				memoryStream.Seek(0, SeekOrigin.Begin);
				return (T)binaryFormatter.Deserialize(memoryStream);
			}
		}
	}

}
