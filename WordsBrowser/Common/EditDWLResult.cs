/*
 * Holds an edit's result code with the card before and after the edit.
 */
namespace WordsBrowser.Common
{
  public class EditDWLResult
  {
    public short Result { get; set; }
    public DictWordLinkCard IniObj { get; set; }
    public DictWordLinkCard CurObj { get; set; }
  }
}
