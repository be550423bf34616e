using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace AK.IO
{
    /// <summary>
    /// Supplies the folder a file lives in.
    /// </summary>
    public interface IFolderProvider
    {
        string GetFolder();
    }

    /// <summary>
    /// The user's settings folder: the program's folder under the roaming application data.
    /// </summary>
    public class SettingsFolderProvider : IFolderProvider
    {
        public string GetFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.ProductName);
        }
    }

    /// <summary>
    /// An XML file in a folder, created with an empty root element when it is missing.
    /// </summary>
    public class XmlFileCreator
    {
        private readonly string _fileName;
        private readonly IFolderProvider _folderProvider;

        public XmlFileCreator(string fileName, IFolderProvider folderProvider, string rootName)
        {
            _fileName = fileName;
            _folderProvider = folderProvider;
            RootName = rootName;
        }

        public string RootName { get; private set; }

        public string GetFullFileName()
        {
            return Path.Combine(_folderProvider.GetFolder(), _fileName);
        }

        public void Create()
        {
            Directory.CreateDirectory(_folderProvider.GetFolder());
            new XDocument(new XElement(RootName)).Save(GetFullFileName());
        }
    }

    public interface IFileProvider
    {
        string GetFullFileName();
        void EnsureFileExists();
    }

    public class FileProviderBase : IFileProvider
    {
        private readonly XmlFileCreator _fileCreator;

        public FileProviderBase(XmlFileCreator fileCreator)
        {
            _fileCreator = fileCreator;
        }

        public string GetFullFileName()
        {
            return _fileCreator.GetFullFileName();
        }

        public void EnsureFileExists()
        {
            if (!File.Exists(GetFullFileName()))
                _fileCreator.Create();
        }
    }
}
