using System.IO;
using System.Security.Cryptography;

using UIP.UI;

namespace UIP.Core
{
	/// <summary>
	/// Gives access to files packaged with the application by relative path.
	/// </summary>
	public interface IUIPPackage
	{
		/// <summary>
		/// Gets the file stream.
		/// </summary>
		/// <param name="relativePath">The relative path.</param>
		Stream GetFileStream (string relativePath);

		/// <summary>
		/// Gets the file content.
		/// </summary>
		/// <param name="relativePath">The relative path.</param>
		string GetFileContent (string relativePath);

		/// <summary>
		/// Gets the file binary data.
		/// </summary>
		/// <param name="relationPath">The relation path.</param>
		byte[] GetFileBinaryData (string relationPath);

		/// <summary>
		/// Gets the name of the assembly full.
		/// </summary>
		/// <param name="name">The assembly name.</param>
		string GetAssemblyFullName (string name);

		/// <summary>
		/// Gets or sets the application path.
		/// </summary>
		/// <value>The application path.</value>
		string AppplicationPath { get; set; }

		/// <summary>
		/// Loads this instance.
		/// </summary>
		bool Load ();

		/// <summary>
		/// Gets the file absoulte path.
		/// </summary>
		/// <value>The file absoulte path.</value>
		string GetFileAbsoultePath (string relativePath);

		/// <summary>
		/// Gets the file stream reader.
		/// </summary>
		/// <param name="relativePath">The file path.</param>
		StreamReader GetFileStreamReader (string relativePath);
	}
}
