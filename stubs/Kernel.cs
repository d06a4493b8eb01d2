// Stand-in for the host framework's kernel, files and error services, which can't be had: it
// serves the bricks that the host registers, maps data paths under one folder and reports errors
// on the console.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using ArchitectureLayer.Services;
using FilesManager.Interfaces;

namespace ArchitectureLayer.Architecture
{
    public interface IKernel
    {
        string DomainId { get; }
        ElementsProvider ElementsProvider { get; }
        IFilesManager FilesManager { get; }
        ServicesManager ServicesManager { get; }
        string GetFullAbsoluteDataPath(string root, string relativePath);
    }

    public class ElementsProvider
    {
        private readonly Dictionary<string, object> elements = new Dictionary<string, object>();

        public void Register(string id, object element)
        {
            elements[id] = element;
        }

        /// <summary>An unknown id, or an element of another type, gives null.</summary>
        public T GetElement<T>(string id) where T : class
        {
            object element;
            return elements.TryGetValue(id, out element) ? element as T : null;
        }
    }

    public class Kernel : IKernel
    {
        private readonly string dataFolder;

        /// <param name="dataFolder">The folder that relative data paths are mapped under.</param>
        public Kernel(string domainId, string dataFolder)
        {
            DomainId = domainId;
            this.dataFolder = dataFolder;
            ElementsProvider = new ElementsProvider();
            FilesManager = new ZipDataFilesManager(dataFolder);
            ServicesManager = new ServicesManager();
        }

        public string DomainId { get; private set; }
        public ElementsProvider ElementsProvider { get; private set; }
        public IFilesManager FilesManager { get; private set; }
        public ServicesManager ServicesManager { get; private set; }

        public string GetFullAbsoluteDataPath(string root, string relativePath)
        {
            return Path.Combine(dataFolder, relativePath.Replace('\\', Path.DirectorySeparatorChar));
        }
    }
}

namespace ArchitectureLayer.Services
{
    public enum ErrorLevel
    {
        NOT_SAVED
    }

    public class ServicesManager
    {
        public void NotifyError(ErrorLevel level, string message)
        {
            Console.WriteLine(level + ": " + message);
        }
    }
}

namespace FilesManager.Interfaces
{
    public interface IFilesManager
    {
        bool DataFolderZipped { get; }
        string[] ExtractFileToIsoLatedStorage(string path);
        void DeleteIsolatedStorageFile(string name);
    }

    /// <summary>
    /// The data folder is zipped where "data.zip", holding what the "data" folder would hold,
    /// stands in its place; a file is then taken out of the zip into a temporary file.
    /// </summary>
    public class ZipDataFilesManager : IFilesManager
    {
        private readonly string folder;

        public ZipDataFilesManager(string folder)
        {
            this.folder = folder;
        }

        public bool DataFolderZipped
        {
            get { return File.Exists(Path.Combine(folder, "data.zip")) && !Directory.Exists(Path.Combine(folder, "data")); }
        }

        /// <returns>The temporary file's path, and the name that DeleteIsolatedStorageFile takes.</returns>
        public string[] ExtractFileToIsoLatedStorage(string path)
        {
            string entryName = path.Substring(Path.Combine(folder, "data").Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/');
            string tempFile = Path.GetTempFileName();
            using (ZipArchive zip = ZipFile.OpenRead(Path.Combine(folder, "data.zip")))
            {
                zip.GetEntry(entryName).ExtractToFile(tempFile, true);
            }
            return new string[] { tempFile, tempFile };
        }

        public void DeleteIsolatedStorageFile(string name)
        {
            File.Delete(name);
        }
    }
}
