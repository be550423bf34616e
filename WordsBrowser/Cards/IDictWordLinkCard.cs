/*
 * Exposes a word-link card's controls: a repeat manager, three text boxes and a sources combo box.
 */
using System.Windows.Forms;

namespace WordsBrowser.Cards
{
    public interface IDictWordLinkCard
    {
		ucRepeatManage ucRepManager { get; }
        TextBox txtWord { get; }
        TextBox txtTranslationWord { get; }
        TextBox txtWordSentence { get; }
        ComboBox cmbSrcs { get; }
    }
}
