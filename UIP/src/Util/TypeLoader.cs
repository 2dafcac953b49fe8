using System;
using System.Reflection;
using UIP.Core;

namespace UIP.Util
{
	/// <summary>
	/// Type of a Assembly.
	/// </summary>
	public class TypeLoader
	{
		private IUIPPackage _Package;
		/// <summary>
		/// Gets the parent UIP Package
		/// </summary>
		public IUIPPackage Package
		{
			get
			{
				return _Package;
			}
		}

		/// <summary>
		///  Loads the given type
		/// </summary>
		/// <param name="path">Path and Attributes of the Type</param>
		/// <returns>Type loaded.</returns>
		public static Type LoadType(string path)
		{
			Type loadedType = null;
			Assembly asm = null;
			Load(path, out loadedType, out asm);
			return loadedType;
		}

		/// <summary>
		/// Constructor for TypeLoader , which takes the UIP Package as a parameter
		/// </summary>
		/// <param name="package"> UIP Package</param>
		public TypeLoader(IUIPPackage package)
		{
			_Package = package;
		}

		/// <summary>
		///  Function responsible for Loading the Type.
		/// </summary>
		/// <param name="path">Path and Attributes of the Type</param>
		/// <param name="loadedType">The Type that is Loaded</param>
		/// <param name="loadedAssembly">The Loaded Assembly</param>
		public static void Load(string path, out Type loadedType, out Assembly loadedAssembly)
		{
			Guard.StringNotNullOrEmpty(path, "path");

			loadedAssembly = null;
			loadedType = null;
			string asmName = string.Empty;
			try
			{
				// Expects "TypeName, AssemblyName[, more parts]". For example, "A.B, MyAsm" gives
				// type "A.B" and assembly "MyAsm". Later parts are rejoined with commas.
				string[] vals = path.Split(new char[] { ',' });
				string type = vals[0].Trim();
				for (int i = 1; i < vals.Length; i++)
				{
					asmName += vals[i].Trim() + ",";
				}

				// Strips the trailing comma added above. With no comma in path, asmName is empty,
				// the index throws, and the catch logs it.
				asmName = asmName.TrimEnd(asmName[asmName.Length - 1]);
				loadedAssembly = Assembly.Load(asmName);
				loadedType = loadedAssembly.GetType(type);
			}
			catch (Exception ex)
			{
				// Failures are only logged, so callers get a null type instead of an exception.
				// GetType also returns null for an unknown type name.
				Log.Error("Could not find " + asmName + " Assembly. Exception : " + ex.Message);	
			}
		}
	}
}
