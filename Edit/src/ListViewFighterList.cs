/*
 * Lists fighters from Fighter.data, either all of them or only one team's members, as 26 columns.
 * update rebuilds everything: it collects matching slot indexes into list, orders them with sort,
 * then creates one row per entry while a temporary progress bar counts up. A column click picks
 * the sort column, or flips the direction on a second click, and rebuilds.
 */
using System;
using System.Windows.Forms;

class ListViewFighterList : ListView	{
	private Team team;
	/// <summary>
	/// Row position to Fighter.data slot. The first listLen entries are valid, and callers use it
	/// to turn a selected row back into a fighter.
	/// </summary>
	public int[] list;
	public int listLen;

	public ListViewFighterList() {
		init(null);
	}
	public ListViewFighterList(Team _team) {
		init(_team);
	}
	private void init(Team _team) {
		team = _team;
		View = View.Details;
		GridLines = true;
		FullRowSelect = true;
		ColumnClick += new ColumnClickEventHandler(columnClick);
		HideSelection = false;
		list = new int[Fighter.data.len];
		Columns.Add("名前", 128, HorizontalAlignment.Left);
		Columns.Add("経歴", 132, HorizontalAlignment.Left);
		// Width -2 sizes the column to its header text.
		Columns.Add("状態", -2, HorizontalAlignment.Center);
		Columns.Add("人気", -2, HorizontalAlignment.Center);
		Columns.Add("出身", 56, HorizontalAlignment.Center);
		Columns.Add("所属", 96, HorizontalAlignment.Center);
		Columns.Add("身分", 64, HorizontalAlignment.Center);
		Columns.Add("スタイル", 88, HorizontalAlignment.Center);
		Columns.Add("年俸", 96, HorizontalAlignment.Right);
		Columns.Add("性", -2, HorizontalAlignment.Right);
		Columns.Add("年齢", -2, HorizontalAlignment.Right);
		Columns.Add("身長", -2, HorizontalAlignment.Right);
		Columns.Add("体重", -2, HorizontalAlignment.Right);
		Columns.Add("勝", -2, HorizontalAlignment.Right);
		Columns.Add("負", -2, HorizontalAlignment.Right);
		Columns.Add("分", -2, HorizontalAlignment.Right);
		Columns.Add("連勝", -2, HorizontalAlignment.Right);
		Columns.Add("勝率", -2, HorizontalAlignment.Right);
		Columns.Add("腕力", -2, HorizontalAlignment.Center);
		Columns.Add("敏捷", -2, HorizontalAlignment.Center);
		Columns.Add("持久", -2, HorizontalAlignment.Center);
		Columns.Add("闘志", -2, HorizontalAlignment.Center);
		Columns.Add("忍耐", -2, HorizontalAlignment.Center);
		Columns.Add("打", -2, HorizontalAlignment.Center);
		Columns.Add("投", -2, HorizontalAlignment.Center);
		Columns.Add("極", -2, HorizontalAlignment.Center);
		update();
	}

	public void update() {
		list = new int[Fighter.data.len];
		listLen = 0;
		for(int i = 0; i < Fighter.data.len; i++) {
			Fighter data = Fighter.data[i];
			if(data == null)	continue;
			// With no team given, every fighter passes; otherwise only fighters whose team equals
			// the team's id.
			if(team == null || (team != null && team.id == data.team)) {
				list[listLen++] = i;
			}
		}
		sort();
		Items.Clear();
		// The list is disabled while rows are added, and a docked progress bar with Maximum
		// listLen advances once per row, then is disposed.
		Enabled = false;
		ProgressBar progressBar;
		Controls.Add(progressBar = new ProgressBar());
		progressBar.Dock = DockStyle.Bottom;
		progressBar.Maximum = listLen;
		for(int i = 0; i < listLen; i++) {
			Fighter data = Fighter.data[list[i]];
			string s;
			// The win rate is shown as two truncated decimals. Example: 0.6875 becomes 68, giving
			// "0", ".", "6" and "8", that is "0.68".
			int rate = (int)(data.getRate() * 100);
			s = "" + rate / 100;
			s += "." + rate % 100 / 10;
			s += "" + rate % 10;
			// The string array has enumColumn.len entries, and its order must match both the
			// Columns.Add calls and enumColumn.
			Items.Add(new ListViewItem(new string[(int)enumColumn.len] {
				data.getFullName(),
				data.career,
				Fighter.data[list[i]].getStatusString(),
				Util.statusToString(data.popularity),
				data.from,
				0 <= data.team ? Team.data[data.team].name : "",
				0 <= data.team ? Team.data[data.team].master == data.id ? "マスター" : "所属選手" : "フリー選手",
				Fighter.styleToString(data.style),
				Util.toStr(data.salary) + "円",
				Fighter.sexToString(data.sex),
				"" + data.age,
				"" + (int)data.height,
				"" + (int)data.getWeight(),
				"" + data.win,
				"" + data.loss,
				"" + data.draw,
				"" + data.successiveWin,
				s,
				Util.statusToString(data.getPower()),
				Util.statusToString(data.getSpeed()),
				Util.statusToString(data.getStamina()),
				Util.statusToString(data.getFight()),
				Util.statusToString(data.getPatience()),
				Util.statusToString(data.status[(int)Fighter.enumStatus.strike]),
				Util.statusToString(data.status[(int)Fighter.enumStatus.tackle]),
				Util.statusToString(data.status[(int)Fighter.enumStatus.grapple]),
			}));
			progressBar.Value++;
		}
		progressBar.Dispose();
		Enabled = true;
	}
//ソート
	public enum enumColumn {
		name,
		comment,
		status,
		popularity,
		from, team, post, style, salary, sex, age, height, weight,
		win, loss, draw, successiveWin, rate,
		power, speed, stamina, fight, patience, strike, tackle, grapple,
		len
	}
	/// <summary>
	/// -1 means no click yet; sort then uses column 0, which ranks by getRank.
	/// </summary>
	private int prevClickColumn = -1;
	private bool[] reverse = new bool[(int)enumColumn.len];
	private void sort() {
		sort(prevClickColumn);
	}
	private void sort(int _column) {
		// With fewer than two entries there is nothing to compare.
		if(listLen < 2)
			return;
		if(_column < 0)
			_column = 0;
//バブルソート
		bool check;
		// Bubble sort on list: it repeats passes until a pass makes no swap.
		do {
			check = false;
			for(int i = 0; i < listLen - 1; i++) {
				// When reverse is set for the column, the pair is swapped before comparing, which
				// inverts the order without separate comparisons.
				Fighter[] fighter = {
					reverse[_column] ? Fighter.data[list[i + 1]] : Fighter.data[list[i]],
					reverse[_column] ? Fighter.data[list[i]] : Fighter.data[list[i + 1]],
				};
				bool sort = false;
				switch(_column) {
				case (int)enumColumn.name:
					// Numeric columns swap when the first is smaller, so they default to
					// descending. team, style, sex and from swap when the first is larger, so they
					// default to ascending.
					if(fighter[0].getRank() + float.Epsilon < fighter[1].getRank())
						sort = true;
					break;
				case (int)enumColumn.comment:
					// Fighters with a career text move ahead of those without; the order among
					// non-empty careers is left as is.
					if(fighter[0].career == "" && fighter[1].career != "")
						sort = true;
					break;
				case (int)enumColumn.status:
					// Lower wound comes first; on equal wound, lower tiredness comes first.
					if(fighter[1].wound + float.Epsilon < fighter[0].wound)
						sort = true;
					else if(Math.Abs(fighter[0].wound - fighter[1].wound) < float.Epsilon && fighter[1].tired + float.Epsilon < fighter[0].tired)
						sort = true;
					break;
				case (int)enumColumn.popularity:
					if(fighter[0].popularity + float.Epsilon < fighter[1].popularity)
						sort = true;
					break;
				case (int)enumColumn.team:
					if(fighter[1].team < fighter[0].team)
						sort = true;
					break;
				case (int)enumColumn.from:
					// Fixed priority of four home countries, 0 to 3, with every other value
					// sharing 4.
					int[] from = new int[2];
					for(int n = 0; n < 2; n++) {
						switch(fighter[n].from) {
						case "日本":
							from[n] = 0;
							break;
						case "アメリカ":
							from[n] = 1;
							break;
						case "ブラジル":
							from[n] = 2;
							break;
						case "ロシア":
							from[n] = 3;
							break;
						default:
							from[n] = 4;
							break;
						}
					}
					if(from[1] < from[0])
						sort = true;
					break;
				case (int)enumColumn.post: {
					// Masters rank 2, members 1 and free fighters 0, with higher values first.
					int[] post = new int[2];
					for(int n = 0; n < 2; n++) {
						if(0 <= fighter[n].team) {
							if(Team.data[fighter[n].team].master == fighter[n].id)
								post[n] = 2;
							else
								post[n] = 1;
						}
						else
							post[n] = 0;
					}
					if(post[0] < post[1])
						sort = true;
				}
				break;
				case (int)enumColumn.style:
					if(fighter[1].style < fighter[0].style)
						sort = true;
					break;
				case (int)enumColumn.salary:
					if(fighter[0].salary < fighter[1].salary)
						sort = true;
					break;
				case (int)enumColumn.sex:
					if(fighter[1].sex < fighter[0].sex)
						sort = true;
					break;
				case (int)enumColumn.age:
					if(fighter[0].age < fighter[1].age)
						sort = true;
					break;
				case (int)enumColumn.height:
					if(fighter[0].height + float.Epsilon < fighter[1].height)
						sort = true;
					break;
				case (int)enumColumn.weight:
					if(fighter[0].getWeight() + float.Epsilon < fighter[1].getWeight())
						sort = true;
					break;
				case (int)enumColumn.win:
					if(fighter[0].win < fighter[1].win)
						sort = true;
					break;
				case (int)enumColumn.loss:
					if(fighter[0].loss < fighter[1].loss)
						sort = true;
					break;
				case (int)enumColumn.draw:
					if(fighter[0].draw < fighter[1].draw)
						sort = true;
					break;
				case (int)enumColumn.successiveWin:
					if(fighter[0].successiveWin < fighter[1].successiveWin)
						sort = true;
					break;
				case (int)enumColumn.rate:
					if(fighter[0].getRate() + float.Epsilon < fighter[1].getRate())
						sort = true;
					break;
				case (int)enumColumn.power:
					if(fighter[0].getPower() + float.Epsilon < fighter[1].getPower())
						sort = true;
					break;
				case (int)enumColumn.speed:
					if(fighter[0].getSpeed() + float.Epsilon < fighter[1].getSpeed())
						sort = true;
					break;
				case (int)enumColumn.stamina:
					if(fighter[0].getStamina() + float.Epsilon < fighter[1].getStamina())
						sort = true;
					break;
				case (int)enumColumn.fight:
					if(fighter[0].getFight() + float.Epsilon < fighter[1].getFight())
						sort = true;
					break;
				case (int)enumColumn.patience:
					if(fighter[0].getPatience() + float.Epsilon < fighter[1].getPatience())
						sort = true;
					break;
				case (int)enumColumn.strike:
					if(fighter[0].status[(int)Fighter.enumStatus.strike] + float.Epsilon < fighter[1].status[(int)Fighter.enumStatus.strike])
						sort = true;
					break;
				case (int)enumColumn.tackle:
					if(fighter[0].status[(int)Fighter.enumStatus.tackle] + float.Epsilon < fighter[1].status[(int)Fighter.enumStatus.tackle])
						sort = true;
					break;
				case (int)enumColumn.grapple:
					if(fighter[0].status[(int)Fighter.enumStatus.grapple] + float.Epsilon < fighter[1].status[(int)Fighter.enumStatus.grapple])
						sort = true;
					break;
				}
				if(sort) {
					int tmp = list[i];
					list[i] = list[i+1];
					list[i+1] = tmp;
					check = true;
				}
			}
		} while(check);
	}


	/// <summary>
	/// Clicking the column already in use toggles its own reverse flag. A newly clicked column
	/// keeps whatever flag it last had, then the list is rebuilt and re-sorted.
	/// </summary>
	private void columnClick(object _o, ColumnClickEventArgs _e) {
		if(_e.Column == prevClickColumn)	reverse[_e.Column] = !reverse[_e.Column];
		prevClickColumn = _e.Column;
		update();
	}
}
