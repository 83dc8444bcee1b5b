/*
 * Shows the player team's fighters under buttons for team info, scouting and dismissal. The list
 * lives in a static field, so the static update can refresh it from elsewhere. That field points
 * at the latest page built, so update needs a page to exist first. Scouting and dismissal refresh
 * the whole main window afterwards through FormMain.update.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

class TabPageTeam : TabPage{
	static ListViewFighterList listViewFighterList;

	public TabPageTeam(){
		this.Text = "団体";

		Panel panel;
		this.Controls.Add( listViewFighterList = new ListViewFighterList( Team.data[App.playerTeam] ) );
		listViewFighterList.Dock = DockStyle.Fill;

		this.Controls.Add( panel = new Panel() );
		panel.Dock = DockStyle.Top;

		Button button;
		int x = 0;
		panel.Controls.Add( button = new Button() );
		button.Text = "団体情報";
		button.Left = x;
		button.Click += new EventHandler( buttonTeam_Click );
		panel.Height = button.Height;
		x += button.Width;

		panel.Controls.Add( button = new Button() );
		button.Text = "スカウト";
		button.Left = x;
		button.Click += new EventHandler( buttonScout_Click );
		x += button.Width;

		panel.Controls.Add( button = new Button() );
		button.Text = "解雇";
		button.Left = x;
		button.Click += new EventHandler( buttonDismissal_Click );

		update();
	}

	public static void update(){
		listViewFighterList.update();
	}

	// 団体情報
	void buttonTeam_Click( object sender, EventArgs e ){
		new FormTeam( Team.data[App.playerTeam] ).ShowDialog();
	}

	// スカウト
	void buttonScout_Click( object sender, EventArgs e ){
		// The weekly flag is checked before FormScout opens, so a second attempt in the same week
		// never reaches it.
		if( Team.data[App.playerTeam].scout ){
			MessageBox.Show( "スカウトは週に1度しか出来ません！", "格闘技団体シミュレータ", MessageBoxButtons.OK, MessageBoxIcon.Warning );
			return;
		}

		new FormScout().ShowDialog();
		FormMain.update();
	}

	// 解雇
	void buttonDismissal_Click( object sender, EventArgs e ){
		new FormDismissal().ShowDialog();
		FormMain.update();
	}
}
