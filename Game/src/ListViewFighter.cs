/*
 * A details-style ListView that shows one fighter's profile as name/value rows. It builds its two
 * columns once in init. Each update call clears the list and rebuilds every row from the current
 * fighter, and a null fighter leaves the list empty. Values come from Fighter getters and the
 * formatting helpers in Util.
 */
using System.Linq;
using System.Windows.Forms;

class ListViewFighter : ListView {
	/// <summary>
	/// The fighter currently shown. update() with no argument re-reads it, which refreshes the
	/// display after the fighter's data changes.
	/// </summary>
	Fighter fighter;

	public ListViewFighter() {
		init(null);
	}

	public ListViewFighter(Fighter _fighter) {
		init(_fighter);
	}

	private void init(Fighter _fighter) {
		fighter = _fighter;
		this.View = View.Details;
		this.FullRowSelect = true;
		// The header is hidden, so the column titles only label the columns in code.
		this.HeaderStyle = ColumnHeaderStyle.None;
		this.GridLines = true;
		this.Size = new System.Drawing.Size(192, 266);
		this.Columns.Add("項目", 48, HorizontalAlignment.Left);
		// A width of -2 makes WinForms size the column automatically. Because it is the last
		// column, it fills the remaining width.
		this.Columns.Add("値", -2, HorizontalAlignment.Center);
		update(_fighter);
	}

	public void update(Fighter _fighter) {
		// Replaces the shown fighter (null is allowed) and redraws at once.
		fighter = _fighter;
		update();
	}

	public void update() {
		// The rows are rebuilt from scratch each time, so no stale row survives a change of
		// fighter.
		this.Items.Clear();
		if (fighter == null) {
			return;
		}
		Fighter f = this.fighter;
		this.Items.Add(new ListViewItem(new string[] { "名前", f.getFullName() }));
		this.Items.Add(new ListViewItem(new string[] { "経歴", f.career }));
		// A negative team index shows an empty affiliation instead of indexing Team.data.
		this.Items.Add(new ListViewItem(new string[] { "所属", 0 <= f.team ? Team.data[f.team].name : ""}));
		this.Items.Add(new ListViewItem(new string[] { "状態", f.getStatusString() }));
		this.Items.Add(new ListViewItem(new string[] { "人気", Util.statusToString(f.popularity) }));
		this.Items.Add(new ListViewItem(new string[] { "戦績", f.getRecordString() }));
		this.Items.Add(new ListViewItem(new string[] { "出身", f.from }));
		this.Items.Add(new ListViewItem(new string[] { "ｽﾀｲﾙ", Fighter.styleToString(f.style) }));
		this.Items.Add(new ListViewItem(new string[] { "年俸", Util.toStr(f.salary) + "円" }));
		this.Items.Add(new ListViewItem(new string[] { "性別", Fighter.sexToString(f.sex) }));
		this.Items.Add(new ListViewItem(new string[] { "年齢", f.age + "歳" }));
		// Height and weight are truncated to whole numbers, for example 180.7 and 75.9 show as
		// "180cm/75kg".
		this.Items.Add(new ListViewItem(new string[] { "身体", (int)f.height + "cm/" + ((int)f.getWeight()) + "kg" }));
		this.Items.Add(new ListViewItem(new string[] { "腕力", Util.statusToString(f.getPower()) }));
		this.Items.Add(new ListViewItem(new string[] { "敏捷", Util.statusToString(f.getSpeed()) }));
		this.Items.Add(new ListViewItem(new string[] { "持久", Util.statusToString(f.getStamina()) }));
		this.Items.Add(new ListViewItem(new string[] { "闘志", Util.statusToString(f.getFight()) }));
		this.Items.Add(new ListViewItem(new string[] { "忍耐", Util.statusToString(f.getPatience()) }));
		// The three technique values are read directly from `status` by enumStatus index. The
		// other abilities use getter methods.
		this.Items.Add(new ListViewItem(new string[] { "立技", Util.statusToString(f.status[(int)Fighter.enumStatus.strike]) }));
		this.Items.Add(new ListViewItem(new string[] { "投技", Util.statusToString(f.status[(int)Fighter.enumStatus.tackle]) }));
		this.Items.Add(new ListViewItem(new string[] { "極技", Util.statusToString(f.status[(int)Fighter.enumStatus.grapple]) }));
	}
}
