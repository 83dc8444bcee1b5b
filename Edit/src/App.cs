/*
 * Shared static state for the editor: calendar counters, player team, icon, random generator and
 * registration flag. clear() empties the team, fighter, event and record tables and the log, and
 * resets the counters to 1 and Team.turn to -1.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

class App {
	public const string title = "格闘技団体シミュレータ";
	
	public static Icon icon = new Icon(Path.Combine(Directory.GetCurrentDirectory(), "格闘団体シミュレータ.ico"));

	public static int year;
	public static int month;
	public static int week;

	public static int playerTeam;

	public static string productKeyPath = Path.Combine(Directory.GetCurrentDirectory(), "productKey");
	public const string productKey = "XXXXX-XXXXX-XXXXX-XXXXX-XXXXX";
	public static bool registered = false;

	public static Random rand = new Random();

	/// <summary>
	/// Sets registered only when the whole file text equals productKey. A mismatch leaves it
	/// unregistered without any dialog, while any read failure, such as a missing file, opens the
	/// registration dialog.
	/// </summary>
	public static void checkPrductKey() {
		try {
			using(var reader = new StreamReader(productKeyPath)) {
				if(reader.ReadToEnd() == productKey) {
					registered = true;
				}
			}
		} catch {
			new FormRegister().ShowDialog();
		}
	}
	public static void clear() {
		Team.data.clear();
		Fighter.data.clear();
		Event.data.clear();
		Record.data.reset();
		playerTeam = 0;
		week = month = year = 1;
		Team.turn = -1;
		TabPageLog.clear();
	}

	public static void register() {
		if(registered) {
			MessageBox.Show("プロダクトキー登録は完了しています。", "プロダクトキー登録", MessageBoxButtons.OK, MessageBoxIcon.Information);
		} else {
			new FormRegister().ShowDialog();
		}
	}
}
