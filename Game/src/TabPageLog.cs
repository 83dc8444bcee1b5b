/*
 * Keeps the whole log in a static string, so the text outlives any page. Each write is mirrored
 * into the text box of the most recently built page while that box is not disposed. A newly built
 * page starts by showing everything logged so far.
 */
using System.Windows.Forms;

/// <summary>
/// ログのタブ。ログの文字列はメインウィンドウが無くても保持する
/// </summary>
class TabPageLog : TabPage
{
	private static string log = "";
	private static TextBox textBox;

	public TabPageLog()
	{
		this.Text = "ログ";

		this.Controls.Add(textBox = new TextBox());
		textBox.Multiline = true;
		textBox.ReadOnly = true;
		textBox.ScrollBars = ScrollBars.Vertical;
		textBox.Dock = DockStyle.Fill;
		textBox.Text = log;
	}

	public static void clear()
	{
		log = "";
		if (textBox != null && !textBox.IsDisposed)
		{
			textBox.Clear();
		}
	}

	public static void write(string _str)
	{
		log += _str;
		if (textBox != null && !textBox.IsDisposed)
		{
			textBox.AppendText(_str);
		}
	}

	public static void writeLine(string _str)
	{
		write(_str + "\r\n");
	}

	public static string readToEnd()
	{
		return log;
	}
}
