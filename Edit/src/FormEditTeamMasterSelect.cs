/*
 * Lets the user pick a master for a given team from the full fighter list. A double-click stores
 * the chosen slot in the static selectedFighter and closes with OK. Fighters on a different team
 * are refused with a warning, and free fighters (team -1) are accepted.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

class FormEditTeamMasterSelect : Form	{
	private ListViewFighterList listView;
	public static int selectedFighter;
	private Team team;
	public FormEditTeamMasterSelect(Team _team) {
		team = _team;
		Icon = App.icon;
		FormBorderStyle = FormBorderStyle.Fixed3D;
		Text = "マスター選択";
		Size = new Size(1024, 768);
		Controls.Add(listView = new ListViewFighterList( ));
		listView.Dock = DockStyle.Fill;
		listView.DoubleClick += new EventHandler(listView_DoubleClick);
		// Static, so the caller reads it after ShowDialog; it resets to 0 on each new dialog.
		selectedFighter = 0;
	}
	private void listView_DoubleClick(object snder, EventArgs e) {
		selectedFighter = listView.list[listView.SelectedIndices[0]];
		if(0 <= Fighter.data[selectedFighter].team && Fighter.data[selectedFighter].team != team.id) {
			MessageBox.Show(Fighter.data[selectedFighter].getFullName() + " は他団体の所属選手です！", "マスター選択エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}
		DialogResult = DialogResult.OK;
		Close();
	}
}
