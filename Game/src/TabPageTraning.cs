/*
 * The training tab lists the player's team fighters on the left, with a combo box of training
 * types and a fighter detail view on the right and hints in a status bar. Picking a fighter loads
 * its training into the combo box; changing the combo box writes the choice back to that fighter
 * and shows a description. Fighters that are too wounded or tired are forced to rest, and the
 * combo box is locked for them. The controls are static, so the static update() can refresh the
 * tab from elsewhere, acting on the newest instance's controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

class TabPageTraning : TabPage{
	readonly static Random random = new Random();
	static ListViewFighterList listViewFighterList;
	static ComboBox comboBox;
	static ListViewFighter listViewFighter;
	readonly static int[] traningList = new int[Fighter.data.len];
	readonly static string defaultMessage =
		"選手リストから、練習を指示する選手を選んで下さい。";
	static StatusBar statusBar;

	public TabPageTraning(){
		this.Text = "練習";

		int height = 16, x = 0, y = height;

		statusBar = new StatusBar();
		statusBar.SizingGrip = false;

		this.Controls.Add( listViewFighterList = new ListViewFighterList( Team.data[App.playerTeam] ) );
		listViewFighterList.Width = 432;
		listViewFighterList.Dock = System.Windows.Forms.DockStyle.Left;
		listViewFighterList.SelectedIndexChanged += new EventHandler( listViewFighterList_SelectedIndexChanged );
		x += listViewFighterList.Width;
		y = 0;

		this.Controls.Add( comboBox = new ComboBox() );
		for( int i=0; i < (int)Traning.enumType.len; i++ ){
			comboBox.Items.Add( Traning.data[i].name );
		}
		comboBox.Location = new Point( x, y );
		comboBox.Width = 192;
		comboBox.SelectedIndex = 0;
		comboBox.SelectedIndexChanged += new EventHandler( comboBoxTraning_SelectedIndexChanged );
		// Setting -1 after subscribing runs the combo handler, which clears and disables the box
		// because no fighter is selected.
		comboBox.SelectedIndex = -1;
		comboBox.Enabled = false;
		y += comboBox.Height;

		{
			this.Controls.Add( listViewFighter = new ListViewFighter() );
			listViewFighter.Location = new Point( x,y );
		}

		this.Controls.Add( statusBar );

		update();
	}

	public static void update(){
		Fighter fighter=null;
		// The fighter is read before the list refresh, because the refresh clears and re-adds rows
		// in sorted order and the old row index might then name another fighter.
		if( 0 < listViewFighterList.SelectedIndices.Count ){
			fighter = Fighter.data[listViewFighterList.list[listViewFighterList.SelectedIndices[0]]];
		}

		// リストを更新
		listViewFighterList.update();

		if( fighter != null ){
			comboBox.SelectedIndex = (int)fighter.traning;
		}else{
			comboBox.SelectedIndex = -1;
		}

		// 選手
		listViewFighter.update( fighter );

		// ステータスバー
		if( fighter != null ){
			statusBar.Text = fighter.traningComment;
		}else{
			statusBar.Text = defaultMessage;
		}
	}

	// イベント
	void listViewFighterList_SelectedIndexChanged( object sender, EventArgs e ){
		Fighter fighter=null;
		if( 0 < listViewFighterList.SelectedIndices.Count ){
			fighter = Fighter.data[listViewFighterList.list[listViewFighterList.SelectedIndices[0]]];
		}

		if( fighter == null ){
			comboBox.Enabled = false;
			statusBar.Text = defaultMessage;
		}else{
			// At or above woundBorder, or at tiredness 100 or more, the fighter is switched to
			// rest and cannot be given other training.
			if( Fighter.woundBorder <= fighter.wound || 100 <= fighter.tired ){
				fighter.traning = Traning.enumType.rest;
				comboBox.Enabled = false;
			}else{
				comboBox.Enabled = true;
			}
		}
		// Setting the index raises the combo handler, which writes the value back to the fighter
		// and shows its description; a non-empty training comment then replaces that text.
		comboBox.SelectedIndex = fighter!=null ? (int)fighter.traning : -1;

		if( fighter!=null && fighter.traningComment != "" ){
			statusBar.Text = fighter.traningComment;
		}

		listViewFighter.update( fighter );
	}

	void comboBoxTraning_SelectedIndexChanged( object sender, EventArgs e ){
		if( listViewFighterList.SelectedIndices.Count <= 0 ){
			comboBox.SelectedIndex = -1;
			comboBox.Enabled = false;
			return;
		}

		int id = listViewFighterList.list[listViewFighterList.SelectedIndices[0]];
		if( id < 0 ){
			return;
		}

		Fighter fighter = Fighter.data[id];
		// Locks the box by the same wound and tiredness rule that applies when a fighter is
		// selected.
		comboBox.Enabled = !( Fighter.woundBorder <= fighter.wound || 100 <= fighter.tired );
		fighter.traning = (Traning.enumType)comboBox.SelectedIndex;
		string m="";
		switch( (Traning.enumType)comboBox.SelectedIndex ){
			case Traning.enumType.normal:	// 通常練習
				m = "体力、技術を バランス良く高めます。";
				break;

			case Traning.enumType.pysical:	// 肉体改造
				m = "筋力、持久力を 集中して高めます。";
				break;

			case Traning.enumType.strike:	// 打技集中
				m = "打技の練習に 集中します。";
				break;

			case Traning.enumType.tackle:	// 投技集中
				m = "投技の練習に 集中します。";
				break;

			case Traning.enumType.grapple:	// 極技集中
				m = "極技の練習に 集中します。";
				break;

			case Traning.enumType.rest:	// 休息
				m = "マッサージ、ストレッチを行います。\r\n全快したら 通常練習に自動的に切り替えます。";
				break;
		}

		statusBar.Text = m;
	}
}
