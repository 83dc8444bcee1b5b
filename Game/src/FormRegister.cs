/*
 * Asks for a registration key and compares it with App.productKey as exact text. A match writes
 * the text to App.productKeyPath, replacing any earlier file, sets App.registered and ends the
 * dialog with OK. A mismatch shows a warning and leaves both the file and the flag as they were,
 * and キャンセル closes without changing either.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// プロダクトキー登録ダイヤログ
/// </summary>
class FormRegister : Form
{
    private TextBox textBox;

    public FormRegister()
    {
        this.Icon = App.icon;
        this.Text = "プロダクトキー登録";
        this.Size = new Size(400, 200);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;

        Label label = new Label();
        this.Controls.Add(label);
        label.Text = "プロダクトキーが登録されていません。\n"
                   + "未登録の間は「続きから」「開く」が使えず、1年目が終わると中断します。\n"
                   + "プロダクトキーを入力して下さい。";
        label.Location = new Point(8, 8);
        label.Size = new Size(ClientSize.Width - 16, 64);

        this.Controls.Add(textBox = new TextBox());
        textBox.Location = new Point(8, label.Bottom + 8);
        textBox.Width = ClientSize.Width - 16;

        Button button = new Button();
        this.Controls.Add(button);
        button.Text = "登録";
        // 登録 sits 8 pixels from the right edge, and キャンセル is placed from its Left, so this button
        // has to be positioned first.
        button.Location = new Point(ClientSize.Width - button.Width - 8, textBox.Bottom + 8);
        button.Click += new EventHandler(button_Click);
        AcceptButton = button;

        Button buttonCancel = new Button();
        this.Controls.Add(buttonCancel);
        buttonCancel.Text = "キャンセル";
        buttonCancel.Location = new Point(button.Left - buttonCancel.Width - 8, button.Top);
        buttonCancel.DialogResult = DialogResult.Cancel;
        CancelButton = buttonCancel;
    }

    // 登録ボタン
    void button_Click(object sender, EventArgs e)
    {
        if (textBox.Text != App.productKey)
        {
            MessageBox.Show("プロダクトキーが違います！", "プロダクトキー登録",
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        // The file is written before the flag is set, so if the write throws, App.registered stays
        // false.
        using (StreamWriter writer = new StreamWriter(App.productKeyPath))
        {
            writer.Write(textBox.Text);
        }
        App.registered = true;

        MessageBox.Show("プロダクトキーを登録しました。", "プロダクトキー登録",
            MessageBoxButtons.OK, MessageBoxIcon.Information);
        DialogResult = DialogResult.OK;
        Close();
    }
}
