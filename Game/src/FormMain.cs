/*
 * Main game window: the menu and the toolbar both route to the same handler methods. The calendar
 * panel, the tab pages and the progress bar sit below them, and the static update refreshes them
 * all from shared data. performStep counts steps and performReset turns the last count into the
 * bar's range. Unregistered play blocks opening files and stops proceeding after year 1. Closing
 * offers to save unless DialogResult is Abort.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

public class FormMain : Form
{
    /// <summary>
    /// Steps counted since the last reset; performReset turns this count into the next Maximum.
    /// </summary>
    static int stepCount = 0;
    ToolBar toolBar;

    /// <summary>
    /// Static so that the static update, performReset and performStep methods can reach the one
    /// window's controls.
    /// </summary>
    static TabControl tabControl;
    static ProgressBar progressBar;

    /// <summary>
    /// The order matches the toolbar buttons added below, so a button's index converts directly to
    /// this enum; len has no button.
    /// </summary>
    enum enumButton { proceed, setEvent, teamList, fighterList, len };

    public FormMain()
    {
        this.Icon = App.icon;
        this.Size = new Size(640, 480);
        this.FormBorderStyle = FormBorderStyle.Fixed3D;

        this.Closing += new CancelEventHandler(closing);
        this.Closed += new EventHandler(closed);

        // メニューバー
        this.Menu = new MainMenu(new MenuItem[]
        {
            new MenuItem("ファイル", new MenuItem[]
            {
                new MenuItem("開く(&O)", new EventHandler(open), Shortcut.CtrlO),
                new MenuItem("上書き保存(&S)", new EventHandler(save), Shortcut.CtrlS),
                new MenuItem("名前を付けて保存(&A)...", new EventHandler(saveAs), Shortcut.CtrlA),
                new MenuItem("終了(&X)", new EventHandler(exit)),
            }),
            new MenuItem("コマンド", new MenuItem[]
            {
                new MenuItem("日程進行", new EventHandler(proceed)),
                new MenuItem("興行設定", new EventHandler(setEvent)),
            }),
            new MenuItem("情報", new MenuItem[]
            {
                new MenuItem("団体", new EventHandler(teamList)),
                new MenuItem("選手", new EventHandler(fighterList)),
            }),
            new MenuItem("ヘルプ", new MenuItem[]
            {
                new MenuItem(App.title + " のバージョン情報", new EventHandler(about)),
                new MenuItem("プロダクトキー登録", new EventHandler(register)),
            }),
        });

        // Running vertical offset: each control is placed below those already added.
        int top = 0;

        // ツールバー
        this.Controls.Add(toolBar = new ToolBar());
        toolBar.Buttons.Add("日程進行");
        toolBar.Buttons.Add("興行設定");
        toolBar.Buttons.Add("団体一覧");
        toolBar.Buttons.Add("選手一覧");
        toolBar.ButtonClick += new ToolBarButtonClickEventHandler(tb_ButtonClick);
        top += toolBar.Height;

        // カレンダーパネル
        PanelCalenderMoney panel = new PanelCalenderMoney();
        this.Controls.Add(panel);
        panel.Top = top;
        panel.Width = ClientSize.Width;
        top += panel.Height;

        // プログレスバー
        this.Controls.Add(progressBar = new ProgressBar());
        progressBar.Dock = DockStyle.Bottom;
        progressBar.Step = 1;

        // タブパネル
        this.Controls.Add(tabControl = new TabControl());
        tabControl.Top = top;
        // The height leaves room for the toolbar, the calendar panel, the progress bar and a fixed
        // 24-pixel margin.
        tabControl.Size = new Size(ClientSize.Width, ClientSize.Height - top - progressBar.Height - 24);
        tabControl.Controls.AddRange(new Control[]
                                           {
                                             new TabPageLog(),
                                             new TabPageTeam(),
                                             new TabPageTraning(),
                                             new TabPageRecord(),
                                             new TabPageOption()
                                           });

        // The title depends on the player's team name and on registration, so it is set once the
        // controls exist.
        textUpdate();
    }

    // 全表示更新
    public static void update()
    {
        PanelCalenderMoney.update();

        TabPageTeam.update();
        TabPageTraning.update();
        TabPageRecord.update();
    }

    // テキスト更新
    void textUpdate()
    {
        this.Text = Team.data[App.playerTeam].name + " - " + App.title;
        if (!App.registered) this.Text += " (プロダクトキー未登録)";
    }

    // プログレスバーリセット
    public static void performReset()
    {
        // パブリッシュした場合、プログレスバーが無いので対策
        if (progressBar == null) return;

        // The number of steps taken since the last reset becomes the new range; for example, 40
        // steps give Maximum 40, and the bar restarts at 0.
        progressBar.Maximum = stepCount;
        progressBar.Value = stepCount = 0;
    }

    // プログレスバー上げる
    public static void performStep()
    {
        // The counter rises even when the bar is absent, so the count stays in step with the work
        // done.
        ++stepCount;

        // パブリッシュした場合、プログレスバーが無いので対策
        if (progressBar == null) return;

        progressBar.PerformStep();
    }

    // ツールバーボタンが押された
    void tb_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
    {
        // The index of the clicked button is cast to enumButton, which relies on the button order
        // matching the enum.
        switch ((enumButton)toolBar.Buttons.IndexOf(e.Button))
        {
            case enumButton.proceed: proceed(sender, e); break;
            case enumButton.setEvent: setEvent(sender, e); break;
            case enumButton.teamList: teamList(sender, e); break;
            case enumButton.fighterList: fighterList(sender, e); break;
        }
    }

    // ファイルを開く
    void open(object sender, EventArgs e)
    {
        if (!App.registered)
        {
            MessageBox.Show("プロダクトキー未登録なので、この機能は制限されています！", "プロダクトキー未登録制限",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }

        // The display and the title refresh only when opening reports success.
        if (File.open())
        {
            update();
            textUpdate();
        }
    }

    // 上書き保存
    void save(object sender, EventArgs e)
    {
        // An empty fullName, which clear sets, means the game has no file yet, so the call falls
        // back to save-as.
        if (File.fullName != "")
        {
            File.save(File.fullName);
            return;
        }
        saveAs(sender, e);
    }

    // 名前を付けて保存
    void saveAs(object sender, EventArgs e)
    {
        // The parameterless File.save is also used by closing; the display refreshes only on
        // success.
        if (File.save())
        {
            update();
            textUpdate();
        }
    }

    // 終了
    void exit(object sender, EventArgs e)
    {
        this.Close();
    }

    // 日程進行
    void proceed(object sender, EventArgs e)
    {
        // 送金登録が完了していないので、中断
        if (!App.registered && 1 < App.year)
        {
            // Unregistered play is allowed only while the year is 1; after that the window closes
            // instead of proceeding.
            MessageBox.Show("送金登録が完了していないので、ここで中断します。\n"
                          + "続きは送金登録が完了してからお楽しみ下さい。", "格闘技団体シミュレータ",
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            Close();
            return;
        }

        this.Enabled = false;
        TabPageLog.clear();
    }

    // 興行設定
    void setEvent(object sender, EventArgs e)
    {
        // 他団体の興行に参加予定がある場合、設定を中止
        for (int i = 0; i < Event.data.len; ++i)
        {
            // Event slot i belongs to team i: empty slots and the player's own event are skipped,
            // since only other teams' events can block setup.
            if (Event.data[i] == null || i == App.playerTeam) continue;

            for (int j = 0; j < Event.cardMaxLen; ++j)
            {
                for (int k = 0; k < 2; ++k)
                {
                    // Each bout holds two fighter indexes; a negative value marks an empty corner.
                    int f = Event.data[i].card[j, k];
                    if (0 <= f && Fighter.data[f].team == App.playerTeam)
                    {
                        string msg = Team.data[i].name;

                        switch (Event.data[i].type)
                        {
                            case Event.enumType.normal:
                                msg += " の自団体興行に参加予定です。";
                                break;
                            case Event.enumType.team:
                                msg += " との対抗戦が決定しています。";
                                break;
                            case Event.enumType.tournament:
                                msg += "グランプリにエントリーしている選手がいます。。";
                                break;
                        }

                        MessageBox.Show(msg, "興行設定",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        // The first conflict found stops the whole setup without opening the event
                        // dialog.
                        return;
                    }
                }
            }
        }

        new FormSelectEvent().ShowDialog();
    }

    // 団体リスト
    void teamList(object sender, EventArgs e)
    {
        new FormTeamList().ShowDialog();
    }

    // 選手リスト
    void fighterList(object sender, EventArgs e)
    {
        new FormFighterList().ShowDialog();
    }

    // バージョン情報
    void about(object sender, EventArgs e)
    {
        Game.about();
    }

    // プロダクトキー確認
    void register(object sender, EventArgs e)
    {
        App.register();

        // The title is refreshed because registration may have just changed.
        textUpdate();
    }

    // フォームを閉じようとしている
    void closing(object sender, CancelEventArgs e)
    {
        // ゲームを終了しているので、保存の必要無し
        if (DialogResult == DialogResult.Abort) return;

        // On Yes, a save that fails or is cancelled keeps the window open, as Cancel does; No
        // closes without saving.
        switch (MessageBox.Show("保存しますか？", "格闘技団体シミュレータ",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation))
        {
            case DialogResult.Yes:
                if (!File.save())
                {
                    e.Cancel = true;
                    return;
                }
                break;
            case DialogResult.No:
                break;
            case DialogResult.Cancel:
                e.Cancel = true;
                break;
        }
    }

    // フォームが閉じた
    void closed(object sender, EventArgs e)
    {
        // Clears the shared reference so that other code no longer sees a main window.
        Game.formMain = null;
    }
}
