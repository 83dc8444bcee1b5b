/*
 * Main editor window. A menu and a two-button toolbar open the team and fighter editing dialogs,
 * and the file commands load, reset or save through the static File and App classes. Each action
 * that can change the data ends by calling update(), which refreshes the title, the toolbar counts
 * and the status line from the static Team and Fighter data. checkCanSave() is the shared
 * validation: it sets the status text and it also blocks saving. The new-file and closing handlers
 * ask whether to save first, and they stop if the user cancels or the save fails.
 */
using System;

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

class FormEdit : System.Windows.Forms.Form
{
	/// <summary>
	/// Values match the order in which the toolbar buttons are added, so a button's index converts
	/// directly to this enum.
	/// </summary>
	enum enumButton { team, fighter, len }

	enum enumMenuFile { fileNew, open, save, exit, len }
	enum enumMenuEdit { team, fighter, len }

	ToolBar toolBar;
	StatusBar statusBar;

	public FormEdit()
	{
		this.Icon = App.icon;

		this.Height = 128;
		this.FormBorderStyle = FormBorderStyle.Fixed3D;

		//-----------------------------------------------------

		this.Closing += new CancelEventHandler( closing );

		Menu = new System.Windows.Forms.MainMenu( new MenuItem[]{
			new MenuItem("ファイル(&F)", new MenuItem[]{
				new MenuItem("新規(&N)", new EventHandler( fileNew ), System.Windows.Forms.Shortcut.CtrlN ),
				new MenuItem("開く(&O)...", new EventHandler( open ), System.Windows.Forms.Shortcut.CtrlO ),
				new MenuItem("名前を付けて保存(&A)...", new EventHandler( save ) ),
				new MenuItem("終了(&X)", new EventHandler( exit ) )
			}),
			new MenuItem("編集(&E)", new MenuItem[]{
				new MenuItem("団体(&T)", new EventHandler( editTeam ) ),
				new MenuItem("選手(&F)", new EventHandler( editFighter ) ),
			}),
			new MenuItem("ヘルプ(&H)", new MenuItem[]{
				new MenuItem(Edit.title+" のバージョン情報(&A)...", new EventHandler( about ) )
			})
		} );

		//-----------------------------------------------------

		this.Controls.Add( toolBar=new ToolBar() );
		// Button text is left empty here and filled in by update().
		toolBar.Buttons.Add("");
		toolBar.Buttons.Add("");
		toolBar.Buttons[ (int)enumButton.team   ].ToolTipText = "団体を追加、編集";
		toolBar.Buttons[ (int)enumButton.fighter].ToolTipText = "選手を追加、編集";
		toolBar.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler( toolBar_ButtonClick );

		//-----------------------------------------------------

		this.Controls.Add( statusBar=new StatusBar() );
		statusBar.SizingGrip = false;

		// Called last so that the toolbar and status bar already exist when their text is set.
		update();
	}

	void update()
	{
		// Shows the file name alone when one is set; otherwise it shows an untitled label followed
		// by the program title.
		this.Text = File.name != "" ? File.name : "無題 - "+Edit.title;

		// Each button shows the getCount() result over the length of the backing data array.
		toolBar.Buttons[ (int)enumButton.team    ].Text = "団体 (" + Team.getCount() + "/" + Team.data.len + ")";
		toolBar.Buttons[ (int)enumButton.fighter ].Text = "選手 (" + Fighter.getCount()   + "/" + Fighter.data.len + ")";

		if ( Team.getCount() <= 0 ) { statusBar.Text = "団体ボタンを押して、団体を追加して下さい。"; }
		if ( Fighter.getCount() <= 0 ) { statusBar.Text = "選手ボタンを押して、選手を追加して下さい。"; }

		// checkCanSave() decides the final status text: its message when the data can't be saved
		// yet, otherwise a note that a scenario file can be created.
		string str = checkCanSave();
		if ( str != "" ) {
			statusBar.Text = str;
			return;
		} else {
			statusBar.Text = "この状態でシナリオファイルを作成出来ます。";
		}
	}

	void fileNew( object sender, System.EventArgs e )
	{
		DialogResult result = MessageBox.Show( "保存しますか?", "格闘技団体シミュレータ", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning );

		// Cancel, or Yes followed by a failed save, leaves the data untouched; No discards it
		// without saving.
		if (result == DialogResult.Cancel
		|| (result == DialogResult.Yes && ! File.save() ))
		{
			return;
		}

		App.clear();

		update();
	}

	void open( object sender, System.EventArgs e )
	{
		File.open();

		update();
	}

	/// <summary>
	/// Returns an empty string when the data may be saved; otherwise it returns the first problem
	/// found, which is either no teams or a team whose master index is negative. Null slots in
	/// Team.data are skipped.
	/// </summary>
	string checkCanSave()
	{
		if (Team.getCount() < 1) { return "団体を１つ以上作成して下さい！"; }

		for ( int i=0; i<Team.data.len; ++i ) {
			if ( Team.data[i]!=null && Team.data[i].master<0 ) {
				return Team.data[i].name + " のマスターを設定して下さい！";
			}
		}

		return "";
	}

	void save( object sender, System.EventArgs e )
	{
		// Validation runs first, so a scenario that fails the check never reaches File.save().
		string str = checkCanSave();
		if ( str != "" ) {
			System.Windows.Forms.MessageBox.Show( str, "ファイルチェックエラー", MessageBoxButtons.OK, MessageBoxIcon.Warning );
			return;
		}
		File.save();
	}

	void exit( object sender, System.EventArgs e )
	{
		this.Close();
	}

	void editTeam( object snder, System.EventArgs e )
	{
		// The dialog is modal, so update() runs only after it closes and sees its edits.
		new FormEditTeamSelect().ShowDialog();
		update();
	}

	void editFighter( object snder, System.EventArgs e )
	{
		new FormEditFighterSelect().ShowDialog();
		update();
	}

	void about( object snder, System.EventArgs e )
	{
		System.Windows.Forms.MessageBox.Show( Edit.title + "\n\nVersion: " + Edit.version + "\n\n(C)2005 サンプル工房", Edit.title+" のバージョン情報", MessageBoxButtons.OK, MessageBoxIcon.Information );
	}

	void closing( object snder, System.ComponentModel.CancelEventArgs e )
	{
		switch ( MessageBox.Show( "保存しますか?", "格闘技団体シミュレータ", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning ) )
		{
		// Yes lets the window close only if the save succeeds; No closes it without saving.
		case DialogResult.Yes:    if ( ! File.save() ) { e.Cancel=true; } break;
		case DialogResult.Cancel: e.Cancel=true; break;
		}
	}

	// ----------------------------------

	private void toolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
	{
		// IndexOf gives -1 for a button that is not in the toolbar, which matches no case and is
		// ignored.
		switch ( (enumButton) toolBar.Buttons.IndexOf( e.Button ) )
		{
		case enumButton.team:
			editTeam( sender, e );
			break;

		case enumButton.fighter:
			editFighter( sender, e );
			break;

		}
	}
}
