/*
 * Shows one team's profile as a headerless two-column list of label and value rows. The
 * constructor adds one empty row per enumLine value, so that update() can replace each row by its
 * enum index. update() fills the rows with the team's name, the master's style and name, funds,
 * total monthly salary, fighter count and win-loss-draw record.
 */
using System.Drawing;
using System.Windows.Forms;

class ListViewTeam : ListView{
	Team team;

	enum enumLine{
		name,
		style,
		master,
		money,
		salary,
		fighterCount,
		record,

		len
	}

	public ListViewTeam( Team _team ){
		this.team = _team;

		View = View.Details;
		GridLines = true;
		FullRowSelect = true;
		HeaderStyle = ColumnHeaderStyle.None;

		this.Size = new Size( 192, 98 );

		Columns.Add( "項目", 64, HorizontalAlignment.Left );
		Columns.Add( "値", -2, HorizontalAlignment.Center );

		for( int i=0; i < (int)enumLine.len; i++ ){
			Items.Add( "" );
		}

		update();
	}

	/// <summary>
	/// Rerun to refresh the values. A team whose master is negative gets blank style and master
	/// values.
	/// </summary>
	public void update(){
		// 団体名
		this.Items[(int)enumLine.name] = new ListViewItem(
			new string[] {
				"団体名",
				this.team.name,
			} );

		// スタイル
		this.Items[(int)enumLine.style] = new ListViewItem(
			new string[] {
				"スタイル",
				(0 <= this.team.master) ? Fighter.styleToString(Fighter.data[this.team.master].style) : "",
			} );

		// マスター
		this.Items[(int)enumLine.master] = new ListViewItem(
			new string[] {
				"マスター",
				(0 <= this.team.master) ? Fighter.data[this.team.master].getFullName() : "",
			} );

		// 資金
		this.Items[(int)enumLine.money] = new ListViewItem(
			new string[] {
				"資金",
				Util.toStr(this.team.money) + "円",
			} );

		// 月給
		this.Items[(int)enumLine.salary] = new ListViewItem(
			new string[] {
				"月給合計",
				Util.toStr(this.team.getMonthSalary()) + "円",
			} );

		// 選手数
		this.Items[(int)enumLine.fighterCount] = new ListViewItem(
			new string[] {
				"選手数",
				this.team.getFighterCount() + "人",
			} );

		// 成績
		this.Items[(int)enumLine.record] = new ListViewItem(
			new string[] {
				"対抗戦",
				this.team.win + "勝" + this.team.loss + "敗" + this.team.draw + "分",
			} );
	}
}
