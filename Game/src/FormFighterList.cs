/*
 * Shows fighters in a ListViewFighterList that fills the window. Both constructors go through
 * init, where a null team gives the all-fighters title. Double-clicking a row opens a modal
 * FormFighter for that row's list entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

class FormFighterList : Form
{
    // 団体リスト
    private ListViewFighterList listView;

    /// <summary>
    /// 全選手
    /// </summary>
    public FormFighterList()
    {
        init(null);
    }

    /// <summary>
    /// 団体の選手
    /// </summary>
    public FormFighterList(Team _team)
    {
        init(_team);
    }

    private void init(Team _team)
    {
        Icon = App.icon;
        this.Text = _team == null ? "全選手" : _team.name + " - 選手リスト";
        this.Size = new Size(1024, 768);

        listView = new ListViewFighterList(_team);
        listView.Dock = DockStyle.Fill;
        // The handler reads SelectedIndices[0], so it relies on a row being selected when the
        // double-click fires.
        listView.DoubleClick += listView_DoubleClick;

        this.Controls.AddRange(new Control[] { listView });
    }

    // リストがダブルクリックされたら
    private void listView_DoubleClick(object sender, EventArgs e)
    {
        // 情報を開く
        using (FormFighter form = new FormFighter(listView.list[listView.SelectedIndices[0]]))
            form.ShowDialog();
    }
}
