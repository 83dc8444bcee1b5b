/// <summary>
/// Defines the six training menus as named entries in a fixed table. Collection reads by enumType
/// or int, so the array order must match normal through rest. Fighter.doTraning uses the name in
/// its weekly comment.
/// </summary>
public class Traning {

//---------------------
//配列
//---------------------
	public class Collection {
		public Traning[] data = {
			new Traning("通常練習"),
			new Traning("肉体改造"),
			new Traning("打技集中"),
			new Traning("投技集中"),
			new Traning("極技集中"),
			new Traning("休息"),
		};
		public Traning this[enumType _type] {
			get {
				return data[(int)_type];
			}
		}
		public Traning this[int _index] {
			get {
				return data[_index];
			}
		}
	}
	public static Collection data = new Collection();

	public enum enumType {
		normal,
		pysical,
		strike,
		tackle,
		grapple,
		rest,
		len
	}
	public string name;

	private Traning(string _name) {
		name = _name;
	}
}
