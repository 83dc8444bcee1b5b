/*
 * Lets the player pick the form of this week's event: a show with only their own fighters, an
 * interteam event, or a tournament. Each choice opens the matching setup dialog as a modal form,
 * and when that dialog returns OK this form closes too. The normal and tournament paths also set
 * OK as this form's result. The static command field is reset to none each time the form is built.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;

class FormSelectEvent : Form {
  public enum commandType {
    none,
    normal,
    team,
    tournament,
    len
  }

  private static Random random = new Random();

  private Button buttonCard;
  private Button buttonTeam;
  private Button buttonTournament;
  private Button buttonCancel;

  /// <summary>
  /// Static, so it is shared by all instances and reset by each new form's constructor.
  /// </summary>
  public static commandType command = commandType.none;
  private int team;

  public FormSelectEvent() {
    command = commandType.none;
    team = App.playerTeam;

    int top;
    top = 0;

    this.Icon = App.icon;
    this.Text = "興行選択";
    this.FormBorderStyle = FormBorderStyle.Fixed3D;

    this.Controls.Add(buttonCard = new Button());
    buttonCard.Text = Event.getTypeName(Event.enumType.normal);
    new ToolTip().SetToolTip(buttonCard, "自団体の選手のみの興行");
    // Each button is centered horizontally, with its left edge at a quarter of the client width
    // and a width of half of it.
    buttonCard.Left = this.ClientSize.Width / 4;
    // top grows by one and a half button heights before each button is placed, leaving a
    // half-height gap; with a height of 23 the buttons land at 34, 68, 102 and 136.
    buttonCard.Top = top += buttonCard.Height * 3 / 2;
    buttonCard.Width = this.ClientSize.Width / 2;
    buttonCard.Click += new EventHandler(buttonNormal_Click);

    this.Controls.Add(buttonTeam = new Button());
    buttonTeam.Text = Event.getTypeName(Event.enumType.team);
    new ToolTip().SetToolTip(buttonTeam, "他団体との対抗戦");
    buttonTeam.Left = this.ClientSize.Width / 4;
    buttonTeam.Top = top += buttonTeam.Height * 3 / 2;
    buttonTeam.Width = this.ClientSize.Width / 2;
    buttonTeam.Click += new EventHandler(buttonTeam_Click);

    this.Controls.Add(buttonTournament = new Button());
    buttonTournament.Text = Event.getTypeName(Event.enumType.tournament);
    new ToolTip().SetToolTip(buttonTournament, "トーナメントによる勝ち抜き戦");
    buttonTournament.Left = this.ClientSize.Width / 4;
    buttonTournament.Top = top += buttonTournament.Height * 3 / 2;
    buttonTournament.Width = this.ClientSize.Width / 2;
    buttonTournament.Click += new EventHandler(buttonTournament_Click);

    this.Controls.Add(buttonCancel = new Button());
    buttonCancel.Text = "キャンセル";
    new ToolTip().SetToolTip(buttonCancel, "戻る");
    buttonCancel.Left = this.ClientSize.Width / 4;
    buttonCancel.Top = top += buttonCancel.Height * 3 / 2;
    buttonCancel.Width = this.ClientSize.Width / 2;
    buttonCancel.Click += new EventHandler(buttonCancel_Click);
    // Pressing Escape triggers buttonCancel through the form's CancelButton.
    this.CancelButton = buttonCancel;

    StatusBar statusBar = new StatusBar();
    this.Controls.Add(statusBar);
    statusBar.Text = "興行の形式を選択して下さい";
    statusBar.SizingGrip = false;
  }

  private void buttonNormal_Click(object sender, EventArgs e) {
    // The setup dialog is modal; only an OK result closes this form, so cancelling there returns
    // the player to this choice.
    FormSetEventCard form = new FormSetEventCard(Event.enumType.normal, App.playerTeam);

    if (form.ShowDialog() == DialogResult.OK) {
      this.DialogResult = DialogResult.OK;
      Close();
    }
  }

  private void buttonTeam_Click(object sender, EventArgs e) {
    FormSelectEventTeam form = new FormSelectEventTeam();

    // Only OK from the interteam selection closes this form; any other result leaves the player
    // here.
    if (form.ShowDialog() == DialogResult.OK) {
      this.Close();
    }
  }

  private void buttonTournament_Click(object sender, EventArgs e) {
    FormSetEventCard form = new FormSetEventCard(Event.enumType.tournament, App.playerTeam);
      
    if (form.ShowDialog() == DialogResult.OK) {
      this.DialogResult = DialogResult.OK;
      Close();
    }
  }

  private void buttonCancel_Click(object sender, EventArgs e) {

  }
}
