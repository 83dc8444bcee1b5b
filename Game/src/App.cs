/*
 * Holds the program-wide shared state: the calendar position, the player's team index, one shared
 * random generator, the window icon and the registration flag. checkPrductKey sets the
 * registration flag from a key file. clear resets every data table, the calendar and the log
 * before a game starts. register shows the registration dialog unless the program is already
 * registered.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

class App
{
    public const string title = "格闘技団体シミュレータ";
    public const string productKey = "XXXXX-XXXXX-XXXXX-XXXXX-XXXXX";

    public static Icon icon = new Icon(Path.Combine(Directory.GetCurrentDirectory(), "格闘団体シミュレータ.ico"));
    public static string productKeyPath = Path.Combine(Directory.GetCurrentDirectory(), "productKey");
    public static bool registered = false;

    public static System.Random rand = new System.Random();

    public static int year;
    public static int month;
    public static int week;
    public static int playerTeam;

    // プロダクトキーチェック
    public static void checkPrductKey()
    {
        try
        {
            using (StreamReader sr = new StreamReader(productKeyPath))
            {
                // Registration is granted only when the whole file content matches exactly; a
                // mismatching file leaves registered false and opens no dialog.
                if (sr.ReadToEnd() == productKey) registered = true;
            }
        }
        catch
        {
            // Any failure to open or read the key file opens the registration dialog instead.
            new FormRegister().ShowDialog();
            return;
        }
    }

    // 全データクリア
    public static void clear()
    {
        Team.data.clear();
        Fighter.data.clear();
        Event.data.clear();
        Record.data.reset();

        // The calendar restarts at year 1, month 1, week 1, and the player takes team index 0.
        year = month = week = 1;
        playerTeam = 0;

        Team.turn = -1;
        TabPageLog.clear();
        File.name = File.fullName = "";
    }

    // 送金確認表示
    public static void register()
    {
        if (registered)
        {
            MessageBox.Show("プロダクトキー登録は完了しています。", "プロダクトキー登録", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }

        new FormRegister().ShowDialog();
    }
}
