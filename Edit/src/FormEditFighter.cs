/*
 * Shows a modal dialog that edits one Fighter in place. The constructor lays out every control at
 * fixed pixel positions, fills them from the fighter with undo, and then fills the derived labels
 * with update. Edits stay in the controls and in the team field until the accept button checks
 * them and writes them all back, along with a new salary. Undo reloads the controls from the
 * fighter. Ratings appear as the six letter grades E to S, and three helpers convert them to and
 * from the fighter's float values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

class FormEditFighter : Form
{
	/// <summary>
	/// The fighter passed in is the one that is read from and written to. It is changed only in
	/// buttonAccept_Click, so cancelling or closing leaves it as it was.
	/// </summary>
	Fighter fighter;
	/// <summary>
	/// Holds the pending team choice. A negative value means no team, shown as the fixed "free"
	/// text. It is copied to fighter.team only on accept.
	/// </summary>
	int team;
	
	TextBox textBoxFamilyName, textBoxFirstName;
	TextBox textBoxFrom, textBoxTeam;
	Button buttonTeam;
	ComboBox comboBoxPopularity;
	ComboBox comboBoxStyle;
	ComboBox comboBoxSex;
	ComboBox	comboBoxAge;
	ComboBox comboBoxHeight;
	TextBox		textBoxCareer;
	Label 		labelWeight, labelPower, labelSpeed, labelStamina;
	
	/// <summary>
	/// Gives the index of each button in the button array, and len sizes that array. Because the
	/// buttons are placed at Width * index, this order is also their left-to-right order across the
	/// top.
	/// </summary>
	enum enumButton : int
	{
		accept,
		cancel,
		undo,
		len,
	}
	
	Button[] button = new Button[(int)enumButton.len];
	/// <summary>
	/// These two arrays have one combo per Fighter.enumStatus entry, indexed the same way as
	/// fighter.status and fighter.statusMax. The handlers keep each current rating's index at or
	/// below its maximum's index.
	/// </summary>
	ComboBox[] comboBoxStatus    = new ComboBox[(int)Fighter.enumStatus.len];
	ComboBox[] comboBoxStatusMax = new ComboBox[(int)Fighter.enumStatus.len];

	/// <summary>
	/// Converts a grade letter to the value stored on the fighter: the middle of its 20-wide band,
	/// or 100 for S. Any other text, including an empty combo Text, gives 0.
	/// </summary>
	float rankToStatus(string _rank)
	{
		switch (_rank)
		{
		case "E":		return	10;
		case "D":		return	30;
		case "C":		return	50;
		case "B":		return	70;
		case "A":		return	90;
		case "S":		return 100;

		default:		return 	0;
		}
	}
	
	/// <summary>
	/// Converts a value to a grade letter using 20-wide bands, so 19.9 gives "E" and 20 gives "D".
	/// Every value at or above 100 gives "S". It is the inverse of rankToStatus: 50 gives "C",
	/// which gives 50 again.
	/// </summary>
	string statusToRank(float _status)
	{
		if (_status < 20.0f)	return "E";
		if (_status < 40.0f)	return "D";
		if (_status < 60.0f)	return "C";
		if (_status < 80.0f)	return "B";
		if (_status < 100.0f)	return "A";
	
		return "S";
	}
	/// <summary>
	/// Gives the combo item index for a value. The cast truncates the value before the integer
	/// division, so 59.9 becomes 59 and then index 2 ("C"). The result matches the order of the
	/// E-to-S items, with 100 giving index 5 ("S").
	/// </summary>
	int statusToIndex(float _status)
	{
		return (int)_status / 20;
	}

	public FormEditFighter(Fighter _fighter)
	{
		fighter = _fighter;

		Icon 	= App.icon;
		Size 	= new Size(640, 320);
		FormBorderStyle = FormBorderStyle.Fixed3D;
		Closing += new CancelEventHandler(closing);

		int gap = 8;

		int x = 0;
		int y = gap;

		// The three buttons run along the top row from x = 0. Each one's Left is a multiple of the
		// default button width.
		for (int i = 0; i < (int)enumButton.len; i++)
		{
			Controls.Add(button[i] = new Button());
			button[i].Left = button[i].Width * i;
		}

		button[(int)enumButton.accept].Text	= "OK";
		button[(int)enumButton.cancel].Text	= "キャンセル";
		button[(int)enumButton.undo  ].Text	= "元に戻す";

		button[(int)enumButton.accept].Click += new EventHandler(buttonAccept_Click);
		button[(int)enumButton.cancel].Click += new EventHandler(buttonCancel_Click);
		button[(int)enumButton.undo  ].Click += new EventHandler(buttonUndo_Click);

		// Enter clicks OK and Escape clicks Cancel, because these buttons are the form's
		// AcceptButton and CancelButton.
		AcceptButton = button[(int)enumButton.accept];
		CancelButton = button[(int)enumButton.cancel];

		// y moves past the button row, and the left-column rows stack below it, each separated by
		// gap.
		y += button[(int)enumButton.undo ].Height + gap;


		////////////////////////////////////////////////////////////////////////


		Label labelFamily;
		Label labelFirst;

		Controls.Add(labelFamily = new Label());
		labelFamily.Width  = labelFamily.Width / 2;
		labelFamily.Left   = x;
		labelFamily.Top    = y;
		labelFamily.TextAlign = ContentAlignment.MiddleRight;

		labelFamily.Text = "苗字:";
		x += labelFamily.Width;

		Controls.Add(textBoxFamilyName = new TextBox());
		textBoxFamilyName.Left	= x;
		textBoxFamilyName.Top	= y;
		x += textBoxFamilyName.Width;
		
		
		Controls.Add(labelFirst = new Label());
		labelFirst.Width  = labelFirst.Width / 2;
		labelFirst.Left   = x;
		labelFirst.Top    = y;
		labelFirst.TextAlign = ContentAlignment.MiddleRight;
		
		labelFirst.Text = "名:";
		x += labelFirst.Width;

		Controls.Add(textBoxFirstName = new TextBox());
		textBoxFirstName.Left	= x;
		textBoxFirstName.Top	= y;
		x += textBoxFirstName.Width;
		
		y += textBoxFirstName.Height + gap;
		x = 0;


		////////////////////////////////////////////////////////////////////////


		Label labelFrom;

		Controls.Add(labelFrom = new Label());
		labelFrom.Width  = labelFrom.Width / 2;
		labelFrom.Left   = x;
		labelFrom.Top    = y;
		labelFrom.TextAlign = ContentAlignment.MiddleRight;

		labelFrom.Text = "出身:";
		x += labelFrom.Width;

		Controls.Add(textBoxFrom = new TextBox());
		textBoxFrom.Left	= x;
		textBoxFrom.Top	= y;
		x += textBoxFrom.Width;

		y += textBoxFrom.Height + gap;
		x = 0;
		
		
		////////////////////////////////////////////////////////////////////////
		
		
		Label labelTeam;

		Controls.Add(labelTeam = new Label());
		labelTeam.Width  = labelTeam.Width / 2;
		labelTeam.Left   = x;
		labelTeam.Top    = y;
		labelTeam.TextAlign = ContentAlignment.MiddleRight;
		
		labelTeam.Text = "所属:";
		x += labelTeam.Width;
		
		Controls.Add(textBoxTeam = new TextBox());
		// The team text box is read-only, so the team can change only through the select button,
		// which sets the team field and this text together.
		textBoxTeam.ReadOnly = true;
		textBoxTeam.Location = new Point(x, y);
		textBoxTeam.Width = 196;
		x += textBoxTeam.Width;

		Controls.Add(buttonTeam = new Button());
		buttonTeam.Width  /= 2;
		buttonTeam.Left   = x;
		buttonTeam.Top    = y;
		buttonTeam.Text		= "選択";
		buttonTeam.Click 	+= new EventHandler(buttonTeam_Click);
		x += buttonTeam.Left;

		// The popularity row below takes its left edge from the label's default Left and the label
		// width, not from x. x is reset to 0 after that row.
		y += buttonTeam.Height + gap;


		////////////////////////////////////////////////////////////////////////
		
		
		Label labelPopularity;
		Controls.Add(labelPopularity = new Label());
		labelPopularity.Width  = labelPopularity.Width / 2;
		labelPopularity.Top    = y;
		labelPopularity.TextAlign = ContentAlignment.MiddleRight;
		labelPopularity.Text = "人気:";
		
		Controls.Add(comboBoxPopularity = new ComboBox());
		// The width comes from a fresh, default-sized ComboBox, halved.
		comboBoxPopularity.Width  = new ComboBox().Width / 2;
		comboBoxPopularity.Top    = y;
		comboBoxPopularity.Left   = labelPopularity.Width;
		comboBoxPopularity.Items.Add("E");
		comboBoxPopularity.Items.Add("D");
		comboBoxPopularity.Items.Add("C");
		comboBoxPopularity.Items.Add("B");
		comboBoxPopularity.Items.Add("A");
		comboBoxPopularity.Items.Add("S");

		y += comboBoxPopularity.Height + gap;
		x = 0;


		////////////////////////////////////////////////////////////////////////


		Label labelSex;
		
		Controls.Add(labelSex = new Label());
		labelSex.Width  = labelSex.Width / 2;
		labelSex.Left   = x;
		labelSex.Top    = y;
		labelSex.TextAlign = ContentAlignment.MiddleRight;

		labelSex.Text = "性別:";
		x += labelSex.Width;

		// The sex combo stays on the same row as age, because y is not advanced until after the
		// age combo. The index of each item is cast directly to Fighter.enumSex, so the order of
		// the items must match that enum.
		Controls.Add(comboBoxSex = new ComboBox());
		comboBoxSex.Width  = comboBoxSex.Width / 2;
		comboBoxSex.Left   = x;
		comboBoxSex.Top    = y;
		comboBoxSex.Items.Add("男");
		comboBoxSex.Items.Add("女");
		x += comboBoxSex.Width;


		////////////////////////////////////////////////////////////////////////
		

		Label labelAge;

		Controls.Add(labelAge = new Label());
		labelAge.Width  = labelAge.Width / 2;
		labelAge.Left   = x;
		labelAge.Top    = y;
		labelAge.TextAlign = ContentAlignment.MiddleRight;

		labelAge.Text = "年齢:";
		x += labelAge.Width;

		Controls.Add(comboBoxAge = new ComboBox());
		comboBoxAge.Width  = comboBoxAge.Width / 2;
		comboBoxAge.Left   = x;
		comboBoxAge.Top    = y;
		// Items are the integers 0 to 99, so SelectedIndex equals the age in years. The code reads
		// and writes the age through the index, not the text.
		for (int i = 0; i < 100; i++) comboBoxAge.Items.Add(i);
		x += comboBoxAge.Width;
		
		y += comboBoxAge.Height + gap;
		x = 0;
		
		
		////////////////////////////////////////////////////////////////////////

		
		Label labelHeight;
		Controls.Add(labelHeight = new Label());
		labelHeight.Width  = labelHeight.Width / 2;
		labelHeight.Left   = x;
		labelHeight.Top    = y;
		labelHeight.TextAlign = ContentAlignment.MiddleRight;
		labelHeight.Text = "身長:";
		x += labelHeight.Width;
		
		Controls.Add(comboBoxHeight = new ComboBox());
		comboBoxHeight.Width  = comboBoxHeight.Width / 2;
		comboBoxHeight.Left   = x;
		comboBoxHeight.Top    = y;
		// Items are 0 to 249, so SelectedIndex equals the height in centimetres. Heights outside
		// this range cannot be selected.
		for (int i = 0; i < 250; i++) comboBoxHeight.Items.Add(i);
		x += comboBoxHeight.Width;
		
		
		////////////////////////////////////////////////////////////////////////
		
		
		Label labelWeightMeaning;
		Controls.Add(labelWeightMeaning = new Label());
		labelWeightMeaning.Text = "体重:";
		labelWeightMeaning.Width  = labelWeightMeaning.Width / 2;
		labelWeightMeaning.Left   = x;
		labelWeightMeaning.Top    = y;
		labelWeightMeaning.TextAlign = ContentAlignment.MiddleRight;
		
		// labelWeight shows the weight computed by update. It is a display only and is never
		// written back to the fighter.
		Controls.Add(labelWeight = new Label());
		labelWeight.Left   = x += labelWeightMeaning.Width;
		labelWeight.Top    = y;
		labelWeight.Width  = labelWeightMeaning.Width;
		labelWeight.TextAlign = ContentAlignment.MiddleLeft;
		
		y += labelWeight.Height + gap;
		x = 0;

		
		////////////////////////////////////////////////////////////////////////


		Label labelStyle;

		Controls.Add(labelStyle = new Label());
		labelStyle.Width  = labelStyle.Width / 2;
		labelStyle.Location = new Point(x, y);
		labelStyle.TextAlign = ContentAlignment.MiddleRight;
	
		labelStyle.Text = "ｽﾀｲﾙ:";
		x += labelStyle.Width;

		Controls.Add(comboBoxStyle = new ComboBox());
		comboBoxStyle.Left   = x;
		comboBoxStyle.Top    = y;
		// Items come from Fighter.styleToString in enum order, so an item's index converts
		// straight to Fighter.enumStyle and back in undo and on accept.
		for (int i = 0; i < (int)Fighter.enumStyle.len; i++) comboBoxStyle.Items.Add(Fighter.styleToString((Fighter.enumStyle)i));
		
		y += comboBoxStyle.Height + gap;
		x = 0;
		
		
		////////////////////////////////////////////////////////////////////////

		
		Label labelCareer;
		
		Controls.Add(labelCareer = new Label());
		labelCareer.Width  = labelCareer.Width / 2;
		labelCareer.Location = new Point(x, y);
		labelCareer.TextAlign = ContentAlignment.MiddleRight;

		labelCareer.Text = "経歴:";
		x += labelCareer.Width;
		
		Controls.Add(textBoxCareer = new TextBox());
		textBoxCareer.Location = new Point(x, y);
		textBoxCareer.Width = 256;
		
		
		////////////////////////////////////////////////////////////////////////


		Label[]		labelStatus    = new Label[(int)Fighter.enumStatus.len];
		Label[]		labelStatusMax = new Label[(int)Fighter.enumStatus.len];
		
		// The rating grid forms a second column starting at x = 320 and restarts at the top. Each
		// status row sits 32 pixels below the previous one. The label texts are filled in after
		// the loop.
		y = gap;
		for (int i = 0; i < (int)Fighter.enumStatus.len; i++)
		{
			x = 320;
			
			Controls.Add(labelStatus[i] = new Label());
			labelStatus[i].Width  = labelStatus[i].Width / 2;
			labelStatus[i].Left   = x;
			labelStatus[i].Top    = y;
			labelStatus[i].TextAlign = ContentAlignment.MiddleRight;
			
			labelStatus[i].Text = ":";
			x += labelStatus[i].Width;

			Controls.Add(comboBoxStatus[i] = new ComboBox());
			comboBoxStatus[i].Width  = comboBoxStatus[i].Width / 3;
			comboBoxStatus[i].Top    = y;
			comboBoxStatus[i].Left   = x;
			comboBoxStatus[i].Items.Add("E");
			comboBoxStatus[i].Items.Add("D");
			comboBoxStatus[i].Items.Add("C");
			comboBoxStatus[i].Items.Add("B");
			comboBoxStatus[i].Items.Add("A");
			comboBoxStatus[i].Items.Add("S");
			// When any current rating changes, its maximum may be raised.
			comboBoxStatus[i].SelectedIndexChanged += new EventHandler(comboBoxStatus_SelectedIndexChanged);
			x += comboBoxStatus[i].Width;


			////////////////////////////////////////////////////////////////////////


			Controls.Add(labelStatusMax[i] = new Label());
			labelStatusMax[i].Width  = labelStatusMax[i].Width / 2;
			labelStatusMax[i].Left   = x;
			labelStatusMax[i].Top    = y;
			labelStatusMax[i].TextAlign = ContentAlignment.MiddleRight;

			labelStatusMax[i].Text = "素質:";
			x += labelStatusMax[i].Width;

			Controls.Add(comboBoxStatusMax[i] = new ComboBox());
			comboBoxStatusMax[i].Width  = comboBoxStatusMax[i].Width / 3;
			comboBoxStatusMax[i].Top    = y;
			comboBoxStatusMax[i].Left   = x;
			comboBoxStatusMax[i].Items.Add("E");
			comboBoxStatusMax[i].Items.Add("D");
			comboBoxStatusMax[i].Items.Add("C");
			comboBoxStatusMax[i].Items.Add("B");
			comboBoxStatusMax[i].Items.Add("A");
			comboBoxStatusMax[i].Items.Add("S");
			// When any maximum changes, its current rating may be lowered.
			comboBoxStatusMax[i].SelectedIndexChanged += new EventHandler(comboBoxStatusMax_SelectedIndexChanged);
			x += comboBoxStatusMax[i].Width;

			y += 32;
		}


		labelStatus[(int)Fighter.enumStatus.power      ].Text = "筋力:";
		labelStatus[(int)Fighter.enumStatus.speed      ].Text = "敏捷:";
		labelStatus[(int)Fighter.enumStatus.stamina    ].Text = "持久:";
		labelStatus[(int)Fighter.enumStatus.fight      ].Text = "闘志:";
		labelStatus[(int)Fighter.enumStatus.patience   ].Text = "忍耐:";
		labelStatus[(int)Fighter.enumStatus.strike     ].Text = "打技:";
		labelStatus[(int)Fighter.enumStatus.tackle     ].Text = "投技:";
		labelStatus[(int)Fighter.enumStatus.grapple    ].Text = "極技:";
	
		// The derived power, speed and stamina labels sit just right of the maximum combo on the
		// matching status row, so they line up with the rating they come from.
		Label labelPowerMeaning;
		Controls.Add(labelPowerMeaning = new Label());
		labelPowerMeaning.Text = "ﾊﾟﾜｰ:";
		labelPowerMeaning.Width  = labelPowerMeaning.Width / 2;
		labelPowerMeaning.Left   = comboBoxStatusMax[(int)Fighter.enumStatus.power].Left + comboBoxStatusMax[(int)Fighter.enumStatus.power].Width;
		labelPowerMeaning.Top    = comboBoxStatusMax[(int)Fighter.enumStatus.power].Top;
		labelPowerMeaning.TextAlign = ContentAlignment.MiddleRight;
			
		Controls.Add(labelPower = new Label());
		labelPower.Left   = labelPowerMeaning.Left + labelPowerMeaning.Width;
		labelPower.Top    = labelPowerMeaning.Top;
		labelPower.Width  = labelPowerMeaning.Width;
		labelPower.TextAlign = ContentAlignment.MiddleLeft;
		
		
		////////////////////////////////////////////////////////////////////////
		
		
		Label labelSpeedMeaning;
		Controls.Add(labelSpeedMeaning = new Label());
		labelSpeedMeaning.Text = "ｽﾋﾟｰﾄﾞ:";
		labelSpeedMeaning.Width  = labelSpeedMeaning.Width / 2;
		labelSpeedMeaning.Left   = comboBoxStatusMax[(int)Fighter.enumStatus.speed].Left + comboBoxStatusMax[(int)Fighter.enumStatus.speed].Width;
		labelSpeedMeaning.Top    = comboBoxStatusMax[(int)Fighter.enumStatus.speed].Top;
		labelSpeedMeaning.TextAlign = ContentAlignment.MiddleRight;
			
		Controls.Add(labelSpeed = new Label());
		labelSpeed.Left   = labelSpeedMeaning.Left + labelSpeedMeaning.Width;
		labelSpeed.Top    = labelSpeedMeaning.Top;
		labelSpeed.Width  = labelSpeedMeaning.Width;
		labelSpeed.TextAlign = ContentAlignment.MiddleLeft;
		
		
		////////////////////////////////////////////////////////////////////////
		
		
		Label labelStaminaMeaning;
		Controls.Add(labelStaminaMeaning = new Label());
		labelStaminaMeaning.Text = "ｽﾀﾐﾅ:";
		labelStaminaMeaning.Width  = labelStaminaMeaning.Width / 2;
		labelStaminaMeaning.Left   = comboBoxStatusMax[(int)Fighter.enumStatus.stamina].Left + comboBoxStatusMax[(int)Fighter.enumStatus.stamina].Width;
		labelStaminaMeaning.Top    = comboBoxStatusMax[(int)Fighter.enumStatus.stamina].Top;
		labelStaminaMeaning.TextAlign = ContentAlignment.MiddleRight;
			
		Controls.Add(labelStamina = new Label());
		labelStamina.Left   = labelStaminaMeaning.Left + labelStaminaMeaning.Width;
		labelStamina.Top    = labelStaminaMeaning.Top;
		labelStamina.Width  = labelStaminaMeaning.Width;
		labelStamina.TextAlign = ContentAlignment.MiddleLeft;


		// undo fills the controls before the general change handler is attached, so loading does
		// not run update once for every combo. update is then called once by hand. The status and
		// maximum handlers are already attached, so the clamping below still applies while
		// loading.
		undo();
		update();

		comboBoxSex.		SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);
		comboBoxAge.		SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);
		comboBoxHeight.	SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);

		// This handler is attached only to the current rating combos. Changing a maximum, the
		// popularity or the style does not refresh the derived labels.
		foreach (ComboBox v in comboBoxStatus) v.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);
	}

	/// <summary>
	/// Reloads every control from the fighter, putting defaults in place of empty text and
	/// non-positive age or height. For example, a fighter with age 0 and height 0 shows age 20 and
	/// height 180. It also resets the team field, which throws away any team picked since the last
	/// accept.
	/// </summary>
	void undo()
	{
		textBoxFamilyName.Text 			= (fighter.familyName 	!= "") ?	fighter.familyName 		: "鈴木";
		// The default first name is the fighter's id joined with a fixed suffix.
		textBoxFirstName.Text 			= (fighter.firstName 		!= "") ?	fighter.firstName 		: fighter.id + "郎";
		comboBoxSex.SelectedIndex		=						(int)fighter.sex;
		comboBoxAge.SelectedIndex		= (0 < 						fighter.age) ? 				fighter.age 		: 20;
		comboBoxHeight.SelectedIndex	= (0 < 						fighter.height) ? 		(int)fighter.height	: 180;
		textBoxFrom.Text 						= (fighter.from != "") ?	fighter.from 		: "日本";
		team = fighter.team;
		
		// A non-negative team is used directly as an index into Team.data. The same rule is used
		// in buttonTeam_Click.
		textBoxTeam.Text 						= (0 <= team) ? Team.data[team].name : "フリー";
		
		comboBoxStyle.SelectedIndex	=						(int)fighter.style;
		// Popularity is set through Text rather than SelectedIndex. The value is first converted
		// to a letter, so a stored 65 shows as "B".
		comboBoxPopularity.Text			= statusToRank(				fighter.popularity);
	
		textBoxCareer.Text					= 						fighter.career;

		for (int i = 0; i < (int)Fighter.enumStatus.len; i++)
		{
			// Each current rating is set before its maximum. The status handler may first raise
			// the maximum to match, and setting the maximum may then lower the current rating.
			// When the loop ends, current never exceeds maximum.
			comboBoxStatus[i].    SelectedIndex = statusToIndex(fighter.status[i]);
			comboBoxStatusMax[i]. SelectedIndex = statusToIndex(fighter.statusMax[i]);
		}
	}

	/// <summary>
	/// Recomputes the title and the derived labels from the combos rather than from the fighter, so
	/// they follow edits at once. The title uses the fighter's saved name and so does not change
	/// while the name boxes are edited.
	/// </summary>
	void update()
	{
		if (fighter.getFullName() == "")
		{
			Text = "新選手";
		}
		else
		{
			Text = fighter.getFullName();
		}
		Text += " - 選手エディット";

		// Power is computed from the power grade value, height in cm, sex and age. For example, a
		// "B" power grade passes 70.
		float power  = Fighter.getPower(
									rankToStatus(comboBoxStatus[(int)Fighter.enumStatus.power].Text),
									comboBoxHeight.SelectedIndex,
									(Fighter.enumSex)										                                  comboBoxSex.SelectedIndex,
									comboBoxAge.SelectedIndex);
		labelPower. Text = statusToRank(power);
		// Speed and stamina each use their own grade value, the age and the power grade value.
		float speed  = Fighter.getSpeed(
									rankToStatus(comboBoxStatus[(int)Fighter.enumStatus.speed ].Text),
									comboBoxAge.SelectedIndex,
									rankToStatus(comboBoxStatus[(int)Fighter.enumStatus.power].Text));
		labelSpeed. Text = statusToRank(speed);
		float stamina  = Fighter.getStamina(
									rankToStatus(comboBoxStatus[(int)Fighter.enumStatus.stamina].Text),
									comboBoxAge.SelectedIndex,
									rankToStatus(comboBoxStatus[(int)Fighter.enumStatus.power].Text));
		labelStamina. Text = statusToRank(stamina);
		// Weight uses the height and the power grade value. Convert.ToInt32 rounds it to the
		// nearest whole kilogram before "kg" is added.
		float weight = Fighter.getWeight(
									comboBoxHeight.SelectedIndex,
									rankToStatus(comboBoxStatus[(int)Fighter.enumStatus.power].Text));
		labelWeight.Text = (Convert.ToInt32 (weight)).ToString()+"kg";
	}


	void buttonTeam_Click(object snder, EventArgs e)
	{
		// If the dialog is closed without OK, the method returns and the pending team stays as it
		// was. On OK, the choice is read afterwards from FormEditFighterTeamSelect's static
		// selectedTeam.
		using (FormEditFighterTeamSelect form = new FormEditFighterTeamSelect())
			if (form.ShowDialog() != DialogResult.OK) return;

		team = FormEditFighterTeamSelect.selectedTeam;

		textBoxTeam.Text = (0 <= team) ? Team.data[team].name : "フリー";
	}
	void comboBox_SelectedIndexChanged(object snder, EventArgs e)
	{
		update();
	}
	/// <summary>
	/// Checks every row rather than only the one that changed, and raises any maximum that is below
	/// its current rating. For example, current "A" (4) with maximum "B" (3) sets the maximum to
	/// "A". That assignment fires the maximum handler, which finds nothing to change, so the two
	/// handlers do not loop.
	/// </summary>
	void comboBoxStatus_SelectedIndexChanged(object snder, EventArgs e)
	{
		for (int i = 0; i < (int)Fighter.enumStatus.len; i++)
		{
			if (comboBoxStatusMax[i].SelectedIndex < comboBoxStatus[i].SelectedIndex)
				comboBoxStatusMax[i].SelectedIndex = comboBoxStatus[i].SelectedIndex;
		}
	}
	/// <summary>
	/// Does the reverse of the status handler: it lowers any current rating that is above its
	/// lowered maximum. Together the two keep current index ≤ maximum index on every row.
	/// </summary>
	void comboBoxStatusMax_SelectedIndexChanged(object snder, EventArgs e)
	{
		for (int i = 0; i < (int)Fighter.enumStatus.len; i++)
		{
			if (comboBoxStatusMax[i].SelectedIndex < comboBoxStatus[i].SelectedIndex)
				comboBoxStatus[i].SelectedIndex = comboBoxStatusMax[i].SelectedIndex;
		}
	}
	/// <summary>
	/// Reloads from the fighter. Because the change handlers are attached by now, update runs for
	/// the reloaded values.
	/// </summary>
	void buttonUndo_Click(object snder, EventArgs e)
	{
		undo();
	}
	/// <summary>
	/// The checks run in a fixed order. The first one that fails shows an error box and returns,
	/// leaving the form open and the fighter unchanged. The age must be 15 or more and the height
	/// 140 cm or more.
	/// </summary>
	void buttonAccept_Click(object snder, EventArgs e)
	{
		if (textBoxFamilyName.Text == "")
		{
			MessageBox.Show("苗字を設定して下さい！", "格闘技団体シミュレータ", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return;
		}

		if (textBoxFirstName.Text == "")
		{
			MessageBox.Show("名を設定して下さい！", "格闘技団体シミュレータ", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return;
		}

		if (comboBoxAge.SelectedIndex < 15)
		{
			MessageBox.Show("年齢は15歳以上でなければなりません！", "格闘技団体シミュレータ", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return;
		}

		if (comboBoxHeight.SelectedIndex < 140)
		{
			MessageBox.Show("身長は140cm以上でなければなりません！", "格闘技団体シミュレータ", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return;
		}

		if (textBoxFrom.Text == "")
		{
			MessageBox.Show("出身を設定して下さい！", "格闘技団体シミュレータ", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return;
		}

		// Writing back happens only after every check has passed, so the fighter is never left
		// partly updated.
		fighter.familyName 	=	textBoxFamilyName.Text;
		fighter.firstName 	=	textBoxFirstName.Text;
		fighter.sex 		=		(Fighter.enumSex)comboBoxSex.SelectedIndex;
		fighter.age 		=	comboBoxAge.SelectedIndex;
		fighter.height 		=	comboBoxHeight.SelectedIndex;
		fighter.from 		=	textBoxFrom.Text;
		fighter.team		=	team;
		// Popularity and ratings are stored as band midpoints, so an earlier exact value such as
		// 57 becomes 50 ("C") after accept, even if that combo was not touched.
		fighter.popularity 	=	rankToStatus(comboBoxPopularity.Text);
		fighter.style 		=	(Fighter.enumStyle)comboBoxStyle.SelectedIndex;
		fighter.career 		=	textBoxCareer.Text;

		for (int i = 0; i < (int)Fighter.enumStatus.len; i++)
		{
			fighter.status[i] 		= rankToStatus(comboBoxStatus[i].Text);
			fighter.statusMax[i] 	= rankToStatus(comboBoxStatusMax[i].Text);
		}

		// The salary is recomputed only after every edited field has been written to the fighter.
		fighter.salary = fighter.getNewSalary();

		// Setting DialogResult to OK before Close makes the caller's ShowDialog return OK.
		DialogResult = DialogResult.OK;
		Close();
	}

	/// <summary>
	/// Cancel writes nothing to the fighter. Edits made in the controls are simply discarded when
	/// the form closes.
	/// </summary>
	void buttonCancel_Click(object snder, EventArgs e)
	{
		;
	}

	/// <summary>
	/// The Closing handler never sets Cancel, so every close attempt goes ahead.
	/// </summary>
	void closing(object _o, CancelEventArgs _e)
	{
		;
	}
}
