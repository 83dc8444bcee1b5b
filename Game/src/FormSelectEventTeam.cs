/*
 * Lets the player pick an opposing team for a team event. Double-clicking a team runs check, and
 * only an empty result opens FormSetEventCard. When that card dialog returns OK, this form also
 * closes with OK.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

class FormSelectEventTeam : Form
{
    // 団体リスト
    private ListViewTeamList listView;

    public FormSelectEventTeam()
    {
        Icon = App.icon;
        this.Text = "対戦団体選択";
        this.Size = new Size(640, 320);
        
        // 団体リスト作成
        Controls.Add(listView = new ListViewTeamList());
        listView.Dock = DockStyle.Fill;

        // ダブルクリックチェック
        listView.DoubleClick += listView_DoubleClick;

        StatusBar statusBar = new StatusBar();
        Controls.Add(statusBar);
        statusBar.Text = "対戦を申し込む団体を選択して下さい";
    }

    // 申し込みチェック メッセが帰ってきた場合はNG
    private string check(Team _team)
    {
        // プレイヤーチーム
        if (_team.id == App.playerTeam)
        {
            // check returns the first failing rule as a message, and "" means the team may be
            // challenged.
            return _team.name + " は我が団体です！";
        }
        // 出場可能な選手の人数
        int count = 0;
        for (int i = 0; i < Fighter.data.len; i++)
        {
            Fighter fighter = Fighter.data[i];
            if (fighter == null)
            {
                continue;
            }
            if (fighter.team != _team.id)
            {
                continue;
            }
            // シナリオが既に決まったらNG
            if (Event.checkFighterEntry(fighter.id))
            {
                // Any fighter of the team already entered this week rejects the team at once,
                // before the count finishes.
                return _team.name + " は既に今週の興行が決まっています！";
            }
            // 選手が疲労、怪我なしならOK
            if (fighter.tired <= 0f && fighter.wound <= 0f)
            {
                count++;
            }
        }
        // 選手の人数不足ならNG
        if (count < 5)
        {
            // At least 5 of the team's fighters must have tired and wound both at or below 0.
            return _team.name + " 出場出来る選手の人数が足りません！";
        }

        return "";
    }

    // リストがダブルクリックされたら
    private void listView_DoubleClick(object sender, EventArgs e)
    {
        // The list entry is the team's index into Team.data.
        int id = listView.list[listView.SelectedIndices[0]];
        // 確認
        string mess = check(Team.data[id]);
        if (mess != "")
        {
            MessageBox.Show(mess, "格闘技団体シミュレータ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        // 試合を組む
        if (new FormSetEventCard(Event.enumType.team, App.playerTeam, id, App.playerTeam).ShowDialog()
            == DialogResult.OK)
        {
            // OK押されたら
            this.DialogResult = DialogResult.OK;
            Close();
        }
    }
}
