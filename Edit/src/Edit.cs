/*
 * Resets shared data, sets playerTeam to -1 over clear's 0, then shows the editor modally.
 */
using System;
using System.Windows.Forms;

public class Edit {
	public const int version = 20111101;
	public static string title = "シナリオエディタ";

	[STAThread]
	public static void Main() {
		App.clear();
		App.playerTeam = -1;
		new FormEdit().ShowDialog();
	}
}
