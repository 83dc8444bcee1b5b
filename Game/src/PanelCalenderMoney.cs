/*
 * A gray bar that shows the game calendar on the left and the player team's funds on the right, in
 * bold, white, double-size text. The labels are static, so each new panel replaces them and the
 * static update() refreshes the newest panel; a panel must be built before update() is called.
 */
using System.Drawing;
using System.Windows.Forms;

class PanelCalenderMoney : Panel{
	static Label labelCalendar;
	static Label labelMoney;

	public PanelCalenderMoney(){
		labelCalendar = new Label();
		labelCalendar.AutoSize = true;
		labelCalendar.Dock = DockStyle.Left;
		labelCalendar.ForeColor = System.Drawing.Color.White;
		labelCalendar.Font = new Font( this.Font.FontFamily, this.Font.Size * 2f, FontStyle.Bold );
		labelCalendar.TextAlign = ContentAlignment.MiddleLeft;

		labelMoney = new Label();
		labelMoney.AutoSize = true;
		labelMoney.Dock = DockStyle.Right;
		labelMoney.ForeColor = System.Drawing.Color.White;
		labelMoney.Font = labelCalendar.Font;
		labelMoney.TextAlign = ContentAlignment.MiddleRight;

		this.BackColor = System.Drawing.Color.Gray;
		// The bar's height follows the auto-sized calendar label.
		this.Height = labelCalendar.Height;
		this.Controls.AddRange(	new Control[] {
							labelCalendar,
							labelMoney,
		});

		update();
	}

	public static void update(){
		labelCalendar.Text = Util.getCalenderString();
		labelMoney.Text = Util.toStr( Team.data[App.playerTeam].money ) + "円";
	}
}
