/*
 * A window for the player's team to sign a fighter. It shows a ListViewFighterList filling the
 * form and a three-panel status bar with roster size, money and an instruction. Double-clicking a
 * row runs the contract flow: own fighters and other teams' masters are refused, a price is set
 * and confirmed, money is checked, then the fighter is moved, the team charged, the scout flag set
 * and the form closed. Declining only refreshes the status bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

class FormScout : Form
{
    //--------------------------
    //    パーツ
    //
    private ListViewFighterList listView;   // 一覧表示
    private StatusBar statusBar;            // ステータスバー


    //--------------------------
    //    パネルの識別子
    //
    private enum enumPanel{
        /// <summary>
        /// The values index status-bar panels, so their order must match the order in which the
        /// constructor adds the panels.
        /// </summary>
        fighterCount,   // 所属選手数を表示
        money,          // 現在資金を表示
        message,        // スカウト時のメッセージを表示

        len,            // 配列の長さ
    }

    //--------------------------
    //    メソッド
    //
    public FormScout()
    {
        this.Icon = App.icon;
        this.Text = "スカウト";
        this.Size = new Size(1024, 768);

        //選手一覧を作成
        {
            Controls.Add(listView = new ListViewFighterList());
            listView.Dock = DockStyle.Fill;
            listView.DoubleClick += new System.EventHandler(listView_DoubleClick);
        }

        //ステータスバーを作成
        statusBar = new StatusBar();
        this.Controls.Add(statusBar);
        statusBar.ShowPanels = true;
        StatusBar.StatusBarPanelCollection panels = statusBar.Panels;
        // Three panels are added in enumPanel order: the first two size to their text, and the
        // last springs to fill the remaining width.
        panels.Add("");
        panels[panels.Count - 1].AutoSize = StatusBarPanelAutoSize.Contents;
        panels[panels.Count - 1].Alignment = HorizontalAlignment.Center;
        panels.Add("");
        panels[panels.Count - 1].AutoSize = StatusBarPanelAutoSize.Contents;
        panels[panels.Count - 1].Alignment = HorizontalAlignment.Center;
        panels.Add("");
        panels[panels.Count - 1].AutoSize = StatusBarPanelAutoSize.Spring;

        // Called only after all three panels exist, since update indexes them.
        update();
    }


    //----------------------------------------
    //
    //    更新
    //
    private void update()
    {
        StatusBar.StatusBarPanelCollection p = statusBar.Panels;
        p[(int)enumPanel.fighterCount].Text = "所属選手: " + Team.data[App.playerTeam].getFighterCount() + "人";
        p[(int)enumPanel.money].Text        = "資金: " + Util.toStr(Team.data[App.playerTeam].money) + "円";
        p[(int)enumPanel.message].Text      = "スカウトする選手をダブルクリックして下さい。";
    }


    //----------------------------------------
    //
    //    一覧のダブルクリック
    //
    private void listView_DoubleClick(object sender, EventArgs e)
    {
        // Maps the selected row to a fighter index through listView.list.
        int f = listView.list[listView.SelectedIndices[0]];
        string m = "";
        // 選択した選手がウチのチームの場合確認はしない
        if(Fighter.data[f].team == App.playerTeam){
            MessageBox.Show(Fighter.data[f].getFullName() + " はウチの選手です！","格闘技団体シミュレータ",MessageBoxButtons.OK,MessageBoxIcon.Warning);
            return;
        }
        //獲得しようとする人がそのチームのマスターならだめ
        if(0 <= Fighter.data[f].team && f == Team.data[Fighter.data[f].team].master){
            MessageBox.Show("マスターは獲得出来ません！","格闘技団体シミュレータ",MessageBoxButtons.OK,MessageBoxIcon.Warning);
            return;
        }
        //移籍金契約金
        long price;
        // A free agent costs one salary as a signing fee; a fighter from another team costs ten
        // times the salary as a transfer fee. Example: a salary of 2,000,000 means a 20,000,000
        // transfer.
        if(Fighter.data[f].team < 0){
            price = Fighter.data[f].salary;
            m += "契約金として ";
        }else{
            price = Fighter.data[f].salary * 10;
            m += "移籍金として ";
        }
        m += Util.toStr(price) + "円かかります。";

        //マスターいない場合
        if(Team.data[App.playerTeam].getFighterCount() <= 0){
            m += "\nまた、" + Team.data[App.playerTeam].name + "にはマスターがいないので、" + Fighter.data[f].getFullName() + " がマスターになります。";
            m += "\nよろしいですか？";
        }else{
            m += "\n" + Fighter.data[f].getFullName() + " を獲得しますか？";
        }

        if(MessageBox.Show(m,Fighter.data[f].getFullName() + " - 契約交渉",MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes){

            //お金出来なかった
            if(Team.data[App.playerTeam].money < price){
                MessageBox.Show("資金が足りません！","格闘技団体シミュレータ",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                return  ;
            }

            //契約
            Team.data[App.playerTeam].money -= price;
            // Refreshes the money display so it reflects the payment.
            PanelCalenderMoney.update();
            Fighter.data[f].team = App.playerTeam;

            //マスターが登録されていないならこの選手をマスターにする
            if(Team.data[App.playerTeam].master < 0){
                Team.data[App.playerTeam].master = f;
            }

            //スタイルの手直し
            if(Fighter.data[f].style == Fighter.enumStyle.none){
                Fighter.data[f].style = Fighter.data[Team.data[Fighter.data[f].team].master].style;
            }

            // Marks the team as having scouted; the computer-team logic signs fighters only while
            // this flag is false.
            Team.data[App.playerTeam].scout = true;
            TabPageLog.writeLine(Fighter.data[f].getFullName() + "選手を獲得しました。");
            MessageBox.Show(Fighter.data[f].getFullName() + "選手を獲得しました","選手獲得",MessageBoxButtons.OK,MessageBoxIcon.Information);

            Close();
        }else
        {
            //契約を交わさなかったときは表示を更新
            update();
        }
    }
}
