/*
 * Runs the title menu in a loop and, for each started game, repeats a weekly simulation until the
 * player quits or goes bankrupt. Each week every team slot acts once in a shuffled order: empty
 * slots may be founded, the player's slot hands control to the main window, and CPU teams go to
 * AI.manage. The week then trains fighters, runs events, deducts monthly salaries, removes
 * bankrupt or empty CPU teams, and advances the calendar. At the start of each year, fighters age,
 * may retire, and get new salaries. All state is shared through static fields of App, Team,
 * Fighter and Event, and gameEnd sends control back to the title screen.
 */
using System;
using System.Windows.Forms;

// プログラムのエントリポイント
public class Game {
	public const int version = 20111103;
	public static FormMain formMain; // メインウィンドウ

	// バージョン情報
	public static void about() {
		MessageBox.Show(
			"格闘技団体シミュレータ\n" +
			"\nVersion: " + version + "\n" +
			"\n(C)2005 privevan",
			"格闘技団体シミュレータ のバージョン情報", MessageBoxButtons.OK, MessageBoxIcon.Information
		);
	}

	/// シミュレーション
	[STAThread]
	private static void Main() {
		App.checkPrductKey();
		// Any title result other than OK leaves the program.
		while (new FormTitle().ShowDialog() == DialogResult.OK) {
			switch (FormTitle.command) {
				case FormTitle.commandType.newGame: // 初めから
					App.clear();

					TabPageLog.writeLine(Util.getCalenderString());

					// Calls addRand until it returns a negative value, filling the initial fighter
					// pool.
					while (0 <= FighterGenerator.addRand())
						;
					break;

				case FormTitle.commandType.openGame: // 続きから
					break;

				case FormTitle.commandType.exitGame: // 終了
					// Skips the weekly cycle and shows the title screen again.
					continue;

				default:
					continue;
			}

			/// 試合サイクルのメインループ
			bool gameEnd = false;
			for (;;) {
				// A negative turn marks the start of a week, so a new order is built by swapping
				// each position with a random one; for three teams, [0,1,2] might become [2,0,1].
				if (Team.turn < 0) {
					Team.turnOrder = new int[Team.data.len];
					for (var i = 0; i < Team.data.len; i++)
						Team.turnOrder[i] = i;
					for (var i = 0; i < Team.data.len; i++) {
						var temp = Team.turnOrder[i];
						int r = App.rand.Next(Team.data.len);
						Team.turnOrder[i] = Team.turnOrder[r];
						Team.turnOrder[r] = temp;
					}

					Team.turn = 0;
				}

				// Resumes from the current Team.turn rather than from zero.
				while (Team.turn < Team.turnOrder.Length) {
					var team = Team.data[Team.turnOrder[Team.turn]];
					/// 旗揚げ
					/// 空きチームが回ってきたとき、CPUはここで選手のなかからチームを旗揚げする。
					/// プレイヤーはここでチームを選択する。
					if (team == null) {
						if (Team.turnOrder[Team.turn] == App.playerTeam) {
							team = Team.data[App.playerTeam] = new Team(App.playerTeam);

							// Cancelling the player's master selection ends the game.
							if (new FormSelectMaster(team).ShowDialog() != DialogResult.OK) {
								gameEnd = true;
								break;
							}
						} else {
							// Collects free fighters (team < 0) and bubble-sorts them by
							// descending popularity, so the most popular one founds the team;
							// popularities 30, 80, 50 sort to 80, 50, 30. With no free fighters,
							// the slot stays empty.
							int[] indexFighterSort = new int[Fighter.data.len];
							int count = 0;
							for (int i = 0; i < Fighter.data.len; i++) {
								Fighter f = Fighter.data[i];
								if (f != null && f.team < 0)
									indexFighterSort[count++] = i;
							}

							if (0 < count) {
								for (bool swapped;;) {
									swapped = false;
									for (int i = 0; i < count - 1; i++) {
										if (Fighter.data[indexFighterSort[i]].popularity < Fighter.data[indexFighterSort[i + 1]].popularity) {
											int t = indexFighterSort[i];
											indexFighterSort[i] = indexFighterSort[i + 1];
											indexFighterSort[i + 1] = t;
											swapped = true;
										}
									}
									if (!swapped)
										break;
								}

								team = Team.data[Team.turnOrder[Team.turn]] = new Team(Team.turnOrder[Team.turn]);
								team.master = indexFighterSort[0];
								team.name = Team.getRandName(Fighter.data[team.master]);
								Fighter.data[team.master].team = team.id;
							}
						}

						if (team != null) {
							// Starting funds are ten times the master's salary, computed as long;
							// a salary of 500 gives 5000.
							team.money = Fighter.data[team.master].salary * 10L;
							TabPageLog.writeLine(Fighter.data[team.master].getFullName() + " が " + team.name + " を立ち上げました。");
						}
					}

					if (team != null) {
						if (0 < team.getFighterCount()) {
							// The master has left or vanished, so a new one is chosen: by dialog
							// for the player, by getNewMaster for CPU teams.
							if (Fighter.data[team.master] == null || Fighter.data[team.master].team != team.id) {
								if (team.id == App.playerTeam)
									new FormSelectMaster(team).ShowDialog();
								else
									team.master = team.getNewMaster();

								TabPageLog.writeLine(Fighter.data[team.master].getFullName() + " が " + team.name + " のマスターになりました。");
							}
						}


						if (team.id == App.playerTeam) {
							if (formMain == null)
								(formMain = new FormMain()).Show();

							FormMain.performReset();
							FormMain.update();
							PanelCalenderMoney.update();
							formMain.Enabled = true;
							// Pumps window messages until the main form disables itself to end the
							// turn; a null formMain means the window was closed.
							while (formMain.Enabled) {
								Application.DoEvents();
								if (formMain == null) {
									gameEnd = true;
									break;
								}
							}
							if (gameEnd)
								break;
						} else // CPU
							AI.manage(team);
					}

					FormMain.performStep();
					++Team.turn;
				}
				if (gameEnd)
					break;
				// Forces a reshuffle at the start of the next week.
				Team.turn = -1;

				{
					for (int i = 0; i < Fighter.data.len; i++) {
						var f = Fighter.data[i];
						if (f != null) {
							// A wound at or above woundBorder, or tiredness of 100 or more, forces
							// rest; once both reach zero, normal training resumes.
							if (Fighter.woundBorder <= f.wound || 100 <= f.tired)
								f.traning = Traning.enumType.rest;
							f.doTraning();
							if (f.tired == 0 && f.wound == 0 && f.traning == Traning.enumType.rest) {
								f.traning = Traning.enumType.normal;
							}

							FormMain.performStep();
						}
					}
				}
				{
					for (int i = 0; i < Event.data.len; i++) {
						if (Event.data[i] != null) {
							bool watchFlag = false;

							bool teamPlayer = false;
							for (int j = 0; j < Event.cardMaxLen; j++) {
								// Negative card entries are empty slots; the event counts as the
								// player's if either fighter on any filled card belongs to the
								// player's team.
								if (0 <= Event.data[i].card[j, 0] && 0 <= Event.data[i].card[j, 1]) {
									if (Fighter.data[Event.data[i].card[j, 0]].team == App.playerTeam ||
										Fighter.data[Event.data[i].card[j, 1]].team == App.playerTeam
									) {
										teamPlayer = true;
										break;
									}
								}
							}

							// With no watching, nothing is shown; with playerOnly, only events
							// involving the player's fighters prompt; otherwise every event
							// prompts.
							if (Option.watch == Option.enumWatch.none) {
								watchFlag = false;
							} else if (Option.watch == Option.enumWatch.playerOnly && !teamPlayer) {
								watchFlag = false;
							} else {
								switch (MessageBox.Show(
									Event.data[i].getName() + " が始まります。\n観戦しますか？",
									"格闘技団体シミュレータ", MessageBoxButtons.YesNo, MessageBoxIcon.Question
								)) {
									case DialogResult.Yes:
										watchFlag = true;
										break;
									case DialogResult.No:
										watchFlag = false;
										break;
								}
							}

							if (watchFlag) {
								if (new FormEventCard(Event.data[i]).ShowDialog() != DialogResult.OK) {
									// Closing the watch dialog without OK aborts the main window
									// and ends the game.
									formMain.DialogResult = DialogResult.Abort;
									formMain.Close();
									gameEnd = true;
									break;
								}

								Event.end(i);
							} else {
								// Unwatched events are simulated match by match until getNextCard
								// returns a negative value.
								for (;;) {
									Match.reset(i);
									for (;;) {
										Match.update();
										if (Match.getEnd())
											break;
									}

									if (Event.getNextCard(i) < 0)
										break;
								}

								Event.end(i);
							}
						}
					}
				}
				if (gameEnd)
					break;
				// Week 4 is the last week of a month, so salaries are deducted once per month,
				// before the bankruptcy check.
				if (App.week == 4) {
					for (int i = 0; i < Team.data.len; i++) {
						var t = Team.data[i];
						if (t != null) {
							t.money -= t.getMonthSalary();
							FormMain.performStep();
						}
					}
				}
				{
					for (int i = 0; i < Team.data.len; i++) {
						if (Team.data[i] != null) {
							// Negative funds mean bankruptcy: the player's game ends, while a CPU
							// team is removed and its fighters become free (team -1).
							if (Team.data[i].money < 0) {
								TabPageLog.writeLine(Team.data[i].name + " が破産しました。");

								if (i == App.playerTeam) {
									MessageBox.Show(
										Team.data[App.playerTeam].name + " が破産しました。",
										"格闘技団体シミュレータ", MessageBoxButtons.OK, MessageBoxIcon.Information
									);
									gameEnd = true;
									break;
								} else {
									Team.data[i] = null;
									for (int j = 0; j < Fighter.data.len; j++) {
										if (Fighter.data[j] != null && Fighter.data[j].team == i) {
											Fighter.data[j].team = -1;
											TabPageLog.writeLine(Fighter.data[j].getFullName() + " がフリーになりました。");
										}
									}
								}
							}

							FormMain.performStep();
						}
					}
				}
				if (gameEnd)
					break;


				// A month has four weeks and a year twelve months; week 4 of month 12 rolls over
				// to week 1, month 1 of the next year.
				if (++App.week > 4) {
					++App.month;
					App.week = 1;
				}
				if (12 < App.month) {
					++App.year;
					App.month = 1;
				}

				TabPageLog.writeLine("");
				TabPageLog.writeLine(Util.getCalenderString());
				{
					for (int i = 0; i < Team.data.len; i++) {
						Team t = Team.data[i];
						if (t == null)
							continue;
	
						t.scout = false;

						// CPU teams left without fighters are dissolved, but the player's team is
						// kept even when empty.
						if (t.getFighterCount() <= 0) {
							if (i != App.playerTeam) {
								TabPageLog.writeLine(t.name + " が解散しました。");
								Team.data[i] = null;
							}
						} else if (t.master < 0) {
							if (i == App.playerTeam)
								new FormSelectMaster(t).ShowDialog();
							else
								t.master = t.getNewMaster();

							// The message is logged only if a master was actually chosen.
							if (0 <= t.master)
								TabPageLog.writeLine(t.name + " の新しいマスターに " + Fighter.data[t.master].getFullName() + " が就任しました。");
						}

						FormMain.performStep();
					}
				}

				if (App.week == 1 && App.month == 1) {
					for (int i = 0; i < Fighter.data.len; i++) {
						var f = Fighter.data[i];
						if (f != null) {
							++f.age;

							// The retirement chance is (age − 0.6·popularity)/60; at age 35 with
							// popularity 50, that is 5 in 60, and at age 20 it never happens.
							if (App.rand.Next(60) < (f.age - f.popularity * 0.6f)) {
								string teamName;
								if (0 <= f.team)
									teamName = Team.data[f.team].name;
								else
									teamName = "無所属";

								TabPageLog.writeLine(
									teamName + " の " + f.getFullName() + " が引退しました。"
								);
								Fighter.data[i] = null;
							} else {
								f.salary = f.getNewSalary();
							}
						}
					}

					TabPageLog.writeLine("選手の年俸を更改しました。");
					// Refills the fighter pool after retirements.
					while (0 <= FighterGenerator.addRand())
						;
				}
				 
				Record.update();
			}
		} // FormTitle
	}
}
