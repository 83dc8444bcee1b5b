/*
 * Static helpers: random floats from one shared Random, formatting of integers with the Japanese
 * 兆/億/万 units, the in-game calendar string built from App, and a letter grade for a status value.
 */
using System;

class Util
{
	private static Random random = new Random();

	static public float fRand()
	{
		return (float)random.NextDouble();
	}

	static public float fRand( float _max )
	{
		return (float)random.NextDouble()*_max;
	}

	static public float fRand( float _min, float _max )
	{
		// Scales NextDouble's [0,1) onto [_min,_max); for example, 10 and 20 with a draw of 0.5
		// give 15.
		return _min + (_max-_min) * (float)random.NextDouble();
	}

	static public string toStr( int _i ) { return toStr( (long)_i ); }

	/// <summary>
	/// Splits the magnitude into four-digit groups marked 兆, 億 and 万. Inner groups are zero-padded
	/// to four digits, and an all-zero group is dropped along with its unit. For example, 123456789
	/// becomes 1億2345万6789 and 1500000 becomes 150万.
	/// </summary>
	static public string toStr( long _l )
	{
		string str = "";
		if ( _l < 0 ) { str += "-"; _l *= -1; }

		if (1000000000000 <= _l ) { str += (_l / 1000000000000).ToString() + "兆"; }
		if (100000000 <= _l ) {
			if (1000000000000 <= _l ) {
				string sub = ((_l % 1000000000000) / 100000000).ToString();
				if (sub.Length == "0".Length && sub != "0" ) { str += "000" + sub; }
				if (sub.Length == "00".Length ) { str += "00" + sub; }
				if (sub.Length == "000".Length ) { str += "0" + sub; }
				if (sub.Length == "0000".Length ) { str += sub; }
			} else {
				str += (_l / 100000000);
			}
			// The unit is appended when this is the leading group, or when this group is non-zero.
			if (_l < 1000000000000 || 100000000 <= _l % 1000000000000 ) { str += "億"; }
		}
		if (10000 <= _l ) {
			if (100000000 <= _l ) {
				string sub = ((_l % 100000000) / 10000).ToString();
				if (sub.Length == "0".Length && sub != "0" ) { str += "000" + sub; }
				if (sub.Length == "00".Length ) { str += "00" + sub; }
				if (sub.Length == "000".Length ) { str += "0" + sub; }
				if (sub.Length == "0000".Length ) { str += sub; }
			} else {
				str += (_l / 10000);
			}
			if (_l < 100000000 || 10000 <= _l % 100000000 ) { str += "万"; }

			// The last four digits are appended only when non-zero and are padded to four, so
			// 10005 gives 1万0005.
			if (_l % 10000 != 0 ) {
				string sub = ( _l % 10000 ).ToString();
				if (sub.Length == "0".Length ) { str += "000" + sub; }
				if (sub.Length == "00".Length ) { str += "00" + sub; }
				if (sub.Length == "000".Length ) { str += "0" + sub; }
				if (sub.Length == "0000".Length ) { str += sub; }
			}
		} else {
			str +=  _l;
		}

		return str;
	}

	static public string getCalenderString()
	{
		 return App.year+"年目 "+App.month+"月 "+App.week+"週";
	}

	static public string statusToString( float _status )
	{
		// E is below 20, D, C and B each cover 20 points, A runs from 80 up to 95, and S is 95 and
		// above.
		if ( _status < 20 ) { return "E"; }
		if ( _status < 40 ) { return "D"; }
		if ( _status < 60 ) { return "C"; }
		if ( _status < 80 ) { return "B"; }
		if ( _status < 95 ) { return "A"; }
		if ( 95 <= _status ) { return "S"; }
		// A NaN status fails every comparison above and reaches this warning box, which returns
		// "?".
		System.Windows.Forms.MessageBox.Show("不正なステータス検出！");
		return "?";
	}
}
