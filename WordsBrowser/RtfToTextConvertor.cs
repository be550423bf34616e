/*
 * Extracts plain text from an RTF file by loading it into a RichTextBox.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace WordsBrowser
{
	class RtfToTextConvertor
	{
		public static string Convert(string filePath)
		{
			RichTextBox rtb = new RichTextBox();
			string content = File.ReadAllText(filePath);
			// Setting Rtf parses the markup, so Text then returns only the unformatted characters.
			rtb.Rtf = content;
			string res = rtb.Text;
			return res;
		}
	}
}
