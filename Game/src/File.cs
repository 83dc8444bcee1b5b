/*
 * Saves and loads the whole game state as one binary file. save writes, in a fixed order, a
 * signature string, the version, the App calendar and player team, the turn order, each non-null
 * Team, Fighter and Event with its id, every Record, the watch option and the log text. open reads
 * exactly the same sequence back, so a field added to one must be added to the other at the same
 * position with the same type. The parameterless overloads show a file dialog and pass the chosen
 * path on; any exception is shown as a message and reported as false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using System.Windows.Forms;


/// <summary>
/// セーブデータファイルを扱う
/// </summary>
class File
{
    /// <summary>
    /// Written right after the signature; open rejects any file whose number differs, with no
    /// conversion of older layouts.
    /// </summary>
    private const int version = 20110810;

    /// <summary>
    /// Holds only the file name part of the last saved or loaded path; empty means nothing has been
    /// saved or loaded yet, so save() offers defaultName.
    /// </summary>
    public static string name = "";
    public static string fullName = "";

    public const string ext = "kds";
    /// <summary>
    /// string.Format puts ext into both placeholders, so the first filter entry matches files with
    /// the .kds extension.
    /// </summary>
    private static string filter = string.Format("save files (*.{0})|*.{0}|All files (*.*)|*.*", ext);
    public const string defaultName = "無題.kds";

    /// <summary>
    /// エラーメッセージを表示
    /// </summary>
    /// <param name="e"></param>
    private static void message(Exception e)
    {
        MessageBox.Show(e.Message,
            "セーブデータ読み込みエラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    /// <summary>
    /// ゲームデータをファイルに保存
    /// </summary>
    public static bool save()
    {
        // カレントDirを戻す
        Directory.SetCurrentDirectory(Application.StartupPath);

        // The dialog starts in the startup directory, because the current directory is reset to it
        // just above.
        SaveFileDialog dialog = new SaveFileDialog();
        dialog.InitialDirectory = Directory.GetCurrentDirectory();
        dialog.Filter = filter;
        if (name == "")
        {
            dialog.FileName = defaultName;
        }
        else
        {
            dialog.FileName = name;
        }

        // Cancelling returns false without touching any file.
        if (dialog.ShowDialog() != DialogResult.OK)
        {
            return false;
        }
        return save(dialog.FileName);
    }

    /// <summary>
    /// ファイルにセーブ
    /// </summary>
    /// <param name="_fileName">保存先のファイル名</param>
    public static bool save(string _fileName)
    {
        try
        {
            // FileMode.Create truncates an existing file. The using block closes the writer and
            // stream even when an exception leaves the method.
            using (BinaryWriter fout = new BinaryWriter(new FileStream(_fileName, FileMode.Create)))
            {
                // BinaryWriter writes strings length-prefixed, which is what ReadString in open
                // expects.
                fout.Write("格闘技団体シミュレータ");
                fout.Write(version);

                // App
                {
                    fout.Write(App.year);
                    fout.Write(App.month);
                    fout.Write(App.week);
                    fout.Write(App.playerTeam);

                    // Team.turnOrder
                    {
                        fout.Write(Team.turnOrder.Length);
                        for (int i = 0; i < Team.turnOrder.Length; i++)
                        {
                            fout.Write(Team.turnOrder[i]);
                        }
                        fout.Write(Team.turn);
                    }
                }

                // Team
                {
                    // The count is written first, then each non-null slot as index plus fields.
                    // open reads exactly that many entries, so count must equal the number of
                    // non-null slots.
                    fout.Write(Team.data.count);
                    for (int i = 0; i < Team.data.len; i++)
                    {
                        if (Team.data[i] != null)
                        {
                            fout.Write(i);
                            fout.Write(Team.data[i].name);
                            // open reads these back as Int64, four Int32 values and a Boolean, so
                            // the field types must keep matching that order.
                            fout.Write(Team.data[i].money);
                            fout.Write(Team.data[i].master);
                            fout.Write(Team.data[i].win);
                            fout.Write(Team.data[i].loss);
                            fout.Write(Team.data[i].draw);
                            fout.Write(Team.data[i].scout);
                        }
                    }
                }

                // Fighter
                {
                    fout.Write(Fighter.data.count);
                    for (int i = 0; i < Fighter.data.len; i++)
                    {
                        Fighter fighter = Fighter.data[i];
                        if (fighter != null)
                        {
                            // The fighter's own id is written in place of the loop index, and open
                            // uses it as the slot, so id must equal the fighter's position in
                            // Fighter.data.
                            fout.Write(fighter.id);
                            fout.Write(fighter.firstName);
                            fout.Write(fighter.familyName);
                            fout.Write(fighter.career);
                            fout.Write(fighter.from);
                            fout.Write(fighter.team);
                            // Enums are stored as int and cast back on load.
                            fout.Write((int)fighter.style);
                            fout.Write(fighter.salary);
                            fout.Write((int)fighter.sex);
                            fout.Write(fighter.age);
                            fout.Write(fighter.height);
                            fout.Write(fighter.win);
                            fout.Write(fighter.loss);
                            fout.Write(fighter.draw);
                            fout.Write(fighter.successiveWin);
                            // Current and maximum values are interleaved per status. The number of
                            // statuses is not stored: both sides use enumStatus.len, so changing
                            // that enum changes the file layout.
                            for (int j = 0; j < (int)Fighter.enumStatus.len; j++)
                            {
                                fout.Write(fighter.status[j]);
                                fout.Write(fighter.statusMax[j]);
                            }
                            fout.Write(fighter.tired);
                            fout.Write(fighter.wound);
                            fout.Write(fighter.popularity);
                            fout.Write((int)fighter.traning);
                            fout.Write(fighter.traningComment);
                        }
                    }
                }

                // Event
                {
                    fout.Write(Event.data.count);
                    for (int i = 0; i < Event.data.len; i++)
                    {
                        Event e = Event.data[i];
                        if (e != null)
                        {
                            fout.Write(i);
                            // Every event writes all cardMaxLen rows with both sides, whether or
                            // not a row is used.
                            for (int j = 0; j < Event.cardMaxLen; j++)
                            {
                                for (int k = 0; k < 2; k++)
                                {
                                    fout.Write(e.card[j, k]);
                                    fout.Write((int)e.result[j, k]);
                                }
                                fout.Write(e.detail[j]);
                            }
                            fout.Write((int)e.type);
                            // Both team entries are written for every event, so each saved event
                            // needs a two-element team array.
                            fout.Write(e.team[0]);
                            fout.Write(e.team[1]);
                            fout.Write((int)e.place);
                            fout.Write((int)e.fee);
                        }
                    }
                }

                // Record
                {
                    // No count is stored for records; both save and open loop over
                    // Record.data.len.
                    for (int i = 0; i < Record.data.len; i++)
                    {
                        Record record = Record.data[i];
                        fout.Write(record.title);
                        fout.Write(record.year);
                        fout.Write(record.holder);
                        fout.Write(record.record);
                    }
                }

                // Option
                {
                    fout.Write((int)Option.watch);
                }

                // TabPage
                {
                    // The whole log text is stored as a single string.
                    fout.Write(TabPageLog.readToEnd());
                }

                fullName = _fileName;
                // Drops everything up to and including the last backslash: "C:\\a\\b.kds" gives
                // "b.kds". With no backslash, LastIndexOf returns -1, so 0 characters are removed.
                name = _fileName.Remove(0, _fileName.LastIndexOf("\\") + 1);
                MessageBox.Show("セーブしました。", name, MessageBoxButtons.OK, MessageBoxIcon.Information);

                return true;
            }
        }
        catch (Exception e)
        {
            // The file was already truncated on opening, so a failure partway leaves it partially
            // written.
            message(e);
            return false;
        }
    }

    /// <summary>
    /// ファイルを開く
    /// </summary>
    public static bool open()
    {
        // カレントDirを戻す
        Directory.SetCurrentDirectory(Application.StartupPath);

        OpenFileDialog dialog = new OpenFileDialog();
        dialog.InitialDirectory = Directory.GetCurrentDirectory();
        dialog.Filter = filter;
        if (dialog.ShowDialog() != DialogResult.OK)
        {
            return false;
        }
        return open(dialog.FileName);
    }

    /// <summary>
    /// 指定されたファイルからロード
    /// </summary>
    public static bool open(string _fileName)
    {
        try
        {
            // FileMode.Open throws when the file does not exist; the catch below reports it.
            using (BinaryReader fin = new BinaryReader(new FileStream(_fileName, FileMode.Open)))
            {
                // The signature and version are checked before any game state is touched; a
                // mismatch throws, and the message is shown by the catch.
                if (fin.ReadString() != "格闘技団体シミュレータ")
                {
                    throw new Exception("格闘技団体シミュレータ のセーブデータではありません！");
                }

                if (fin.ReadInt32() != version)
                {
                    throw new Exception("申し訳ありませんが、バージョンが違うので読み込めません！");
                }

                // App
                {
                    // From here on, values go straight into live static state. A failure in a
                    // later section leaves the earlier sections already replaced.
                    App.year = fin.ReadInt32();
                    App.month = fin.ReadInt32();
                    App.week = fin.ReadInt32();
                    App.playerTeam = fin.ReadInt32();

                    // Team.turnOrder
                    {
                        Team.turnOrder = new int[fin.ReadInt32()];
                        for (int i = 0; i < Team.turnOrder.Length; i++)
                        {
                            Team.turnOrder[i] = fin.ReadInt32();
                        }
                        Team.turn = fin.ReadInt32();
                    }
                }

                // Team
                {
                    // The table is cleared, then each stored entry is placed at its saved id.
                    Team.data.clear();
                    int len = fin.ReadInt32();
                    for (int i = 0; i < len; i++)
                    {
                        int id = fin.ReadInt32();
                        // C# evaluates arguments left to right, so the reads happen in save order:
                        // name, money, master, win, loss, draw, scout. The constructor's
                        // parameters must follow that order.
                        Team.data[id] = new Team(id, 
                            fin.ReadString(), fin.ReadInt64(),
                            fin.ReadInt32(), fin.ReadInt32(), fin.ReadInt32(), fin.ReadInt32(),
                            fin.ReadBoolean());
                    }
                }

                // Fighter
                {
                    Fighter.data.clear();
                    int len = fin.ReadInt32();
                    for (int i = 0; i < len; i++)
                    {
                        int id = fin.ReadInt32();
                        // The status loop below indexes status and statusMax directly, so the
                        // Fighter constructor must provide arrays of at least enumStatus.len.
                        Fighter fighter = Fighter.data[id] = new Fighter(id);

                        fighter.firstName = fin.ReadString();
                        fighter.familyName = fin.ReadString();
                        fighter.career = fin.ReadString();
                        fighter.from = fin.ReadString();

                        fighter.team = fin.ReadInt32();
                        fighter.style = (Fighter.enumStyle)fin.ReadInt32();
                        fighter.salary = fin.ReadInt64();

                        fighter.sex = (Fighter.enumSex)fin.ReadInt32();
                        fighter.age = fin.ReadInt32();
                        fighter.height = fin.ReadSingle();

                        fighter.win = fin.ReadInt32();
                        fighter.loss = fin.ReadInt32();
                        fighter.draw = fin.ReadInt32();
                        fighter.successiveWin = fin.ReadInt32();

                        for (int j = 0; j < (int)Fighter.enumStatus.len; j++)
                        {
                            fighter.status[j] = fin.ReadSingle();
                            fighter.statusMax[j] = fin.ReadSingle();
                        }

                        fighter.tired = fin.ReadSingle();
                        fighter.wound = fin.ReadSingle();
                        fighter.popularity = fin.ReadSingle();

                        fighter.traning = (Traning.enumType)fin.ReadInt32();
                        fighter.traningComment = fin.ReadString();
                    }
                }

                // Event
                {
                    Event.data.clear();
                    int len = fin.ReadInt32();
                    for (int i = 0; i < len; i++)
                    {
                        int id = fin.ReadInt32();
                        Event e = Event.data[id] = new Event(id);

                        for (int j = 0; j < Event.cardMaxLen; j++)
                        {
                            for (int k = 0; k < 2; k++)
                            {
                                e.card[j, k] = fin.ReadInt32();
                                e.result[j, k] = (Event.enumResult)fin.ReadInt32();
                            }
                            e.detail[j] = fin.ReadString();
                        }

                        e.type = (Event.enumType)fin.ReadInt32();
                        // Left-to-right evaluation keeps team[0] and team[1] in the order they
                        // were written.
                        e.team = new int[] { fin.ReadInt32(), fin.ReadInt32() };
                        e.place = (Place.enumType)fin.ReadInt32();
                        e.fee = (Fee.enumType)fin.ReadInt32();
                    }
                }

                // Record
                {
                    // The records are reset, then every slot is overwritten in order.
                    Record.data.reset();
                    for (int i = 0; i < Record.data.len; i++)
                    {
                        Record.data[i] = new Record(fin.ReadString(), fin.ReadInt32(), fin.ReadString(), fin.ReadInt32());
                    }
                }

                // Option
                {
                    // The created instance is not kept; loading the watch setting depends on what
                    // the Option constructor does with the value.
                    new Option((Option.enumWatch)fin.ReadInt32());
                }

                // TabPage
                {
                    // The log is cleared first so the saved text replaces it rather than being
                    // appended.
                    TabPageLog.clear();
                    TabPageLog.write(fin.ReadString());
                }

                fullName = _fileName;
                // The name is taken from the path the same way as in save.
                name = _fileName.Remove(0, _fileName.LastIndexOf("\\") + 1);
                MessageBox.Show(name + " を読み込みました。", "セーブデータ読み込み成功", MessageBoxButtons.OK, MessageBoxIcon.Information);

                return true;
            }
        }
        catch (Exception e)
        {
            message(e);
            return false;
        }
    }
}
