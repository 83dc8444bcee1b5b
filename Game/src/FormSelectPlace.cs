/*
 * Lets the player choose the venue and ticket price for their team's event and previews the
 * expected turnout, venue cost and gate revenue. Each combo box change writes straight into
 * Event.data for the player's team, and the preview is then recomputed from it, so the event's
 * settings are live while the form is open. The values found at construction are kept and restored
 * by the Closing handler unless the form ends with OK, which happens only after the player
 * confirms.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

class FormSelectPlace : Form {
  /// <summary>
  /// Settings on entry, written back on any close without OK.
  /// </summary>
  private Place.enumType placeUndo;
  private Fee.enumType feeUndo;

  private ListView listView;
  private ComboBox comboBoxPlace;
  private ComboBox comboBoxFee;
  private Button buttonAccept;
  private Button buttonCancel;

  public FormSelectPlace() {
    placeUndo = Event.data[App.playerTeam].place;
    feeUndo = Event.data[App.playerTeam].fee;


    int top, left;
    top = 0;

    this.Icon = App.icon;
    this.Text = "会場選択";
    this.FormBorderStyle = FormBorderStyle.Fixed3D;
    this.Closing += new CancelEventHandler(FormSelectPlace_Closing);

    left = 0;

    this.Controls.Add(buttonAccept = new Button());
    buttonAccept.Text = "OK";
    buttonAccept.Top = top;
    buttonAccept.Left = left;
    left += buttonAccept.Width;
    buttonAccept.Click += new EventHandler(buttonAccept_Click);
    this.AcceptButton = buttonAccept;

    this.Controls.Add(buttonCancel = new Button());
    buttonCancel.Text = "キャンセル";
    buttonCancel.Top = top;
    buttonCancel.Left = left;
    // Escape triggers this button through CancelButton; whatever closes the form without OK,
    // Closing restores the saved settings.
    this.CancelButton = buttonCancel;

    top += buttonAccept.Height;

    this.Controls.Add(listView = new ListView());
    listView.View = View.Details;
    listView.GridLines = true;
    listView.FullRowSelect = true;
    listView.HeaderStyle = ColumnHeaderStyle.None;
    listView.Width = 256;
    listView.Top = top;
    top += listView.Height;

    listView.Columns.Add("項目", 96, HorizontalAlignment.Right);
    listView.Columns.Add("値", -2, HorizontalAlignment.Right);

    Label label;
    label = new Label();
    label.TextAlign = ContentAlignment.MiddleRight;
    label.Text = "会場:";
    label.Width = label.Width * 3 / 4;
    // top advances by half a label height before each label to space the rows, and the combo box
    // on that row shares the same top.
    label.Top = top = top + label.Height / 2;
    this.Controls.Add(label);


    this.Controls.Add(comboBoxPlace = new ComboBox());
    // Items are added in enum order, so a combo index equals the Place.enumType value and can be
    // cast in both directions.
    for (int i = 0; i < (int)Place.enumType.len; i++) {
      comboBoxPlace.Items.Add(
        Place.data[i].name
        + " ("
        + Util.toStr(Place.data[i].seat)
        + "人)"
      );
    }
    // The index is set before the SelectedIndexChanged handler is attached, so this initial
    // setting neither writes back nor calls update early.
    comboBoxPlace.SelectedIndex = (int)Event.data[App.playerTeam].place;
    comboBoxPlace.Width = comboBoxPlace.Width * 3 / 2;
    comboBoxPlace.Top = top;
    comboBoxPlace.Left = label.Width;
    comboBoxPlace.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);

    top += comboBoxPlace.Height;

    label = new Label();
    label.TextAlign = ContentAlignment.MiddleRight;
    label.Text = "入場料:";
    label.Width = label.Width * 3 / 4;
    label.Top = top = top + label.Height / 2;
    this.Controls.Add(label);


    this.Controls.Add(comboBoxFee = new ComboBox());
    for (int i = 0; i < (int)Fee.enumType.len; i++) {
      comboBoxFee.Items.Add(
        Fee.data[i].name
        + " ("
        + Util.toStr(Fee.data[i].fee)
        + "円)"
      );
    }
    comboBoxFee.SelectedIndex = (int)Event.data[App.playerTeam].fee;
    // The fee box copies the place box's width and left edge so that the two rows line up.
    comboBoxFee.Width = comboBoxPlace.Width;
    comboBoxFee.Top = top;
    comboBoxFee.Left = comboBoxPlace.Left;
    comboBoxFee.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);

    top += comboBoxFee.Height;



    StatusBar statusBar = new StatusBar();
    this.Controls.Add(statusBar);
    statusBar.Text = "会場と入場料を選択して下さい";
    statusBar.SizingGrip = false;

    update();
  }

  private void update() {
    listView.Items.Clear();

    int audience = Event.getAudienec(App.playerTeam);
    int moving;
    int seat = Place.data[Event.data[App.playerTeam].place].seat;
    // Turnout is capped at the seat count and otherwise rounded down to a coarse estimate: below
    // 100 it shows 100, and above that it drops to the leading hundreds, thousands or
    // ten-thousands. For example, 2,750 expected with 5,000 seats shows 2,000, and 120 expected
    // with 100 seats shows full.
    if (seat <= audience) {
      moving = seat;
    } else if (audience < 100) {
      moving = 100;
    } else if (audience < 1000) {
      moving = audience / 100 * 100;
    } else if (audience < 10000) {
      moving = audience / 1000 * 1000;
    } else {
      moving = audience / 10000 * 10000;
    }

    // Revenue is the rounded turnout times the chosen fee, so 2,000 people at 3,000 yen shows
    // 6,000,000 yen; the venue cost row is listed beside it but not subtracted.
    listView.Items.AddRange(new ListViewItem[] {
      new ListViewItem(new string[] {
        "推定動員",
        (seat <= audience ? "満員" : Util.toStr(moving) + " / " + Util.toStr(seat)+ "人")
      }),
      new ListViewItem(new string[] {
        "会場使用料",
        Util.toStr(Place.data[Event.data[App.playerTeam].place].cost)+ "円"
      }),
      new ListViewItem(new string[] {
        "推定興行収入",
        Util.toStr(moving * Fee.data[Event.data[App.playerTeam].fee].fee)+ "円"
      })
    });
  }

  private void comboBox_SelectedIndexChanged(object sender, EventArgs e) {
    // Both boxes share this handler, and both values are written each time, whichever box changed.
    Event.data[App.playerTeam].place = (Place.enumType)comboBoxPlace.SelectedIndex;
    Event.data[App.playerTeam].fee = (Fee.enumType)comboBoxFee.SelectedIndex;

    update();
  }

  private void buttonAccept_Click(object sender, EventArgs e) {
    string message;
    message = "以上の設定でよろしいですか？";
    // Any answer but Yes leaves the form open with the new settings still applied.
    if (MessageBox.Show(message, "格闘技団体シミュレータ", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) {
      return;
    }

    message = "今週の興行を設定しました。\r\n週末までお待ち下さい。";
    MessageBox.Show(message, "格闘技団体シミュレータ", MessageBoxButtons.OK, MessageBoxIcon.Information);

    this.DialogResult = DialogResult.OK;
    this.Close();
  }

  private void FormSelectPlace_Closing(object sender, CancelEventArgs e) {
    if (this.DialogResult != DialogResult.OK) {
      Event.data[App.playerTeam].place = placeUndo;
      Event.data[App.playerTeam].fee = feeUndo;
    }
  }
}
