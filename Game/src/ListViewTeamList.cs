/*
 * A details-view list with one row per non-null Team.data slot. list maps row positions to team
 * ids. remakeList rebuilds rows and map when the team count changes, and update rewrites every
 * row's cells from current team data. Clicking a column header bubble-sorts list by that column,
 * flipping direction on repeated clicks of the same column, then calls update so the rows show the
 * new order.
 */
using System;
using System.Windows.Forms;

class ListViewTeamList : ListView
{
    //----------------------------------------
    //
    //    メンバ変数
    //
    //----------------------------------------
    public int[] list;          // リスト
    /// <summary>
    /// Only the first listLength entries of list are meaningful; the rest of the array is unused
    /// space.
    /// </summary>
    public int listLength;      // リストの長さ（リストに登録されている団体の数）

    //--------------------------
    //    カラム定義
    //
    private enum enumColumn{
        /// <summary>
        /// Member order matches the Columns.Add order in the constructor, so a clicked column
        /// number can be cast straight to enumColumn.
        /// </summary>
        name,           // 団体名
        style,          // スタイル
        master,         // マスター
        money,          // 資金
        fighterCount,   // 人数
        win,            // 勝
        loss,           // 負
        draw,           // 分
        rate,           // 勝率

        len,
    }

    //--------------------------
    //    前回クリックしたカラム
    //
    private int prevClickColumn = -1;

    //--------------------------
    //    ソートの順番（昇順か降順か）
    //
    private SortOrder mySorting;

    //--------------------------
    //    メソッド
    //
    public ListViewTeamList()
    {
        View = View.Details;        // リストビュー
        GridLines = true;           // グリッド線を有効に
        this.Dock = DockStyle.Fill; // FillListView
        FullRowSelect = true;       // 行を選択すれば他の列も選ばれる
        ColumnClick += new ColumnClickEventHandler(columnClick);// カラムをクリックした時のイベント
        HideSelection = false;      //コントロールが他のコントロールによってマスクされていても、アイテムの選択範囲を常に表示

        // Sized to the whole team table so every existing team fits in it.
        list = new int[Team.data.len];
        this.Columns.Add("団体名",      128, HorizontalAlignment.Left);
        this.Columns.Add("スタイル",     88, HorizontalAlignment.Left);
        this.Columns.Add("マスター",    128, HorizontalAlignment.Left);
        this.Columns.Add("資金",        96, HorizontalAlignment.Right);
        // In WinForms a width of -2 sizes the column to its header text.
        this.Columns.Add("人数",        -2, HorizontalAlignment.Right);
        this.Columns.Add("勝",          -2, HorizontalAlignment.Right);
        this.Columns.Add("負",          -2, HorizontalAlignment.Right);
        this.Columns.Add("分",          -2, HorizontalAlignment.Right);
        this.Columns.Add("勝率",        -2, HorizontalAlignment.Right);
        update();
    }

    //----------------------------------------
    //
    //    リストを作り直す
    //
    public void remakeList()
    {
        // Rebuilds list in Team.data index order, so any previous sort is lost whenever rows are
        // rebuilt.
        Items.Clear();
        listLength = 0;

        for (int i = 0; i < Team.data.len; i++)
        {
            if (Team.data[i] != null)
            {
                list[listLength++] = i;
                ListViewItem lvi = new ListViewItem();
                for (int j = 0; j < (int)enumColumn.len; j++)
                {
                    // Adds blank cells so each enumColumn index has a cell that update can set.
                    lvi.SubItems.Add("");
                }
                Items.Add(lvi);
            }
        }
    }

    //----------------------------------------
    //
    //    更新
    //
    public void update()
    {
        // 長さが一致しない場合リストを作り直す
        if (listLength != Team.getCount())
        {
            // Rows are rebuilt only when the number of teams changes; otherwise the current order
            // in list, including a user sort, is kept.
            remakeList();
        }

        // 更新
        Enabled = false;
        for (int i = 0; i < listLength; i++)
        {
            Team team = Team.data[list[i]];
            Items[i].SubItems[(int)enumColumn.name].Text = team.name;

            //マスターが登録されている場合でなければブランクにする
            if (0 <= team.master)
            {
                //--スタイルとマスター
                Items[i].SubItems[(int)enumColumn.style].Text = (0 <= team.master ? Fighter.styleToString(Fighter.data[team.master].style) : "");
                // The style and master cells are filled only when the team has a master index of
                // zero or more.
                Items[i].SubItems[(int)enumColumn.master].Text = (0 <= team.master ? Fighter.data[team.master].getFullName() : "");
            }
            else
            {
                Items[i].SubItems[(int)enumColumn.style].Text = Items[i].SubItems[(int)enumColumn.master].Text = "";
            }
            
            // Money is rounded down to a multiple of 10,000: 1,234,567 is shown as 1,230,000.
            Items[i].SubItems[(int)enumColumn.money].Text = Util.toStr(team.money - team.money % 10000) + "円";
            Items[i].SubItems[(int)enumColumn.fighterCount].Text = team.getFighterCount().ToString();
            Items[i].SubItems[(int)enumColumn.win].Text = team.win.ToString();
            Items[i].SubItems[(int)enumColumn.loss].Text = team.loss.ToString();
            Items[i].SubItems[(int)enumColumn.draw].Text = team.draw.ToString();

            //勝率だけは考慮が必要。
            int rate = (int)(team.getRate() * 100);
            string rateStr;
            {
                // The rate is scaled by 100 and truncated, then printed as whole part, dot and two
                // digits. Example: getRate() of 0.657 gives rate 65 and the text "0.65"; 0.5 gives
                // "0.50".
                rateStr = (rate / 100).ToString() + ".";
                rateStr += ((rate % 100 / 10)).ToString();
                rateStr += ((rate % 10)).ToString();
                Items[i].SubItems[(int)enumColumn.rate].Text = rateStr;
            }
        }
        Enabled = true;
    }

    /// <summary>
    /// 配列の値を入替える
    /// </summary>
    private void swapList(int x, int y)
    {
        int temp = list[x];
        list[x] = list[y];
        list[y] = temp;
    }

    /// <summary>
    /// マスターのスタイル（マスターがいなければスタイル無し）
    /// </summary>
    private Fighter.enumStyle getMasterStyle(int _team)
    {
        // Gives none when the team has no master, so masterless teams sort together.
        return 0 <= Team.data[_team].master ? Fighter.data[Team.data[_team].master].style : Fighter.enumStyle.none;
    }

    /// <summary>
    /// マスターのランク（マスターがいなければ0）
    /// </summary>
    private float getMasterRank(int _team)
    {
        // Gives 0 when the team has no master.
        return 0 <= Team.data[_team].master ? Fighter.data[Team.data[_team].master].getRank() : 0;
    }

    /// <summary>
    /// カラムをクリックすると並び替える
    /// </summary>
    void columnClick(Object sender, ColumnClickEventArgs e)
    {
        // Clicking the same column again flips the direction; a new column always starts with
        // Descending.
        if (e.Column == prevClickColumn)
        {
            //昇降反転
            if (mySorting == SortOrder.Descending)
            {
                mySorting = SortOrder.Ascending;
            }
            else
            {
                mySorting = SortOrder.Descending;
            }
        }
        else
        {
            mySorting = SortOrder.Descending;
        }

        // Bubble sort over the first listLength entries, repeated until a pass makes no swap.
        // Inside the switch, continue and break both go on to the next i.
        bool swapFlag = true;
        while (swapFlag)
        {
            swapFlag = false;
            for (int i = 0; i < listLength - 1; i++)
            {
                switch ((enumColumn)e.Column)
                {
                    case enumColumn.name:
                        // The name column sorts by team id, not text, and with Descending it swaps
                        // when the next id is smaller, so the first click gives increasing ids.
                        if (
                            (mySorting == SortOrder.Descending && (list[i + 1] < list[i]))
                            || (mySorting == SortOrder.Ascending && (list[i] < list[i + 1]))
                            )
                        {
                            swapList(i, i + 1);
                            swapFlag = true;
                            continue;
                        }
                        break;

                    case enumColumn.style://--    スタイル
                        // As with name, Descending swaps when the next value is smaller, so the
                        // first click orders styles by increasing enum value.
                        if (
                            (mySorting == SortOrder.Descending && (getMasterStyle(list[i + 1]) < getMasterStyle(list[i])))
                            || (mySorting == SortOrder.Ascending && (getMasterStyle(list[i]) < getMasterStyle(list[i + 1])))
                            )
                        {
                            swapList(i, i + 1);
                            swapFlag = true;
                            continue;
                        }
                        break;

                    case enumColumn.master://----------    マスター
                        // This column and the ones after it sort largest first on the first click;
                        // the master column compares master rank.
                        if (
                            (mySorting == SortOrder.Descending && (getMasterRank(list[i + 1]) > getMasterRank(list[i])))
                            || (mySorting == SortOrder.Ascending && (getMasterRank(list[i]) > getMasterRank(list[i + 1])))
                            )
                        {
                            swapList(i, i + 1);
                            swapFlag = true;
                            continue;
                        }
                        break;

                    case enumColumn.money://--    資金
                        if (
                            (mySorting == SortOrder.Descending && (Team.data[list[i + 1]].money > Team.data[list[i]].money))
                            || (mySorting == SortOrder.Ascending && (Team.data[list[i]].money > Team.data[list[i + 1]].money))
                            )
                        {
                            swapList(i, i + 1);
                            swapFlag = true;
                            continue;
                        }
                        break;

                    case enumColumn.fighterCount:// 人数
                        if (
                            (mySorting == SortOrder.Descending && (Team.data[list[i + 1]].getFighterCount() > Team.data[list[i]].getFighterCount()))
                            || (mySorting == SortOrder.Ascending && (Team.data[list[i]].getFighterCount() > Team.data[list[i + 1]].getFighterCount()))
                            )
                        {
                            swapList(i, i + 1);
                            swapFlag = true;
                            continue;
                        }
                        break;

                    case enumColumn.win://----------    勝
                        if (
                            (mySorting == SortOrder.Descending && (Team.data[list[i + 1]].win > Team.data[list[i]].win))
                            || (mySorting == SortOrder.Ascending && (Team.data[list[i]].win > Team.data[list[i + 1]].win))
                            )
                        {
                            swapList(i, i + 1);
                            swapFlag = true;
                            continue;
                        }
                        break;

                    case enumColumn.loss://--    負
                        if (
                            (mySorting == SortOrder.Descending && (Team.data[list[i + 1]].loss > Team.data[list[i]].loss))
                            || (mySorting == SortOrder.Ascending && (Team.data[list[i]].loss > Team.data[list[i + 1]].loss))
                            )
                        {
                            swapList(i, i + 1);
                            swapFlag = true;
                            continue;
                        }
                        break;

                    case enumColumn.draw:// 分
                        if (
                            (mySorting == SortOrder.Descending && (Team.data[list[i + 1]].draw > Team.data[list[i]].draw))
                            || (mySorting == SortOrder.Ascending && (Team.data[list[i]].draw > Team.data[list[i + 1]].draw))
                            )
                        {
                            swapList(i, i + 1);
                            swapFlag = true;
                            continue;
                        }
                        break;

                    case enumColumn.rate:// 勝率
                        if (
                            (mySorting == SortOrder.Descending && (Team.data[list[i + 1]].getRate() > Team.data[list[i]].getRate()))
                            || (mySorting == SortOrder.Ascending && (Team.data[list[i]].getRate() > Team.data[list[i + 1]].getRate()))
                            )
                        {
                            swapList(i, i + 1);
                            swapFlag = true;
                            continue;
                        }
                        break;
                }
            }
        }

        // update rewrites the cells in the new order of list. The column is remembered afterwards
        // so the next click on it flips the direction.
        update();
        prevClickColumn = e.Column;
    }
}
