/*
 * Shows a finished event as a two-column table of name, audience, venue fee and takings, with an
 * OK button below that ends the dialog. The takings are the audience times the per-head price
 * picked by data.fee; the venue fee is listed on its own row and not taken off them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

// 観戦した興行の終了、興行収入の表示
class FormEventEnd : Form{
	public FormEventEnd( int _id ){
		Event data = Event.data[_id];
		// Read once and used for both rows: for example, 300 people at a price of 5000 show as
		// 300人 and 1,500,000円.
		int audience = Event.getAudienec( _id );

		Icon = App.icon;
		this.Text = data.getName();
		this.FormBorderStyle = FormBorderStyle.Fixed3D;

		ListView listView;
		this.Controls.Add( listView = new ListView() );
		listView.View = View.Details;
		listView.GridLines = true;
		listView.FullRowSelect = true;
		listView.HeaderStyle = ColumnHeaderStyle.None;
		listView.Width = 256;

		listView.Columns.Add( "項目", 96, HorizontalAlignment.Right );
		listView.Columns.Add( "値", -2, HorizontalAlignment.Right );
		listView.Items.AddRange( new ListViewItem[] {
			new ListViewItem( new string[] { "興行", data.getName() } ),
			new ListViewItem( new string[] { "観客動員", Util.toStr( audience ) + "人" } ),
			new ListViewItem( new string[] { "会場使用料", Util.toStr( Place.data[data.place].cost ) + "円" } ),
			new ListViewItem( new string[] { "興行収入", Util.toStr( audience * Fee.data[data.fee].fee ) + "円" } ),
		} );

		Button buttonAccept;
		this.Controls.Add( buttonAccept = new Button() );
		buttonAccept.Text = "OK";
		buttonAccept.Top = listView.Bottom;
		buttonAccept.DialogResult = DialogResult.OK;
		AcceptButton = buttonAccept;
	}
}
