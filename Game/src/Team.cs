/*
 * Holds each team's name, money, master and record, plus a fixed table of 16 team slots in which
 * null marks a free slot. The per-team queries scan the whole Fighter.data table for fighters
 * whose team equals this id. Their results therefore follow fighter moves at once, without the
 * team keeping a list of its own.
 */
using System;

/// <summary>
/// 団体データ
/// </summary>
public class Team
{
	public int id;
	public string name;
	public long money; // 資金
	public int master; // マスターの選手ID、いなければ-1
	public int win;
	public int loss;
	public int draw;
	public bool scout; // 今週スカウト済み

	public static int[] turnOrder = new int[16]; // 行動順
	public static int turn; // 行動中の順番

	private static Random random = new Random();

	public Team(int _id)
		: this(_id, "", 0, -1, 0, 0, 0, false)
	{
	}

	public Team(int _id, string _name, long _money, int _master, int _win, int _loss, int _draw, bool _scout)
	{
		id = _id;
		name = _name;
		money = _money;
		master = _master;
		win = _win;
		loss = _loss;
		draw = _draw;
		scout = _scout;
	}

	// 所属選手数
	public int getFighterCount()
	{
		int count = 0;
		for (int i = 0; i < Fighter.data.len; i++)
		{
			if (Fighter.data[i] != null && Fighter.data[i].team == id)
			{
				count++;
			}
		}
		return count;
	}

	// 所属選手の月給合計(年俸の12分の1)
	public long getMonthSalary()
	{
		long salary = 0;
		for (int i = 0; i < Fighter.data.len; i++)
		{
			if (Fighter.data[i] != null && Fighter.data[i].team == id)
			{
				salary += Fighter.data[i].salary;
			}
		}
		// Integer division: three fighters on 1,200,000 a year give 3,600,000 / 12 = 300,000.
		return salary / 12;
	}

	// マスター不在時に、所属選手から人気の一番高い選手を選ぶ
	public int getNewMaster()
	{
		int newMaster = -1;
		for (int i = 0; i < Fighter.data.len; i++)
		{
			Fighter f = Fighter.data[i];
			if (f != null && f.team == id
				&& (newMaster < 0 || Fighter.data[newMaster].popularity < f.popularity))
			{
				newMaster = i;
			}
		}
		return newMaster;
	}

	// 勝率
	public float getRate()
	{
		if (win == 0 && loss == 0 && draw == 0)
		{
			return 0;
		}

		// A draw counts as half a win: 2 wins, 1 loss and 1 draw give 2.5 / 4 = 0.625.
		return (win + draw / 2.0f) / (win + loss + draw);
	}

	// 団体数
	public static int getCount()
	{
		return data.count;
	}

	// 空いている団体IDを探す
	public static int getEmpty()
	{
		// Gives the lowest free slot, or -1 when all 16 are taken.
		for (int i = 0; i < data.len; i++)
		{
			if (data[i] == null)
			{
				return i;
			}
		}
		return -1;
	}

	// マスターの名前から団体名を作る
	public static string getRandName(Fighter _master)
	{
		string[] names = {
			"道場", "ジム", "塾", "会", "軍団", "プロレス", "格闘技", "ファイティング", "プロモーション", "ネットワーク"
		};
		return _master.familyName + names[random.Next(names.Length)];
	}

	public static Collection data = new Collection();

	public class Collection
	{
		/// <summary>
		/// Fixed at 16 slots and never grown; len reports that size, count the non-null slots.
		/// </summary>
		private Team[] data = new Team[16];
		public int len
		{
			get
			{
				return data.Length;
			}
		}
		public int count
		{
			get
			{
				int count = 0;
				for (int i = 0; i < data.Length; i++)
				{
					if (data[i] != null)
					{
						count++;
					}
				}
				return count;
			}
		}
		public Team this[int _index]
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
		public void clear()
		{
			for (int i = 0; i < data.Length; i++)
			{
				data[i] = null;
			}
		}
	}
}
