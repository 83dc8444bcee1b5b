/*
 * Dialog listing the player's team's fighters. Double-clicking a row asks for confirmation, then
 * releases that fighter by setting its team to -1, clears the team's master if that fighter held
 * it, logs the release and refreshes the list.
 */
using System;
using System.Windows.Forms;

class FormDismissal : Form
{
    ListViewFighterList listView;

    public FormDismissal()
    {
        this.Icon = App.icon;
        this.Text = "選手解雇";
        this.Size = new System.Drawing.Size(1024, 768);
        this.Controls.Add(listView = new ListViewFighterList(Team.data[App.playerTeam]));
        listView.Dock = DockStyle.Fill;
        listView.DoubleClick += new EventHandler(listView_DoubleClick);
    }

    // ダブルクリック
    void listView_DoubleClick(object sender, EventArgs e)
    {
        // Uses the first selected row; listView.list maps a row index to an index into
        // Fighter.data.
        Fighter f = Fighter.data[listView.list[listView.SelectedIndices[0]]];

        // 選手解雇
        if (MessageBox.Show(f.getFullName() + " を解雇しますか？", "格闘技団体シミュレータ",
            MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;

        // 団体の主催者なら
        if (f.id == Team.data[f.team].master) Team.data[f.team].master = -1;

        // The log line must be written before team becomes -1, because the team name is looked up
        // through f.team.
        TabPageLog.writeLine(Team.data[f.team].name + " の " + f.getFullName() + " が解雇されました。");
        f.team = -1;

        MessageBox.Show(f.getFullName() + " を解雇しました。", "格闘技団体シミュレータ",
            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

        listView.update();
    }
}
