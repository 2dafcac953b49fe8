using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace UIP.Util
{
	/// <summary>
	/// This class will allow to Clone (Deep Copy) an object, with all its properties being copied recursively.
	/// </summary>
	public static class ObjectCopier
	{
		/// <summary>
		/// Clone the object, and returns a reference to a cloned object.
        /// </summary>
        /// <typeparam name="T">Type Paramater</typeparam>
		/// <param name="source">The object to clone.</param>
		/// <returns>Reference to the new, cloned object.</returns>
		public static T Clone<T>(T source)
		{
			// The check uses the declared type T, not the runtime type, and runs before the null
			// check, so even null fails for a non-serializable T.
			if (!typeof(T).IsSerializable)
			{
				throw new ArgumentException("The type must be serializable.", "source");
			}

			// Don't serialize a null object, simply return the default for that object
			if (Object.ReferenceEquals(source, null))
			{
				return default(T);
			}

			IFormatter formatter = new BinaryFormatter();
			Stream stream = new MemoryStream();
			using (stream)
			{
				formatter.Serialize(stream, source);
				// Rewind so deserialization reads from the first byte written.
				stream.Seek(0, SeekOrigin.Begin);
				return (T)formatter.Deserialize(stream);
			}
		}
	}
}
