/// <summary>
/// Holds a fixed table of six fee levels, each a display name and an integer amount. The static
/// constructor builds it once, and Collection reads it by enumType or by int index.
/// </summary>
public class Fee {
//---------------------
//配列
//---------------------
	public class Collection {
		private Fee[] data;
		public Collection(Fee[] _fee) {
			data = _fee;
		}
		public Fee this[int _type] {
			get {
				return data[_type];
			}
		}
		public Fee this[enumType _type] {
			get {
				return data[(int)_type];
			}
		}
	}
	public static Collection data;


	public enum enumType {
		free, lowest, lower, normal, higher, highest,
		len
	}

	public string name;
	public int fee;
	public Fee(string _name, int _fee) {
		name = _name;
		fee = _fee;
	}
	/// <summary>
	/// The array order must match enumType, free through highest, because the enum indexer casts
	/// the value straight to an array position; len is one past the last entry.
	/// </summary>
	static Fee() {
		Fee[] fee = {
			new Fee("無料", 0),
			new Fee("安い", 1000),
			new Fee("安め", 2500),
			new Fee("普通", 5000),
			new Fee("高め", 7500),
			new Fee("高い", 10000),
		};
		data = new Collection(fee);
	}
}
