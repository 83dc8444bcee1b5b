/*
 * Saves and loads the whole scenario as one binary file through BinaryWriter and BinaryReader. The
 * parameterless save() and open() pick a path with a dialog and hand it to the overloads. Those
 * write or read, in order, a header string, a format version, the calendar, the turn order, teams,
 * fighters, events, records, the watch option and the log text. The reader must consume fields in
 * exactly the order and types the writer produced, so a field added to one method needs the same
 * place in the other. On success both keep the file's path and bare name for later dialogs.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;  //デバッグ用using(Debug.WriteLine()できる)

class File {
	/// <summary>
	/// Format version written after the header; open rejects any file whose stored value differs,
	/// so changing it makes existing saves unreadable.
	/// </summary>
	const int version = 20110810;
	public static string name = "";
	public static string fullName = "";
	public const string ext = "kds";
	public const string defaultName = "無題." + ext;
	static string filter = "save files (*." + ext + ")|*." + ext + "|All files (*.*)|*.*";

	static void message(Exception e) {
		MessageBox.Show(e.Message, "セーブデータ読み込みエラー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
	}

	public static bool save() {
		// Resets the working directory so the dialog starts in the program's folder.
		Directory.SetCurrentDirectory(Application.StartupPath);
		var dialog = new SaveFileDialog();
		dialog.InitialDirectory = Directory.GetCurrentDirectory();
		dialog.Filter = filter;
		// An empty name means nothing has been saved or opened yet, so the default file name is
		// offered.
		if(name == "") {
			dialog.FileName = defaultName;
		} else {
			dialog.FileName = name;
		}
		if(dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) {
			return false;
		}
		return save(dialog.FileName);
	}
	public static bool save(string _fileName) {
		try {
            using (var writer = new BinaryWriter(new FileStream(_fileName, FileMode.Create))) {
				writer.Write("格闘技団体シミュレータ");
				writer.Write(version);//セーブデータのバージョンを記録

				writer.Write(App.year);
				writer.Write(App.month);
				writer.Write(App.week);
				writer.Write(App.playerTeam);

				// Arrays and tables are stored with a leading count so the reader can size its
				// loops.
				writer.Write(Team.turnOrder.Length);
				for(var i=0; i<Team.turnOrder.Length; i++) {
					writer.Write(Team.turnOrder[i]);
				}
				writer.Write(Team.turn);

				// Only occupied slots are written, each preceded by its slot index; open reads
				// exactly count entries, so count must match the non-null slots written here.
				writer.Write(Team.data.count);
				for(var i=0; i<Team.data.len; i++) {
					if(Team.data[i] != null) {
						writer.Write(i);
						writer.Write(Team.data[i].name);
						writer.Write(Team.data[i].money);
						writer.Write(Team.data[i].master);
						writer.Write(Team.data[i].win);
						writer.Write(Team.data[i].loss);
						writer.Write(Team.data[i].draw);
						writer.Write(Team.data[i].scout);
					}
				}

				writer.Write(Fighter.data.count);
				for(var i=0; i<Fighter.data.len; i++) {
					var fighter = Fighter.data[i];
					if(fighter != null) {
						// Fighters store their own id rather than the loop index, and open uses it
						// as the slot to fill.
						writer.Write(fighter.id);
						writer.Write(fighter.firstName);
						writer.Write(fighter.familyName);
						writer.Write(fighter.career);
						writer.Write(fighter.from);
						writer.Write(fighter.team);
						writer.Write((int)fighter.style);
						writer.Write(fighter.salary);
						writer.Write((int)fighter.sex);
						writer.Write(fighter.age);
						writer.Write(fighter.height);
						writer.Write(fighter.win);
						writer.Write(fighter.loss);
						writer.Write(fighter.draw);
						writer.Write(fighter.successiveWin);
						// Each status is written as a current/max pair in enum order, stopping
						// before the len member.
						for(int j=0; j<(int)Fighter.enumStatus.len; j++) {
							writer.Write(fighter.status[j]);
							writer.Write(fighter.statusMax[j]);
						}
						writer.Write(fighter.tired);
						writer.Write(fighter.wound);
						writer.Write(fighter.popularity);
						writer.Write((int)fighter.traning);
						writer.Write(fighter.traningComment);
					}
				}

				writer.Write(Event.data.count);
				for(var i=0; i<Event.data.len; i++) {
					var e = Event.data[i];
					if(e != null) {
						writer.Write(i);
						// Every event writes all cardMaxLen card rows, used or not: two fighter
						// ids with their results, then the row's detail text.
						for(var j=0; j<Event.cardMaxLen; j++) {
							for(var k=0; k<2; k++) {
								writer.Write(e.card[j, k]);
								writer.Write((int)e.result[j, k]);
							}
							writer.Write(e.detail[j]);
						}
						writer.Write((int)e.type);
						writer.Write(e.team[0]);
						writer.Write(e.team[1]);
						writer.Write((int)e.place);
						writer.Write((int)e.fee);
					}
				}
                // Records have no count; open reads exactly Record.data.len entries, so the table
                // length must be the same when loading.
                for (var i = 0; i < Record.data.len; i++) {
                    var record = Record.data[i];
                    writer.Write(record.title);
                    writer.Write(record.year);
                    writer.Write(record.holder);
                    writer.Write(record.record);
                }

				writer.Write((int)Option.watch);

				writer.Write(TabPageLog.readToEnd());

				fullName = _fileName;
				// Keeps only the text after the last backslash, e.g. dir\a.kds becomes a.kds; with
				// no backslash LastIndexOf gives -1 and the whole path is kept.
				name = _fileName.Remove(0, _fileName.LastIndexOf(@"\")+1);
				MessageBox.Show("セーブしました。", name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return true;
			}
		} catch(Exception ex) {
			message(ex);
			return false;
		}
	}
	public static bool open() {
		Directory.SetCurrentDirectory(Application.StartupPath);
		var dialog = new OpenFileDialog();
		dialog.InitialDirectory = Directory.GetCurrentDirectory();
		dialog.Filter = filter;
		if(dialog.ShowDialog() != DialogResult.OK) {
			return false;
		}
		return open(dialog.FileName);
	}
	public static bool open(string _fileName) {
		try {
            using (var reader = new BinaryReader(new FileStream(_fileName, FileMode.Open))) {
				// Header and version are checked first; a mismatch throws, which the catch turns
				// into a message and a false result.
				if(reader.ReadString() != "格闘技団体シミュレータ") {
					throw new Exception("格闘技団体シミュレータ のセーブデータではありません！");
				}
				if(reader.ReadInt32() != version) {
					throw new Exception("申し訳ありませんが、バージョンが違うので読み込めません！");
				}

				App.year = reader.ReadInt32();
				App.month = reader.ReadInt32();
				App.week = reader.ReadInt32();
				App.playerTeam = reader.ReadInt32();

				Team.turnOrder = new int[reader.ReadInt32()];
				for(var i=0; i<Team.turnOrder.Length; i++) {
					Team.turnOrder[i] = reader.ReadInt32();
				}
				Team.turn = reader.ReadInt32();

				// Each table is cleared before refilling, so slots absent from the file end up
				// empty.
				Team.data.clear();
				var teamCount = reader.ReadInt32();
				for(var i=0; i<teamCount; i++) {
					var id = reader.ReadInt32();
					// Arguments are evaluated left to right, matching the write order name, money,
					// master, win, loss, draw, scout.
					Team.data[id] = new Team(id, reader.ReadString(), reader.ReadInt64(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32(), reader.ReadBoolean());
				}

				Fighter.data.clear();
				var fighterCount = reader.ReadInt32();
				for(var i=0; i<fighterCount; i++) {
					var id = reader.ReadInt32();
					var fighter = Fighter.data[id] = new Fighter(id);
					fighter.firstName = reader.ReadString();
					fighter.familyName = reader.ReadString();
					fighter.career = reader.ReadString();
					fighter.from = reader.ReadString();
					fighter.team = reader.ReadInt32();
					fighter.style = (Fighter.enumStyle)reader.ReadInt32();
					fighter.salary = reader.ReadInt64();
					fighter.sex = (Fighter.enumSex)reader.ReadInt32();
					fighter.age = reader.ReadInt32();
					fighter.height = reader.ReadSingle();
					fighter.win = reader.ReadInt32();
					fighter.loss = reader.ReadInt32();
					fighter.draw = reader.ReadInt32();
					fighter.successiveWin = reader.ReadInt32();
					for(var status=0; status<(int)Fighter.enumStatus.len; status++) {
						fighter.status[status] = reader.ReadSingle();
						fighter.statusMax[status] = reader.ReadSingle();
					}
					fighter.tired = reader.ReadSingle();
					fighter.wound = reader.ReadSingle();
					fighter.popularity = reader.ReadSingle();
					fighter.traning = (Traning.enumType)reader.ReadInt32();
					fighter.traningComment = reader.ReadString();
				}

				Event.data.clear();
				var eventCount = reader.ReadInt32();
				for(var i=0; i<eventCount; i++) {
					var id = reader.ReadInt32();
					var e = Event.data[id] = new Event(id);
					for(var j=0; j<Event.cardMaxLen; j++) {
						for(var k=0; k<2; k++) {
							e.card[j, k] = reader.ReadInt32();
							e.result[j, k] = (Event.enumResult)reader.ReadInt32();
						}
						e.detail[j] = reader.ReadString();
					}
					e.type = (Event.enumType)reader.ReadInt32();
					// The two team ids are read in the order they were written, the first into
					// element 0.
					e.team = new int[]{
						reader.ReadInt32(),
						reader.ReadInt32()
					};
					e.place = (Place.enumType)reader.ReadInt32();
					e.fee = (Fee.enumType)reader.ReadInt32();
				}
                Record.data.reset();
                for (var i = 0; i < Record.data.len; i++) {
                    Record.data[i] = new Record(
                        reader.ReadString(),
                        reader.ReadInt32(),
                        reader.ReadString(),
                        reader.ReadInt32()
                    );
                }

				// Constructing an Option only assigns the static watch value; the instance itself
				// is discarded.
				new Option((Option.enumWatch)reader.ReadInt32());

				// The log is cleared first so the loaded text is not added after the current log.
				TabPageLog.clear();
				TabPageLog.write(reader.ReadString());

				fullName = _fileName;
				name = _fileName.Remove(0, _fileName.LastIndexOf(@"\")+1);
				MessageBox.Show(name + " を読み込みました。", "セーブデータ読み込み成功", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return true;
			}
		} catch(Exception ex) {
			message(ex);
			return false;
		}
	}
}
