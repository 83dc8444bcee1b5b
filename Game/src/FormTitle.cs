/*
 * Title screen whose menu items and three buttons share the newGame, open and exit handlers. Each
 * handler stores its choice in the static command field and closes the form. The constructor
 * resets command to exitGame, so closing the window by any other route reads as exit. Opening a
 * saved game is refused while App.registered is false, and after a file loads, a player team is
 * chosen first if none is set. update rebuilds the title text to show the registration state,
 * including after a registration attempt.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

class FormTitle : Form
{
    public enum commandType
    {
        newGame,
        openGame,
        exitGame,
        len
    }
    public static commandType command = commandType.exitGame;

    // ボタン
    private Button[] button = new Button[(int) commandType.len];

    public FormTitle()
    {
        // 位置カウンタ
        int y = 0;

        FormBorderStyle = FormBorderStyle.Fixed3D;
        Icon = App.icon;

        #region サイズ、メニュー作成
        Size = new Size(480, 320);
        Menu = new MainMenu(new MenuItem[]
        {
            new MenuItem
                (
                "ファイル(&F)",
                new MenuItem[]
                {
                    new MenuItem("新規作成(&N)", newGame, Shortcut.CtrlN),
                    new MenuItem("開く(&O)...", open, Shortcut.CtrlO),
                    new MenuItem("終了(&X)", exit, Shortcut.CtrlX),
                }
                ),
            new MenuItem
                (
                "ヘルプ(&H)",
                new MenuItem[]
                {
                    new MenuItem("格闘技団体シミュレータ のバージョン情報(&A)", about),
                    new MenuItem("プロダクトキー登録", register),
                }
                )
        });
        #endregion

        #region タイトルラベル作成
        Label label;
        this.Controls.Add(label = new Label());
        label.Text = "格闘技団体シミュレータ";

        // タイトル位置、大きさ、フォント
        label.Dock = DockStyle.Top;
        label.ForeColor = Color.White;
        label.BackColor = Color.Gray;
        label.TextAlign = ContentAlignment.MiddleCenter;
        label.Font = new Font
            (
            this.Font.FontFamily,
            this.Font.Size * 3,
            FontStyle.Bold | FontStyle.Italic
            );
        // The label height is doubled after the larger font is set, and y then starts the buttons
        // below it.
        label.Height *= 2;
        // 位置カウンタ
        y += label.Height;
        #endregion

        #region ボタン作成
        for (int i = 0; i < button.Length; i++)
        {
            this.Controls.Add(button[i] = new Button());
            // ボタンの大きさ、位置の設定
            button[i].Width = ClientSize.Width / 2;
            // With button height b, the buttons sit at y + 2b, y + 4b and y + 6b, one button
            // height apart, each half the client width and centred.
            button[i].Top = y + button[i].Height * ((i + 1) * 2);
            button[i].Left = (ClientSize.Width - button[i].Width) / 2;
        }
        
        // 各ボタンの設定
        button[0].Text = "新規";
        // Button indices must match commandType (0 new, 1 open, 2 exit), since the loop creates
        // exactly commandType.len buttons.
        new ToolTip().SetToolTip(button[0], "シナリオをランダムで作成して はじめから");
        button[0].Click += new EventHandler(newGame);
        // エンターキーを入力されたら押したことにする
        AcceptButton = button[0];

        button[1].Text = "続きから";
        new ToolTip().SetToolTip(button[1], "セーブ、シナリオファイルを開く");
        button[1].Click += new EventHandler(open);

        button[2].Text = "終了";
        new ToolTip().SetToolTip(button[2], "終了");
        button[2].Click += new EventHandler(exit);
        // エスケープキーを入力されたら押したことにする
        CancelButton = button[2];
        #endregion
        
        // デフォルトのコマンドは終了
        command = commandType.exitGame;

        // 情報更新
        update();
    }

    // 情報更新
    private void update()
    {
        this.Text = "格闘技団体シミュレータ";

        if (!App.registered)
        {
            this.Text += " (プロダクトキー未登録)";
        }
    }

    // 新規
    private void newGame(object sender, EventArgs e)
    {
        command = commandType.newGame;
        DialogResult = DialogResult.OK;
        Close();
    }

    // 開く
    private void open(object sender, EventArgs e)
    {
        if (!App.registered)
        {
            MessageBox.Show("プロダクトキー未登録なので、この機能は制限されています！"
                , "プロダクトキー未登録制限"
                , MessageBoxButtons.OK
                , MessageBoxIcon.Exclamation);
            return;
        }
        // ファイル開く
        if (!File.open())
        {
            // When File.open returns false, the title screen stays open and command is unchanged.
            return;
        }
        // プレイヤーチーム未確認なら確認
        if (App.playerTeam < 0)
        {
            // A loaded game without a player team gets one chosen before openGame is reported.
            new FormSelectPlayerTeam().ShowDialog();
        }
        // ゲームを開く
        command = commandType.openGame;
        DialogResult = DialogResult.OK;
        Close();
    }

    // 終了
    private void exit(object sender, EventArgs e)
    {
        command = commandType.exitGame;
        // Unlike newGame and open, no DialogResult is set here.
        Close();
    }

    // ヘルプを表示
    private void about(object sender, EventArgs e)
    {
        Game.about();
    }

    // 登録
    private void register(object sender, EventArgs e)
    {
        App.register();
        // Rebuilds the title so its suffix matches App.registered after the attempt.
        update();
    }
}
