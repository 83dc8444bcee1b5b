/*
 * Lets the player choose one fighter for an event, either from one team or from all fighters when
 * no team is given. Rows are colored by each fighter's eligibility. A double-click either rejects
 * an ineligible fighter with a warning or closes with OK. The choice is passed back through the
 * static selected field, which is reset to -1 after any close without OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

class FormSelectEventFighter : Form {
  /// <summary>
  /// Fighter index from the last choice; -1 means nothing was chosen.
  /// </summary>
  public static int selected = -1;



  private enum enumCheck {
    reserved,
    hospital,
    wound,
    tired,
    ok,
    len
  }

  private ListViewFighterList listView;

  public FormSelectEventFighter(Team _team) {
    this.Icon = App.icon;
    if (_team != null) {
      this.Text = _team.name;
    } else {
      this.Text = "全選手";
    }
    this.Text += " - 出場選手選択";
    this.Size = new Size(1024, 768);
    Closing += new CancelEventHandler(FormSelectEventFighter_Closing);

    this.Controls.Add(listView = new ListViewFighterList(_team));
    listView.Dock = DockStyle.Fill;
    listView.DoubleClick += new EventHandler(listView_DoubleClick);
    listView.ColumnClick += new ColumnClickEventHandler(columnClick);

    update();
  }

  /// <summary>
  /// Checks run in priority order: already entered in the event first, then wound or tiredness
  /// above 100, then wound at or above Fighter.woundBorder. Because the hospital test is strict, a
  /// wound of exactly 100 does not count as hospital here.
  /// </summary>
  private enumCheck check(int _fighter) {
    if (Event.checkFighterEntry(_fighter)) {
      return enumCheck.reserved;
    }
    if (100 < Fighter.data[_fighter].wound || 100 < Fighter.data[_fighter].tired) {
      return enumCheck.hospital;
    }
    if (Fighter.woundBorder <= Fighter.data[_fighter].wound) {
      return enumCheck.wound;
    }
    return enumCheck.ok;
  }

  private void listView_DoubleClick(object sender, EventArgs e) {
    // selected is set before the check, so a rejected fighter stays in it until Closing resets it.
    selected = listView.list[listView.SelectedIndices[0]];

    string message = "";
    switch (check(selected)) {
    case enumCheck.reserved:
      message = " は登録済みです！";
      break;
    case enumCheck.hospital:
      message = " は重体で入院しています！";
      break;
    case enumCheck.wound:
      message = " は怪我で出場出来ません！";
      break;
    }
    // Any rejection keeps the form open so that another fighter can be picked.
    if (message != "") {
      MessageBox.Show(
        Fighter.data[selected].getFullName() + message,
        "格闘技団体シミュレータ",
        MessageBoxButtons.OK,
        MessageBoxIcon.Warning
      );
      return;
    }

    this.DialogResult = DialogResult.OK;
    Close();
  }

  private void update() {
    // Row i is colored from listView.list[i], so the list and Items must be in the same order.
    for (int i = 0; i < listView.listLen; i++) {
      int fighter = listView.list[i];
      Color color = Color.Black;
      switch (check(fighter)) {
      case enumCheck.reserved:
        color = Color.Gray;
        break;
      case enumCheck.hospital:
        color = Color.Red;
        break;
      case enumCheck.tired:
        color = Color.Green;
        break;
      }

      listView.Items[i].ForeColor = color;
    }
  }

  /// <summary>
  /// Recolors the rows after a header click, reading each row's fighter from listView.list again.
  /// </summary>
  private void columnClick(object _o, ColumnClickEventArgs _e) {
    update();
  }

  private void FormSelectEventFighter_Closing(object sender, CancelEventArgs e) {
    if (this.DialogResult != DialogResult.OK) {
      selected = -1;
    }
  }
}
