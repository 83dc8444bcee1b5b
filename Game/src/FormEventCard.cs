/*
 * Shows the match card of one event in a fixed-size dialog and plays through it one match per
 * press of the accept button or Enter. The constructor lays out one bordered row per match, then
 * update() copies fighter names, results and details from the Event object into the row labels.
 * Each press advances the game step and runs the next match in a FormMatch dialog. In a tournament
 * it then moves the winner and loser into later bracket slots and refreshes the rows. The form
 * closes with OK when no match is left and with Abort when a match dialog does not return OK; any
 * other close asks the player to confirm.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

class FormEventCard : Form{
	Button buttonAccept;
	/// <summary>
	/// Set to Cancel by closing() when the player confirms leaving mid-event; the shown code
	/// assigns it nowhere else, and being static it is shared by every instance.
	/// </summary>
	public static DialogResult dialogResult;
	Event data;
	readonly static Random random   = new Random();
	/// <summary>
	/// The second index picks the side: 0 is the left (red) fighter, 1 the right (blue) one. Slots
	/// for rows the constructor does not build stay null.
	/// </summary>
	readonly Label[,] labelName = new Label[Event.cardMaxLen,2];
	readonly Label[,] labelResult = new Label[Event.cardMaxLen,2];
	/// <summary>
	/// One per row, on the row's second line; entries stay null for skipped rows, which update()
	/// checks for.
	/// </summary>
	readonly Label[] labelDetail = new Label[Event.cardMaxLen];

	public FormEventCard( Event _eventData ){
		data = _eventData;

		Icon = App.icon;

		this.Text = data.getName();
		this.Size = new Size( 400, 480 );

		this.FormBorderStyle = FormBorderStyle.Fixed3D;
		this.Closing += new CancelEventHandler( closing );

		int y = 0;

		this.Controls.Add( buttonAccept = new Button() );
		buttonAccept.Text = "進行";
		buttonAccept.Click += new EventHandler( buttonAccept_Click );
		// y stacks the controls downward: the button at 0, then each match panel below the
		// previous one.
		buttonAccept.Top = y;
		AcceptButton = buttonAccept;
		y += buttonAccept.Height;

		for( int i=0; i < Event.cardMaxLen; i++ ){
			// A non-tournament card ends at the first slot whose left fighter is negative. A
			// tournament always shows eight rows, because later slots are filled in only as
			// results arrive: rows 0-3 are the first round, 4-5 the semifinals, 6 the third-place
			// match and 7 the final.
			if( (this.data.type != Event.enumType.tournament && this.data.card[i,0] < 0) ||
				(this.data.type == Event.enumType.tournament && 8 <= i ) ){
				break;
			}

			Panel panel;
			this.Controls.Add( panel = new Panel() );
			panel.BorderStyle = BorderStyle.Fixed3D;
			panel.Width = ClientSize.Width;
			// 36 pixels fits two 16-pixel lines: names and results on the first, the detail text
			// on the second.
			panel.Height = 4 * 9;
			panel.Top = y;
			y += panel.Height;

			int x = 0;
			int height = 16;

			{
				Label label;

				panel.Controls.Add( label = new Label() );
				label.BackColor = Color.Gray;
				label.ForeColor = Color.White;
				if( this.data.type == Event.enumType.tournament ){
					if( i <= 3 ){
						label.Text = "1回戦\n第" + (i+1) + "試合";
					}else if( i <= 5 ){
						// i-4+1 numbers the semifinals 1 and 2 for rows 4 and 5.
						label.Text = "準決勝\n第" + (i-4+1) + "試合";
					}else if( i == 6 ){
						label.Text = "3位決定戦";
					}else{
						label.Text = "決勝";
					}

					// Tournament titles have two text lines, so the label spans both row lines;
					// plain titles take only the first.
					label.Size = new Size( 64, 2 * height );
				}else{
					label.Text = "第" + (i+1) + "試合";
					label.Size = new Size( 64, 1 * height );
				}
				label.TextAlign = ContentAlignment.MiddleCenter;
				x += label.Width;

				panel.Controls.Add( labelName[i,0] = new Label() );
				labelName[i,0].Size = new Size( 128, height );
				labelName[i,0].Left = x;
				labelName[i,0].ForeColor = Color.Red;
				labelName[i,0].TextAlign = ContentAlignment.MiddleRight;
				labelName[i,0].Text = "?";
				x += labelName[i,0].Width;

				panel.Controls.Add( labelResult[i,0] = new Label() );
				labelResult[i,0].Size = new Size( 20, height );
				labelResult[i,0].Left = x;
				labelResult[i,0].TextAlign = ContentAlignment.MiddleCenter;
				x += labelResult[i,0].Width;

				panel.Controls.Add( label = new Label() );
				label.Left = x;
				label.Size = new Size( 24, height );
				label.TextAlign = ContentAlignment.MiddleCenter;
				label.Text = "vs";
				x += label.Width;

				panel.Controls.Add( labelResult[i,1] = new Label() );
				labelResult[i,1].Size = new Size( 20, height );
				labelResult[i,1].Left = x;
				labelResult[i,1].TextAlign = ContentAlignment.MiddleCenter;
				x += labelResult[i,1].Width;

				panel.Controls.Add( labelName[i,1] = new Label() );
				labelName[i,1].Size = new Size( 128, height );
				labelName[i,1].Left = x;
				labelName[i,1].ForeColor = Color.Blue;
				labelName[i,1].TextAlign = ContentAlignment.MiddleLeft;
				labelName[i,1].Text = "?";
				x += labelName[i,1].Width;

				panel.Controls.Add( labelDetail[i] = new Label() );
				// Sits under the name line, right of the 64-pixel title. Here x is 384
				// (64+128+20+24+20+128), so the label is 320 wide.
				labelDetail[i].Location = new Point( 64, height );
				labelDetail[i].Size = new Size( x - 64, height );
				labelDetail[i].TextAlign = ContentAlignment.MiddleCenter;
			}
		}

		{
			StatusBar statusBar;

			this.Controls.Add( statusBar = new StatusBar() );
			statusBar.Text = "進行ボタン、又はEnterキーで進めて下さい。";
			statusBar.SizingGrip = false;
		}

		this.update();
	}

	/// <summary>
	/// A name is shown only for slots holding a fighter index of 0 or more, and a result only once
	/// its value is non-negative, so unplayed matches keep "?" and an empty result. Rerun after
	/// each match so that names placed by the bracket code appear.
	/// </summary>
	void update(){
		for( int i=0; i < Event.cardMaxLen; i++ ){
			for( int j=0; j < 2; j++ ){
				if( data.card[i,j] >= 0 ){
					this.labelName[i,j].Text = Fighter.data[data.card[i,j]].getFullName();
					if( 0 <= (int)data.result[i,j] ){
						this.labelResult[i,j].Text = Event.resultStr[(int)data.result[i,j]];
					}
				}
			}

			if( labelDetail[i] != null ){
				labelDetail[i].Text = data.detail[i];
			}
		}
	}

	void buttonAccept_Click( object sender, EventArgs e ){
		// Advances the game step before asking the event for the next match to play.
		FormMain.performStep();

		// 次の試合を取得
		int matchNo = Event.getNextCard( data.id );

		// 試合終了？
		if( matchNo < 0 ){
			// No match left: show the event summary, then close with OK so that closing() skips
			// its prompt.
			new FormEventEnd( data.id ).ShowDialog();
			this.DialogResult = DialogResult.OK;
			this.Close();
			return;
		}

		// 試合を行う
		if( new FormMatch( data.id ).ShowDialog() != DialogResult.OK ){
			// Abort likewise lets the close pass closing() without a prompt.
			this.DialogResult = DialogResult.Abort;
			this.Close();
			return;
		}

		// トーナメント
		if( data.type == Event.enumType.tournament ){
			switch( matchNo ){
				case 0:	// １回戦 第１試合 勝者を準決勝 第１試合に
					// The left fighter advances when the left result is win; any other left result
					// advances the right fighter.
					data.card[4,0] = (data.result[0,0] == Event.enumResult.win) ? data.card[0,0] : data.card[0,1];
					break;

				case 1:	// １回戦 第２試合 勝者を準決勝 第２試合に
					data.card[4,1] = (data.result[1,0] == Event.enumResult.win) ? data.card[1,0] : data.card[1,1];
					break;

				case 2:	// １回戦 第３試合 勝者を準決勝 第３試合に
					data.card[5,0] = (data.result[2,0] == Event.enumResult.win) ? data.card[2,0] : data.card[2,1];
					break;

				case 3:	// １回戦 第４試合 勝者を準決勝 第４試合に
					data.card[5,1] = (data.result[3,0] == Event.enumResult.win) ? data.card[3,0] : data.card[3,1];
					break;

				case 4:	// 準決勝 第１試合 連勝なら、勝者を優勝決定戦 第１試合、敗者を３位決定戦 第１試合に
					// Row 7 is the final and row 6 the third-place match. A left win sends
					// card[4,0] to slot 7 and card[4,1] to slot 6; otherwise the two swap places.
					if( data.result[4,0] == Event.enumResult.win ){
						data.card[6,0] = data.card[4,1];
						data.card[7,0] = data.card[4,0];
					}else{
						data.card[6,0] = data.card[4,0];
						data.card[7,0] = data.card[4,1];
					}
					break;

				case 5:	// 準決勝 第２試合 連勝なら、勝者を優勝決定戦 第２試合、敗者を３位決定戦 第２試合に
					if( data.result[5,0] == Event.enumResult.win ){
						data.card[6,1] = data.card[5,1];
						data.card[7,1] = data.card[5,0];
					}else{
						data.card[6,1] = data.card[5,0];
						data.card[7,1] = data.card[5,1];
					}
					break;
			}
		}

		// カードを更新
		this.update();

		// Match 7 is the final; the champion is picked by the bracket rule, left on win and right
		// otherwise.
		if( data.type == Event.enumType.tournament && matchNo == 7 ){
			Fighter fighter;
			if( data.result[7,0] == Event.enumResult.win ){
				fighter = Fighter.data[data.card[7,0]];
			}else{
				fighter = Fighter.data[data.card[7,1]];
			}

			TabPageLog.writeLine( fighter.getFullName() + " が優勝しました。" );
			MessageBox.Show( fighter.getFullName() + " が優勝しました。", data.getName(), MessageBoxButtons.OK, MessageBoxIcon.Information );
		}
	}

	void closing( object sender, System.ComponentModel.CancelEventArgs e ){
		// ボタンで閉じてるなら
		if( this.DialogResult == DialogResult.OK || this.DialogResult == DialogResult.Abort ){
			return;
		}

		// メッセージ
		if( MessageBox.Show( "興行中は保存出来ません。\r\n終了しますか？",
							"格闘技団体シミュレータ",
							MessageBoxButtons.YesNo,
							MessageBoxIcon.Warning ) == DialogResult.Yes ){
			dialogResult = this.DialogResult = DialogResult.Cancel;
		}else{
			// Answering No cancels the close and keeps the event running.
			e.Cancel = true;
		}
	}
}
