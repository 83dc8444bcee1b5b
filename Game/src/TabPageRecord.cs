/*
 * Shows the all-time records table on a tab, one row per Record.data entry with its year, holder
 * and value. The list view is static so the static update method can refresh it from Record.data
 * without a page instance. It refers to the list of the most recently constructed page.
 */
using System.Windows.Forms;

class TabPageRecord : TabPage {
  private static ListView listView;

  public TabPageRecord() {
    this.Text = "殿堂";

    this.Controls.Add(listView = new ListView());
    listView.View = View.Details;
    listView.HeaderStyle = ColumnHeaderStyle.Nonclickable;
    listView.GridLines = true;
    listView.FullRowSelect = true;
    listView.Height = 76;
    listView.Dock = DockStyle.Top;

    listView.Columns.Add("歴代記録", 64, HorizontalAlignment.Center);
    listView.Columns.Add("年目", 48, HorizontalAlignment.Right);
    listView.Columns.Add("選手", 128, HorizontalAlignment.Center);
    listView.Columns.Add("記録", 128, HorizontalAlignment.Center);

    // Rows are created in Record.data order with three empty cells each, so row i and
    // Record.data[i] stay aligned and update can index both by Record.enumTitle.
    for (int i = 0; i < Record.data.len; i++) {
      ListViewItem item = listView.Items.Add(Record.data[i].title);
      item.SubItems.Add("");
      item.SubItems.Add("");
      item.SubItems.Add("");
    }

    update();
  }

  public static void update() {
    for (int i = 0; i < Record.data.len; i++) {
      // An empty holder marks an unset record, and its cells are left as they are.
      if (Record.data[i].holder != "") {
        listView.Items[i].SubItems[1].Text = Record.data[i].year.ToString();
        listView.Items[i].SubItems[2].Text = Record.data[i].holder;
      }
    }

    // Each title gets its own unit in the value column, and salary is formatted with Util.toStr;
    // only these four titles fill that column here.
    if (Record.data[(int)Record.enumTitle.win].holder != "") {
      listView.Items[(int)Record.enumTitle.win].SubItems[3].Text =
        Record.data[(int)Record.enumTitle.win].record + "勝";
    }
    if (Record.data[(int)Record.enumTitle.successiveWin].holder != "") {
      listView.Items[(int)Record.enumTitle.successiveWin].SubItems[3].Text =
        Record.data[(int)Record.enumTitle.successiveWin].record + "連勝";
    }
    if (Record.data[(int)Record.enumTitle.salary].holder != "") {
      listView.Items[(int)Record.enumTitle.salary].SubItems[3].Text =
        Util.toStr(Record.data[(int)Record.enumTitle.salary].record) + "円";
    }
    if (Record.data[(int)Record.enumTitle.matchless].holder != "") {
      listView.Items[(int)Record.enumTitle.matchless].SubItems[3].Text =
        Record.data[(int)Record.enumTitle.matchless].record + "戦無敗";
    }
  }
}
