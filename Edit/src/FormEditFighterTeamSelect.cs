/*
 * Lets the editor user pick a fighter's team: a double-click stores the chosen row's team id in
 * the static selectedTeam, フリー stores -1, and either one ends the dialog with OK. The caller reads
 * selectedTeam after ShowDialog returns.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

class FormEditFighterTeamSelect : Form	{
	private ListViewTeamList listView;
	public static int selectedTeam;
	public FormEditFighterTeamSelect( ) {
		Icon = App.icon;
		FormBorderStyle = FormBorderStyle.Fixed3D;
		Text = "所属団体選択";
		Size = new Size(640, 320);
		Controls.Add(listView = new ListViewTeamList( ));
		listView.Dock = DockStyle.Fill;
		listView.DoubleClick += new EventHandler(listView_DoubleClick);
		Button buttonFree;
		Controls.Add(buttonFree = new Button());
		buttonFree.Text = "フリー";
		buttonFree.Dock = DockStyle.Bottom;
		buttonFree.Click += new EventHandler(buttonFree_Click);
		// Reset on every construction, so a dialog closed any other way leaves -1, the same value
		// フリー gives.
		selectedTeam = -1;
	}
	private void listView_DoubleClick(object snder, EventArgs e) {
		// list maps each shown row to a team id, so the first selected row index is turned into
		// that id.
		selectedTeam = listView.list[listView.SelectedIndices[0]];
		DialogResult = DialogResult.OK;
		Close();
	}
	private void buttonFree_Click(object snder, EventArgs e) {
		selectedTeam = -1;
		DialogResult = DialogResult.OK;
		Close();
	}
}
