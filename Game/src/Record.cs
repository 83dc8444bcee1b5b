/// <summary>
/// 最多勝利などの記録を管理する。1要素を管理するための個別クラスと、全記録を保持するクラスの二つがある
/// </summary>
class Record
{
	/// <summary>
	/// The order of these values must match the order of entries in Collection.data, because the
	/// enum indexer casts the title straight to an array index.
	/// </summary>
	public enum enumTitle
	{
		win, // 最多勝利選手
		successiveWin, // 最多連勝選手
		salary, // 最高年俸選手
		matchless, // 不敗神話選手
		len,
	}

	public string title;
	/// <summary>
	/// -1 marks a title that has never been set, as in the one-argument constructor and reset.
	/// </summary>
	public int year;
	public string holder;
	public int record;

	public Record(string _title)
	{
		init(_title, -1, "", 0);
	}

	public Record(string _title, int _year, string _holder, int _record)
	{
		init(_title, _year, _holder, _record);
	}

	private void init(string _title, int _year, string _holder, int _record)
	{
		title = _title;
		year = _year;
		holder = _holder;
		record = _record;
	}

	public class Collection
	{
		public Record[] data = new Record[]{
            new Record("最多勝"),
            new Record("最多連勝"),
            new Record("最高年俸"),
            new Record("不敗神話")
		};
		public int len
		{
			get
			{
				return data.Length;
			}
		}
		public Record this[enumTitle _title]
		{
			get
			{
				return data[(int)_title];
			}
			set
			{
				data[(int)_title] = value;
			}
		}
		public Record this[int _index]
		{
			get
			{
				return data[_index];
			}
			set
			{
				data[_index] = value;
			}
		}
		public void reset()
		{
			// Clears the entries in place, keeping their titles. It loops over enumTitle.len, so
			// it covers exactly the four predefined entries.
			for (int i = 0; i < (int)enumTitle.len; i++)
			{
				Record record = data[i];
				record.year = -1;
				record.holder = "";
				record.record = 0;
			}
		}
	}

	public static Collection data = new Collection();

	// 記録を更新する
	public static void update()
	{
		string several = "複数名";
		for (int i = 0; i < Fighter.data.len; i++)
		{
			Fighter f = Fighter.data[i];
			if (f != null)
			{
				// 最多勝利
				if (data[enumTitle.win].record < f.win)
				{
					data[enumTitle.win].year = App.year;
					data[enumTitle.win].holder = f.getFullName();
					data[enumTitle.win].record = f.win;
				}
				// 1位が複数人数
				else if (data[enumTitle.win].record == f.win && f.getFullName() != data[enumTitle.win].holder)
				{
					data[enumTitle.win].year = App.year;
					data[enumTitle.win].holder = several;
				}

				// 最多連勝
				if (data[enumTitle.successiveWin].record < f.successiveWin)
				{
					data[enumTitle.successiveWin].year = App.year;
					data[enumTitle.successiveWin].holder = f.getFullName();
					data[enumTitle.successiveWin].record = f.successiveWin;
				}
				// 1位が複数人数
				else if (data[enumTitle.successiveWin].record == f.successiveWin
							&& f.getFullName() != data[enumTitle.successiveWin].holder
				)
				{
					data[enumTitle.successiveWin].year = App.year;
					data[enumTitle.successiveWin].holder = several;
				}

				// 最高年俸
				if (data[enumTitle.salary].record < f.salary)
				{
					data[enumTitle.salary].year = App.year;
					data[enumTitle.salary].holder = f.getFullName();
					// The salary is truncated to int when stored, while comparisons use the uncast
					// value.
					data[enumTitle.salary].record = (int)f.salary;
				}
				// 1位が複数人数
				else if (data[enumTitle.salary].record == f.salary && f.getFullName() != data[enumTitle.salary].holder)
				{
					data[enumTitle.salary].year = App.year;
					data[enumTitle.salary].holder = several;
				}

				// 不敗神話
				if(f.loss == 0 && f.draw == 0)
				{
					if (data[enumTitle.matchless].record < f.win)
					{
						data[enumTitle.matchless].year = App.year;
						data[enumTitle.matchless].holder = f.getFullName();
						data[enumTitle.matchless].record = f.win;
					}
					// 1位が複数人数
					else if (data[enumTitle.matchless].record == f.win && f.getFullName() != data[enumTitle.matchless].holder)
					{
						data[enumTitle.matchless].year = App.year;
						data[enumTitle.matchless].holder = several;
					}
				}

			}
		}
	}
}
