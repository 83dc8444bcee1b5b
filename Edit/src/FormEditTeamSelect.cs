/*
 * Lists all teams and lets the user add, open or delete them through a context menu rebuilt on
 * every popup, or open one by double-click. Each action edits the shared Team.data table and then
 * refreshes the list view, whose list field maps rows to table slots.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;  //デバッグ用using(Debug.WriteLine()できる)

class FormEditTeamSelect : Form {
	ListViewTeamList listView;
	StatusBar statusBar;

	public FormEditTeamSelect() {
		Icon = App.icon;
		Text = "エディット団体選択";
		Size = new Size(640, 320);

		Controls.Add(listView = new ListViewTeamList());
		listView.Dock = DockStyle.Fill;
		listView.DoubleClick += new EventHandler(open);
		listView.ContextMenu = new ContextMenu();
		listView.ContextMenu.Popup += new EventHandler(ContextMenu_Popup);

		Controls.Add(statusBar = new StatusBar());
		statusBar.Text = "団体をダブルクリックするか、右クリックしてコマンドを選んで下さい。";

		listView.update();
	}

	void add(object sender, EventArgs e) {
		// getEmpty returns a negative value when no slot is free; a newly placed team is removed
		// again unless its edit dialog returns OK.
		var id = Team.getEmpty();
		if(id < 0) {
			MessageBox.Show("これ以上追加出来ません！", Edit.title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return;
		}
		if(new FormEditTeam(Team.data[id] = new Team(id)).ShowDialog() != DialogResult.OK) {
			Team.data[id] = null;
		}
		listView.update();
	}
	void open(object sender, EventArgs e) {
		var id = listView.list[listView.SelectedIndices[0]];
		if(Team.data[id] == null) {
			Team.data[id] = new Team(id);
		}
		new FormEditTeam(Team.data[id]).ShowDialog();
		listView.update();
	}
	void delete(object sender, EventArgs e) {
		var id = listView.list[listView.SelectedIndices[0]];
		if(MessageBox.Show(Team.data[id].name + " を削除しますか？", "団体の削除の確認", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
			// Fighters of the deleted team become unaffiliated (team -1), with one message per
			// fighter, before the slot is cleared.
			for(var i=0; i<Fighter.data.len; i++) {
				if(Fighter.data[i] != null && Fighter.data[i].team == id) {
					Fighter.data[i].team = -1;
					MessageBox.Show(Fighter.data[i].getFullName() + " の所属がフリーになりました。", App.title, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			Team.data[id] = null;
			listView.update();
		}
	}
	void ContextMenu_Popup(object sender, EventArgs e) {
		listView.ContextMenu.MenuItems.Clear();
		// With no selection only Add is offered; otherwise Open and Delete, both acting on the
		// first selected row.
		if(listView.SelectedIndices.Count < 1) {
			listView.ContextMenu.MenuItems.Add(@"追加(&A)", add);
		} else {
			listView.ContextMenu.MenuItems.Add(@"開く(&O)", open);
			listView.ContextMenu.MenuItems.Add(@"削除(&D)", delete);
		}
	}
}
