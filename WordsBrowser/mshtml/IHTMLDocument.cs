namespace mshtml
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Base MSHTML document interface; no member of it is called here.
    /// </summary>
    [ComImport, Guid("626FC520-A41E-11CF-A731-00A0C9082637"), TypeIdentifier]
    public interface IHTMLDocument
    {
    }

    /// <summary>
    /// MSHTML element, passed through as the body and as a text range target.
    /// </summary>
    [ComImport, Guid("3050F1FF-98B5-11CF-BB82-00AA00BDCE0B"), TypeIdentifier]
    public interface IHTMLElement
    {
    }
}
