/*
 * Sets the bouts of the event held by team _id, with one row of red and blue slot buttons per
 * bout; a grand prix shows only its four first-round bouts. The constructor keeps a copy of any
 * existing event in undo and writes the teams and an automatic card straight into Event.data.
 * Unless the form ends with OK, closing puts undo back. A slot click empties that slot and refills
 * it from FormSelectEventFighter. OK rejects half-filled bouts and packs the filled ones upward.
 * It then needs at least one bout, or all four for a grand prix, and for the player's own event a
 * place and fee.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

// 興行の対戦カード設定
class FormSetEventCard : Form{
	readonly Event undo;	// 設定前の興行。OK以外で閉じたら戻す
	readonly Event data;
	readonly int rowLen;	// 設定する試合数。グランプリは1回戦の4試合
	readonly Button[,] buttonFighter = new Button[Event.cardMaxLen,2];

	public FormSetEventCard( Event.enumType _type, int _id ) : this( _type, _id, -1, -1 ){
	}

	public FormSetEventCard( Event.enumType _type, int _id, int _redTeam, int _blueTeam ){
		// The copy has to be taken here, before the lines below change Event.data[_id] in place.
		undo = Event.data[_id] != null ? new Event( Event.data[_id] ) : null;
		if( Event.data[_id] == null ){
			Event.data[_id] = new Event( _id );
		}
		data = Event.data[_id];
		data.team = new int[]{ _redTeam, _blueTeam };
		Event.setCardAuto( _type, _id, _redTeam, _blueTeam );
		// For a grand prix only 4 rows, that is 8 fighters, are edited here.
		rowLen = (_type == Event.enumType.tournament) ? 4 : Event.cardMaxLen;

		Icon = App.icon;
		this.Text = Event.getTypeName( _type ) + " - 対戦カード設定";
		this.Size = new Size( 400, 480 );
		this.FormBorderStyle = FormBorderStyle.Fixed3D;
		this.Closing += new CancelEventHandler( closing );

		int y = 0;
		Button button;
		this.Controls.Add( button = new Button() );
		button.Text = "OK";
		button.Click += new EventHandler( buttonAccept_Click );
		AcceptButton = button;

		this.Controls.Add( button = new Button() );
		button.Text = "キャンセル";
		button.Left = button.Width;
		button.DialogResult = DialogResult.Cancel;
		CancelButton = button;
		y += button.Height;

		for( int i=0; i < rowLen; i++ ){
			int x = 0;
			Label label;
			this.Controls.Add( label = new Label() );
			label.Text = (_type == Event.enumType.tournament ? "1回戦 " : "") + "第" + (i+1) + "試合";
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Location = new Point( x, y );
			label.Width = 80;
			x += label.Width;

			for( int j=0; j < 2; j++ ){
				this.Controls.Add( buttonFighter[i,j] = new Button() );
				buttonFighter[i,j].Location = new Point( x, y );
				buttonFighter[i,j].Width = 128;
				buttonFighter[i,j].ForeColor = (j == 0) ? Color.Red : Color.Blue;
				buttonFighter[i,j].Click += new EventHandler( buttonFighter_Click );
				x += buttonFighter[i,j].Width;

				if( j == 0 ){
					this.Controls.Add( label = new Label() );
					label.Text = "vs";
					label.TextAlign = ContentAlignment.MiddleCenter;
					label.Location = new Point( x, y );
					label.Width = 24;
					x += label.Width;
				}
			}
			y += buttonFighter[i,0].Height;
		}

		{
			StatusBar statusBar;
			this.Controls.Add( statusBar = new StatusBar() );
			statusBar.Text = "選手を変える枠を押して下さい。選ばずに閉じると空きになります。";
			statusBar.SizingGrip = false;
		}

		this.update();
	}

	void update(){
		for( int i=0; i < rowLen; i++ ){
			for( int j=0; j < 2; j++ ){
				buttonFighter[i,j].Text = (0 <= data.card[i,j]) ? Fighter.data[data.card[i,j]].getFullName() : "－";
			}
		}
	}

	// 枠の選手を選ぶ
	void buttonFighter_Click( object sender, EventArgs e ){
		for( int i=0; i < rowLen; i++ ){
			for( int j=0; j < 2; j++ ){
				if( sender != buttonFighter[i,j] ){
					continue;
				}

				// For a grand prix neither case matches, so team stays null.
				Team team = null;
				switch( data.type ){
					case Event.enumType.normal: team = Team.data[data.id]; break;
					case Event.enumType.team: team = Team.data[data.team[j]]; break;
				}

				// 枠を空けてから選ぶ
				data.card[i,j] = -1;
				// The slot was emptied first, so closing the chooser without OK leaves it empty.
				if( new FormSelectEventFighter( team ).ShowDialog() == DialogResult.OK ){
					data.card[i,j] = FormSelectEventFighter.selected;
				}
				this.update();
				return;
			}
		}
	}

	void buttonAccept_Click( object sender, EventArgs e ){
		// 片方だけの試合を調べる
		for( int i=0; i < rowLen; i++ ){
			// Exactly one negative side means a half-filled bout; a bout empty on both sides is
			// allowed and is removed by the packing below.
			if( (data.card[i,0] < 0) != (data.card[i,1] < 0) ){
				MessageBox.Show( "第" + (i+1) + "試合 の対戦相手が決まっていません！", "格闘技団体シミュレータ", MessageBoxButtons.OK, MessageBoxIcon.Warning );
				return;
			}
		}

		// 空いた試合を詰める
		int count = 0;
		// Example: rows 0 and 2 filled, row 1 empty: row 0 stays, row 2 moves to row 1, count ends
		// at 2. Each slot is cleared before the copy, so when count equals i the value is written
		// straight back instead of being lost.
		for( int i=0; i < rowLen; i++ ){
			if( 0 <= data.card[i,0] ){
				for( int j=0; j < 2; j++ ){
					int f = data.card[i,j];
					data.card[i,j] = -1;
					data.card[count,j] = f;
				}
				count++;
			}
		}
		// After packing, a grand prix needs every one of its 4 rows filled.
		if( count == 0 || (data.type == Event.enumType.tournament && count < rowLen) ){
			MessageBox.Show( data.type == Event.enumType.tournament ? "グランプリには8人の選手が必要です！" : "対戦カードがありません！",
				"格闘技団体シミュレータ", MessageBoxButtons.OK, MessageBoxIcon.Warning );
			this.update();
			return;
		}

		// 自団体の興行は会場と入場料を決める
		if( data.id == App.playerTeam && new FormSelectPlace().ShowDialog() != DialogResult.OK ){
			this.update();
			return;
		}

		this.DialogResult = DialogResult.OK;
		this.Close();
	}

	void closing( object sender, CancelEventArgs e ){
		// Any other ending, the close box or キャンセル included, restores the copy; when no event
		// existed before, undo is null and the slot is emptied again.
		if( this.DialogResult != DialogResult.OK ){
			Event.data[data.id] = undo;
		}
	}
}
