/*
 * Shows one fighter's details in a window titled with his full name, filled by a ListViewFighter
 * built from Fighter.data[_fighter].
 */
using System.Windows.Forms;
using System.Drawing;

class FormFighter : Form
{
    public FormFighter(int _fighter)
    {
        Fighter fighter = Fighter.data[_fighter];
        Icon = App.icon;
        this.Text = fighter.getFullName() + " - 選手情報";
        this.Size = new Size(240, 336);
        FormBorderStyle = FormBorderStyle.Fixed3D;

        // 情報作成
        ListViewFighter listView = new ListViewFighter(fighter);
        Controls.Add(listView);
        listView.Dock = DockStyle.Fill;
    }
}
