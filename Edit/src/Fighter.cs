/*
 * Models one fighter as profile fields, match record, condition values and eight growable
 * statistics, and keeps every fighter in the shared 512-slot table Fighter.data, where the editor
 * creates each fighter with its slot index as id. Weekly training goes through doTraning: it takes
 * the team master's statistics, or the fighter's own, as gain rates, feeds each into grow, then
 * lowers tiredness and wound and writes a result comment. The derived getters adjust raw
 * statistics for height, sex and age, and they drive the list view's display and sorting. Team
 * data is looked up through Team.data by the integer team field, where -1 means no team.
 */
using System;

public class Fighter{

//---------------------
//配列
//---------------------
	public class Collection{
		/// <summary>
		/// Fixed capacity; a null slot is free, and getEnpty hands out the lowest one.
		/// </summary>
		private Fighter[] data = new Fighter[512];
		/// <summary>
		/// A negative index reads as null, so callers can pass -1 for "no fighter"; indexes of len
		/// or more still throw.
		/// </summary>
		public Fighter this[int _i] {
			get {
				if(_i < 0)
					return null;
				return data[_i];
			}
			set {
				data[_i] = value;
			}
		}
		public int len {
			get {
				return data.Length;
			}
		}
		/// <summary>
		/// Counts occupied slots by scanning all 512, so it costs the same however many fighters
		/// exist.
		/// </summary>
		public int count {
			get {
				int i = 0;
				for(int a = 0; a < data.Length; a++) {
					if(data[a] != null)
						i++;
				}
				return i;
			}
		}
		public void clear() {
			for(int a = 0; a < data.Length; a++)
				data[a] = null;
		}
		/// <summary>
		/// Returns the first null slot, or -1 when all 512 are taken; the add command relies on -1
		/// to refuse.
		/// </summary>
		public int getEnpty() {
			for(int a = 0; a < data.Length; a++)
				if(data[a] == null)
					return a;
			return -1;
		}
	}
	public static Collection data = new Collection();

	public enum enumSex {
		male, female,
		len
	}
	public enum enumStyle {
		none,
		boxing,
		karate, kick,
		sumo, judo, wrestling, valetudo, jiujitsu, sambo,
		jkd,
		ninjitsu,
		len
	}
	private enum styleType {
		none,
		punch,
		strike,
		grapple,
		len
	}
	public enum enumStatus {
		power, speed, stamina, fight, patience, strike, tackle, grapple,
		len
	}
	/// <summary>
	/// Shared threshold: a wound at or above it shows as injured, and each non-rest training week
	/// removes this much tiredness.
	/// </summary>
	public const float woundBorder = 25.0f;

	public int id;
	public string firstName;//名
	public string familyName;//姓
	public string career;//経歴
	public string from;//出身
	public int team;//団体(チーム)ID
	public enumStyle style;//スタイル
	public long salary;//年俸(円単位)
	public enumSex sex;//性別
	public int age;//年齢
	public float height;//身長(CM単位)
	public int win;//勝数
	public int loss;//負数
	public int draw;//分数
	public int successiveWin;//連勝
	public float tired;//疲労
	public float wound;//怪我
	public float popularity;//人気
	public Traning.enumType traning;//トレーニング
	public string traningComment;//トレーニング結果

	/// <summary>
	/// Indexed by enumStatus; statusMax holds the growth ceiling that grow approaches but slows
	/// toward.
	/// </summary>
	public float[] status = new float[(int)enumStatus.len];//各ステータス
	public float[] statusMax = new float[(int)enumStatus.len];//成長限界値

	/// <summary>
	/// A missing half returns just the other name. A fighter whose from field equals the Japan
	/// entry gets family name then given name with no separator; everyone else gets given name, a
	/// dot separator, then family name.
	/// </summary>
	public string getFullName() {
		if(firstName == "" && familyName == "")
			return "";
		if(firstName != "" && familyName == "")
			return firstName;
		if(firstName == "" && familyName != "")
			return familyName;
		if(from == "日本")
			return familyName + firstName;
		return firstName + "・" + familyName;
	}
	public static string styleToString(Fighter.enumStyle _style) {
		switch(_style) {
		case Fighter.enumStyle.boxing:
			return "ボクシング";
		case Fighter.enumStyle.karate:
			return "空手";
		case Fighter.enumStyle.kick:
			return "キックボクシング";
		case Fighter.enumStyle.sumo:
			return "相撲";
		case Fighter.enumStyle.judo:
			return "柔道";
		case Fighter.enumStyle.jiujitsu:
			return "柔術";
		case Fighter.enumStyle.wrestling:
			return "レスリング";
		case Fighter.enumStyle.valetudo:
			return "総合格闘技";
		case Fighter.enumStyle.sambo:
			return "サンボ";
		case Fighter.enumStyle.jkd:
			return "截拳道";
		case Fighter.enumStyle.ninjitsu:
			return "格闘忍術";
		}
		return "なし";
	}
	public static string sexToString(Fighter.enumSex _sex) {
		switch(_sex) {
		case Fighter.enumSex.male:
			return "男";
		case Fighter.enumSex.female:
			return "女";
		}
		return "";
	}
	public string getRecordString() {
		string s;
		s = win + "勝" + loss + "負" + draw + "分";
		if(0 < successiveWin)
			s += "(" + successiveWin + "連勝中)";
		return s;
	}


	/// <summary>
	/// Strings start empty rather than null, so getFullName and the career sort can compare against
	/// "". team starts at -1, meaning free fighter.
	/// </summary>
	public Fighter(int _id) {
		id = _id;
		firstName = familyName = from = "";
		team = -1;
		career = "";
		traningComment = "";
	}
	public static string recordToString(int _fighter) {
		return data[_fighter].win + "勝" + data[_fighter].loss + "敗 " + data[_fighter].draw + "分";
	}
	public static int  getCount() {
		int count = 0;
		for(int i = 0; i < data.len; i++)
			if(data[i] != null)
				count++;
		return count;
	}
	/// <summary>
	/// The rate is scaled down by age, tiredness and wound, each capped at 100, then by the share
	/// of headroom left. Example: rate 0.8, age 20, tired 0, wound 0 gives 0.8 × 0.8 = 0.64; with
	/// status 50 of max 100 the gain is 0.32. The gain is added to the statistic and returned.
	/// </summary>
	public float grow(enumStatus _status, float _rate) {
		float a = age;
		if(100.0f < a)	a = 100.0f;
		float b = tired;
		if(100.0f < b)	b = 100.0f;
		float c = wound;
		if(100.0f < c)	c = 100.0f;
		float level = _rate;

		level *= (1.0f - a / 100.0f);
		level *= (1.0f - b / 100.0f);
		level *= (1.0f - c / 100.0f);

		float d = level * (1.0f - (status[(int)_status] / statusMax[(int)_status]));
		status[(int)_status] += d;
		return d;

	}
	public static float traningUpMax = 8.0f;
	/// <summary>
	/// The master is used only when the fighter has a team and that team's master is not -1;
	/// otherwise the fighter trains from its own statistics. Each rate is the master's statistic
	/// divided by 100, so a master at 80 gives 0.8 before the menu's weight.
	/// </summary>
	public void doTraning() {
		Fighter master;
		if(0 <= team && 0 <= Team.data[team].master)	master = data[Team.data[team].master];
		else	master = this;
		float[] taningUp = {
			master.status[(int)enumStatus.power] / 100.0f,
			master.status[(int)enumStatus.speed] / 100.0f,
			master.status[(int)enumStatus.stamina] / 100.0f,
			master.status[(int)enumStatus.fight] / 100.0f,
			master.status[(int)enumStatus.patience] / 100.0f,
			master.status[(int)enumStatus.strike] / 100.0f,
			master.status[(int)enumStatus.tackle] / 100.0f,
			master.status[(int)enumStatus.grapple] / 100.0f
		};
		float up = 0.0f;
		// Each menu weights the eight rates; a zero weight calls grow but adds nothing. rest skips
		// growth entirely.
		switch(traning) {
		case Traning.enumType.normal:
			up += grow(enumStatus.power, taningUp[0] * 1.0f);
			up += grow(enumStatus.speed, taningUp[1] * 1.0f);
			up += grow(enumStatus.stamina, taningUp[2] * 1.0f);
			up += grow(enumStatus.fight, taningUp[3] * 1.0f);
			up += grow(enumStatus.patience, taningUp[4] * 1.0f);
			up += grow(enumStatus.strike, taningUp[5] * 1.0f);
			up += grow(enumStatus.tackle, taningUp[6] * 1.0f);
			up += grow(enumStatus.grapple, taningUp[7] * 1.0f);
			break;
		case Traning.enumType.pysical:
			up += grow(enumStatus.power, taningUp[0] * 4.0f);
			up += grow(enumStatus.speed, taningUp[1] * 1.0f);
			up += grow(enumStatus.stamina, taningUp[2] * 4.0f);
			up += grow(enumStatus.fight, taningUp[3] * 1.0f);
			up += grow(enumStatus.patience, taningUp[4] * 2.0f);
			up += grow(enumStatus.strike, taningUp[5] * 0.0f);
			up += grow(enumStatus.tackle, taningUp[6] * 0.0f);
			up += grow(enumStatus.grapple, taningUp[7] * 0.0f);
			break;
		case Traning.enumType.strike:
			up += grow(enumStatus.power, taningUp[0] * 1.0f);
			up += grow(enumStatus.speed, taningUp[1] * 2.0f);
			up += grow(enumStatus.stamina, taningUp[2] * 1.0f);
			up += grow(enumStatus.fight, taningUp[3] * 1.0f);
			up += grow(enumStatus.patience, taningUp[4] * 1.0f);
			up += grow(enumStatus.strike, taningUp[5] * 4.0f);
			up += grow(enumStatus.tackle, taningUp[6] * 0.0f);
			up += grow(enumStatus.grapple, taningUp[7] * 0.0f);
			break;
		case Traning.enumType.tackle:
			up += grow(enumStatus.power, taningUp[0] * 1.0f);
			up += grow(enumStatus.speed, taningUp[1] * 2.0f);
			up += grow(enumStatus.stamina, taningUp[2] * 1.0f);
			up += grow(enumStatus.fight, taningUp[3] * 1.0f);
			up += grow(enumStatus.patience, taningUp[4] * 1.0f);
			up += grow(enumStatus.strike, taningUp[5] * 0.0f);
			up += grow(enumStatus.tackle, taningUp[6] * 4.0f);
			up += grow(enumStatus.grapple, taningUp[7] * 0.0f);
			break;
		case Traning.enumType.grapple:
			up += grow(enumStatus.power, taningUp[0] * 1.0f);
			up += grow(enumStatus.speed, taningUp[1] * 2.0f);
			up += grow(enumStatus.stamina, taningUp[2] * 1.0f);
			up += grow(enumStatus.fight, taningUp[3] * 1.0f);
			up += grow(enumStatus.patience, taningUp[4] * 1.0f);
			up += grow(enumStatus.strike, taningUp[5] * 0.0f);
			up += grow(enumStatus.tackle, taningUp[6] * 0.0f);
			up += grow(enumStatus.grapple, taningUp[7] * 4.0f);
			break;
		case Traning.enumType.rest:
			break;
		}
		// Saved so the rest comment can tell a wound that healed this week from one that was
		// already zero.
		float oldWound = wound;
		// Rest clears up to 100 tiredness and 10 wound; any other menu clears woundBorder
		// tiredness and 5 wound. Both are floored at zero afterwards.
		if(traning == Traning.enumType.rest) {
			tired -= 100.0f;
			wound -= 10.0f;
		}
		else {
			tired -= woundBorder;
			wound -= 5.0f;
		}
		if(tired < 0)	tired = 0;
		if(wound < 0)	wound = 0;
		if(traning != Traning.enumType.rest) {
			// The summed gain is averaged over the eight statistics before being graded into one
			// of six comment tiers.
			up /= (float)enumStatus.len;
			traningComment = "先週は" + Traning.data[traning].name + "を行いました。";
			if(up >= 3.0f / 4.0f)
				traningComment += "驚異的に成長しています！";
			else if(up >= 2.0f / 4.0f)
				traningComment += "かなり効果があったようです。";
			else if(up >= 1.0f / 4.0f)
				traningComment += "なかなか効果があったようです。";
			else if(up >= 1.0f / 10.0f)
				traningComment += "まあまあ効果があったようです。";
			else if(up >= 1.0f / 100.0f)
				traningComment += "少しは効果があったようです。";
			else
				traningComment += "ほとんど効果はありませんでした。";
			return;
		}
		traningComment = "先週は" + Traning.data[traning].name + "をとりました。";
		// The rest comment checks full healing first, then wound bands from worst down, and falls
		// back to a tiredness message only when there is no wound.
		if(0 < oldWound && wound <= 0)
			traningComment += "怪我は完全に治ったようです。";
		else if(75.0f <= wound)
			traningComment += "怪我の回復まで2ヶ月程かかるでしょう。";
		else if(50.0f <= wound)
			traningComment += "怪我の回復まで1ヶ月以上かかるでしょう。";
		else if(woundBorder <= wound)
			traningComment += "怪我の回復まで数週間かかるでしょう。";
		else if(0 < wound)
			traningComment += "まだ少し怪我が気になるようです。";
		else
			traningComment += "疲労は完全にとれたようです。";
	}
	/// <summary>
	/// Wound outranks tiredness: any nonzero wound hides the tiredness state.
	/// </summary>
	public string getStatusString() {
		if(100.0f <= wound)	return "重態";
		if(50.0f <= wound)	return "重傷";
		if(Fighter.woundBorder <= wound)	return "怪我";
		if(0 < wound)	return "軽傷";
		if(100.0f <= tired)	return "過労";
		if(50.0f <= tired)	return "重疲";
		if(Fighter.woundBorder <= tired)	return "疲労";
		if(0 < tired)	return "軽疲";
		return "完全";
	}
	/// <summary>
	/// Example: height 180, power 50 gives (180 + 25) × 0.021 = 4.305, and 4.305 cubed ≈ 79.8.
	/// </summary>
	public static float getWeight(float _height, float _power) {
		float i = (_height + _power * 0.5f) * 0.021f;
		return i * i * i;
	}
	public float getWeight() {
		return getWeight(height, status[(int)enumStatus.power]);
	}
	/// <summary>
	/// Height is scaled against 180 cubed, so a 180 fighter keeps raw power. Example: power 60,
	/// height 180, male, age 30 gives 60 × (70 / 80) = 52.5.
	/// </summary>
	public static float getPower(float _power, float _height, enumSex _sex, int _age) {
		//体長による強さ補正
		float a = _power * (float)Math.Pow(_height, 3) / (float)Math.Pow(180.0, 3);
		//男女差別
		if(_sex == enumSex.female)
			a *= 0.75f;
		//加齢
		if(20 < _age)
			a *= (80 - (_age - 20)) / 80.0f;
		return a;
	}
	public float getPower() {
		return Fighter.getPower(status[(int)enumStatus.power], height, sex, age);
	}
	/// <summary>
	/// After the age factor the value becomes speed × (1.5 − power / 100), so power 50 leaves speed
	/// unchanged and higher power lowers it.
	/// </summary>
	public static float getSpeed(float _speed, int _age, float _power) {
		float i = _speed;
		//加齢
		if(20 < _age)
			i *= (80 - (_age - 20)) / 80.0f;
		i = i * 1.5f - _power / 100.0f * i;
		return i;
	}
	public float getSpeed() {
		return getSpeed(status[(int)enumStatus.speed], age, status[(int)enumStatus.power]);
	}
	/// <summary>
	/// Same formula as getSpeed: power above 50 reduces stamina, power below 50 raises it.
	/// </summary>
	public static float getStamina(float _stamina, int _age, float _power) {
		float i = _stamina;
		//加齢
		if(20 < _age)
			i *= (80 - (_age - 20)) / 80.0f;
		i = i * 1.5f - _power / 100.0f * i;
		return i;
	}
	public float getStamina() {
		return getStamina(status[(int)enumStatus.stamina], age, status[(int)enumStatus.power]);
	}
	public float getFight() {
		float a = status[(int)enumStatus.fight];
		//男女差別
		if(sex == enumSex.female)	a *= 0.75f;
		//加齢
		if(20 < age)	a *= (80 - (age - 20)) / 80.0f;
		return a;
	}
	public float getPatience() {
		float a = status[(int)enumStatus.patience];
		//男女差別
		if(sex == enumSex.female)	a *= 0.75f;
		//加齢
		if(20 < age)	a *= (80 - (age - 20)) / 80.0f;
		return a;
	}
	/// <summary>
	/// A draw counts as half a win. Example: 10 wins, 4 losses, 2 draws gives 11 / 16 = 0.6875. A
	/// fighter with no bouts returns 0.
	/// </summary>
	public float getRate() {
		if(win == 0 && loss == 0 && draw == 0)
			return 0.0f;
		return (win + (draw / 2.0f)) / (win + loss + draw);
	}
	/// <summary>
	/// Sums seven adjusted or raw statistics and divides by 700, i.e. seven times 100; speed is
	/// left out. The list view sorts its name column by this value.
	/// </summary>
	public float getRank() {
		return (getPower() + getStamina() + getFight() + getPatience() + status[(int)enumStatus.strike] + status[(int)enumStatus.tackle] + status[(int)enumStatus.grapple]) / 700.0f;
	}
	/// <summary>
	/// The base is 100,000,000 plus, for team members, the team's money per fighter. The result
	/// works out to base × (popularity / 100)², rounded down to a multiple of 10,000. Example: no
	/// team, popularity 50 gives sqrt 10,000 × 0.5 = 5,000, squared 25,000,000.
	/// </summary>
	public int getNewSalary() {
		float a = 100000000.0f;
		if(0 <= team)
			a += Team.data[team].money / Team.data[team].getFighterCount();
		float b = (float)Math.Sqrt(a) * popularity / 100.0f;
		int salary = (int)(b * b);
		salary -= salary % 10000;
		return salary;
	}
}
