/*
 * Holds one fighter's profile, win record and eight-entry stat arrays, along with a static
 * 512-slot table, Fighter.data, in which a null slot is free and a fighter id serves as the index
 * when other code looks a fighter up. Weekly training runs through doTraning. It takes the team
 * master's stats, or the fighter's own, as growth rates and feeds them stat by stat into grow. It
 * then applies fatigue and injury recovery and writes a summary to traningComment. The get helpers
 * adjust raw stats for height, sex, age and power, and getRank, getWeight and getNewSalary build
 * on them; static overloads evaluate stats without an instance.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// 選手情報
/// </summary>
public class Fighter
{

    /// <summary>
    /// 怪我のライン
    /// </summary>
    public const float woundBorder = 25f;

    /// <summary>
    /// 同じ選手リスト
    /// </summary>
    public class Collection
    {
        /// <summary>
        /// 配列
        /// </summary>
        private Fighter[] data = new Fighter[512];

        /// <summary>
        /// 配列
        /// </summary>
        public Fighter this[int _i]
        {
            // Negative indices read as null, so a -1 such as getEnpty's full-table result reads
            // like an empty slot instead of throwing; indices of 512 or more still throw
            // IndexOutOfRangeException.
            get
            {
                if (_i < 0)
                {
                    return null;
                }
                return data[_i];
            }
            set
            {
                // The setter has no negative guard, so writing at -1 throws; callers storing at
                // getEnpty's result must check it first.
                data[_i] = value;
            }
        }

        /// <summary>
        /// 長さ
        /// </summary>
        public int len
        {
            get
            {
                // This is always the fixed capacity of 512, not the number of fighters; count
                // gives the occupied slots.
                return data.Length;
            }
        }

        /// <summary>
        /// 現在メモリを使用している要素数
        /// </summary>
        public int count
        {
            get
            {
                int count = 0;
                // Every slot is scanned, since null slots can sit between occupied ones.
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

        /// <summary>
        /// 初期化
        /// </summary>
        public void clear()
        {
            // Each slot is nulled in place rather than reallocated, so the table keeps its 512
            // capacity.
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = null;
            }
        }

        /// <summary>
        /// 空きを探す
        /// </summary>
        public int getEnpty()
        {
            // The lowest free index is returned, so new fighters fill gaps before higher slots.
            for (int i = 0; i < data.Length; i++)
            {
                if (data[i] == null)
                {
                    return i;
                }
            }

            // All 512 slots are occupied.
            return -1;
        }

    }

    /// <summary>
    /// 同じ選手リスト
    /// </summary>
    public static Collection data = new Collection();

    /// <summary>
    /// ステータスの種類
    /// </summary>
    public enum enumStatus
    {
        /// <summary>
        /// The order fixes each stat's index in status, statusMax and the traningRate array built
        /// in doTraning, and len is the array size, so any new stat must go before len.
        /// </summary>
        power,  //筋力
        speed,  //反射力
        stamina,//体力
        fight,  //闘志
        patience,  //剛性
        strike,    //打撃
        tackle,    //投げ
        grapple,   //寝技
        len        //長さ
    }

    /// <summary>
    /// 選手の性別
    /// </summary>
    public enum enumSex
    {
        /// <summary>
        /// len is a count sentinel, not a sex; sexToString maps it to an empty string.
        /// </summary>
        male,       //男性
        female,     //女性
        len         //長さ
    }

    /// <summary>
    /// 格闘技の種類
    /// </summary>
    public enum enumStyle
    {
        none,    //無し
        boxing,  //ボクシング
        karate,  //空手
        kick,    //キックボクシング
        sumo,    //相撲
        judo,    //柔道
        wrestling,    //レスリング
        valetudo,  //バーリトゥード
        jiujitsu,  //柔術
        sambo,     //サンボ
        len      //長さ
    }
    /// <summary>
    /// 格闘技の種類
    /// </summary>
    private enum styleType
    {
        none,              //無し
        punch, //パンチスタイル
        strike, //打撃スタイル
        grapple,  //組技スタイル
        len      //長さ
    }
    /// <summary>
    /// 選手ID
    /// </summary>
    public int id;

    /// <summary>
    /// 選手の名
    /// </summary>
    public string firstName;

    /// <summary>
    /// 選手の姓
    /// </summary>
    public string familyName;

    /// <summary>
    /// 選手の略歴
    /// </summary>
    public string career;

    /// <summary>
    /// 出身地
    /// </summary>
    public string from;

    /// <summary>
    /// 所属団体ID
    /// </summary>
    public int team;

    /// <summary>
    /// 格闘技スタイル
    /// </summary>
    public enumStyle style;

    /// <summary>
    /// 年棒
    /// </summary>
    public long salary;

    /// <summary>
    /// 性別
    /// </summary>
    public enumSex sex;

    /// <summary>
    /// 年齢
    /// </summary>
    public int age;

    /// <summary>
    /// 選手の身長
    /// </summary>
    public float height;
    
    /// <summary>
    /// 勝利数
    /// </summary>
    public int win;

    /// <summary>
    /// 敗北数
    /// </summary>
    public int loss;

    /// <summary>
    /// 引き分け数
    /// </summary>
    public int draw;

    /// <summary>
    /// 連勝数
    /// </summary>
    public int successiveWin;

    /// <summary>
    /// 選手のステータス配列
    ///  筋力、反射力、体力、闘志、剛性、 打撃、 投げ、寝技
    ///  power、 speed、stamina、fight、patience、strike、tackle、grapple
    /// </summary>
    public float[] status = new float[(int) enumStatus.len];

    /// <summary>
    /// 選手のステータス配列 最大値
    ///  筋力、反射力、体力、闘志、剛性、 打撃、 投げ、寝技
    ///  power、 speed、stamina、fight、patience、strike、tackle、grapple
    /// </summary>
    public float[] statusMax = new float[(int) enumStatus.len];

    /// <summary>
    /// 疲労
    /// </summary>
    public float tired;

    /// <summary>
    /// 怪我
    /// </summary>
    public float wound;

    /// <summary>
    /// 人気
    /// </summary>
    public float popularity;

    /// <summary>
    /// トレーニング内容
    /// </summary>
    public Traning.enumType traning;

    /// <summary>
    /// トレーニング内容のコメント
    /// </summary>
    public string traningComment;

    /// <summary>
    /// トレーニングによる上昇の最大値
    /// </summary>
    public static float traningUpMax = 8;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public Fighter(int _id)
    {
        id = _id;
        // Strings start as "" rather than null because getFullName compares against "".
        firstName = familyName = from = "";
        // -1 marks a fighter with no team; doTraning and getNewSalary test for it with 0 <= team.
        team = -1;
        career = "";
        traningComment = "";
    }

    /// <summary>
    /// 選手名取得
    /// </summary>
    public string getFullName()
    {
        // When only one name part is set, that part is returned alone, so the birthplace check and
        // separator below apply only when both parts are set.
        if (firstName == "" && familyName == "")
        {
            return "";
        }
        else if (firstName != "" && familyName == "")
        {
            return firstName;
        }
        else if (firstName == "" && familyName != "")
        {
            return familyName;
        }

        // A fighter whose from equals "日本" gets family name then first name with no separator; any
        // other gets first name, a middle dot, then family name.
        if (from == "日本")
        {
            return familyName + firstName;
        }
        else
        {
            return firstName + "・" + familyName;
        }
    }

    /// <summary>
    /// 格闘技スタイル取得
    /// </summary>
    public static string styleToString(enumStyle _style)
    {
        // Each named style maps to a Japanese label; none, len and any other value fall to the
        // default "なし".
        switch (_style)
        {
            case enumStyle.boxing:
                return "ボクシング";
            case enumStyle.sumo:
                return "相撲";
            case enumStyle.karate:
                return "空手";
            case enumStyle.kick:
                return "キックボクシング";
            case enumStyle.judo:
                return "柔道";
            case enumStyle.jiujitsu:
                return "柔術";
            case enumStyle.wrestling:
                return "レスリング";
            case enumStyle.valetudo:
                return "総合格闘技";
            case enumStyle.sambo:
                return "サンボ";
            default:
                return "なし";
        }
    }

    /// <summary>
    /// 性別取得
    /// </summary>
    public static string sexToString(enumSex _sex)
    {
        switch (_sex)
        {
            case enumSex.male:
                return "男";
            case enumSex.female:
                return "女";
            default:
                break;
        }

        // Reached for len or any value other than male and female.
        return "";
    }

    /// <summary>
    /// 勝敗文字列取得
    /// </summary>
    public string getRecordString()
    {
        // Example: 3 wins, 1 loss, 0 draws gives "3勝1負0分", and the streak suffix below is added
        // only while successiveWin is above 0, e.g. "(2連勝中)".
        string record = win + "勝" + loss + "負" + draw + "分";

        if (0 < successiveWin)
        {
            record += "(" + successiveWin + "連勝中)";
        }

        return record;
    }

    /// <summary>
    /// 勝敗文字列取得
    /// </summary>
    public static string recordToString(int _fighter)
    {
        // This static variant reads a slot of Fighter.data, which must hold a fighter; it writes
        // "敗" with a trailing space and never shows the streak.
        return data[_fighter].win + "勝" + data[_fighter].loss + "敗 " + data[_fighter].draw + "分";
    }

    /// <summary>
    /// 人数を取得
    /// </summary>
    public static int getCount()
    {
        int count = 0;
        // Counts the non-null slots across the whole 512-entry table, the same number data.count
        // gives.
        for (int i = 0; i < Fighter.data.len; i++)
        {
            if (Fighter.data[i] == null)
            {
                continue;
            }
            count++;
        }
        return count;
    }

    /// <summary>
    /// 成長
    /// </summary>
    public float grow(enumStatus _status, float _rate)
    {
        // 年齢倍率 年齢0〜100に値引き
        float ageRate = age;
        // Age, fatigue and injury are each capped at 100 and scaled to 0..1, so each factor 1 - x
        // below falls between 0 and 1 for values from 0 up, and any of them at 100 or more stops
        // growth entirely.
        if (100 < ageRate)
        {
            ageRate = 100f;
        }
        // Worked example: age 30, tired 20, wound 0, _rate 0.5, stat 40 of max 80 gives 0.5 × 0.7
        // × 0.8 × 1 = 0.28, then × (1 - 40/80) = 0.14, so the stat becomes 40.14 and 0.14 is
        // returned to doTraning.
        ageRate /= 100f;

        // 疲労倍率 疲労0〜100に値引き
        float tiredRate = tired;
        if (100 < tiredRate)
        {
            tiredRate = 100f;
        }
        // doTraning calls grow before it subtracts this week's recovery, so the fatigue and injury
        // used here are the values from before recovery.
        tiredRate /= 100f;
        // 怪我倍率 怪我0〜100に値引き
        float woundRate = wound;
        if (100 < woundRate)
        {
            woundRate = 100f;
        }
        // The final gain is scaled by the remaining fraction 1 - status/statusMax, so it shrinks
        // as the stat nears its maximum and turns negative for a positive rate once the stat is
        // above it.
        woundRate /= 100f;

        // デフォルト 
        float growRate = _rate;

        // 年齢によって倍率減少
        // 年齢0  1  2  3  …    100
        // 率1   .99.98 .97 … .0
        growRate *= 1 - ageRate;

        // 疲労によって倍率減少
        // 疲労0  1  2  3  …    100
        // 率1   .99.98 .97 … .0
        growRate *= 1 - tiredRate;

        // 怪我によって倍率減少
        // 怪我0  1  2  3  …    100
        // 率1   .99.98 .97 … .0
        growRate *= 1 - woundRate;

        // 今のステータスが最大に近いほど倍率を下げる
        float rate = growRate * (1 - (status[(int)_status] / statusMax[(int)_status]));

        // 成長 
        status[(int)_status] += rate;

        // 上昇値を返す
        return rate;
    }

    /// <summary>
    /// トレーニング行動
    /// </summary>
    public void doTraning()
    {
        // 育成先の団体の育成スキルを参照する
        Fighter master = this;
        // The team's master supplies the growth rates only when the fighter has a team and that
        // team has a master; otherwise the fighter's own stats are used, so a teamless fighter
        // trains themselves.
        if (0 <= this.team
            && 0 <= Team.data[this.team].master)
        {
            // Team.master holds a fighter id, used here directly as an index into Fighter.data.
            master = Fighter.data[Team.data[this.team].master];
        }

        // 育成スキルは100分率に変換
        float[] traningRate =
        {
            master.status[(int)Fighter.enumStatus.power   ] / 100f,
            master.status[(int)Fighter.enumStatus.speed   ] / 100f,
            master.status[(int)Fighter.enumStatus.stamina ] / 100f,
            master.status[(int)Fighter.enumStatus.fight   ] / 100f,
            master.status[(int)Fighter.enumStatus.patience] / 100f,
            master.status[(int)Fighter.enumStatus.strike  ] / 100f,
            master.status[(int)Fighter.enumStatus.tackle  ] / 100f,
            master.status[(int)Fighter.enumStatus.grapple ] / 100f,
        };

        // 成長率
        float growSum = 0;

        // 種類ごとで成長部分が違う
        switch (traning)
        {
            // Each case passes the master's stat / 100 times a weight to grow. For example, master
            // power 60 under pysical gives 0.6 × 4 = 2.4 as grow's _rate. A weight of 0 still
            // calls grow, but it adds 0 and leaves the stat unchanged.
            case Traning.enumType.normal:
                growSum += grow(enumStatus.power, traningRate[(int)enumStatus.power] * 1); //筋力
                growSum += grow(enumStatus.speed, traningRate[(int)enumStatus.speed] * 1); //反射力
                growSum += grow(enumStatus.stamina, traningRate[(int)enumStatus.stamina] * 1); //体力
                growSum += grow(enumStatus.fight, traningRate[(int)enumStatus.fight] * 1); //闘志
                growSum += grow(enumStatus.patience, traningRate[(int)enumStatus.patience] * 1); //剛性
                growSum += grow(enumStatus.strike, traningRate[(int)enumStatus.strike] * 1); //打撃
                growSum += grow(enumStatus.tackle, traningRate[(int)enumStatus.tackle] * 1); //投げ
                growSum += grow(enumStatus.grapple, traningRate[(int)enumStatus.grapple] * 1); //寝技
                break;
            case Traning.enumType.pysical:
                growSum += grow(enumStatus.power, traningRate[(int)enumStatus.power] * 4); //筋力
                growSum += grow(enumStatus.speed, traningRate[(int)enumStatus.speed] * 1); //反射力
                growSum += grow(enumStatus.stamina, traningRate[(int)enumStatus.stamina] * 4); //体力
                growSum += grow(enumStatus.fight, traningRate[(int)enumStatus.fight] * 1); //闘志
                growSum += grow(enumStatus.patience, traningRate[(int)enumStatus.patience] * 2); //剛性
                growSum += grow(enumStatus.strike, traningRate[(int)enumStatus.strike] * 0); //打撃
                growSum += grow(enumStatus.tackle, traningRate[(int)enumStatus.tackle] * 0); //投げ
                growSum += grow(enumStatus.grapple, traningRate[(int)enumStatus.grapple] * 0); //寝技
                break;
            // strike, tackle and grapple follow one pattern: weight 4 on the named skill, 2 on
            // speed, 1 on the other physical stats and 0 on the other two skills.
            case Traning.enumType.strike:
                growSum += grow(enumStatus.power, traningRate[(int)enumStatus.power] * 1); //筋力
                growSum += grow(enumStatus.speed, traningRate[(int)enumStatus.speed] * 2); //反射力
                growSum += grow(enumStatus.stamina, traningRate[(int)enumStatus.stamina] * 1); //体力
                growSum += grow(enumStatus.fight, traningRate[(int)enumStatus.fight] * 1); //闘志
                growSum += grow(enumStatus.patience, traningRate[(int)enumStatus.patience] * 1); //剛性
                growSum += grow(enumStatus.strike, traningRate[(int)enumStatus.strike] * 4); //打撃
                growSum += grow(enumStatus.tackle, traningRate[(int)enumStatus.tackle] * 0); //投げ
                growSum += grow(enumStatus.grapple, traningRate[(int)enumStatus.grapple] * 0); //寝技
                break;
            case Traning.enumType.tackle:
                growSum += grow(enumStatus.power, traningRate[(int)enumStatus.power] * 1); //筋力
                growSum += grow(enumStatus.speed, traningRate[(int)enumStatus.speed] * 2); //反射力
                growSum += grow(enumStatus.stamina, traningRate[(int)enumStatus.stamina] * 1); //体力
                growSum += grow(enumStatus.fight, traningRate[(int)enumStatus.fight] * 1); //闘志
                growSum += grow(enumStatus.patience, traningRate[(int)enumStatus.patience] * 1); //剛性
                growSum += grow(enumStatus.strike, traningRate[(int)enumStatus.strike] * 0); //打撃
                growSum += grow(enumStatus.tackle, traningRate[(int)enumStatus.tackle] * 4); //投げ
                growSum += grow(enumStatus.grapple, traningRate[(int)enumStatus.grapple] * 0); //寝技
                break;
            case Traning.enumType.grapple:
                growSum += grow(enumStatus.power, traningRate[(int)enumStatus.power] * 1); //筋力
                growSum += grow(enumStatus.speed, traningRate[(int)enumStatus.speed] * 2); //反射力
                growSum += grow(enumStatus.stamina, traningRate[(int)enumStatus.stamina] * 1); //体力
                growSum += grow(enumStatus.fight, traningRate[(int)enumStatus.fight] * 1); //闘志
                growSum += grow(enumStatus.patience, traningRate[(int)enumStatus.patience] * 1); //剛性
                growSum += grow(enumStatus.strike, traningRate[(int)enumStatus.strike] * 0); //打撃
                growSum += grow(enumStatus.tackle, traningRate[(int)enumStatus.tackle] * 0); //投げ
                growSum += grow(enumStatus.grapple, traningRate[(int)enumStatus.grapple] * 4); //寝技
                break;
            // rest and any unlisted type grow nothing and leave growSum at 0; the rest branch
            // below does not use growSum.
            case Traning.enumType.rest:
                break;
            default:
                break;
        }

        // 現在の怪我を保存
        float oldWound = wound;

        // 疲労回復、怪我回復
        if (traning == Traning.enumType.rest)
        {
            // Rest removes up to 100 fatigue and 10 injury. Every other type, unlisted ones
            // included, removes 25 fatigue (woundBorder) and 5 injury.
            tired -= 100;
            wound -= 10;
        }
        else
        {
            tired -= woundBorder;
            wound -= 5;
        }
        // Both are floored at 0 so the comment bands below and getStatusString treat 0 as fully
        // recovered.
        if (tired < 0)
        {
            tired = 0;
        }
        if (wound < 0)
        {
            wound = 0;
        }

        // growSum is divided by 8 (enumStatus.len) to give the mean gain per stat, zero-weight
        // stats included; e.g. gains summing to 2.4 average 0.3, which lands in the 0.25 band.
        if (traning != Traning.enumType.rest)
        {
            // 全ステータスの平均を取る
            growSum /= (int)enumStatus.len;

            // トレーニング結果を書き込む
            traningComment = "先週は" + Traning.data[traning].name + "を行いました。";

            // 0.75以上なら驚異的成長
            if (0.75f <= growSum)
            {
                traningComment += "驚異的に成長しています！";
            }
            else if (0.50f <= growSum)
            {
                traningComment += "かなり効果があったようです。";
            }
            else if (0.25f <= growSum)
            {
                traningComment += "なかなか効果があったようです。";
            }
            else if (0.10f <= growSum)
            {
                traningComment += "まあまあ効果があったようです。";
            }
            else if (0.01f <= growSum)
            {
                traningComment += "少しは効果があったようです。";
            }
            else
            {
                // Averages below 0.01, including 0 and negative ones, end up here.
                traningComment += "ほとんど効果はありませんでした。";
            }
        }
        else
        {
            // トレーニング結果を書き込む
            traningComment = "先週は" + Traning.data[traning].name + "をとりました。";


            // 怪我が治ったか、考慮する順
            // 怪我が治った
            if (0 < oldWound
                && wound <= 0)
            {
                // oldWound was saved before recovery so this can detect an injury that reached 0
                // this week; e.g. wound 8 minus 10 clamps to 0 and reports full healing.
                traningComment += "怪我は完全に治ったようです。";
            }
            else if (75 <= wound)
            {
                // Otherwise the remaining wound picks the estimate, checked from the largest band
                // down; e.g. 60 left gives the over-one-month message.
                traningComment += "怪我の回復まで2ヶ月程かかるでしょう。";
            }
            else if (50 <= wound)
            {
                traningComment += "怪我の回復まで1ヶ月以上かかるでしょう。";
            }
            else if (woundBorder <= wound)
            {
                traningComment += "怪我の回復まで数週間かかるでしょう。";
            }
            else if (0 < wound)
            {
                traningComment += "まだ少し怪我が気になるようです。";
            }
            else
            {
                // No injury before or after rest, so only fatigue recovery is reported.
                traningComment += "疲労は完全にとれたようです。";
            }
        }
    }

    /// <summary>
    /// コンディションコメント
    /// </summary>
    public string getStatusString()
    {
        // 怪我を優先
        string status;
        // Any injury outranks fatigue: the wound bands are checked first and fatigue is reported
        // only at wound 0 or below. Example: wound 30 and tired 80 give "怪我", because 25 ≤ 30 <
        // 50.
        if (100 <= wound)
        {
            status = "重態";
        }
        else if (50 <= wound)
        {
            status = "重傷";
        }
        else if (woundBorder <= wound)
        {
            status = "怪我";
        }
        else if (0 < wound)
        {
            status = "軽傷";
        }
        else if (100 <= tired)
        {
            status = "過労";
        }
        else if (50 <= tired)
        {
            status = "重疲";
        }
        else if (woundBorder <= tired)
        {
            status = "疲労";
        }
        else if (0 < tired)
        {
            status = "軽疲";
        }
        else
        {
            // Both wound and tired are at or below 0.
            status = "完全";
        }

        return status;
    }

    /// <summary>
    /// 体重計算
    /// 
    /// 身長・筋力から体重を計算
    /// ※反射力、体力、闘志、剛性、などは含まれない筋力のみ
    /// </summary>
    public static float getWeight(float _height, float _power)
    {
        // 身長と筋力に係数を掛けた値
        float power = (_height + _power * 0.5f) * 0.021f;
        // その３乗を体重とする
        return power * power * power;
    }

    /// <summary>
    /// 体重計算 selfクラスから取得
    /// </summary>
    public float getWeight()
    {
        // Worked example of the static formula: height 180 and power 60 give (180 + 60 × 0.5) ×
        // 0.021 = 4.41, and 4.41 cubed is about 85.8.
        return getWeight(height, status[(int)enumStatus.power]);
    }

    /// <summary>
    /// 筋力計算
    /// 筋力、身長、性別、年齢
    /// </summary>
    public static float getPower(float _power, float _height, enumSex _sex, int _age)
    {
        // 身長結果
        float result = _power;
        // 身長による影響
        result = result * (float) Math.Pow(_height, 3) / (float) Math.Pow(180, 3);

        // 性別による影響
        if (_sex == Fighter.enumSex.female)
        {
            // Female fighters keep three quarters of the height-scaled power; getFight and
            // getPatience apply the same factor.
            result *= 0.75f;
        }

        // 年齢による影響

        if (20 < _age)
        {
            // Above age 20 the value loses 1/80 per year and reaches 0 at age 100; e.g. age 30
            // keeps 70/80. getSpeed, getStamina, getFight and getPatience use the same age factor.
            result *= (80 - (_age - 20)) / 80.0f;
        }

        // Example: power 80, height 180, male, age 30 gives 80 × 180³/180³ = 80, then × 70/80 =
        // 70; height 160 would first scale power by about 0.70.
        return result;
    }

    /// <summary>
    /// 筋力計算 selfクラスから取得
    /// </summary>
    public float getPower()
    {
        return getPower(status[(int)enumStatus.power], height, sex, age);
    }

    /// <summary>
    /// 反射力 縮小幅計算
    /// 年齢、反射力、筋力
    /// 
    /// 若い時は筋力が高いと反射力が鈍いと思われる
    /// </summary>
    public static float getSpeed(float _speed, int _age, float _power)
    {
        // 年齢による影響
        float result = _speed;
        if (20 < _age)
        {
            result *= (80 - (_age - 20)) / 80.0f;
        }
        // 筋力による影響
        result = result * 1.5f - (_power / 100) * result;

        // The power term reduces to result × (1.5 - power/100): power 50 leaves speed unchanged,
        // lower power raises it and power 150 zeroes it; e.g. speed 60, age 20, power 30 gives 60
        // × 1.2 = 72.
        return result;
    }

    /// <summary>
    /// 反射力 縮小幅計算 selfクラスから取得
    /// </summary>
    public float getSpeed()
    {
        return getSpeed(status[(int)enumStatus.speed], age, status[(int)enumStatus.power]);
    }

    /// <summary>
    /// 体力計算
    /// 体力、年齢、筋力
    /// 
    /// 若い時は筋力が高いと持久力がないと思われる
    /// </summary>
    public static float getStamina(float _stamina, int _age, float _power)
    {
        // 年齢による影響
        float result = _stamina;
        if (20 < _age)
        {
            result *= (80 - (_age - 20)) / 80.0f;
        }
        // 筋力による影響
        result = result * 1.5f - (_power / 100) * result;

        // Same shape as getSpeed: stamina 80, age 40 and power 100 give 80 × 60/80 = 60, then ×
        // 0.5 = 30.
        return result;
    }

    /// <summary>
    /// 体力計算 selfクラスから取得
    /// </summary>
    public float getStamina()
    {
        return getStamina(status[(int)enumStatus.stamina], age, status[(int)enumStatus.power]);
    }

    /// <summary>
    /// 精神面計算
    /// 闘志、性別、年齢
    /// </summary>
    public float getFight()
    {

        // 闘志による影響
        float result = status[(int)enumStatus.fight];

        // 性別による影響
        if (sex == Fighter.enumSex.female)
        {
            // Fight and patience get the same female and age factors as getPower but no height or
            // power term.
            result *= 0.75f;
        }

        // 年齢による影響
        if (20 < age)
        {
            result *= (80 - (age - 20)) / 80.0f;
        }

        return result;
    }

    /// <summary>
    /// 精神面計算
    /// 剛性、性別、年齢
    /// </summary>
    public float getPatience()
    {

        // 剛性による影響
        float result = status[(int)enumStatus.patience];

        // 性別による影響
        if (sex == Fighter.enumSex.female)
        {
            result *= 0.75f;
        }

        // 年齢による影響
        if (20 < age)
        {
            result *= (80 - (age - 20)) / 80.0f;
        }

        return result;
    }

    /// <summary>
    /// 勝率
    /// </summary>
    public float getRate()
    {
        if (win == 0
            && loss == 0
            && draw == 0)
        {
            // No bouts yet, so 0 is returned instead of dividing by zero.
            return 0;
        }

        // A draw counts as half a win: 5 wins, 3 losses and 2 draws give (5 + 1) / 10 = 0.6.
        return (win + draw / 2.0f) / (win + loss + draw);
    }

    /// <summary>
    /// 査定ランク計算
    /// </summary>
    public float getRank()
    {
        // Seven values are summed (adjusted power, stamina, fight and patience plus raw strike,
        // tackle and grapple) and divided by (8 - 1) × 100 = 700. Speed is left out, and seven
        // values averaging 100 give a rank of 1.0.
        return (getPower() + getStamina() + getFight() + getPatience() + status[(int)enumStatus.strike] + status[(int)enumStatus.tackle] + status[(int)enumStatus.grapple]) / (((int)enumStatus.len - 1) * 100f);
    }

    /// <summary>
    /// 新しい年俸計算
    /// </summary>
    public int getNewSalary()
    {
        // 団体所有金 + 人気で給料
        float teamMoney = 100000000;
        // A fighter on a team adds the team's money divided by its fighter count to the
        // 100,000,000 base; a teamless fighter uses the base alone.
        if (0 <= team)
        {
            teamMoney += Team.data[team].money / Team.data[team].getFighterCount();
        }
        // Because salary is squared below, the result equals teamMoney × (popularity/100)²; e.g.
        // the base alone with popularity 50 gives √100,000,000 = 10,000, × 0.5 = 5,000, squared
        // 25,000,000.
        float salary = (float) Math.Sqrt(teamMoney) * popularity / 100;
        // 端数
        int end = (int) (salary * salary);
        // The remainder below 10,000 is dropped, rounding the salary down to a multiple of 10,000.
        end -= end % 10000;

        return end;
    }
}
