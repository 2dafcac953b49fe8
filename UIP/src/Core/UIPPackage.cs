using System;
using System.IO;
using System.Reflection;

namespace UIP.Core
{
    /// <summary>
    /// Identity and folder of the deployed UIP assembly.
    /// </summary>
    public class AssemblyPackageInformation
    {
        public AssemblyPackageInformation(string name, string version, string publicKeyToken, string path)
        {
            Name = name;
            Version = version;
            PublicKeyToken = publicKeyToken;
            Path = path;
        }

        public string Name { get; private set; }

        public string Version { get; private set; }

        public string PublicKeyToken { get; private set; }

        public string Path { get; private set; }
    }

    /// <summary>
    /// Files packaged with the UIP, found by paths relative to the package folder ('/' or '\'
    /// separated). A missing file gives a null stream or content.
    /// </summary>
    public class UIPPackage : IUIPPackage
    {
        public UIPPackage(AssemblyPackageInformation information)
        {
            AppplicationPath = information.Path;
        }

        public string AppplicationPath { get; set; }

        public bool Load()
        {
            return Directory.Exists(AppplicationPath);
        }

        public string GetFileAbsoultePath(string relativePath)
        {
            string path = relativePath.Replace('\\', '/').TrimStart('/').Replace('/', System.IO.Path.DirectorySeparatorChar);
            return System.IO.Path.Combine(AppplicationPath, path);
        }

        public Stream GetFileStream(string relativePath)
        {
            string path = GetFileAbsoultePath(relativePath);
            return File.Exists(path) ? File.OpenRead(path) : null;
        }

        public StreamReader GetFileStreamReader(string relativePath)
        {
            Stream stream = GetFileStream(relativePath);
            return stream == null ? null : new StreamReader(stream);
        }

        public string GetFileContent(string relativePath)
        {
            string path = GetFileAbsoultePath(relativePath);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        public byte[] GetFileBinaryData(string relationPath)
        {
            string path = GetFileAbsoultePath(relationPath);
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        /// <summary>
        /// The full name of an assembly in the package folder, or null when there is none.
        /// </summary>
        public string GetAssemblyFullName(string name)
        {
            string path = GetFileAbsoultePath(name.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) ? name : name + ".dll");
            return File.Exists(path) ? AssemblyName.GetAssemblyName(path).FullName : null;
        }
    }
}
