/*
 * Lets the user pick which listed team they will control: it opens a full-window team list,
 * prompts with a message box, and closes on double-click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

class FormSelectPlayerTeam : Form {
	private ListViewTeamList listView;

	public FormSelectPlayerTeam() {
		this.Icon = App.icon;
		this.Text = "プレイヤー団体選択";
		this.Size = new Size(640, 320);

		this.Controls.Add(listView = new ListViewTeamList());
		{
			listView.Dock = DockStyle.Fill;
			listView.DoubleClick += new EventHandler(listView_DoubleClick);
		}

		MessageBox.Show("あなたの団体を選択して下さい。", "格闘技団体シミュレータ", MessageBoxButtons.OK, MessageBoxIcon.Information);
	}

	private void listView_DoubleClick(object sender, EventArgs e) {
		// The first selected row's list entry becomes App.playerTeam.
		App.playerTeam = listView.list[listView.SelectedIndices[0]];
		this.Close();
	}
}
