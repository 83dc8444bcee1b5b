/// <summary>
/// Holds the names of the training types in the shared data collection, in enumType order, so
/// either indexer turns a type or its number into its entry; len equals the entry count, six.
/// </summary>
public class Traning{
	public string name;
	Traning( string _name ){
		name = _name;
	}

	// 動的データは、staticで作る
	public static Collection data = new Collection();

	public enum enumType{
			normal,
			pysical,
			strike,
			tackle,
			grapple,
			rest,

			len
	}

	public class Collection{
		public Traning[] data = new Traning[] {
										new Traning( "通常練習" ),
										new Traning( "肉体改造" ),
										new Traning( "打技集中" ),
										new Traning( "投技集中" ),
										new Traning( "極技集中" ),
										new Traning( "休息" ),
		};
		public Collection(){
		}

		public Traning this[ Traning.enumType _type ] {
			get{ return this.data[(int)_type]; }
		}

		public Traning this[ int _index ] {
			get{ return this.data[_index]; }
		}
	}
}
