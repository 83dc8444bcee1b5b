/*
 * Holds the events (shows) each team schedules, builds their fight cards automatically, estimates
 * attendance and settles the results. The static Collection `data` has one slot per organizer: the
 * slot index is also used as an index into Team.data. A normal flow fills a slot with an Event,
 * calls setCardAuto to fill `card`, records outcomes in `result`, and then calls end. end turns
 * the card and the fee setting into attendance through getAudienec, pays income or prize money,
 * updates team win/draw/loss counts, writes the log and frees the slot. checkFighterEntry scans
 * every occupied slot so one fighter is not booked twice.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// イベントデータ
/// </summary>
class Event
{
	/// <summary>
	/// `len` is the member count, not a real event type.
	/// </summary>
	public enum enumType
	{
		normal,
		team, // 団体対抗戦
		tournament, // グランプリ
		len,
	}
	/// <summary>
	/// `none` is -1 so that loss, draw and win take the values 0 to 2, which match the positions in
	/// resultStr.
	/// </summary>
	public enum enumResult
	{
		none = -1,
		loss,
		draw,
		win,
		len,
	}
	public const int cardMaxLen = 10;
	public int id; // 主催団体または団体対抗戦の赤コーナーの団体
	public enumType type;
	/// <summary>
	/// team[0] : 赤コーナーの団体
	/// team[1] : 青コーナーの団体
	/// </summary>
	public int[] team;
	/// <summary>
	/// Each row is one bout. Columns 0 and 1 hold fighter indices, and -1 marks an empty side. A
	/// bout counts only when both sides are non-negative.
	/// </summary>
	public int[,] card = new int[cardMaxLen, 2]; // 対戦カード
	public string[] detail = new string[cardMaxLen]; // 試合結果の詳細
	public Place.enumType place;
	public enumResult[,] result = new enumResult[cardMaxLen, 2]; // 対戦結果
	public Fee.enumType fee;

	/// <summary>
	/// `type` and `place` keep their enum defaults until the caller sets them. `team` starts as -1
	/// for both corners.
	/// </summary>
	public Event(int _id)
	{
		id = _id;
		clearCard();
		team = new int[]{ -1, -1 };
		fee = Fee.enumType.normal;
	}
	/// <summary>
	/// Resets all cardMaxLen rows to "no fighters, unplayed, no detail" without touching type,
	/// team, place or fee.
	/// </summary>
	public void clearCard() {
		for (int i = 0; i < cardMaxLen; i++)
		{
			for (int j = 0; j < 2; j++)
			{
				card[i, j] = -1;
				result[i, j] = enumResult.none;
			}
			detail[i] = "";
		}
	}
	/// <summary>
	/// Copies the card, result and detail arrays element by element. `team`, however, is assigned
	/// by reference, so both events share one corner array.
	/// </summary>
	public Event(Event _data)
	{
		id = _data.id;
		for (int i = 0; i < cardMaxLen; i++)
		{
			for (int j = 0; j < 2; j++)
			{
				card[i, j] = _data.card[i, j];
				result[i, j] = _data.result[i, j];
			}
			detail[i] = _data.detail[i];
		}
		type = _data.type;
		team = _data.team;
		place = _data.place;
		fee = _data.fee;
	}

	// 全団体合わせて、現在の試合数を調べる
	public static int getCardCount()
	{
		int count = 0;
		for (int i = 0; i < data.len; i++)
		{
			if (data[i] != null)
			{
				count += getCardCount(i);
			}
		}
		return count;
	}
	// 主催団体の試合数を調べる
	public static int getCardCount(int _id)
	{
		int count = 0;
		for (int i = 0; i < cardMaxLen; i++)
		{
			if (0 <= data[_id].card[i, 0] && 0 <= data[_id].card[i, 1])
			{
				count += 1;
			}
		}
		return count;
	}

	// イベント種別を文字列に変換
	public static string getTypeName(enumType _type) {
		switch (_type) {
			case enumType.normal: return "自団体興行";
			case enumType.team: return "団体対抗戦";
			case enumType.tournament: return "グランプリ";
			default: return "";
		}
	}
	public string getName() {
		switch (type) {
			case enumType.normal: return Team.data[id].name + "興行";
			case enumType.team: return Team.data[team[0]].name + " VS " + Team.data[team[1]].name + " 対抗戦";
			case enumType.tournament: return Team.data[id].name + "グランプリ";
			default: return "";
		}
	}

	/// <summary>
	/// 試合が行われていない対戦カード(未消化試合)を調べる
	/// </summary>
	public static int getNextCard(int _id)
	{
		for (int i = 0; i < cardMaxLen; i++)
		{
			for (int j = 0; j < 2; j++)
			{
				if (0 <= data[_id].card[i, j] && data[_id].result[i, j] == enumResult.none)
				{
					return i;
				}
			}
		}
		return -1;
	}

	// 興行を終了する
	public static void end(int _id)
	{
		int audience = getAudienec(_id);
		// Example: 300 spectators at a fee of 2000 gives earn = 600000.
		int earn = audience * Fee.data[data[_id].fee].fee;
		Team.data[_id].money -= Place.data[data[_id].place].cost;
		TabPageLog.writeLine(data[_id].getName() + "(" + Place.data[data[_id].place].name + " " + Util.toStr(audience) + "人) が開催されました。");
		switch (data[_id].type) {
			case enumType.normal:
			case enumType.tournament:
				// 団体資金に興行収入を追加する
				Team.data[_id].money += earn;
				TabPageLog.writeLine("興行収入は " + Util.toStr(earn) + "円 でした。");
				break;
			case enumType.team:
				// 団体対抗戦。勝利数の多い団体に賞金
				int[] teams = new int[]{data[_id].team[0], data[_id].team[1]};
				int[] wins = new int[2]{0, 0};
				for(int i=0; i<cardMaxLen; i++){
					if (0 <= data[_id].card[i, 0] && 0 <= data[_id].card[i, 1])
					{
						for (int j = 0; j < 2; j++){
							if (data[_id].result[i, j] == enumResult.win)
							{
								wins[j]++;
							}
						}
					}
				}
				// Wins are counted only on rows with both sides booked. Equal counts, including 0
				// to 0, take the draw branch.
				if (wins[0] != wins[1])
				{
					int winTeam, loseTeam;
					if (wins[0] < wins[1])
					{
						winTeam = teams[1];
						loseTeam = teams[0];
					}
					else
					{
						winTeam = teams[0];
						loseTeam = teams[1];
					}
					// 勝った団体に賞金付与
					Team.data[winTeam].money += earn;
					TabPageLog.writeLine(Team.data[winTeam].name + " が勝利し、興行収入 " + Util.toStr(earn) + "円を獲得しました。");
					if (winTeam == App.playerTeam)
					{
						MessageBox.Show(Team.data[loseTeam].name + " との団体対抗戦に勝利しました！\n賞金として、興行収入の " + Util.toStr(earn) + "円獲得です！", data[_id].getName(),
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
					else if (loseTeam == App.playerTeam)
					{
						MessageBox.Show(Team.data[winTeam].name + " との団体対抗戦に負けてまいました！\n興行収入の " + Util.toStr(earn) + "円は " + Team.data[winTeam].name + " に贈られてしまいました…", data[_id].getName(),
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
					Team.data[winTeam].win++;
					Team.data[loseTeam].loss++;
				}
				else
				{
					// 引き分け。分け前
					for (int i = 0; i < 2; i++)
					{
						// Integer division. If earn is 1001, each team receives 500.
						Team.data[teams[i]].money += earn / 2;
						Team.data[teams[i]].draw++;
					}
					TabPageLog.writeLine("結果は引き分けで、興行収入 " + Util.toStr(earn) + "円 は両団体で山分けとなりました。");
					if (teams[0] == App.playerTeam || teams[1] == App.playerTeam)
					{
						MessageBox.Show(data[_id].getName() + " の結果は引き分けです。\n興行収入 " + Util.toStr(earn) + "円 は相手の団体と山分けです。", data[_id].getName(),
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
				break;
		}
		// Clearing the slot frees the organizer to hold a new event and releases its fighters for
		// checkFighterEntry.
		data[_id] = null;
	}

	// イベントに出場している選手かどうかを確認する
	public static bool checkFighterEntry(int _fighter)
	{
		for (int i = 0; i < data.len; i++)
		{
			if (data[i] != null) {
				for (int j = 0; j < cardMaxLen; j++)
				{
					for (int k = 0; k < 2; k++)
					{
						if (data[i].card[j, k] == _fighter)
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	// 興行予定の集客力を積算する
	public static int getAudienec(int _id)
	{
		float popDiff = 0.0f;
		switch (data[_id].type) {
			case enumType.normal:
			case enumType.team:
				for (int i = 0; i < cardMaxLen; i++) {
					if (0 <= data[_id].card[i, 0] && 0 <= data[_id].card[i, 1]) {
						popDiff += Fighter.data[data[_id].card[i, 0]].popularity
							* Fighter.data[data[_id].card[i, 1]].popularity;
					}
				}
				break;
			case enumType.tournament:
				// Only the first 4 rows are read. Each booked fighter adds popularity squared, and
				// the sum is doubled.
				for (int i = 0; i < 4; i++)
				{
					for (int j = 0; j < 2; j++)
					{
						if (0 <= data[_id].card[i, j])
						{
							popDiff += (float)Math.Pow(Fighter.data[data[_id].card[i, j]].popularity, 2);
						}
					}
				}
				popDiff *= 2;
				break;
		}

		// The float is truncated to an int before the fee multiplier is applied.
		// Fee.enumType.normal matches no case and leaves the value unchanged.
		int audience = (int)popDiff;

		switch (data[_id].fee) {
			case Fee.enumType.free: audience = (int)(audience * 10.0f); break;
			case Fee.enumType.lowest: audience = (int)(audience * 2.0f); break;
			case Fee.enumType.lower: audience = (int)(audience * 1.5f); break;
			case Fee.enumType.higher: audience = (int)(audience * 0.75f); break;
			case Fee.enumType.highest: audience = (int)(audience * 0.5f); break;
		}

		// Caps attendance at the place's seat count. Example: 230 at the lower fee gives 345,
		// which a 300-seat place reduces to 300.
		if (Place.data[data[_id].place].seat < audience) {
			audience = Place.data[data[_id].place].seat;
		}

		return audience;
	}


	// 対戦カード作成
	public static void setCardAuto(Event.enumType _type, int _id)
	{
		setCardAuto(_type, _id, -1, -1);
	}
	public static void setCardAuto(Event.enumType _type, int _id, int _redTeam, int _blueTeam)
	{
		setCardAuto(_type, _id, new int[2]{_redTeam, _blueTeam});
	}
	/// <summary>
	/// Sets the type and clears the card first. Because of this, checkFighterEntry in the normal
	/// branch no longer sees this event's own old bookings.
	/// </summary>
	public static void setCardAuto(Event.enumType _type, int _id, int[] _team)
	{
		data[_id].type = _type;
		data[_id].clearCard();

		switch (_type) {
			case enumType.normal:
				// 人気順に選手ソートを行う
				int[] temp = new int[Fighter.data.len];
				int len = 0;
				for (int i = 0; i < Fighter.data.len; i++)
				{
					// A fighter qualifies when it belongs to the organizer, is not booked in any
					// event, and has no wound or tiredness.
					if (Fighter.data[i].team == _id && checkFighterEntry(i) == false
						&& Fighter.data[i].wound <= 0 && Fighter.data[i].tired <= 0)
					{
						temp[len++] = i;
					}
				}
				// With fewer than 2 fighters, the card stays empty.
				if (len < 2)
				{
					break;
				}
				else
				{
					bool sort;
					// Bubble sort by popularity in descending order, repeated until a pass makes
					// no swaps.
					do
					{
						sort = false;
						for (int i = 0; i < len - 1; i++)
						{
							if (Fighter.data[temp[i]].popularity < Fighter.data[temp[i + 1]].popularity)
							{
								int tempInt = temp[i];
								temp[i] = temp[i + 1];
								temp[i + 1] = tempInt;
								sort = true;
							}
						}
					} while (sort);
				}

				// 試合数を上限以下に収める
				if (cardMaxLen * 2 < len)
				{
					len = cardMaxLen * 2;
				}

				int count = 0;
				// Pairs go from the last row backward, so the most popular pair fills the highest
				// row. Example: with len 5, row 1 gets temp[0] and temp[1], row 0 gets temp[2] and
				// temp[3], and temp[4] is left out.
				for (int i = len / 2 - 1; 0 <= i; i--)
				{
					data[_id].card[i, 1] = temp[count];
					data[_id].card[i, 0] = temp[count+1];
					count+=2;
				}
				break;
			case enumType.team:
				int[] counts = new int[2];
				// lenMin is lowered only by sides whose team index is non-negative, so a missing
				// side leaves it at cardMaxLen.
				int lenMin = cardMaxLen;

				for (int i = 0; i < 2; i++)
				{
					if (0 <= _team[i])
					{
						int[] tempTeam = new int[Fighter.data.len];

						// ソートのために対象団体の選手のデータ番号だけを記録
						for (int j = 0; j < Fighter.data.len; j++)
						{
							Fighter f = Fighter.data[j];
							// Unlike the normal branch, this branch does not check whether the
							// fighter is already booked in another event.
							if (f.team == _team[i]
								&& f.wound <= 0 && f.tired <= 0
							)
							{
								tempTeam[counts[i]++] = j;
							}
						}

						// 選手データのソート
						if (2 <= counts[i])
						{
							//ソート
							bool sortTeam;
							do
							{
								sortTeam = false;
								for (int j = 0; j < counts[i] - 1; j++)
								{
									Fighter f1 = Fighter.data[tempTeam[j]];
									Fighter f2 = Fighter.data[tempTeam[j + 1]];
									if (f1.popularity < f2.popularity)
									{
										int keepFighter = tempTeam[j];
										tempTeam[j] = tempTeam[j + 1];
										tempTeam[j + 1] = keepFighter;
										sortTeam = true;
									}
								}
							} while (sortTeam);
						}

						// 最大試合出場数を超えていたら、人気上位で出場メンバーを確定
						if(cardMaxLen < counts[i]){
							counts[i] = cardMaxLen;
						}

						// 最小試合出場数を記録
						if(counts[i] < lenMin){
							lenMin = counts[i];
						}
						for (int j = 0; j < counts[i]; j++)
						{
							// Side i is written into column i in reverse order, so its most
							// popular fighter lands at row counts[i]-1.
							data[_id].card[counts[i] - 1 - j, i] = tempTeam[j];
						}
					}
				}
				// 個数合わせ
				for (int i = 0; i < 2; i++)
				{
					// 個数が違って
					if (lenMin < counts[i]
						// プレイヤー団体が主催側でなければ
						&& _team[i^1] != App.playerTeam
					) {
						for (int j = 0; j < cardMaxLen; j++)
						{
							// Example: counts 5 and 3 give a shift of 2. Rows 0 to 2 receive the
							// former rows 2 to 4, and every later row becomes -1.
							if (j < cardMaxLen - 1 && j + counts[i] - lenMin < cardMaxLen)
							{
								data[_id].card[j, i] = data[_id].card[j + counts[i] - lenMin, i];
							}
							else
							{
								data[_id].card[j, i] = -1;
							}
						}
					}
				}

				break;
			case enumType.tournament:
				// Pre-filling with -1 leaves unfilled seeds as empty sides when fewer fighters
				// qualify.
				int[] tempTournament = new int[Fighter.data.len];
				int lenTournament = 0;
				for (int i = 0; i < tempTournament.Length; i++) {
					tempTournament[i] = -1;
				}

				for (int i = 0; i < Fighter.data.len; i++)
				{
					Fighter f = Fighter.data[i];
					if (f != null && f.team == _id
						&& f.tired <= 0 && f.wound <= 0)
					{
						tempTournament[lenTournament++] = i;
					}
				}

				//ソート
				bool sortTournament;
				do
				{
					sortTournament = false;
					for (int i = 0; i < lenTournament - 1; i++)
					{
						Fighter f1 = Fighter.data[tempTournament[i]];
						Fighter f2 = Fighter.data[tempTournament[i + 1]];
						if (f1.popularity < f2.popularity)
						{
							int keepFighter = tempTournament[i];
							tempTournament[i] = tempTournament[i + 1];
							tempTournament[i + 1] = keepFighter;
							sortTournament = true;
						}
					}
				} while (sortTournament);
				// Pairs popularity ranks 5th–4th, 7th–2nd, 6th–3rd and 8th–1st (0-based 4/3, 6/1,
				// 5/2, 7/0) in rows 0 to 3, so the top seed is in row 3.
				data[_id].card[0, 0] = tempTournament[4];
				data[_id].card[0, 1] = tempTournament[3];
				data[_id].card[1, 0] = tempTournament[6];
				data[_id].card[1, 1] = tempTournament[1];
				data[_id].card[2, 0] = tempTournament[5];
				data[_id].card[2, 1] = tempTournament[2];
				data[_id].card[3, 0] = tempTournament[7];
				data[_id].card[3, 1] = tempTournament[0];
				break;
		}
	}


	public static Collection data = new Collection();
	/// <summary>
	/// Indexed by an enumResult cast to int. `none` (-1) has no entry.
	/// </summary>
	public static string[] resultStr = new string[]{"×", "△", "○"};

	public class Collection
	{
		/// <summary>
		/// Fixed at 16 slots. `len` reports this capacity, while `count` reports the occupied
		/// slots.
		/// </summary>
		private Event[] data = new Event[16];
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
		public Event this[int _index]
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
