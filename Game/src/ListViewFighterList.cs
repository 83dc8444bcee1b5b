/*
 * Lists fighters in a details-view ListView, one row per fighter, either for all fighters or only
 * for one team's. update() gathers the matching indices into list, orders them with sort(), and
 * rebuilds every row while a progress bar tracks the fill. Clicking a column header stores that
 * column, may flip its direction, and reruns update(). The clicked header index is cast straight
 * to enumColumn, so the order of Columns.Add must match the enum. Callers map a selected row back
 * to a fighter through list.
 */
using System;
using System.Collections;
using System.Windows.Forms;

class ListViewFighterList : ListView{
	Team team;
	/// <summary>
	/// Indices into Fighter.data in display order. Only the first listLen entries are valid, and
	/// row n of the view shows Fighter.data[list[n]].
	/// </summary>
	public int[] list;
	public int listLen;

	/// <summary>
	/// Stays -1 until a header is clicked; sort() treats -1 as the name column.
	/// </summary>
	int prevClickColumn = -1;
	/// <summary>
	/// Direction flag for each column. A flag is kept while other columns are in use, so returning
	/// to a column restores its last direction.
	/// </summary>
	readonly bool[] reverse = new bool[(int)enumColumn.len];

	public enum enumColumn{
		name,
		comment,
		status,
		popularity,
		from,
		team,
		post,
		style,
		salary,
		sex,
		age,
		height,
		weight,
		win,
		loss,
		draw,
		successiveWin,
		rate,
		power,
		speed,
		stamina,
		fight,
		patience,
		strike,
		tackle,
		grapple,

		/// <summary>
		/// len counts the 26 columns and sizes reverse.
		/// </summary>
		len,
	}

	public ListViewFighterList(){
		this.init( null );
	}
	public ListViewFighterList( Team _team ){
		this.init( _team );
	}
	void init( Team _team ){
		this.team = _team;

		View = View.Details;
		GridLines = true;
		FullRowSelect = true;
		ColumnClick += new ColumnClickEventHandler( columnClick );
		HideSelection = false;
		list = new int[Fighter.data.len];

		// カラム作成
		Columns.Add( "名前", 128, HorizontalAlignment.Left );
		Columns.Add( "経歴", 132, HorizontalAlignment.Left );
		// A width of -2 sizes the column to its header text.
		Columns.Add( "状態", -2, HorizontalAlignment.Center );
		Columns.Add( "人気", -2, HorizontalAlignment.Center );
		Columns.Add( "出身", 56, HorizontalAlignment.Center );
		Columns.Add( "所属", 96, HorizontalAlignment.Center );
		Columns.Add( "身分", 64, HorizontalAlignment.Center );
		Columns.Add( "スタイル", 88, HorizontalAlignment.Center );
		Columns.Add( "年俸", 96, HorizontalAlignment.Right );
		Columns.Add( "性", -2, HorizontalAlignment.Right );
		Columns.Add( "年齢", -2, HorizontalAlignment.Right );
		Columns.Add( "身長", -2, HorizontalAlignment.Right );
		Columns.Add( "体重", -2, HorizontalAlignment.Right );
		Columns.Add( "勝", -2, HorizontalAlignment.Right );
		Columns.Add( "負", -2, HorizontalAlignment.Right );
		Columns.Add( "分", -2, HorizontalAlignment.Right );
		Columns.Add( "連勝", -2, HorizontalAlignment.Right );
		Columns.Add( "勝率", -2, HorizontalAlignment.Right );
		Columns.Add( "腕力", -2, HorizontalAlignment.Center );
		Columns.Add( "敏捷", -2, HorizontalAlignment.Center );
		Columns.Add( "持久", -2, HorizontalAlignment.Center );
		Columns.Add( "闘志", -2, HorizontalAlignment.Center );
		Columns.Add( "忍耐", -2, HorizontalAlignment.Center );
		Columns.Add( "打", -2, HorizontalAlignment.Center );
		Columns.Add( "投", -2, HorizontalAlignment.Center );
		Columns.Add( "極", -2, HorizontalAlignment.Center );

		update();
	}

	public void update(){
		// Reallocated so the array matches the current fighter count.
		list = new int[Fighter.data.len];
		this.listLen = 0;

		// 選手リストを作る
		for( int i=0; i < Fighter.data.len; i++ ){
			Fighter fighter = Fighter.data[i];
			if( fighter == null ){
				continue;
			}

			// A null team lists every fighter; otherwise the list keeps only fighters whose team
			// field equals the team's id.
			if( (this.team == null) ||
				(this.team != null && this.team.id == fighter.team) ){
				this.list[this.listLen++] = i;
			}
		}

		this.sort();

		Items.Clear();
		// The view is disabled while rows are re-added. A progress bar docked at the bottom counts
		// the rows done and is disposed when the fill ends.
		this.Enabled = false;


		ProgressBar bar;
		this.Controls.Add( bar = new ProgressBar() );
		bar.Dock = DockStyle.Bottom;
		bar.Maximum = this.listLen;
		// 選手を一人づつ追加。進捗バーを更新する。
		for( int i=0; i < this.listLen; i++ ){

			Fighter fighter = Fighter.data[this.list[i]];
			// The rate is shown with two decimals built from integer parts. A rate of 0.756 gives
			// r=75, then 0, 7 and 5, so "0.75"; any further digits are cut, not rounded.
			int r = (int)(fighter.getRate() * 100.0f);
			string rStr = (r / 100) + "." + (r % 100 / 10) + (r % 10);

			Items.Add( new ListViewItem( new string[] {
				fighter.getFullName(),
				fighter.career,
				Fighter.data[this.list[i]].getStatusString(),
				Util.statusToString(fighter.popularity),
				fighter.from,
				(0 <= fighter.team) ? Team.data[fighter.team].name : "",
				(0 <= fighter.team) ?
					((Team.data[fighter.team].master==fighter.id) ? "マスター" : "所属選手") :
					"フリー選手",
				Fighter.styleToString( fighter.style ),
				Util.toStr(fighter.salary) + "円",
				Fighter.sexToString( fighter.sex ),
				fighter.age.ToString(),
				((int)fighter.height).ToString(),
				((int)fighter.getWeight()).ToString(),
				fighter.win.ToString(),
				fighter.loss.ToString(),
				fighter.draw.ToString(),
				fighter.successiveWin.ToString(),
				rStr,
				Util.statusToString(fighter.getPower()),
				Util.statusToString(fighter.getSpeed()),
				Util.statusToString(fighter.getStamina()),
				Util.statusToString(fighter.getFight()),
				Util.statusToString(fighter.getPatience()),
				Util.statusToString(fighter.status[(int)Fighter.enumStatus.strike]),
				Util.statusToString(fighter.status[(int)Fighter.enumStatus.tackle]),
				Util.statusToString(fighter.status[(int)Fighter.enumStatus.grapple]),
			} ) );

			bar.Value++;
		}
		bar.Dispose();

		this.Enabled = true;
	}

	// ソートする
	void sort(){ this.sort(this.prevClickColumn); }
	/// <summary>
	/// Bubble sort over list: passes repeat until one makes no swap. A pair swaps only when the
	/// first entry strictly belongs after the second, so equal values keep their order and the loop
	/// ends. Most numeric columns put the largest value first; status, team, from, style and sex
	/// put the smallest first.
	/// </summary>
	void sort( int _column ){
		// 要素数が一つ以下なら終了
		if( this.listLen < 2 ){
			return;
		}

		// カラムが未定義なら、名前で
		if( _column < 0 ){
			_column = 0;
		}

		bool sorted;
		do{
			sorted = false;
			for( int i=0; i < this.listLen-1; i++ ){
				Fighter[] fighter = new Fighter[2];
				// With reverse set the pair is read in swapped order, which flips every comparison
				// below and so the direction of the whole column.
				fighter[0] = this.reverse[_column] ? Fighter.data[this.list[i+1]] : Fighter.data[this.list[i]];
				fighter[1] = this.reverse[_column] ? Fighter.data[this.list[i]] : Fighter.data[this.list[i+1]];

				bool sort = false;

				switch( (enumColumn)_column ){
					case ListViewFighterList.enumColumn.name:{
						// The name column orders by getRank, highest first, not by name.
						if( fighter[0].getRank()+float.Epsilon < fighter[1].getRank() ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.comment:{
						// Fighters with a career text come before those without; within each group
						// the order is unchanged.
						if( fighter[0].career == "" && fighter[1].career != "" ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.status:{
						// Least wounded first; equal wounds fall back to least tired first.
						if( fighter[1].wound+float.Epsilon < fighter[0].wound ){
							sort = true;
						}else if( Math.Abs( fighter[0].wound - fighter[1].wound ) < float.Epsilon &&
								fighter[1].tired+float.Epsilon < fighter[0].tired ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.popularity:{
						if( fighter[0].popularity+float.Epsilon < fighter[1].popularity ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.team:{
						// Smallest team id first, so free fighters, whose team is negative, lead.
						if( fighter[1].team < fighter[0].team ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.from:{
						// Japan, USA, Brazil, Russia, then all other places, each group keeping
						// its current order.
						ArrayList country = new ArrayList();
						for( int j=0; j < 2; j++ ){
							switch( fighter[j].from ){
								case "日本":		country.Add(0);	break;
								case "アメリカ":	country.Add(1);	break;
								case "ブラジル":	country.Add(2);	break;
								case "ロシア":		country.Add(3);	break;
								default:			country.Add(4);	break;
							}
						}
						if( (int)country[1] < (int)country[0] ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.post:{
						// 役職
						ArrayList posts = new ArrayList();
						for( int j=0; j < 2; j++ ){
							if( 0 <= fighter[j].team ){
								if( Team.data[fighter[j].team].master == fighter[j].id ){
									posts.Add(	2 );
								}else{
									posts.Add(	1 );
								}
							}else{
								posts.Add(	0 );
							}
						}
						if( (int)posts[0] < (int)posts[1] ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.style:{
						if( (int)fighter[1].style < (int)fighter[0].style ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.salary:{
						if( fighter[0].salary < fighter[1].salary ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.sex:{
						if( (int)fighter[1].sex < (int)fighter[0].sex ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.age:{
						if( fighter[0].age < fighter[1].age ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.height:{
						if( fighter[0].height+float.Epsilon < fighter[1].height ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.weight:{
						if( fighter[0].getWeight()+float.Epsilon < fighter[1].getWeight() ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.win:{
						if( fighter[0].win < fighter[1].win ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.loss:{
						if( fighter[0].loss < fighter[1].loss ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.draw:{
						if( fighter[0].draw < fighter[1].draw ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.successiveWin:{
						if( fighter[0].successiveWin < fighter[1].successiveWin ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.rate:{
						if( fighter[0].getRate()+float.Epsilon < fighter[1].getRate() ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.power:{
						if( fighter[0].getPower()+float.Epsilon < fighter[1].getPower() ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.speed:{
						if( fighter[0].getSpeed()+float.Epsilon < fighter[1].getSpeed() ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.stamina:{
						if( fighter[0].getStamina()+float.Epsilon < fighter[1].getStamina() ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.fight:{
						if( fighter[0].getFight()+float.Epsilon < fighter[1].getFight() ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.patience:{
						if( fighter[0].getPatience()+float.Epsilon < fighter[1].getPatience() ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.strike:{
						if( fighter[0].status[(int)Fighter.enumStatus.strike]+float.Epsilon < fighter[1].status[(int)Fighter.enumStatus.strike] ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.tackle:{
						if( fighter[0].status[(int)Fighter.enumStatus.tackle]+float.Epsilon < fighter[1].status[(int)Fighter.enumStatus.tackle] ){
							sort = true;
						}
						break;
					}

					case ListViewFighterList.enumColumn.grapple:{
						if( fighter[0].status[(int)Fighter.enumStatus.grapple]+float.Epsilon < fighter[1].status[(int)Fighter.enumStatus.grapple] ){
							sort = true;
						}
						break;
					}
				}

				if( sort ){
					int p = this.list[i];
					this.list[i] = this.list[i+1];
					this.list[i+1] = p;
					sorted = true;
				}
			}

		}while( sorted );
	}

	/// <summary>
	/// Clicking the current column again flips its direction; clicking a different column reuses
	/// that column's stored direction unchanged.
	/// </summary>
	void columnClick( object _o, ColumnClickEventArgs _e ){
		if( _e.Column == this.prevClickColumn ){
			this.reverse[_e.Column] = !this.reverse[_e.Column];
		}
		this.prevClickColumn = _e.Column;

		this.update();
	}
}
