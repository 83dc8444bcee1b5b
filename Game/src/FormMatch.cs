/*
 * Shows one match between the two fighters of a team's next card and moves it forward one step
 * each time the button is clicked or Enter is pressed. The constructor resets Match for the team,
 * then builds the fighter lists, the time box and the log box from Match state. Each click either
 * advances Match and refreshes those controls, or, once both result slots of the card are set,
 * reports injuries and closes with OK. The Closing handler asks for confirmation whenever the form
 * closes without OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

class FormMatch : Form {
  private ListViewFighter[] listView;
  private TextBox textBoxTime;
  private TextBox textBoxLog;
  private Button buttonAccept;

  /// <summary>
  /// The two fighters on the card; index 0 and 1 match the second index of Event.data[team].card.
  /// </summary>
  private Fighter[] fighter;
  private int card;
  private int team;

  public FormMatch(int _team) {
    team = _team;
    // Match.reset runs first so that Match.log and the time string read below start from the new
    // match.
    Match.reset(team);
    fighter = new Fighter[2] {
      Fighter.data[Event.data[team].card[Event.getNextCard(team), 0]],
      Fighter.data[Event.data[team].card[Event.getNextCard(team), 1]]
    };
    int top;
    this.Icon = App.icon;
    this.Text = fighter[0].getFullName() + " VS " + fighter[1].getFullName();
    this.Size = new Size(392, 432);
    this.Closing += new CancelEventHandler(closing);
    this.FormBorderStyle = FormBorderStyle.Fixed3D;
    // Index of the card being fought; the click handler uses it to read the card's results and
    // fighters.
    card = Event.getNextCard(team);
    top = 0;

    this.Controls.Add(buttonAccept = new Button());
    buttonAccept.Top = top;
    buttonAccept.Text = "進行";
    buttonAccept.Click += new EventHandler(buttonAccept_Click);
    this.AcceptButton = buttonAccept;

    top += buttonAccept.Height;

    listView = new ListViewFighter[2];
    for (int i = 0; i < 2; i++) {
      ListViewFighter item = listView[i] = new ListViewFighter(fighter[i]);
      // The lists sit side by side, the second starting 192 pixels right of the first, both just
      // below the button.
      item.Location = new Point(192 * i, top);
      this.Controls.Add(item);
    }

    top += listView[0].Height;

    this.Controls.Add(textBoxTime = new TextBox());
    textBoxTime.ReadOnly = true;
    textBoxTime.Width = this.ClientSize.Width;
    textBoxTime.Top = top;
    textBoxTime.BackColor = Color.Black;
    textBoxTime.ForeColor = Color.White;

    top += textBoxTime.Height;

    this.Controls.Add(textBoxLog = new TextBox());
    textBoxLog.Multiline = true;
    textBoxLog.ReadOnly = true;
    textBoxLog.Width = this.ClientSize.Width;
    textBoxLog.Top = top;
    textBoxLog.Height = 64;

    top += textBoxLog.Height;

    textBoxLog.Text = Match.log;
    textBoxTime.Text = Match.getTimeString();

    StatusBar statusBar = new StatusBar();
    this.Controls.Add(statusBar);
    statusBar.Text = "進行ボタン、又はEnterキーで進めて下さい。";
    statusBar.SizingGrip = false;
  }

  private void buttonAccept_Click(object sender, EventArgs e) {
    // The match is over only when both result slots of the card are no longer none; until then
    // each click advances it instead.
    if (
      Event.data[team].result[card, 0] != Event.enumResult.none &&
      Event.data[team].result[card, 1] != Event.enumResult.none
    ) {
      for (int i = 0; i < 2; i++) {
        string message = string.Empty;
        // Thresholds are checked from highest down, so each fighter gets at most one message:
        // wound 100 or more, then 50 or more, then Fighter.woundBorder or more; below that nothing
        // is shown.
        if (100 <= Fighter.data[Event.data[team].card[card, i]].wound) {
          message = Fighter.data[Event.data[team].card[card, i]].getFullName() + " が意識不明の重体で病院に運ばれました！\n無事を祈りましょう・・・";
        }
        else if (50 <= Fighter.data[Event.data[team].card[card, i]].wound) {
          message = Fighter.data[Event.data[team].card[card, i]].getFullName() + " が怪我をしてしまいました！\r\n命に別状は無いという事です。";
        }
        else if (Fighter.woundBorder <= Fighter.data[Event.data[team].card[card, i]].wound) {
          message = Fighter.data[Event.data[team].card[card, i]].getFullName() + " が怪我をしてしまいました！\r\nそれほどひどくは無いようです。";
        }
        if (!string.IsNullOrEmpty(message)) {
          MessageBox.Show(message, "格闘技団体シミュレータ", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
      this.DialogResult = DialogResult.OK;
      Close();
    } else {
      // Advance the match first, then redraw every control from the new Match state so the lists,
      // time and log agree.
      Match.update();
      for (int i = 0; i < listView.Length; i++) {
        listView[i].update();
      }

      textBoxTime.Text = Match.getTimeString();
      textBoxLog.Text = Match.log;
    }
  }

  private void closing(object sender, CancelEventArgs e) {
    // The finished-match path has already set OK, so it closes without a prompt.
    if (this.DialogResult == DialogResult.OK) {
      return;
    }
    string message = "試合中は保存出来ません。\n終了しますか？";
    // Yes lets the close go ahead with Cancel as the result; No cancels the close and keeps the
    // match running.
    if (MessageBox.Show(message, "格闘技団体シミュレータ", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes) {
      this.DialogResult = DialogResult.Cancel;
    } else {
      e.Cancel = true;
    }
  }
}
