/*
 * Shows every fighter in a full-window list, with no team filter, and edits the shared
 * Fighter.data table. A double-click opens FormEditFighter on the selected fighter. The
 * right-click menu is rebuilt on each popup: add when nothing is selected, open and delete
 * otherwise. Every command ends with listView.update so the rows and their slot mapping are
 * rebuilt after the table changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

class FormEditFighterSelect : Form	{
	private ListViewFighterList listView;
	private StatusBar statusBar;
	public FormEditFighterSelect( ) {
		Icon = App.icon;
		Text = "エディット選手選択";
		Size = new Size(1024, 768);
		Controls.Add(listView = new ListViewFighterList( ));
		listView.Dock = DockStyle.Fill;
		listView.DoubleClick += new EventHandler(listView_DoubleClick);
		listView.ContextMenu = new ContextMenu();
		listView.ContextMenu.Popup += new EventHandler(ContextMenu_Popup);
		Controls.Add(statusBar = new StatusBar());
		statusBar.Text = "選手をダブルクリックするか、右クリックしてコマンドを選んで下さい。";
	}
//イベント
	private void listView_DoubleClick(object snder, EventArgs e) {
		// listView.list maps a displayed row to a Fighter.data slot; update fills Items in list
		// order, so the row index and map position line up.
		new FormEditFighter(Fighter.data[listView.list[listView.SelectedIndices[0]]]).ShowDialog();
		listView.update();
	}
//ポップアップメニュー
	private void add(object sender, EventArgs e) {
		// The slot is filled before the dialog opens so the editor works on the live object; if
		// the dialog does not return OK, the slot is set back to null.
		int i = Fighter.data.getEnpty();
		if(i < 0) {
			MessageBox.Show("これ以上追加出来ません！", Edit.title, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return;
		}
		if(new FormEditFighter(Fighter.data[i] = new Fighter(i)).ShowDialog() != DialogResult.OK)
			Fighter.data[i] = null;
		listView.update();
	}
	private void delete(object sender, EventArgs e) {
		int i = listView.list[listView.SelectedIndices[0]];
		if(MessageBox.Show(Fighter.data[i].getFullName() + " を削除しますか？", "格闘技団体シミュレータ", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
			return;
		// If the deleted fighter is its team's master, the team's master is reset to -1 so that
		// doTraning and the list view stop looking up that slot.
		if(0 <= Fighter.data[i].team && Team.data[Fighter.data[i].team].master == i)
			Team.data[Fighter.data[i].team].master = -1;
		Fighter.data[i] = null;
		listView.update();
	}
	private void ContextMenu_Popup(object sender, EventArgs e) {
		listView.ContextMenu.MenuItems.Clear();
		if(listView.SelectedIndices.Count < 1)
			listView.ContextMenu.MenuItems.Add("追加(&A)", new EventHandler(add));
		else {
			listView.ContextMenu.MenuItems.Add("開く(&O)", new EventHandler(listView_DoubleClick));
			listView.ContextMenu.MenuItems.Add("削除(&D)", new EventHandler(delete));
		}
	}
}
