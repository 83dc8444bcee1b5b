/*
 * Lists teams; double-clicking one opens a modal FormFighterList for it, the list entry being that
 * team's index into Team.data.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

class FormTeamList : Form
{
    // 団体リスト
    private ListViewTeamList listView;

    public FormTeamList()
    {
        Icon = App.icon;
        this.Text = "団体リスト";
        this.Size = new Size(640, 320);
        
        // 団体リスト
        Controls.Add(listView = new ListViewTeamList());
        listView.DoubleClick += listView_DoubleClick;
    }

    // リストがダブルクリックされたら
    private void listView_DoubleClick(object sender, EventArgs e)
    {
        // 団体情報を開く
        new FormFighterList(Team.data[listView.list[listView.SelectedIndices[0]]]).ShowDialog();
    }
}
