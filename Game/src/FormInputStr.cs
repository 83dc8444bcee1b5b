/*
 * Asks for a line of text, with a title, a prompt and a starting value. OK refuses an empty entry
 * with an error box and keeps the dialog open; otherwise the text goes into the static input and
 * the dialog ends with OK. Cancel ends it without touching input, so input still holds whatever an
 * earlier dialog left there.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// 文字列入力ダイヤログ
/// </summary>
class FormInputStr : Form
{
    // 入力された文字列
    public static string input = "";

    private TextBox textBox;

    public FormInputStr(string _title, string _message, string _default)
    {
        Icon = App.icon;
        Text = _title;
        Size = new Size(320, 144);
        FormBorderStyle = FormBorderStyle.FixedDialog;

        Label label = new Label();
        Controls.Add(label);
        label.Text = _message;
        label.Location = new Point(8, 8);
        // Client width minus 16 leaves an 8-pixel margin on each side, matching the left offset of
        // 8.
        label.Width = ClientSize.Width - 16;

        Controls.Add(textBox = new TextBox());
        textBox.Text = _default;
        textBox.Location = new Point(8, label.Bottom);
        textBox.Width = ClientSize.Width - 16;

        Button buttonAccept = new Button();
        Controls.Add(buttonAccept);
        buttonAccept.Text = "OK";
        buttonAccept.Location = new Point(8, textBox.Bottom + 8);
        buttonAccept.Click += new EventHandler(buttonAccept_Click);
        AcceptButton = buttonAccept;

        Button buttonCancel = new Button();
        Controls.Add(buttonCancel);
        buttonCancel.Text = "キャンセル";
        buttonCancel.Location = new Point(buttonAccept.Right, buttonAccept.Top);
        buttonCancel.DialogResult = DialogResult.Cancel;
        CancelButton = buttonCancel;
    }

    // OK
    private void buttonAccept_Click(object sender, EventArgs e)
    {
        if (textBox.Text == "")
        {
            MessageBox.Show("名前を入力して下さい！", "格闘技団体シミュレータ", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        input = textBox.Text;
        DialogResult = DialogResult.OK;
        Close();
    }
}
