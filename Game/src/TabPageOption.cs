/*
 * A settings tab with one combo box for the match-watching option. Its items follow the order of
 * Option.enumWatch values, and it writes the selected index back to Option.watch on every change.
 */
using System;
using System.Windows.Forms;

class TabPageOption : TabPage
{
    //--------------------------
    //    コントロール
    //--------------------------
    private ComboBox comboBox;

    //--------------------------
    //    メソッド
    //
    //--------------------------
    public TabPageOption()
    {
        this.Text = "設定";

        //選択肢タイトル
        {
            Label label = new Label();
            label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            label.Text = "試合観戦:";
            Controls.Add(label);

            //選択肢
            Controls.Add(comboBox = new ComboBox());
            // Placed just right of the label by starting at the label's width.
            comboBox.Left = label.Width;
            comboBox.Items.Add("全て観ない");
            comboBox.Items.Add("自団体だけ観る");
            comboBox.Items.Add("全て観る");
            // The initial selection is set before the handler is attached, so showing the current
            // value does not write it back.
            comboBox.SelectedIndex = (int)Option.watch;
            comboBox.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);
        }
    }

    /// <summary>
    /// 試合観戦のコンボボックス
    /// </summary>
    private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
        Option.watch = (Option.enumWatch)comboBox.SelectedIndex;
    }
}
