/// <summary>
/// Fixed table of six venue types, each with a name, a seat count and a cost. The static
/// constructor builds it once, and it is reached through Place.data by enumType or by a plain int
/// index.
/// </summary>
public class Place
{
	public enum enumType { hall, gym, colosseum, arena, dome, ground, len }

	public string name;
	public int seat;
	public int cost;

	public static Collection data;

	public Place( string _name, int _seat, int _cost )
	{
		name=_name;
		seat=_seat;
		cost=_cost;
	}

	public class Collection
	{
		private Place[] data;

		public Place this[ Place.enumType _type ] { get { return data[(int)_type]; } set { data[(int)_type]=value; } }
		public Place this[ int _i                 ] { get { return data[_i];        } set { data[_i]=value;        } }

		public Collection( Place[] _data ) { data=_data; }
	}

	static Place() {
		data = new Collection( new Place[ (int)enumType.len ] {
			new Place("ホール",        2000,   1500000 ),
			new Place("体育館",        5000,   5000000 ),
			new Place("コロシアム",   10000,  10000000 ),
			new Place("アリーナ",     20000,  20000000 ),
			new Place("ドーム",       50000,  50000000 ),
			new Place("競技場",      100000, 100000000 )
		} );
	}
}
