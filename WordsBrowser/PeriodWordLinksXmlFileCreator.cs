using AK.IO;

namespace WordsBrowser
{
  /// <summary>
  /// Представляет xml-файл (PeriodsWordLinks.xml) для хранения связей слов относительно периода.
  /// </summary>
  public class PeriodWordLinksXmlFileCreator : XmlFileCreator
  {
    /// <summary>
    /// Creates the file with a root element named "PeriodsWordLinks".
    /// </summary>
    public PeriodWordLinksXmlFileCreator(string fileName, IFolderProvider folderProvider)
      : base(fileName, folderProvider, "PeriodsWordLinks")
    {
    }

    /// <summary>
    /// The file is stored in the folder given by SettingsFolderProvider.
    /// </summary>
    public PeriodWordLinksXmlFileCreator(string fileName) : this(fileName, new SettingsFolderProvider())
    {

    }
  }
}
