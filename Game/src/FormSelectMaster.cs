/*
 * Picks a team's master, in one of two modes set by team.getFighterCount(). A team with no
 * fighters is being founded: the list is not filtered by team, and the chosen fighter joins the
 * team and a team name is entered before the fighter becomes master. A team with fighters lists
 * its own fighters, and one confirmation assigns the new master. Leaving an existing team's dialog
 * without choosing asks whether to pick a master automatically, and declining keeps the dialog
 * open.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// 団体作成、マスター変更で使われる、マスター選択ダイヤログ
/// </summary>
public class FormSelectMaster : Form
{ 
    // 団体リスト
    private ListViewFighterList listView;
    // 団体
    private Team team;
    
    public FormSelectMaster(Team _team)
    {
        team = _team;
        Icon = App.icon;
        
        this.Size = new Size(1024, 768);

        // 終了時の確認
        Closing += closing;

        // ステータスバー作成
        System.Windows.Forms.StatusBar statusBar = new System.Windows.Forms.StatusBar();

        // 団体が作られていないとき専用
        if (0 < team.getFighterCount())
        {
            // A team with fighters is named in both the title and the status bar; an empty one is
            // shown as a new team.
            Text = statusBar.Text = team.name;
        }
        else
        {
            Text = statusBar.Text = "新団体";
        }
        
        // タイトル設定、団体指定の場合
        Text += " - マスター選択";
        statusBar.Text += "のマスターを選択して下さい。";

        // 所属人数がいないとき 新しい団体を設立で
        Team listTeam = team;
        if (team.getFighterCount() <= 0)
        {
            // Null is passed instead of the empty team, the same value FormFighterList uses for
            // its all-fighters view.
            listTeam = null;
        }

        // マスター候補選手リスト
        listView = new ListViewFighterList(listTeam);
        Controls.Add(listView);
        listView.Dock = DockStyle.Fill;
        listView.DoubleClick += doubleClick;

        // ステータスバー追加
        this.Controls.Add(statusBar);
    }

    // リストがダブルクリックされたら
    private void doubleClick(object sender, EventArgs e)
    {
        // クリックされた選手
        Fighter fighter = Fighter.data[listView.list[listView.SelectedIndices[0]]];

        // 所属団体が異なるならエラー
        if (0 <= fighter.team
            && fighter.team != team.id)
        {
            // Fighters of another team are refused; a fighter with team -1 passes this check in
            // either mode.
            MessageBox.Show(fighter.getFullName() + " は他団体の所属選手です！"
                , "マスター選択エラー"
                , MessageBoxButtons.OK
                , MessageBoxIcon.Warning);
            return;
        }

        // 団員数がいないとき
        if (team.getFighterCount() <= 0)
        {
            //確認
            if ((MessageBox.Show(fighter.getFullName() + " をマスターとして新団体を設立します。\nよろしいですか？"
                , "新団体設立"
                , MessageBoxButtons.YesNoCancel
                , MessageBoxIcon.Question) != DialogResult.Yes))
            {
                // Any answer but Yes, Cancel included, leaves the dialog open with nothing
                // changed.
                return;
            }

            // 名前を入力
            if (new FormInputStr("新団体名入力", "団体名を入力して下さい。"
                , Team.getRandName(fighter)).ShowDialog()
                != DialogResult.OK)
            {
                return;
            }

            // 名前決定
            fighter.team = team.id;
            // The static FormInputStr.input holds the name just entered; membership is set here,
            // before the master assignment below.
            team.name = FormInputStr.input;
        }
        else
        {
            //確認
            if ((MessageBox.Show(fighter.getFullName() + " を新しいマスターにします。\nよろしいですか？"
                , "新マスター任命"
                , MessageBoxButtons.YesNoCancel
                , MessageBoxIcon.Question) != DialogResult.Yes))
            {
                return;
            }
        }

        // Both modes end by making the fighter master.
        team.master = fighter.id;

        // DialogResult is set to OK before Close so the closing handler skips its auto-select
        // prompt.
        DialogResult = DialogResult.OK;
        Close();
    }

    // 終了時
    private void closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        // 団員数がいないとき確認しない
        if (team.getFighterCount() <= 0)
        {
            // A team still without fighters closes without asking. Otherwise a close without OK
            // prompts: Yes takes team.getNewMaster(), and any other answer cancels the close.
            return;
        }

        // クリックされずに終了していると確認
        if (DialogResult != DialogResult.OK)
        {
            //もう一度確認、マスターが不在になった場合は自動で決定
            if ((MessageBox.Show("新しいマスターを自動で決定します。よろしいですか？"
                , "自動決定"
                , MessageBoxButtons.YesNoCancel
                , MessageBoxIcon.Question) == DialogResult.Yes))
            {
                // 自動決める
                team.master = team.getNewMaster();
            }
            else
            {
                // 処理キャンセル
                e.Cancel = true;
            }
        }
    }
}
