/*
 * Details-mode list of all teams that keeps its own row order in list, an array of Team.data slot
 * numbers. update() rebuilds the rows whenever their count differs from Team.getCount(), then
 * rewrites every cell from the current team data in list order. Clicking a column header reorders
 * list with a bubble sort and calls update(), so sorting changes which team each row shows rather
 * than moving the ListViewItems themselves.
 */
using System.Windows.Forms;

class ListViewTeamList : ListView {
	public int[] list;//Team.data[]のどの要素番号を格納しているか
	/// <summary>
	/// Number of valid entries at the front of list; entries past it are stale.
	/// </summary>
	public int listLength;//listの実際の長さ

	enum enumColumn {
		name,
		style,
		master,
		money,
		fighterCount,
		win,
		loss,
		draw,
		rate,
		len
	}
	SortOrder mySorting;
	/// <summary>
	/// Column clicked last; clicking it again flips mySorting, and any other column starts with
	/// Descending.
	/// </summary>
	int prevClickColumn = -1;

	public ListViewTeamList() {
		View = View.Details;
		GridLines = true;
		Dock = DockStyle.Fill;
		FullRowSelect = true;
		ColumnClick += new ColumnClickEventHandler(columnClick);
		HideSelection = false;

		// Sized to the whole table, so it can hold every slot even when all are filled.
		list = new int[Team.data.len];//16団体が登録出来る

		Columns.Add("団体名", 128, HorizontalAlignment.Left);
		Columns.Add("スタイル", 88, HorizontalAlignment.Left);
		Columns.Add("マスター", 128, HorizontalAlignment.Left);
		Columns.Add("資金", 96, HorizontalAlignment.Right);
		Columns.Add("人数", -2, HorizontalAlignment.Right);
		Columns.Add("勝", -2, HorizontalAlignment.Right);
		Columns.Add("負", -2, HorizontalAlignment.Right);
		Columns.Add("分", -2, HorizontalAlignment.Right);
		Columns.Add("勝率", -2, HorizontalAlignment.Right);

		update();
	}

	//団体の追加・削除時に呼び出す
	public void remakeList() {
		Items.Clear();
		listLength = 0;
		for(var i=0; i<Team.data.len; i++) {
			if(Team.data[i] != null) {
				list[listLength++] = i;
				var item = new ListViewItem();
				// Each row gets blank subitems so update() can index every column.
				for(var j=0; j<(int)enumColumn.len; j++) {
					item.SubItems.Add("");
				}
				Items.Add(item);
			}
		}
	}
	public void update() {
		// A count mismatch after an add or delete rebuilds the rows in slot order, which also
		// drops any sort order.
		if(listLength != Team.getCount()) {
			remakeList();
		}
		Enabled = false;
		for(var i=0; i<listLength; i++) {
			var team = Team.data[list[i]];

			Items[i].SubItems[(int)enumColumn.name].Text = team.name;
			// Rows without a master show blank style and master cells.
			if(0<=team.master) {
				Items[i].SubItems[(int)enumColumn.style].Text = (0<=team.master) ? Fighter.styleToString(Fighter.data[team.master].style) : "";
				Items[i].SubItems[(int)enumColumn.master].Text = (0<=team.master) ? Fighter.data[team.master].getFullName() : "";
			} else {
				Items[i].SubItems[(int)enumColumn.style].Text = Items[i].SubItems[(int)enumColumn.master].Text = "";
			}
			// Money is truncated to a multiple of 10000 before formatting, e.g. 1234567 is
			// formatted as 1230000 followed by 円.
			Items[i].SubItems[(int)enumColumn.money].Text = Util.toStr(team.money - team.money%10000) + "円";
			Items[i].SubItems[(int)enumColumn.fighterCount].Text = team.getFighterCount().ToString();
			Items[i].SubItems[(int)enumColumn.win].Text = team.win.ToString();
			Items[i].SubItems[(int)enumColumn.loss].Text = team.loss.ToString();
			Items[i].SubItems[(int)enumColumn.draw].Text = team.draw.ToString();
			{
				// The rate is scaled to hundredths and truncated, then printed as units, a dot and
				// two digits: getRate() 0.756 gives 75 and the text 0.75, and 1.0 gives 1.00.
				var rate = (int)(team.getRate()*100f);
				Items[i].SubItems[(int)enumColumn.rate].Text = (rate/100).ToString() + "." + (rate%100/10).ToString() + (rate%10).ToString();
			}
		}
		Enabled = true;
	}
	void swapList(int x, int y) {
		var tmp = list[x];
		list[x] = list[y];
		list[y] = tmp;
	}
	//マスターがいなければスタイル無し、ランク0として並べる
	Fighter.enumStyle getMasterStyle(int team) {
		return (0<=Team.data[team].master) ? Fighter.data[Team.data[team].master].style : Fighter.enumStyle.none;
	}
	float getMasterRank(int team) {
		return (0<=Team.data[team].master) ? Fighter.data[Team.data[team].master].getRank() : 0f;
	}
	void columnClick(object sender, ColumnClickEventArgs e) {
		if (e.Column == prevClickColumn) {
			if (mySorting == SortOrder.Descending)
				mySorting = SortOrder.Ascending;
			else
				mySorting = SortOrder.Descending;
		} else {
			mySorting = SortOrder.Descending;
		}

		// Bubble sort over the first listLength entries: passes repeat until one makes no swap,
		// and each case swaps neighbours when the pair is out of order for the chosen direction.
		var swapped = true;
		while(swapped) {
			swapped = false;
			for(var i=0; i<listLength-1; i++) {
				switch((enumColumn)e.Column) {
					// This case compares the Team.data slot numbers themselves.
					case enumColumn.name:
						if (
							((mySorting == SortOrder.Descending) && (list[i+1] < list[i]))
							||
							((mySorting == SortOrder.Ascending) && (list[i] < list[i+1]))
						) {
							swapList(i, i+1);
							swapped = true;
						}
						break;
					// Styles are compared by enum value; teams without a master count as none.
					case enumColumn.style:
						if (
							((mySorting == SortOrder.Descending) && (getMasterStyle(list[i+1]) < getMasterStyle(list[i])))
							||
							((mySorting == SortOrder.Ascending) && (getMasterStyle(list[i]) < getMasterStyle(list[i+1])))
						) {
							swapList(i, i+1);
							swapped = true;
						}
						break;
					// The master column sorts by the master's rank from getRank(), not by name.
					case enumColumn.master:
						if (
							((mySorting == SortOrder.Descending) && (getMasterRank(list[i+1]) > getMasterRank(list[i])))
							||
							((mySorting == SortOrder.Ascending) && (getMasterRank(list[i]) > getMasterRank(list[i+1])))
						) {
							swapList(i, i+1);
							swapped = true;
						}
						break;
					case enumColumn.money:
						if (
							((mySorting == SortOrder.Descending) && (Team.data[list[i+1]].money > Team.data[list[i]].money))
							||
							((mySorting == SortOrder.Ascending) && (Team.data[list[i]].money > Team.data[list[i+1]].money))
						) {
							swapList(i, i+1);
							swapped = true;
						}
						break;
					case enumColumn.fighterCount:
						if (
							((mySorting == SortOrder.Descending) && (Team.data[list[i+1]].getFighterCount() > Team.data[list[i]].getFighterCount()))
							||
							((mySorting == SortOrder.Ascending) && (Team.data[list[i]].getFighterCount() > Team.data[list[i+1]].getFighterCount()))
						) {
							swapList(i, i+1);
							swapped = true;
						}
						break;
					case enumColumn.win:
						if (
							((mySorting == SortOrder.Descending) && (Team.data[list[i+1]].win > Team.data[list[i]].win))
							||
							((mySorting == SortOrder.Ascending) && (Team.data[list[i]].win > Team.data[list[i+1]].win))
						) {
							swapList(i, i+1);
							swapped = true;
						}
						break;
					case enumColumn.loss:
						if (
							((mySorting == SortOrder.Descending) && (Team.data[list[i+1]].loss > Team.data[list[i]].loss))
							||
							((mySorting == SortOrder.Ascending) && (Team.data[list[i]].loss > Team.data[list[i+1]].loss))
						) {
							swapList(i, i+1);
							swapped = true;
						}
						break;
					case enumColumn.draw:
						if (
							((mySorting == SortOrder.Descending) && (Team.data[list[i+1]].draw > Team.data[list[i]].draw))
							||
							((mySorting == SortOrder.Ascending) && (Team.data[list[i]].draw > Team.data[list[i+1]].draw))
						) {
							swapList(i, i+1);
							swapped = true;
						}
						break;
					case enumColumn.rate:
						if (
							((mySorting == SortOrder.Descending) && (Team.data[list[i+1]].getRate() > Team.data[list[i]].getRate()))
							||
							((mySorting == SortOrder.Ascending) && (Team.data[list[i]].getRate() > Team.data[list[i+1]].getRate()))
						) {
							swapList(i, i+1);
							swapped = true;
						}
						break;
				}//switch
			}//for
		}//while
		// prevClickColumn is updated only after sorting, so the comparison at the top sees the
		// previous click.
		update();
		prevClickColumn = e.Column;
	}
}
