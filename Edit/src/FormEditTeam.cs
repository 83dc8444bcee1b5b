/*
 * Modal dialog for editing one team's name, master and funds. Master and money are held in fields
 * and written to the team only when OK is pressed, so Cancel leaves the team unchanged; the name
 * is read straight from its text box at that point. Controls are stacked top to bottom by a
 * running y offset, each row being a half-width right-aligned label followed by its input.
 */
using System.Windows.Forms;
using System.Drawing;

class FormEditTeam : Form {
	TextBox textBoxName;
	TextBox textBoxMaster;
	TextBox textBoxMoney;
	Button buttonMaster;
	Button buttonAccept;
	Button buttonCancel;

	Team team;
	int master;
	long money;
	/// <summary>
	/// Last valid money value, restored when the money box gets text that is not a non-negative
	/// integer.
	/// </summary>
	long lastMoney;

	public FormEditTeam(Team _team) {
		team = _team;
		lastMoney = money = team.money;
		master = team.master;

		var y = 0;
		Icon = App.icon;
		FormBorderStyle = FormBorderStyle.Fixed3D;

		Controls.Add(new Label());
		// Each label is halved from its default width, and its right edge becomes the left edge of
		// the input beside it.
		Controls[Controls.Count-1].Width /= 2;
		Controls[Controls.Count-1].Top = y = Controls[Controls.Count-1].Height/2;
		Controls[Controls.Count-1].Text = "団体名:";
		((Label)Controls[Controls.Count-1]).TextAlign = ContentAlignment.MiddleRight;

		Controls.Add(textBoxName = new TextBox());
		textBoxName.Width = ClientSize.Width / 2;
		textBoxName.Left = Controls[Controls.Count-2].Width;
		textBoxName.Top = y;
		textBoxName.Text = team.name;
		y += textBoxName.Height;


		{
			var x=0;
			Controls.Add(new Label());
			Controls[Controls.Count-1].Width /= 2;
			Controls[Controls.Count-1].Top = y = y + Controls[Controls.Count-1].Height/2;
			Controls[Controls.Count-1].Text = "マスター:";
			((Label)Controls[Controls.Count-1]).TextAlign = ContentAlignment.MiddleRight;

			Controls.Add(textBoxMaster = new TextBox());
			textBoxMaster.ReadOnly = true;
			textBoxMaster.Width = ClientSize.Width / 2;
			textBoxMaster.Left = x = x + Controls[Controls.Count-2].Width;
			textBoxMaster.Top = y;
			// A negative master means none, so the box stays empty.
			if(0 <= team.master) {
				textBoxMaster.Text = Fighter.data[team.master].getFullName();
			}

			Controls.Add(buttonMaster = new Button());
			// The button sits to the right of the text box with a gap of half its own height.
			buttonMaster.Left = x = x + (textBoxMaster.Width + buttonMaster.Height/2);
			buttonMaster.Top = y;
			buttonMaster.Text = "変更";
			buttonMaster.Click += new System.EventHandler(buttonMaster_Click);

			y += textBoxMaster.Height;
		}


		{
			var x=0;
			Controls.Add(new Label());
			Controls[Controls.Count-1].Width /= 2;
			Controls[Controls.Count-1].Top = y = y + Controls[Controls.Count-1].Height/2;
			Controls[Controls.Count-1].Text = "資金:";
			((Label)Controls[Controls.Count-1]).TextAlign = ContentAlignment.MiddleRight;

			Controls.Add(textBoxMoney = new TextBox());
			textBoxMoney.TextAlign = HorizontalAlignment.Right;
			textBoxMoney.Width = ClientSize.Width / 2;
			textBoxMoney.Left = x = x + Controls[Controls.Count-2].Width;
			textBoxMoney.Top = y;
			textBoxMoney.Text = money.ToString();
			textBoxMoney.TextChanged += new System.EventHandler(textBoxMoney_TextChanged);
		}

		{
			var x = 0;
			Controls.Add(buttonAccept = new Button());
			buttonAccept.Text = "OK";
			// OK and Cancel sit on the bottom edge of the client area, regardless of the rows
			// above.
			buttonAccept.Top = y = ClientSize.Height - buttonAccept.Height;
			buttonAccept.Click += new System.EventHandler(buttonAccept_Click);
			AcceptButton = buttonAccept;
			x += buttonAccept.Width;

			Controls.Add(buttonCancel = new Button());
			buttonCancel.Text = "キャンセル";
			buttonCancel.Left = x;
			buttonCancel.Top = y;
			CancelButton = buttonCancel;
		}

		// A team with no name gets a proposed name built from its id, e.g. id 3 gives 第3ジム;
		// update() reads team.name instead, so a new team's title still reads 新団体.
		if(textBoxName.Text == "") {
			textBoxName.Text = @"第" + team.id + @"ジム";
		}

		update();
	}
	void update() {
		if(team.name == "") {
			Text = "新団体";
		} else {
			Text = team.name;
		}
		Text += @" - " + @"団体エディット";
	}
	void buttonMaster_Click(object snder, System.EventArgs e) {
		if(new FormEditTeamMasterSelect(team).ShowDialog() == DialogResult.Cancel) {
			return;
		}
		master = FormEditTeamMasterSelect.selectedFighter;
		textBoxMaster.Text = Fighter.data[master].getFullName();
	}
	void buttonAccept_Click(object seder, System.EventArgs e) {
		if(textBoxName.Text == "") {
			MessageBox.Show("団体名を入力して下さい！", App.title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return;
		}
		team.name = textBoxName.Text;
		team.master = master;
		// Accepting also assigns the chosen master fighter to this team.
		if(0 <= master) {
			Fighter.data[master].team = team.id;
		}
		team.money = money;
		DialogResult = DialogResult.OK;
		Close();
	}
	void textBoxMoney_TextChanged(object sender, System.EventArgs e) {
		try {
			// Convert.ToInt64 throws on empty or non-numeric text, so clearing the box also
			// triggers the error; writing lastMoney back raises TextChanged again, which then
			// parses cleanly.
			money = System.Convert.ToInt64(textBoxMoney.Text);
			if(money < 0) {
				money = lastMoney;
				throw new System.Exception();
			}
			lastMoney = money;
		} catch {
			MessageBox.Show("値が不正です！", "資金入力エラー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			textBoxMoney.Text = lastMoney.ToString();
		}
	}
}
