// Stand-in for NGUI's UILabel: a text widget. Every character takes a cell fontSize + spacingX pixels wide and
// each line is fontSize + spacingY pixels high, so width and height give how many characters fit on a line and
// how many lines fit. Nothing is drawn.
using System.Text;

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 20;
	public int spacingX;
	public int spacingY;

	// Lays text out in lines of this label's width and fits what it can into regionHeight pixels. finalText is
	// the start of text with a '\n' put in wherever a line is full (none of text's characters are dropped), up to
	// the last line that fits; text's own line breaks ("\n", "\r\n") start new lines too. At least one character
	// is taken. True when the whole text fits.
	public bool Wrap(string text, out string finalText, int regionHeight)
	{
		int charsPerLine = System.Math.Max(1, width / (fontSize + spacingX));
		int maxLines = System.Math.Max(1, regionHeight / (fontSize + spacingY));

		StringBuilder sb = new StringBuilder();
		int line = 1;
		int column = 0;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (c == '\r')
			{
				sb.Append(c);
				continue;
			}
			if (c == '\n' || column == charsPerLine)
			{
				if (line >= maxLines && sb.Length > 0)
				{
					finalText = sb.ToString();
					return false;
				}
				line++;
				column = 0;
				sb.Append('\n');
				if (c == '\n')
					continue;
			}
			sb.Append(c);
			column++;
		}
		finalText = sb.ToString();
		return true;
	}
}
