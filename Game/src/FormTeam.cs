/*
 * Fixed-border window showing one team's details in a ListViewTeam that fills it, titled with the
 * team's name.
 */
using System.Windows.Forms;
using System.Drawing;

class FormTeam : Form
{
    public Team team;

    public FormTeam(Team _team)
    {
        team = _team;
        Icon = App.icon;
        this.Text = team.name + " - 団体情報";
        this.Size = new Size(256, 128);
        FormBorderStyle = FormBorderStyle.Fixed3D;

        // 情報作成
        ListViewTeam listView = new ListViewTeam(team);
        Controls.Add(listView);
        listView.Dock = DockStyle.Fill;
    }
}
