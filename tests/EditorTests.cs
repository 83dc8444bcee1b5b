/*
 * Drives the scenario editor's forms and file routines through the Edit assembly, aliased so that
 * its App, Fighter, File and Team do not clash with the game's classes of the same names. Each
 * test starts from a cleared editor with no player team and builds teams and fighters directly. It
 * then answers the dialogs in order with Dialogs and checks the stored data, the list text and the
 * files written into its own folder.
 */
extern alias Edit;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static Dialogs;
using EApp = Edit::App;
using EFighter = Edit::Fighter;
using EFile = Edit::File;
using ETeam = Edit::Team;

// The scenario editor's jobs, through its own classes as Edit.Main and its forms join them.
public class EditorTests : Scratch
{
    public EditorTests()
    {
        EApp.clear();
        EApp.playerTeam = -1;
    }

    /// <summary>
    /// Reads a private instance field by name, so a test can reach controls that a form keeps to
    /// itself.
    /// </summary>
    static T field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

    /// <summary>
    /// Stores a fighter straight into slot id with age 25, height 180, popularity 50 and statuses
    /// 10 to 17 with maximum 90, so status[5] is 15 in later checks.
    /// </summary>
    static EFighter fighter(int id, int team, string family)
    {
        var f = EFighter.data[id] = new EFighter(id);
        f.familyName = family;
        f.firstName = "太郎";
        f.from = "日本";
        f.age = 25;
        f.height = 180;
        f.team = team;
        f.popularity = 50;
        for (int i = 0; i < 8; i++)
        {
            f.status[i] = 10 + i;
            f.statusMax[i] = 90;
        }
        return f;
    }

    // Two teams with masters and a free fighter.
    static void scenario()
    {
        // Team 0 has fighters 0 and 1 with 0 as master, team 3 has fighter 2 as master, and
        // fighter 5 is free; team slots 1 and 2 stay empty.
        ETeam.data[0] = new ETeam(0, "東京ジム", 50000000, 0, 0, 0, 0, false);
        ETeam.data[3] = new ETeam(3, "大阪道場", 70000000, 2, 0, 0, 0, false);
        fighter(0, 0, "山田");
        fighter(1, 0, "川口").style = EFighter.enumStyle.judo;
        fighter(2, 3, "森");
        fighter(5, -1, "海野").sex = EFighter.enumSex.female;
    }

    /// <summary>
    /// The toolbar shows current over capacity, 16 teams and 512 fighters; the third menu's first
    /// item opens the version box, which OK answers.
    /// </summary>
    [Fact]
    public void Editor_starts_with_its_counts_and_a_hint_and_shows_its_version()
    {
        var form = new Edit::FormEdit();
        var bar = field<ToolBar>(form, "toolBar");
        Assert.Equal("団体 (0/16)", bar.Buttons[0].Text);
        Assert.Equal("選手 (0/512)", bar.Buttons[1].Text);
        Assert.Equal("団体を１つ以上作成して下さい！", field<StatusBar>(form, "statusBar").Text);
        using (var d = new Dialogs(Click("OK")))
        {
            form.Menu.MenuItems[2].MenuItems[0].PerformClick();
            Assert.Contains(d.Seen, s => s.Contains("Version: " + Edit::Edit.version));
        }
    }

    /// <summary>
    /// Adds a team after an empty name and non-numeric money are refused, with free fighter 4 as
    /// master. Reopening team 0 and spoiling its money must leave the stored 100000000, which the
    /// team list shows as 1億円.
    /// </summary>
    [Fact]
    public void Team_added_with_its_master_and_money_after_a_bad_name_and_bad_money_are_refused()
    {
        fighter(4, -1, "大山");
        // Answers are used strictly in order, and the last one closes the selector so that
        // ShowDialog returns.
        using (var d = new Dialogs(
            Do(f => Raise(f, "add", null, EventArgs.Empty)),
            Do(f => field<TextBox>(f, "textBoxName").Text = "", "OK"),
            Click("OK"), // 団体名を入力して下さい！
            Do(f => field<TextBox>(f, "textBoxMoney").Text = "百万"),
            Click("OK"), // 値が不正です！
            Click("変更"),
            DoubleClick((l, i) => ((Edit::ListViewFighterList)l).list[i] == 4),
            Do(f =>
            {
                field<TextBox>(f, "textBoxName").Text = "北海ジム";
                field<TextBox>(f, "textBoxMoney").Text = "100000000";
            }, "OK"),
            DoubleClick((l, i) => ((Edit::ListViewTeamList)l).list[i] == 0),
            Do(f => field<TextBox>(f, "textBoxMoney").Text += "a"),
            Click("OK"), // 値が不正です！ puts back the team's 1億
            Click("OK"),
            Do(f => f.Close())))
        {
            new Edit::FormEditTeamSelect().ShowDialog();
            Assert.Contains(d.Seen, s => s.Contains("団体名を入力して下さい"));
            Assert.Contains(d.Seen, s => s.Contains("値が不正です"));
            Assert.True(d.Done, string.Join("\n", d.Seen));
        }
        var team = ETeam.data[0];
        Assert.Equal(new object[] { "北海ジム", 100000000L, 4 }, new object[] { team.name, team.money, team.master });
        Assert.Equal(0, EFighter.data[4].team);
        using (var list = new Edit::ListViewTeamList())
            Assert.Equal("1億円", list.Items[0].SubItems[3].Text);
    }

    /// <summary>
    /// Fighter 2 already belongs to team 3 and is refused as master. Free fighter 5 is then picked
    /// and the new team is cancelled, so slot 1 stays empty, fighter 5 stays free and team 3 keeps
    /// its master.
    /// </summary>
    [Fact]
    public void Master_of_another_team_is_refused_and_a_cancelled_team_leaves_its_chosen_master_free()
    {
        scenario();
        using (var d = new Dialogs(
            Do(f => Raise(f, "add", null, EventArgs.Empty)),
            Click("変更"),
            DoubleClick((l, i) => ((Edit::ListViewFighterList)l).list[i] == 2),
            Click("OK"), // 森太郎 は他団体の所属選手です！
            DoubleClick((l, i) => ((Edit::ListViewFighterList)l).list[i] == 5),
            Click("キャンセル"),
            Do(f => f.Close())))
        {
            new Edit::FormEditTeamSelect().ShowDialog();
            Assert.Contains(d.Seen, s => s.Contains("森太郎 は他団体の所属選手です"));
            Assert.True(d.Done, string.Join("\n", d.Seen));
        }
        Assert.Null(ETeam.data[1]);
        Assert.Equal(-1, EFighter.data[5].team);
        Assert.Equal(3, EFighter.data[2].team);
        Assert.Equal(2, ETeam.data[3].master);
    }

    /// <summary>
    /// Deleting team 0 after Yes frees fighters 0 and 1 but leaves team 3's fighter alone, and team
    /// 3 becomes the list's first row.
    /// </summary>
    [Fact]
    public void Deleting_a_team_leaves_its_fighters_free()
    {
        scenario();
        using (var d = new Dialogs(
            Do(f =>
            {
                var list = All(f).OfType<Edit::ListViewTeamList>().First();
                // list maps rows to team ids, so team 0's row is found by its position in that
                // array.
                list.Items[Array.IndexOf(list.list, 0)].Selected = true;
                Raise(f, "delete", null, EventArgs.Empty);
            }),
            Click("Yes"),
            Click("OK"),
            Click("OK"),
            Do(f => f.Close())))
        {
            new Edit::FormEditTeamSelect().ShowDialog();
            Assert.True(d.Done, string.Join("\n", d.Seen));
        }
        Assert.Null(ETeam.data[0]);
        Assert.Equal(-1, EFighter.data[0].team);
        Assert.Equal(-1, EFighter.data[1].team);
        Assert.Equal(3, EFighter.data[2].team);
        Assert.Equal("大阪道場", new Edit::ListViewTeamList().Items[0].SubItems[0].Text);
    }

    /// <summary>
    /// Age index 14 is refused and index 19 gives age 19. The new fighter lands in slot 3, the
    /// lowest slot scenario leaves free, with the default names, team 3 from the team list and a
    /// positive salary.
    /// </summary>
    [Fact]
    public void Fighter_added_with_the_team_chosen_after_an_age_under_15_is_refused()
    {
        scenario();
        using (var d = new Dialogs(
            Do(f => Raise(f, "add", null, EventArgs.Empty)),
            Do(f => field<ComboBox>(f, "comboBoxAge").SelectedIndex = 14, "OK"),
            Click("OK"), // 年齢は15歳以上でなければなりません！
            Do(f => field<ComboBox>(f, "comboBoxAge").SelectedIndex = 19, "選択"),
            DoubleClick((l, i) => ((Edit::ListViewTeamList)l).list[i] == 3),
            Click("OK"),
            Do(f => f.Close())))
        {
            new Edit::FormEditFighterSelect().ShowDialog();
            Assert.Contains(d.Seen, s => s.Contains("年齢は15歳以上でなければなりません"));
            Assert.True(d.Done, string.Join("\n", d.Seen));
        }
        var added = EFighter.data[3];
        Assert.Equal(new object[] { "鈴木", "3郎", 19, 180f, 3 }, new object[] { added.familyName, added.firstName, added.age, added.height, added.team });
        Assert.True(0 < added.salary);
    }

    /// <summary>
    /// Saving, clearing and reopening must bring back both teams and all 4 fighters with style,
    /// status 15 and maximum 90, the female fighter, and no player team; the two OKs answer the
    /// boxes from save and open.
    /// </summary>
    [Fact]
    public void Scenario_saved_by_the_editor_opens_back_in_the_editor()
    {
        scenario();
        string path = Path.Combine(dir, "scenario.kds");
        using (new Dialogs(Click("OK"), Click("OK")))
        {
            Assert.True(EFile.save(path));
            EApp.clear();
            Assert.True(EFile.open(path));
        }
        Assert.Equal(2, ETeam.getCount());
        Assert.Equal(new object[] { "大阪道場", 70000000L, 2 }, new object[] { ETeam.data[3].name, ETeam.data[3].money, ETeam.data[3].master });
        Assert.Equal(4, EFighter.getCount());
        var f = EFighter.data[1];
        Assert.Equal(new object[] { "川口太郎", 0, EFighter.enumStyle.judo, 15f, 90f }, new object[] { f.getFullName(), f.team, f.style, f.status[5], f.statusMax[5] });
        Assert.Equal(EFighter.enumSex.female, EFighter.data[5].sex);
        Assert.Equal(-1, EApp.playerTeam);
    }

    /// <summary>
    /// The game's File.open must read the editor's file: no player team, turn -1, the same team
    /// names and master, and fighter 5 still free.
    /// </summary>
    [Fact]
    public void Scenario_saved_by_the_editor_is_opened_by_the_game()
    {
        scenario();
        string path = Path.Combine(dir, "scenario.kds");
        using (new Dialogs(Click("OK"), Click("OK")))
        {
            Assert.True(EFile.save(path));
            App.clear();
            Assert.True(global::File.open(path));
        }
        Assert.Equal(-1, App.playerTeam);
        Assert.Equal(-1, Team.turn);
        Assert.Equal(new[] { "東京ジム", "大阪道場" }, new[] { Team.data[0].name, Team.data[3].name });
        Assert.Equal(2, Team.data[3].master);
        Assert.Equal(4, Fighter.getCount());
        Assert.Equal(new object[] { "川口太郎", 0, Fighter.enumStyle.judo, 15f }, new object[] { Fighter.data[1].getFullName(), Fighter.data[1].team, Fighter.data[1].style, Fighter.data[1].status[5] });
        Assert.Equal(-1, Fighter.data[5].team);
    }

    /// <summary>
    /// Team 3 has no master, so its style and master cells are blank. Sorting by style puts it
    /// before team 0 and sorting by master puts it after. Saving is then refused with a message
    /// naming that team, and fileNew answered with No leaves no teams or fighters and resets the
    /// toolbar count.
    /// </summary>
    [Fact]
    public void Team_without_master_sorts_in_the_list_but_saving_is_refused_and_new_empties_the_scenario()
    {
        scenario();
        ETeam.data[3].master = -1;
        EFighter.data[0].style = EFighter.enumStyle.karate;
        using (var sorted = new Edit::ListViewTeamList())
        {
            Raise(sorted, "columnClick", null, new ColumnClickEventArgs(1)); // スタイル
            Assert.Equal(new[] { 3, 0 }, sorted.list.Take(2));
            Assert.Equal("", sorted.Items[0].SubItems[2].Text);
            Raise(sorted, "columnClick", null, new ColumnClickEventArgs(2)); // マスター
            Assert.Equal(new[] { 0, 3 }, sorted.list.Take(2));
        }
        var form = new Edit::FormEdit();
        using (var d = new Dialogs(Click("OK"), Click("No")))
        {
            Raise(form, "save", null, EventArgs.Empty);
            Assert.Contains(d.Seen, s => s.Contains("大阪道場 のマスターを設定して下さい"));
            Raise(form, "fileNew", null, EventArgs.Empty);
            Assert.True(d.Done, string.Join("\n", d.Seen));
        }
        Assert.Equal(0, ETeam.getCount());
        Assert.Equal(0, EFighter.getCount());
        Assert.Equal("団体 (0/16)", field<ToolBar>(form, "toolBar").Buttons[0].Text);
    }
}
