/*
 * Plays the game's own flows through its forms and static data. Each test starts from a cleared,
 * unregistered game that watches only the player's bouts and has its fighter table filled by
 * FighterGenerator.addRand, then founds the teams it needs with found. Dialogs answers the modal
 * forms in the order each flow shows them. The tests check money, cards, results, records, the log
 * and saved files. Because all of this is static state, the tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static Dialogs;

// The game's jobs, through its own classes as Game.Main and its forms join them.
public class GameTests : Scratch
{
    public GameTests()
    {
        App.clear();
        App.registered = false;
        Option.watch = Option.enumWatch.playerOnly;
        // Keeps adding until addRand returns a negative value.
        while (0 <= FighterGenerator.addRand())
            ;
    }

    // A team of the given free fighters, the first one its master, all rested.
    static Team found(int id, int count, long money)
    {
        // Takes free fighters in table order and stops after count of them or at the table's end,
        // so fewer are taken when fewer are free. Example: if the first free fighters are 4 and 7,
        // found(0, 2, m) puts both on team 0 and makes 4 the master. Slots are read without a null
        // check, which relies on the constructor having filled the table.
        var team = Team.data[id] = new Team(id, "団体" + id, money, -1, 0, 0, 0, false);
        for (int i = 0; i < Fighter.data.len && 0 < count; i++)
        {
            var f = Fighter.data[i];
            if (f.team >= 0)
                continue;
            f.team = id;
            f.tired = f.wound = 0;
            if (team.master < 0)
                team.master = i;
            count--;
        }
        return team;
    }

    /// <summary>
    /// True when the fighter on row i of a fighter list has no team; rows map to fighter ids
    /// through list.
    /// </summary>
    static bool free(ListView l, int i) => Fighter.data[((ListViewFighterList)l).list[i]].team < 0;

    /// <summary>
    /// Throws when no button has this text, which fails the test at that point.
    /// </summary>
    static Button button(Control c, string text) => All(c).OfType<Button>().First(b => b.Text == text);

    /// <summary>
    /// From Game.Main: registration is declined, 新規 picks a free fighter as master, and an empty
    /// team name is refused before a real one is given. One week is played on the main window,
    /// saving is declined and the title is exited. Afterwards nothing is registered, all 16 teams
    /// exist and each master belongs to his own team.
    /// </summary>
    [Fact]
    public void New_game_from_the_title_founds_the_player_team_and_plays_a_week()
    {
        App.clear();
        int master = -1;
        string log = null;
        // The pick records the fighter id as a side effect; fighter ids index Fighter.data and so
        // are not negative, and the >= 0 only keeps the predicate true.
        using (var d = new Dialogs(
            Click("キャンセル"), // FormRegister: no key
            Click("新規"),
            DoubleClick((l, i) => free(l, i) && (master = ((ListViewFighterList)l).list[i]) >= 0),
            Click("Yes"),
            Do(f => All(f).OfType<TextBox>().First().Text = "", "OK"),
            Click("OK"), // 名前を入力して下さい！
            Do(f => All(f).OfType<TextBox>().First().Text = "テスト団体", "OK"),
            On<FormMain>(f => week(f, ref log)),
            Click("No"), // 保存しますか？
            Click("終了")))
        {
            // Main is not public, so it is called through reflection; the final 終了 answer is what
            // lets it return.
            typeof(Game).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            Assert.True(d.Done, string.Join("\n", d.Seen));
            Assert.Contains(d.Seen, s => s.Contains("名前を入力して下さい"));
        }
        Assert.False(App.registered);
        Assert.False(System.IO.File.Exists(App.productKeyPath));
        Assert.Equal(512, Fighter.getCount());
        Assert.Equal("テスト団体", Team.data[App.playerTeam].name);
        Assert.Equal(master, Team.data[App.playerTeam].master);
        Assert.Equal(App.playerTeam, Fighter.data[master].team);
        for (int i = 0; i < 16; i++)
            if (Team.data[i] != null)
                Assert.Equal(i, Fighter.data[Team.data[i].master].team);
        Assert.Contains("テスト団体 を立ち上げました。", log);
        Assert.Contains("1年目 1月 2週", log);
        Assert.Equal(16, Team.getCount());
        Assert.Null(Game.formMain);
    }

    // On the main window: 日程進行 once, then close it when the next week has come.
    bool proceeded;
    /// <summary>
    /// Returns false until the week has moved on, so Dialogs keeps offering the main window to it
    /// on each tick. At week 1 it starts 日程進行 once, and only while the window is enabled.
    /// Afterwards it waits for the window to be enabled again at the new week, adds that week's log
    /// to the text read earlier, and closes the window.
    /// </summary>
    bool week(Form f, ref string log)
    {
        if (App.week == 1)
        {
            if (!proceeded && f.Enabled)
            {
                log = TabPageLog.readToEnd(); // 日程進行 clears the log
                // The second menu's first item is 日程進行, run through BeginInvoke so that this tick
                // returns first.
                f.BeginInvoke((Action)f.Menu.MenuItems[1].MenuItems[0].PerformClick);
                proceeded = true;
            }
            return false;
        }
        if (!f.Enabled)
            return false;
        log += TabPageLog.readToEnd();
        f.BeginInvoke((Action)f.Close);
        return true;
    }

    /// <summary>
    /// In year 2 without registration, proceeding shows the stop message, No answers the question
    /// after it, and the main window ends up disposed.
    /// </summary>
    [Fact]
    public void Proceeding_stops_after_year_one_while_unregistered()
    {
        found(0, 1, 100000000);
        App.year = 2;
        var main = new FormMain();
        main.Show();
        using (var d = new Dialogs(Click("OK"), Click("No")))
        {
            Raise(main, "proceed", null, EventArgs.Empty);
            Assert.Contains(d.Seen, s => s.Contains("送金登録が完了していないので、ここで中断します"));
            Assert.True(d.Done);
        }
        Assert.True(main.IsDisposed);
    }

    /// <summary>
    /// The second menu's first item shows the version box; 終了 then ends the title without OK and
    /// leaves exitGame as the chosen command.
    /// </summary>
    [Fact]
    public void Title_shows_the_version_and_ends_with_exit()
    {
        var title = new FormTitle();
        using (var d = new Dialogs(
            Do(f => ((Form)f).Menu.MenuItems[1].MenuItems[0].PerformClick()),
            Click("OK"),
            Click("終了")))
        {
            Assert.NotEqual(DialogResult.OK, title.ShowDialog());
            Assert.Contains(d.Seen, s => s.Contains("Version: " + Game.version));
        }
        Assert.Equal(FormTitle.commandType.exitGame, FormTitle.command);
    }

    /// <summary>
    /// A key that differs from App.productKey gets the warning; cancelling afterwards leaves
    /// App.registered false and writes no key file.
    /// </summary>
    [Fact]
    public void Register_refuses_a_wrong_key_and_writes_nothing()
    {
        using (var d = new Dialogs(
            Do(f => All(f).OfType<TextBox>().First().Text = "XXXXX-XXXXX-XXXXX-XXXXX-XXXXY", "登録"),
            Click("OK"),
            Click("キャンセル")))
        {
            new FormRegister().ShowDialog();
            Assert.Contains(d.Seen, s => s.Contains("プロダクトキーが違います"));
        }
        Assert.False(App.registered);
        Assert.False(System.IO.File.Exists(App.productKeyPath));
    }

    /// <summary>
    /// Three fighters on 1,200,000 cost 300,000 a month, and freeing one leaves 200,000. ids[2], at
    /// popularity 99, is the new master, and a team with no fighters gives -1. A 2-1-1 record rates
    /// 2.5 / 4 = 0.625. Only slot 3 is used, so slot 0 is the first empty one and the count is 1.
    /// </summary>
    [Fact]
    public void Team_counts_pays_and_replaces_its_master_as_fighters_come_and_go()
    {
        var team = found(3, 3, 0);
        var ids = Enumerable.Range(0, Fighter.data.len).Where(i => Fighter.data[i].team == 3).ToArray();
        foreach (var i in ids)
            Fighter.data[i].salary = 1200000;
        Fighter.data[ids[2]].popularity = 99;
        Assert.Equal(3, team.getFighterCount());
        Assert.Equal(300000, team.getMonthSalary());

        Fighter.data[ids[1]].team = -1;
        Assert.Equal(2, team.getFighterCount());
        Assert.Equal(200000, team.getMonthSalary());
        Assert.Equal(ids[2], team.getNewMaster());
        Assert.Equal(-1, new Team(4).getNewMaster());

        Assert.Equal(0, team.getRate());
        team.win = 2; team.loss = 1; team.draw = 1;
        Assert.Equal(0.625f, team.getRate());
        Assert.Equal(0, Team.getEmpty());
        Assert.Equal(1, Team.getCount());
        Assert.StartsWith(Fighter.data[ids[0]].familyName, Team.getRandName(Fighter.data[ids[0]]));
    }

    /// <summary>
    /// Lines written before any page exists appear when a page is built, later writes reach both
    /// the string and the box, and clear empties the string.
    /// </summary>
    [Fact]
    public void Log_written_before_the_page_exists_is_shown_by_it_and_read_back()
    {
        TabPageLog.clear();
        TabPageLog.writeLine("一行目");
        TabPageLog.write("二行目");
        var page = new TabPageLog();
        TabPageLog.writeLine("の続き");
        Assert.Equal("一行目\r\n二行目の続き\r\n", TabPageLog.readToEnd());
        Assert.Equal(TabPageLog.readToEnd(), All(page).OfType<TextBox>().First().Text);
        TabPageLog.clear();
        Assert.Equal("", TabPageLog.readToEnd());
    }

    /// <summary>
    /// With 10 fighters and 1,000,000,000, one management turn is expected to scout a fighter with
    /// a style, paying exactly his salary. It also puts everyone on normal training and sets a
    /// normal event of 5 bouts, which is the total card count too.
    /// </summary>
    [Fact]
    public void Cpu_team_scouts_trains_and_sets_its_event()
    {
        var team = found(1, 10, 1000000000);
        Fighter.data[team.master].style = Fighter.enumStyle.karate;
        AI.manage(team);

        Assert.Equal(11, team.getFighterCount());
        // The scouted fighter is the last team member whose 獲得 line is in the log.
        int scouted = Enumerable.Range(0, Fighter.data.len).Last(i => Fighter.data[i].team == 1 && TabPageLog.readToEnd().Contains(Fighter.data[i].getFullName() + " を獲得しました。"));
        Assert.Equal(1000000000 - Fighter.data[scouted].salary, team.money);
        Assert.NotEqual(Fighter.enumStyle.none, Fighter.data[scouted].style);
        Assert.All(Enumerable.Range(0, Fighter.data.len).Where(i => Fighter.data[i].team == 1),
            i => Assert.Equal(Traning.enumType.normal, Fighter.data[i].traning));
        Assert.Equal(Event.enumType.normal, Event.data[1].type);
        Assert.Equal(5, Event.getCardCount(1));
        Assert.Equal(5, Event.getCardCount());
    }

    /// <summary>
    /// Choosing strike for a selected non-master fighter on the training tab sets his training. One
    /// doTraning then raises strike but not tackle and writes the matching comment. Index 0 on the
    /// option tab means no watching, and Abort closes the window.
    /// </summary>
    [Fact]
    public void Training_chosen_on_the_tab_is_the_one_applied_and_the_option_tab_sets_watching()
    {
        var team = found(0, 2, 100000000);
        var main = new FormMain();
        main.Show();
        All(main).OfType<TabControl>().First().SelectedTab = All(main).OfType<TabPageTraning>().First();
        var list = All(main).OfType<TabPageTraning>().SelectMany(t => All(t)).OfType<ListViewFighterList>().First();
        int row = Enumerable.Range(0, list.listLen).First(i => list.list[i] != team.master);
        var f = Fighter.data[list.list[row]];
        list.Items[row].Selected = true;
        All(main).OfType<TabPageTraning>().SelectMany(t => All(t)).OfType<ComboBox>().First().SelectedIndex = (int)Traning.enumType.strike;
        Assert.Equal(Traning.enumType.strike, f.traning);

        float strike = f.status[(int)Fighter.enumStatus.strike], tackle = f.status[(int)Fighter.enumStatus.tackle];
        f.doTraning();
        Assert.True(strike < f.status[(int)Fighter.enumStatus.strike]);
        Assert.Equal(tackle, f.status[(int)Fighter.enumStatus.tackle]);
        Assert.StartsWith("先週は" + Traning.data[Traning.enumType.strike].name + "を行いました。", f.traningComment);

        All(main).OfType<TabPageOption>().SelectMany(t => All(t)).OfType<ComboBox>().First().SelectedIndex = 0;
        Assert.Equal(Option.enumWatch.none, Option.watch);
        main.DialogResult = DialogResult.Abort;
        main.Close();
    }

    /// <summary>
    /// Runs every bout of an automatic card with no window: reset, update until the match ends, and
    /// go on while getNextCard finds another bout. With 4 fighters, each fights exactly once.
    /// Ending the event removes it and pays the host 100,000,000 - place cost + audience × fee.
    /// </summary>
    [Fact]
    public void Unwatched_event_runs_every_bout_to_a_result_and_pays_the_host()
    {
        var team = found(0, 4, 100000000);
        Event.data[0] = new Event(0);
        Event.setCardAuto(Event.enumType.normal, 0);
        var e = Event.data[0];
        for (;;)
        {
            Match.reset(0);
            do Match.update(); while (!Match.getEnd());
            if (Event.getNextCard(0) < 0)
                break;
        }
        for (int j = 0; j < 2; j++)
        {
            Assert.NotEqual(Event.enumResult.none, e.result[j, 0]);
            // Blue's result is 2 minus red's, the same pairing the team contest test writes by
            // hand.
            Assert.Equal(2 - (int)e.result[j, 0], (int)e.result[j, 1]);
            Assert.NotEqual("", e.detail[j]);
        }
        Assert.Equal(4, Enumerable.Range(0, Fighter.data.len).Count(i => Fighter.data[i].team == 0 && Fighter.data[i].win + Fighter.data[i].loss + Fighter.data[i].draw == 1));

        // Read before end, because end removes Event.data[0].
        int audience = Event.getAudienec(0);
        Event.end(0);
        Assert.Null(Event.data[0]);
        Assert.Equal(100000000 - Place.data[e.place].cost + (long)audience * Fee.data[e.fee].fee, team.money);
        Assert.Contains("興行収入は ", TabPageLog.readToEnd());
    }

    /// <summary>
    /// Red hosts event 1 and wins 2 of 3 bouts, so it takes the whole takings less the place cost
    /// while blue gets nothing. The same card replayed as all draws charges red the cost again and
    /// gives each side half, rounded down: red ends at 100,000,000 - 2 × cost + earn + earn / 2.
    /// </summary>
    [Fact]
    public void Team_contest_pays_the_winner_and_splits_a_draw()
    {
        App.playerTeam = 0;
        var red = found(1, 3, 100000000);
        var blue = found(2, 3, 100000000);
        Event.data[1] = new Event(1);
        Event.data[1].team = new[] { 1, 2 };
        Event.setCardAuto(Event.enumType.team, 1, 1, 2);
        var e = Event.data[1];
        Event.enumResult[] redResults = { Event.enumResult.win, Event.enumResult.win, Event.enumResult.loss };
        for (int j = 0; j < 3; j++)
        {
            e.result[j, 0] = redResults[j];
            e.result[j, 1] = 2 - redResults[j];
        }
        int earn = Event.getAudienec(1) * Fee.data[e.fee].fee;
        int cost = Place.data[e.place].cost;
        Event.end(1);
        Assert.Equal(100000000 - cost + earn, red.money);
        Assert.Equal(100000000, blue.money);
        Assert.Equal(1, red.win);
        Assert.Equal(1, blue.loss);

        // A copy of the finished event, since end removed the original.
        Event.data[1] = new Event(e);
        for (int j = 0; j < 3; j++)
            Event.data[1].result[j, 0] = Event.data[1].result[j, 1] = Event.enumResult.draw;
        Event.end(1);
        Assert.Equal(100000000 - 2 * cost + earn + earn / 2, red.money);
        Assert.Equal(100000000 + earn / 2, blue.money);
        Assert.Equal(1, red.draw);
        Assert.Equal(1, blue.draw);
    }

    /// <summary>
    /// Emptying blue in bout 2 of the player's own event makes OK refuse a one-sided bout. Filling
    /// it with spare lets OK go on to the place and fee dialog, where gym is picked. The card keeps
    /// 2 bouts, with spare in slot [1,1].
    /// </summary>
    [Fact]
    public void Own_event_card_changed_by_hand_refuses_a_one_sided_bout_then_takes_place_and_fee()
    {
        App.playerTeam = 0;
        found(0, 5, 100000000);
        var form = new FormSetEventCard(Event.enumType.normal, 0);
        // buttonFighter is private, so reflection fetches the slot buttons for pressing.
        var slots = (Button[,])typeof(FormSetEventCard).GetField("buttonFighter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        // spare is the first fighter of team 0 that checkFighterEntry reports as not entered.
        int spare = Enumerable.Range(0, Fighter.data.len).First(i => Fighter.data[i].team == 0 && !Event.checkFighterEntry(i));
        using (var d = new Dialogs(
            Do(f => slots[1, 1].PerformClick()),
            Do(f => f.Close()),
            Click("OK"),
            Click("OK"), // 第2試合 の対戦相手が決まっていません！
            Do(f => slots[1, 1].PerformClick()),
            DoubleClick((l, i) => ((ListViewFighterList)l).list[i] == spare),
            Click("OK"),
            Do(f => All(f).OfType<ComboBox>().First().SelectedIndex = (int)Place.enumType.gym, "OK"),
            Click("Yes"),
            Click("OK")))
        {
            Assert.Equal(DialogResult.OK, form.ShowDialog());
            Assert.Contains(d.Seen, s => s.Contains("第2試合 の対戦相手が決まっていません"));
        }
        var e = Event.data[0];
        Assert.Equal(Event.enumType.normal, e.type);
        Assert.Equal(spare, e.card[1, 1]);
        Assert.Equal(2, Event.getCardCount(0));
        Assert.Equal(Place.enumType.gym, e.place);
    }

    /// <summary>
    /// Red team 1 against blue team 0: the constructor already writes the teams, the type and an
    /// automatic card into Event.data[0], red from team 1 and blue from team 0 in the first 3
    /// bouts. A red slot opens a chooser titled with team 1's name. Closing it and then pressing
    /// キャンセル must restore the earlier normal event, its teams and its card.
    /// </summary>
    [Fact]
    public void Team_contest_card_takes_each_side_from_its_team_and_cancel_puts_the_earlier_event_back()
    {
        App.playerTeam = 0;
        found(0, 3, 100000000);
        var other = found(1, 5, 100000000);
        Event.data[0] = new Event(0);
        Event.setCardAuto(Event.enumType.normal, 0);
        var before = Event.data[0].card.Cast<int>().ToArray();

        var form = new FormSetEventCard(Event.enumType.team, 0, 1, 0);
        Assert.Equal(new[] { 1, 0 }, Event.data[0].team);
        Assert.Equal(Event.enumType.team, Event.data[0].type);
        Assert.InRange(Event.getAudienec(0), 1, Place.data[Event.data[0].place].seat); // bouts 4 and 5 have no blue fighter yet
        Assert.All(Enumerable.Range(0, 3), j => Assert.Equal(1, Fighter.data[Event.data[0].card[j, 0]].team));
        Assert.All(Enumerable.Range(0, 3), j => Assert.Equal(0, Fighter.data[Event.data[0].card[j, 1]].team));
        var slots = (Button[,])typeof(FormSetEventCard).GetField("buttonFighter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        string chooser = null;
        using (var d = new Dialogs(
            Do(f => slots[0, 0].PerformClick()),
            Do(f => { chooser = f.Text; f.Close(); }),
            Click("キャンセル")))
        {
            Assert.NotEqual(DialogResult.OK, form.ShowDialog());
        }
        Assert.StartsWith(other.name, chooser);
        Assert.Equal(Event.enumType.normal, Event.data[0].type);
        Assert.Equal(new[] { -1, -1 }, Event.data[0].team);
        Assert.Equal(before, Event.data[0].card.Cast<int>());
    }

    /// <summary>
    /// A grand prix card holds 8 different fighters in 4 first-round bouts. Emptying both sides of
    /// bout 4 makes OK refuse the card. Refilling them with first[6] and a team 3 fighter whose
    /// wound is under 25 lets it pass the place choice and the confirmation.
    /// </summary>
    [Fact]
    public void Grand_prix_card_needs_all_eight_fighters()
    {
        App.playerTeam = 0;
        found(0, 8, 100000000);
        var form = new FormSetEventCard(Event.enumType.tournament, 0);
        // Lists the fighters bout by bout, red then blue, so first[6] was bout 4's red fighter.
        var first = Enumerable.Range(0, 4).SelectMany(j => new[] { Event.data[0].card[j, 0], Event.data[0].card[j, 1] }).ToArray();
        Assert.Equal(8, first.Distinct().Count(id => 0 <= id));
        var slots = (Button[,])typeof(FormSetEventCard).GetField("buttonFighter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        using (var d = new Dialogs(
            Do(f => slots[3, 0].PerformClick()),
            Do(f => f.Close()),
            Do(f => slots[3, 1].PerformClick()),
            Do(f => f.Close()),
            Click("OK"),
            Click("OK"), // グランプリには8人の選手が必要です！
            Do(f => slots[3, 0].PerformClick()),
            DoubleClick((l, i) => ((ListViewFighterList)l).list[i] == first[6]),
            Do(f => slots[3, 1].PerformClick()),
            DoubleClick((l, i) => Fighter.data[((ListViewFighterList)l).list[i]].team == 3 && Fighter.data[((ListViewFighterList)l).list[i]].wound < 25),
            Click("OK"),
            Click("OK"),
            Click("Yes"),
            Click("OK")))
        {
            found(3, 1, 0);
            Assert.Equal(DialogResult.OK, form.ShowDialog());
            Assert.Contains(d.Seen, s => s.Contains("グランプリには8人の選手が必要です"));
        }
        Assert.Equal(Event.enumType.tournament, Event.data[0].type);
        Assert.Equal(first[6], Event.data[0].card[3, 0]);
        Assert.Equal(3, Fighter.data[Event.data[0].card[3, 1]].team);
    }

    /// <summary>
    /// Watches a whole grand prix through FormEventCard until the winner message titled with the
    /// event name. Bouts 4 and 5 must take the winners of bouts 0-1 and 2-3, bout 7 the winners of
    /// 4 and 5, and bout 6 their losers; no bout is left afterwards.
    /// </summary>
    [Fact]
    public void Watched_grand_prix_fills_its_semi_finals_and_final_from_the_results()
    {
        App.playerTeam = 0;
        found(0, 8, 100000000);
        Event.data[0] = new Event(0);
        Event.setCardAuto(Event.enumType.tournament, 0);
        var e = Event.data[0];
        // Proceed never counts as answered, so it keeps answering every form until the event
        // dialog returns.
        using (var d = new Dialogs(Proceed))
        {
            Assert.Equal(DialogResult.OK, new FormEventCard(e).ShowDialog());
            Assert.Contains(d.Seen, s => s.StartsWith(e.getName() + ": ") && s.Contains("が優勝しました"));
        }
        int winner(int j) => e.result[j, 0] == Event.enumResult.win ? e.card[j, 0] : e.card[j, 1];
        int loser(int j) => e.result[j, 0] == Event.enumResult.win ? e.card[j, 1] : e.card[j, 0];
        Assert.Equal(new[] { winner(0), winner(1) }, new[] { e.card[4, 0], e.card[4, 1] });
        Assert.Equal(new[] { winner(2), winner(3) }, new[] { e.card[5, 0], e.card[5, 1] });
        Assert.Equal(new[] { winner(4), winner(5) }, new[] { e.card[7, 0], e.card[7, 1] });
        Assert.Equal(new[] { loser(4), loser(5) }, new[] { e.card[6, 0], e.card[6, 1] });
        Assert.Equal(-1, Event.getNextCard(0));
    }

    /// <summary>
    /// Repeats CPU turns for team 1 until it challenges the player and Yes accepts, making team 0
    /// red and team 1 blue. Both slots of bout 1 are then emptied in turn, so OK packs the card
    /// without that bout. 9 bouts remain, and neither removed fighter is on the card.
    /// </summary>
    [Fact]
    public void Cpu_challenge_accepted_by_the_player_sets_a_team_contest()
    {
        App.playerTeam = 0;
        found(0, 10, 100000000);
        var cpu = found(1, 10, 1000000000);
        found(2, 10, 100000000);
        Func<Form, Button[,]> slots = f => (Button[,])typeof(FormSetEventCard).GetField("buttonFighter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        int[] removed = null;
        using (var d = new Dialogs(
            Click("Yes"),
            On<FormSetEventCard>(Do(f => { removed = new[] { Event.data[1].card[0, 0], Event.data[1].card[0, 1] }; slots(f)[0, 0].PerformClick(); })),
            Do(f => f.Close()),
            On<FormSetEventCard>(Do(f => slots(f)[0, 1].PerformClick())),
            Do(f => f.Close()),
            Click("OK"),
            Click("OK")))
        {
            // At most 200 turns, with events cleared before each; the loop stops early once every
            // answer has been used.
            for (int i = 0; i < 200 && !d.Done; i++)
            {
                Event.data.clear();
                AI.manage(cpu);
            }
            Assert.True(d.Done, string.Join("\n", d.Seen));
            Assert.Contains(d.Seen, s => s.Contains("団体対抗戦の挑戦を受けました"));
        }
        Assert.Equal(Event.enumType.team, Event.data[1].type);
        Assert.Equal(new[] { 0, 1 }, Event.data[1].team);
        Assert.Equal(0, Fighter.data[Event.data[1].card[0, 0]].team);
        Assert.Equal(1, Fighter.data[Event.data[1].card[0, 1]].team);
        Assert.Equal(9, Event.getCardCount(1)); // the bout emptied by the player stays off the card
        Assert.DoesNotContain(Event.data[1].card.Cast<int>(), removed.Contains);
    }

    /// <summary>
    /// Team 6 has no master, so its cells are blank: it sorts before team 5 by style and after it
    /// by master. Double-clicking team 5 opens a 3-row list titled 団体5 - 選手リスト, and double-clicking
    /// its master shows his full name.
    /// </summary>
    [Fact]
    public void Team_list_opens_a_team_fighter_list_and_a_fighter_and_sorts_a_team_without_master()
    {
        var team = found(5, 3, 100000000);
        Fighter.data[team.master].style = Fighter.enumStyle.karate;
        found(6, 1, 100000000).master = -1;
        using (var sorted = new ListViewTeamList())
        {
            Raise(sorted, "columnClick", null, new ColumnClickEventArgs(1)); // スタイル
            Assert.Equal(new[] { 6, 5 }, sorted.list.Take(2));
            Assert.Equal("", sorted.Items[0].SubItems[2].Text);
            Raise(sorted, "columnClick", null, new ColumnClickEventArgs(2)); // マスター
            Assert.Equal(new[] { 5, 6 }, sorted.list.Take(2));
        }
        string fighterList = null, fighter = null;
        using (var d = new Dialogs(
            DoubleClick((l, i) => ((ListViewTeamList)l).list[i] == 5),
            DoubleClick((l, i) => (fighterList = l.FindForm().Text + ":" + l.Items.Count) != null && ((ListViewFighterList)l).list[i] == team.master),
            Do(f => { fighter = All(f).OfType<ListViewFighter>().First().Items[0].SubItems[1].Text; f.Close(); }),
            Do(f => f.Close()),
            Do(f => f.Close())))
        {
            new FormTeamList().ShowDialog();
        }
        Assert.Equal("団体5 - 選手リスト:3", fighterList);
        Assert.Equal(Fighter.data[team.master].getFullName(), fighter);
    }

    /// <summary>
    /// Scouting from the team tab takes the scouted fighter's salary from the money and sets the
    /// weekly flag; pressing スカウト again gets the once-a-week warning, and the team has 2 fighters.
    /// </summary>
    [Fact]
    public void Scout_pays_the_fee_and_is_refused_again_the_same_week()
    {
        App.playerTeam = 0;
        var team = found(0, 1, 1000000000);
        var main = new FormMain();
        main.Show();
        var tab = All(main).OfType<TabPageTeam>().First();
        All(main).OfType<TabControl>().First().SelectedTab = tab;
        int scouted = -1;
        using (var d = new Dialogs(
            DoubleClick((l, i) => free(l, i) && (scouted = ((ListViewFighterList)l).list[i]) >= 0),
            Click("Yes"),
            Click("OK"),
            Click("OK")))
        {
            button(tab, "スカウト").PerformClick();
            Assert.Equal(0, Fighter.data[scouted].team);
            Assert.Equal(1000000000 - Fighter.data[scouted].salary, team.money);
            Assert.True(team.scout);
            button(tab, "スカウト").PerformClick();
            Assert.Contains(d.Seen, s => s.Contains("スカウトは週に1度しか出来ません"));
            Assert.True(d.Done);
        }
        Assert.Equal(2, team.getFighterCount());
        main.DialogResult = DialogResult.Abort;
        main.Close();
    }

    /// <summary>
    /// Team info shows 2 fighters. Dismissing the master frees him, leaving 1 fighter and the post
    /// at -1. A free fighter scouted afterwards joins team 0 and becomes master.
    /// </summary>
    [Fact]
    public void Dismissal_frees_the_fighter_and_empties_the_master_post_that_a_scouted_fighter_takes()
    {
        App.playerTeam = 0;
        var team = found(0, 2, 100000000);
        int master = team.master;
        int scouted = Enumerable.Range(0, Fighter.data.len).First(i => Fighter.data[i].team < 0);
        Fighter.data[scouted].style = Fighter.enumStyle.none;
        var main = new FormMain();
        main.Show();
        var tab = All(main).OfType<TabPageTeam>().First();
        All(main).OfType<TabControl>().First().SelectedTab = tab;
        string info = null;
        using (var d = new Dialogs(
            Do(f => { info = string.Join(",", All(f).OfType<ListViewTeam>().First().Items.Cast<ListViewItem>().Select(x => x.SubItems[1].Text)); f.Close(); }),
            DoubleClick((l, i) => ((ListViewFighterList)l).list[i] == master),
            Click("Yes"),
            Click("OK"),
            Do(f => f.Close()),
            DoubleClick((l, i) => ((ListViewFighterList)l).list[i] == scouted),
            Click("Yes"),
            Click("OK")))
        {
            button(tab, "団体情報").PerformClick();
            button(tab, "解雇").PerformClick();
            Assert.Equal(-1, team.master);
            Assert.Equal(1, team.getFighterCount());
            button(tab, "スカウト").PerformClick();
            Assert.True(d.Done, string.Join("\n", d.Seen));
        }
        Assert.Contains("2人", info);
        Assert.Equal(-1, Fighter.data[master].team);
        Assert.Equal(scouted, team.master);
        Assert.Equal(0, Fighter.data[scouted].team);
        Assert.Equal(2, team.getFighterCount());
        main.DialogResult = DialogResult.Abort;
        main.Close();
    }

    /// <summary>
    /// The same fighter is expected to ask more on team 0, which holds 1,000,000,000, than when
    /// free, so team id 0 counts as a real team.
    /// </summary>
    [Fact]
    public void New_salary_counts_the_money_of_team_zero()
    {
        found(0, 1, 1000000000);
        var f = Fighter.data[Team.data[0].master];
        f.popularity = 50;
        int paid = f.getNewSalary();
        f.team = -1;
        Assert.True(f.getNewSalary() < paid);
    }

    /// <summary>
    /// Fighter 0's 7 wins beat fighter 1's 5 and also take the matchless title. A second fighter at
    /// 7 wins, despite a loss, makes the holder 複数名, and the record page's first row shows 7勝.
    /// </summary>
    [Fact]
    public void Records_take_the_best_fighter_or_name_a_tie_and_show_in_the_hall()
    {
        var page = new TabPageRecord();
        Fighter.data[0].win = 7;
        Fighter.data[1].win = 5;
        Fighter.data[1].successiveWin = 5;
        Record.update();
        Assert.Equal(Fighter.data[0].getFullName(), Record.data[Record.enumTitle.win].holder);
        Assert.Equal(7, Record.data[Record.enumTitle.win].record);
        Assert.Equal(Fighter.data[0].getFullName(), Record.data[Record.enumTitle.matchless].holder);

        Fighter.data[2].win = 7;
        Fighter.data[2].loss = 1;
        Record.update();
        Assert.Equal("複数名", Record.data[Record.enumTitle.win].holder);
        TabPageRecord.update();
        Assert.Equal("7勝", All(page).OfType<ListView>().First().Items[0].SubItems[3].Text);
    }

    /// <summary>
    /// Saves the date, player team, turn order, two teams, an event at the dome, a record, the
    /// watching option, the log and a training, then clears everything and expects each back after
    /// opening. A file with another title, and one with the right title but another number after
    /// it, are refused and leave the loaded game as it was. After App.clear, 上書き保存 asks for a name
    /// with 無題.kds, and cancelling keeps the earlier save byte for byte.
    /// </summary>
    [Fact]
    public void Saved_game_opens_back_and_a_foreign_or_old_file_is_refused()
    {
        App.playerTeam = 2;
        App.year = 3; App.month = 5; App.week = 2;
        var team = found(2, 3, 123456789);
        team.win = 4;
        found(7, 2, 5);
        Event.data[2] = new Event(2);
        Event.setCardAuto(Event.enumType.normal, 2);
        Event.data[2].place = Place.enumType.dome;
        Fighter.data[3].win = 9;
        Record.update();
        Option.watch = Option.enumWatch.all;
        TabPageLog.writeLine("記録");
        // Reversed, so turnOrder[0] must read 15 after loading.
        Team.turnOrder = Enumerable.Range(0, 16).Reverse().ToArray();
        Team.turn = 5;
        var fighter = Fighter.data[team.master];
        fighter.traning = Traning.enumType.grapple;
        string path = Path.Combine(dir, "save.kds");
        string card = string.Join(",", Event.data[2].card.Cast<int>());

        using (new Dialogs(Click("OK"), Click("OK")))
        {
            Assert.True(global::File.save(path));
            App.clear();
            // Changed so the check after loading proves the option came from the file.
            Option.watch = Option.enumWatch.none;
            Assert.True(global::File.open(path));
        }
        Assert.Equal(new[] { 3, 5, 2, 2, 5 }, new[] { App.year, App.month, App.week, App.playerTeam, Team.turn });
        Assert.Equal(15, Team.turnOrder[0]);
        Assert.Equal(2, Team.getCount());
        Assert.Equal(new object[] { "団体2", 123456789L, fighter.id, 4 }, new object[] { Team.data[2].name, Team.data[2].money, Team.data[2].master, Team.data[2].win });
        Assert.Equal(512, Fighter.getCount());
        var back = Fighter.data[fighter.id];
        Assert.Equal(new object[] { fighter.getFullName(), 2, fighter.salary, fighter.status[5], Traning.enumType.grapple },
            new object[] { back.getFullName(), back.team, back.salary, back.status[5], back.traning });
        Assert.Equal(card, string.Join(",", Event.data[2].card.Cast<int>()));
        Assert.Equal(Place.enumType.dome, Event.data[2].place);
        Assert.Equal(9, Record.data[Record.enumTitle.win].record);
        Assert.Equal(Option.enumWatch.all, Option.watch);
        Assert.Contains("記録\r\n", TabPageLog.readToEnd());

        string other = Path.Combine(dir, "other.kds"), old = Path.Combine(dir, "old.kds");
        using (var w = new BinaryWriter(System.IO.File.Create(other)))
            w.Write("別のゲーム");
        using (var w = new BinaryWriter(System.IO.File.Create(old)))
        {
            w.Write("格闘技団体シミュレータ");
            w.Write(20050101);
        }
        using (var d = new Dialogs(Click("OK"), Click("OK")))
        {
            Assert.False(global::File.open(other));
            Assert.False(global::File.open(old));
            Assert.Contains(d.Seen, s => s.Contains("のセーブデータではありません"));
            Assert.Contains(d.Seen, s => s.Contains("バージョンが違う"));
        }
        Assert.Equal("団体2", Team.data[2].name);

        // 新規 (App.clear) names the next game 無題 again: 上書き保存 asks, the saved game stays
        byte[] saved = System.IO.File.ReadAllBytes(path);
        // The single answer acts only on a form with a box showing 無題.kds and presses Cancel
        // there; any other form on top is passed over.
        using (var main = new FormMain())
        using (var d = new Dialogs(f => All(f).OfType<ComboBox>().Any(c => c.Text == "無題.kds") && Click("Cancel")(f)))
        {
            App.clear();
            Raise(main, "save", null, EventArgs.Empty);
            Assert.True(d.Done, string.Join("\n", d.Seen));
        }
        Assert.Equal(saved, System.IO.File.ReadAllBytes(path));
    }
}
