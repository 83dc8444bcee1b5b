/*
 * Rolls random fighters and stores them in free slots of Fighter.data, in three kinds: ordinary
 * veterans, rookies, and rare top-level converts from other combat sports. Each add method claims
 * a slot with getEnpty and builds the fighter there. Country and sex are set before the name
 * helpers run, because those helpers pick their string lists from both. Stat ceilings (statusMax)
 * come from getRandomParameterMax or Util.fRand ranges, and current stats from getRandomParameter
 * or fractions of the ceilings. For veterans and rookies, fixStatus then scales the stats by
 * fighting style, and popularity and salary are computed only after the stats are final.
 */
using System;

class FighterGenerator
{
    /// <summary>
    /// One generator shared by every helper and add method; being static, it is created once, so
    /// successive fighters continue a single random sequence rather than each starting a new one.
    /// </summary>
    private static Random random = new Random();

	/// <summary>
	/// Draws 0 to 39: values 0 to 3 each return one foreign country (1 in 40 apiece), and the other
	/// 36 values fall through to the default, so about 90% of calls return 日本. The add methods
	/// compare the country with these exact strings to choose name lists and styles, so the
	/// spelling must match in every place.
	/// </summary>
	public static string getRandomFrom()
	{
		switch (random.Next(40)) {
		case 0:
			return "アメリカ";
		case 1:
			return "ブラジル";
		case 2:
			return "ロシア";
		case 3:
			return "オランダ";
		default:
			return "日本";
		}
	}

	/// <summary>
	/// For 日本 the family name is built from a start piece and an end piece; for any other country
	/// it is one whole name from a single list, with no country-specific variety.
	/// </summary>
	public static string getRandomFamilyName(string _from)
	{
		// 姓(苗字)がけ
		string fullName = "";
		if (_from == "日本") {
			string[] familyNameStart = {
				"大", "中", "小", "太", "細", "長", "永", "豊", "富", "高",
				"深", "浅", "遠", "近",　"広", "廣", "前", "奥", "左", "右",
				"新", "古", "東", "西", "南", "北", "一", "二", "三", "四", "五", "六", "七", "八", "九", "百", "千", "万",
				"国", "市", "町", "村",
				"山", "川", "野", "野", "丘", "岡",
				"石", "岩", "土", "砂", "水", "田", "畑", "畠",
				"木", "林", "森", "松", "竹","梅", "藤", "杉", "桜", "菊", "樫", "桑", "柳", "柴", "芝", "萩", "桃", "栗", "柿", "梨",
				"根", "幹", "枝", "葉", "茎", "花", "種", "草",
				"鈴", "鐘", "鉦", "琴",
				"白", "黒", "赤", "紅", "青", "黄", "緑", "桃", "紫", "金",
				"荒", "平", "犬", "猫", "牛", "馬", "辰", "龍", "竜", "獅子", "虎", "猪", "熊", "鹿", "亀", "魚", "鶴", "鷹", "鷲", "鵜", "鴨", "鳩",
				"米", "麦", "穀", "粳", "飯", "加", "刈", "狩", "漁", "猟",
				"巻", "佐々", "多々", "野々", "長谷", "五十", "海老", "宇田", "日下", "富士", "八重", "久保", "喜多", "伊集", "小早", "喜田", "喜多"
			};
			// fullName is empty before this, so after this line it holds only the start piece.
			fullName += familyNameStart[random.Next(familyNameStart.Length)];

			string[] familyNameEnd = {
				"星", "月", "世", "空", "雲", "虹", "風", "嵐",
				"山", "峰", "峯", "嶺", "川", "谷", "岸", "滝", "瀧", "崎", "浜", "濱", "沖", "浦", "島", "磯", "陸", "波", "洲", "州", "瀬", "沢", "澤",
				"市", "町", "村", "郡", "里", "郷", "城", "堀", "館", "家", "門", "聞", "屋", "蔵", "倉", "壁", "戸", "宮", "塚", "関", "寺", "院",
				"庭", "場", "園", "牧", "原", "道", "坂", "阪", "橋", "井", "鍋", "釜", "車", "船", "舟",
				"頭", "口", "背", "手", "足", "羽", "尾",
				"本", "元",
				"久保", "窪"
			};
			string familyName = familyNameEnd[random.Next(familyNameEnd.Length)];
			// Because fullName is still just the start piece, this drops the end piece when both
			// draws are the same string; e.g. 山 drawn from both lists gives 山 rather than 山山. Only
			// strings present in both lists, such as 山, 市 or 久保, can cause this.
			if (fullName != familyName) {
				fullName +=  familyName;
			}
		} else {
			string[] familyNames = {
				"アレン", "アンダーソン", "ウィリアムス", "ウィルス", "エリオット", "キャメロン", "キャンベル", "クルーズ",
				"ケリー", "シュワルツェネッガー", "スピルバーグ", "スミス", "ディアス", "トンプソン", "ハドソン", "ハント",
				"ハンター", "フォスター", "ヘップバーン", "ホームズ", "マクドナルド", "マクフライ", "ミラ", "ルーカス",
				"レイン", "ロバーツ", "ロペス", "ワーグナー", "ワシントン", "ワトソン",
				"オーティス", "グレイシー", "クロコップ", "サップ", "シウバ", "ノゲイラ", "ボブチャンチン",
				"アリ", "クレイ", "タイソン", "デラホーヤ", "ハメド", "フォアマン", "レノン", "マッカートニー", "ハリソン",
				"スター", "ジョエル", "ジャクソン", "プレスリー", "ウッド", "フォレスト", "ロック", "ウォーター", "ムーン", "スター", "アース", "ブッシュ"
			};
			// Non-Japanese fighters get a single whole family name; a string listed twice here is
			// twice as likely to be drawn.
			fullName += familyNames[random.Next(familyNames.Length)];
		}

		return fullName;
	}

	/// <summary>
	/// Returns only the given name. Japanese names are either one whole name (about 1 in 10) or a
	/// compound of a first piece plus an ending; other countries draw one whole name per sex.
	/// </summary>
	public static string getRandomFirstName(string _from, Fighter.enumSex _sex)
	{
		// 名前(名前と名字を合わせたものではなく、名だけ)がけ
		string fullName = "";
		if (_from == "日本") {
			if (_sex == Fighter.enumSex.female) {
				// True for roughly one in ten draws, picking a complete name from the short list;
				// the other nine in ten build a compound below.
				if (random.Next() % 10 == 0) {
					string[] firstNames1 = {
						"あい", "愛", "藍", "亜衣", "葵", "茜", "あすか", "明日香", "あずみ", "彩", "亜矢", "あゆみ",
						"楓", "かおり", "香", "薫", "香織", "佳織", "かほり", "沙織", "さくら", "さゆり", "小百合", "早百合", "五月", "千夏", "千尋", "遥", "ひとみ", "瞳", "仁美",
						"麻衣", "舞", "ますみ", "菜摘", "奈々", "未来", "めい", "芽衣", "めぐみ", "恵", "萌", "里奈", "七海", "結衣", "優", "ゆかり"};
					fullName += firstNames1[random.Next(firstNames1.Length)];
				} else {
					string[] firstNames1 = {
						"愛", "相", "藍", "亜衣", "彩", "綾", "亜矢", "明", "彰", "章", "暁",  "晃", "秋", "栄", "英", "映", "悦",
						"和", "一", "克", "君", "公", "京", "恭", "響", "鏡", "匡", "杏", "教", "享", "共", "興", "今日", "久美", "慶", "啓", "圭", "桂", "景", "恵", "敬", "琴",
						"聡", "里", "幸", "祥", "静", "志津", "順", "淳", "純", "潤", "準", "洵", "聖", "成", "征", "誠", "誓", "清", "貞", "定", "節", "設", "摂", "説", "孝", "貴", "高", "隆", "崇",
						"辰", "竜", "千代", "照", "輝", "敏", "俊", "智", "知", "友", "朋", "直", "尚", "奈々", "奈那", "信", "伸", "宣", "暢", "延", "紀", "宣", "則", "典",
						"花", "華", "久", "寿", "秀", "英", "弘", "寛", "浩", "広", "裕", "博", "宏", "紘", "文", "史",
						"真", "麻", "舞", "麻衣", "正", "雅", "昌", "政", "晶", "繭", "真由", "眞由", "麻由", "美", "実", "通", "光", "満", "美奈", "桃", "百",
						"良", "亮", "涼", "麗", "玲", "零", "礼", "令", "怜", "冷", "黎", "八重", "里", "理", "利", "由", "友", "有", "裕", "祐", "佑", "悠", "優", "百合",
						"葉", "洋", "陽", "庸", "容", "曜", "蓉", "要", "瑶", "遥", "耀", "良", "芳", "嘉"
					};
					fullName += firstNames1[random.Next(firstNames1.Length)];
					string[] firstNames2 = {
						"恵", "絵", "江", "絵", "枝", "香", "佳", "花", "果", "菜", "奈", "夏", "音", "乃", "穂", "保", "帆", "歩", "美", "代", "世"
					};
					// Half the time the ending is 子; otherwise one ending is drawn from
					// firstNames2.
					string firstName2 = (random.Next(2) == 0 ? "子" : firstNames2[random.Next(firstNames2.Length)]);
					// fullName holds only the first piece here, so an ending equal to it is
					// skipped; e.g. 恵 drawn as both first piece and ending yields 恵, not 恵恵.
					if (fullName != firstName2) {
						fullName +=  firstName2;
					}
				}
			} else {
				// 男
				if (random.Next(10) == 0) {
					// One in ten male Japanese names is a complete name from this list; the rest
					// are compounds.
					string[] firstNames1 = {
						"誠", "清", "弘", "実", "博", "勇", "進", "正", "茂", "稔", "勉", "勝", "武", "勲", "功", "隆", "昇", "昭",
						"修", "豊", "明", "浩", "徹", "聡", "剛", "学", "淳", "健", "崇", "亮", "翔", "優", "駿", "翼", "陸", "匠", "蓮",
						"竜", "一郎", "一朗", "二郎", "二朗", "三郎", "三朗", "四郎", "四朗", "士郎", "史郎", "司郎", "五郎", "五朗", "六郎", "六朗", "七郎", "七朗", "八郎", "八朗", "九郎", "九朗",
						"弁慶", "信玄", "謙信", "家康", "竜馬", "隆盛", "海舟", "光世"
					};
					fullName += firstNames1[random.Next(firstNames1.Length)];
				} else {
					string[] firstNames1 = {
						"大", "金", "鉄", "和", "数", "勝", "克", "兼", "慶", "啓", "圭", "敬", "健", "建", "賢", "憲", "研", "謙", "剣", "拳", "浩", "耕", "孝",
						"幸", "康", "順", "純", "淳", "潤", "翔", "譲", "丈", "新", "慎", "晋", "真", "孝", "隆", "高", "崇", "貴", "喬", "卓", "拓", "琢", "拓", "武", "剛",
						"辰", "達", "竜", "哲", "徹", "俊", "敏", "利", "年", "登志", "智", "友", "知", "智", "朋", "信", "暢", "伸", "紀", "宣", "則", "典",
						"秀", "英", "弘", "裕", "博", "博", "寛", "洋", "直", "尚", "正", "雅", "昌", "政", "将", "龍", "竜", "隆", "良",
						"亮", "涼", "林", "倫", "雄", "裕", "祐", "佑", "勇", "悠", "優", "与", "義", "吉", "良", "芳", "嘉"
					};
					fullName += firstNames1[random.Next(firstNames1.Length)];
					string[] firstNames2 = {
						"一郎", "一朗", "二郎", "二朗", "三郎", "三朗", "四郎", "四朗", "士郎", "史郎", "司郎", "五郎", "五朗", "六郎", "六朗", "七郎", "七朗", "八郎", "八朗",
						"九郎", "九朗", "十郎", "十朗", "男", "夫", "雄", "樹", "喜", "輝", "希", "貴", "輔", "介", "助", "佑",
						"治", "司", "児", "蔵", "造", "太", "太郎", "太朗", "人", "斗", "登", "長", "永", "信", "延", "伸", "彦",
						"平", "磨", "馬", "丸", "麻呂", "郎", "朗", "矢", "也", "哉", "弥", "之"
					};
					// The male ending is appended without the equal-piece check used for women, so
					// a first piece and ending that match are both kept.
					fullName += firstNames2[random.Next(firstNames2.Length)];
				}
			}
		} else {
			// バリエーションなし
			if (_sex == Fighter.enumSex.female) {
				// Non-Japanese female names come from one list; no compound building is done for
				// these countries.
				string[] firstNames = {
					"アリシア", "アンジェラ", "アンジェリー", "アンナ", "アン", "アンネット", "イザベラ", "エリザベス",
					"エレン", "エミリー", "オードリー", "キャメロン", "ケート", "ケリー", "キャリー",
					"キャサリン", "クリスティー", "クレア", "ヘレナ", "ヘレン", "サマンサ", "サラ", "シャロン", "シェリー",
					"ソフィー", "スーザン", "ジャクリーン", "ジェーン", "ジェニー", "ジェニファー", "ジェシカ", "ジョディー",
					"ジュリアン", "ジュリエット", "ダイアン", "マリア", "メアリー", "メグ", "メラニー", "ミシェル", "ミラ",
					"ミニー", "モニカ", "ナターシャ", "ニコール", "パトリシア", "バーバラ", "フランシス", "ブリジット",
					"リンダ", "リサ", "ルーシー", "レイチェル", "レベッカ", "ローズ", "ロビン", "ローラ"
				};
				fullName += firstNames[random.Next(firstNames.Length)];
			} else {
				string[] firstNames = {
					"アダム", "アレックス", "アラン", "アンソニー", "アンディー", "アントニオ", "アンドレイ", "アーノルド", "ウィリアム",
					"ウィリー", "エルビス", "カーロス", "ギルバート", "ケビン", "サム", "ジャック", "ジャッキー", "ジョン", "ジョージ", "ジョニー",
					"ジョゼフ", "ジョシュ", "ジュード", "ジム", "ジミー", "スティーブン", "ダニエル", "ダン", "チャック", "トム", "ドン", "ドナルド",
					"ニコラス", "ハリソン", "フランク", "ポール", "マイク", "マイケル", "マーク", "マリオ", "ルイージ", "ワリオ", "マット",
					"ミッキー", "リンゴ", "ロッキー", "ピーター", "ビリー", "ブルース", "ボブ", "ボビー", "モーリス", "ラルフ", "レオナルド",
					"エリオ", "ヘンゾ", "ヒクソン", "ホドリゴ", "ホイス", "ホイラー", "ハイアン", "ホイラー"
				};
				fullName += firstNames[random.Next(firstNames.Length)];
			}
		}
		return fullName;
	}

	public static string getRandomRingName()
	{
		// Returns one entry at random with no link to the fighter's country, sex or style.
		string[] ringNames = {
			"ファイヤー", "ブリザード", "サンダー", "クウェイク", "メテオ", "サンシャイン", "スプラッシュ",
			"アニマル", "ライオン", "タイガー", "チーター", "パンサー", "ジャッカル", "シャーク", "イーグル",
			"エレファント", "ドラゴン", "デビル", "デーモン", "ゴジラ", "コング", "スケルトン", "バルログ", "ユニコーン",
			"ミノタウロス", "ストライカー", "アタッカー", "ブレイカー", "クラッシャー", "ファイター", "サムライ", "ニンジャ",
			"ウィザード", "ロード", "ハンター", "スナイパー", "ヒットマン", "アーミー", "コマンダー", "グレート", "クール", "バッド",
			"ストロング", "ディンジャー", "ミステリー", "ワンダー", "マッハ", "ダッシュ", "マシンガン", "ボンバー", "バズーカ",
			"グレネード", "タンク", "レーザー", "ステルス", "ランチャー", "プリティ", "キューティー", "ビューティー",
			"ハニー", "ベイビー", "キッド", "セクシー"
		};
		return ringNames[random.Next(ringNames.Length)];
	}

	private static float getRandomParameterMax()
	{
		// Each square root factor lies in [0, √50), so their product lies in [0, 50) and the
		// result in [50, 100). Example: both NextDouble draws 0.5 give √25 × √25 = 25, so the
		// ceiling is 75.
		return 50f + (float)(Math.Sqrt(random.NextDouble() * 50) * Math.Sqrt(random.NextDouble() * 50));
	}

	private static float getRandomParameter(float _max, int _age)
	{
		// Age sets the fraction of the ceiling reached: age over a divisor of 30 plus
		// Util.fRand(), capped at 1. With Util.fRand() at 0, age 15 gives 0.5 and age 30 or more
		// gives 1.
		float parameter = (float)_age / (30f + Util.fRand());
		if (1f < parameter) parameter = 1f;
		// This multiplier lies in [0.5, 1.0). Example: age 15 (fraction 0.5), both draws 0.5 give
		// 0.5 + 0.5 × 0.5 = 0.75, and a ceiling of 80 gives 0.5 × 0.75 × 80 = 30.
		parameter *= 0.5f + (float)(Math.Sqrt(random.NextDouble() * 0.5) * Math.Sqrt(random.NextDouble() * 0.5));
		parameter *= _max;
		return parameter;
	}

	/// <summary>
	/// Scales the eight current stats in place by factors that depend on the fighter's style; style
	/// and all eight status entries must be set before this is called. A style with no case here
	/// leaves the stats unchanged. Ceilings in statusMax are not touched.
	/// </summary>
	private static void fixStatus(Fighter _fighter)
	{
		switch (_fighter.style)
		{
			// An untrained fighter keeps only 20% of stats 0 to 4 and 10% of stats 5 to 7; e.g. 40
			// becomes 8 or 4.
			case Fighter.enumStyle.none:
				_fighter.status[0] *= 0.2f;
				_fighter.status[1] *= 0.2f;
				_fighter.status[2] *= 0.2f;
				_fighter.status[3] *= 0.2f;
				_fighter.status[4] *= 0.2f;
				_fighter.status[5] *= 0.1f;
				_fighter.status[6] *= 0.1f;
				_fighter.status[7] *= 0.1f;
				break;
			case Fighter.enumStyle.karate:
			case Fighter.enumStyle.kick:
				_fighter.status[0] *= 0.75f;
				_fighter.status[1] *= 1.0f;
				_fighter.status[3] *= 1.0f;
				_fighter.status[4] *= 1.0f;
				_fighter.status[2] *= 0.75f;
				_fighter.status[5] *= 1.0f;
				_fighter.status[6] *= 0.1f;
				_fighter.status[7] *= 0.1f;
				break;
			case Fighter.enumStyle.boxing:
				_fighter.status[0] *= 0.75f;
				_fighter.status[1] *= 1.0f;
				_fighter.status[3] *= 1.0f;
				_fighter.status[4] *= 1.0f;
				_fighter.status[2] *= 1.0f;
				_fighter.status[5] *= 1.0f;
				_fighter.status[6] *= 0.1f;
				_fighter.status[7] *= 0.1f;
				break;
			case Fighter.enumStyle.sumo:
				_fighter.status[0] *= 1.0f;
				_fighter.status[1] *= 0.5f;
				_fighter.status[2] *= 0.25f;
				_fighter.status[3] *= 0.5f;
				_fighter.status[4] *= 0.5f;
				_fighter.status[5] *= 0.25f;
				_fighter.status[6] *= 1.0f;
				_fighter.status[7] *= 0.1f;
				break;
			case Fighter.enumStyle.judo:
				_fighter.status[0] *= 0.75f;
				_fighter.status[1] *= 0.5f;
				_fighter.status[2] *= 0.5f;
				_fighter.status[3] *= 0.5f;
				_fighter.status[4] *= 0.75f;
				_fighter.status[5] *= 0.1f;
				_fighter.status[6] *= 1.0f;
				_fighter.status[7] *= 0.75f;
				break;
			case Fighter.enumStyle.jiujitsu:
				_fighter.status[0] *= 0.75f;
				_fighter.status[1] *= 0.75f;
				_fighter.status[2] *= 0.5f;
				_fighter.status[3] *= 0.75f;
				_fighter.status[4] *= 0.75f;
				_fighter.status[5] *= 0.25f;
				_fighter.status[6] *= 0.75f;
				_fighter.status[7] *= 1.0f;
				break;
			case Fighter.enumStyle.wrestling:
				_fighter.status[0] *= 1.0f;
				_fighter.status[1] *= 0.75f;
				_fighter.status[2] *= 0.5f;
				_fighter.status[3] *= 0.75f;
				_fighter.status[4] *= 0.75f;
				_fighter.status[5] *= 0.1f;
				_fighter.status[6] *= 1.0f;
				_fighter.status[7] *= 0.5f;
				break;
			case Fighter.enumStyle.valetudo:
				_fighter.status[0] *= 0.75f;
				_fighter.status[1] *= 0.75f;
				_fighter.status[2] *= 0.5f;
				_fighter.status[3] *= 0.75f;
				_fighter.status[4] *= 0.75f;
				_fighter.status[5] *= 0.75f;
				_fighter.status[6] *= 0.75f;
				_fighter.status[7] *= 0.75f;
				break;
			case Fighter.enumStyle.sambo:
				_fighter.status[0] *= 0.75f;
				_fighter.status[1] *= 0.75f;
				_fighter.status[2] *= 0.5f;
				_fighter.status[3] *= 0.75f;
				_fighter.status[4] *= 0.75f;
				_fighter.status[5] *= 0.5f;
				_fighter.status[6] *= 0.75f;
				_fighter.status[7] *= 1.0f;
				break;
		}
	}

	/// <summary>
	/// Adds one random fighter and returns its slot index, or the negative value from getEnpty when
	/// no slot is free. About 1% of calls (NextDouble ≤ 0.01) produce a special fighter.
	/// </summary>
	public static int addRand()
	{
		if (random.NextDouble() <= 0.01) {
			return addSpecial();
		} else {
			// Once App.year is above 1 every non-special fighter is a rookie; in year 1 or earlier
			// only one in ten is, drawn from App.rand rather than this class's generator, and the
			// rest are veterans.
			if (1 < App.year || App.rand.Next(10) == 0) {
				return addRookie();
			} else {
				return addVeteran();
			}
		}
	}

	/// <summary>
	/// Builds a fighter with a random age and a style chosen by country, rolls stats from the age,
	/// then scales them by style. Returns the slot index, or the negative value from getEnpty
	/// unchanged.
	/// </summary>
	public static int addVeteran()
	{
		// A negative index means no free slot; nothing is created or changed in that case.
		int index = Fighter.data.getEnpty();
		if (index < 0) {
			return index;
		}
		// The new fighter is placed in the table before its fields are filled, so the slot holds a
		// partly built fighter until this method returns.
		Fighter fighter =  Fighter.data[index] = new Fighter(index);

		// 国籍
		fighter.from = getRandomFrom();

		// 性別
		if (0 < random.Next(10)) {
			// Reached when Next(10) returns 1 to 9, so nine in ten fighters are male.
			fighter.sex = Fighter.enumSex.male;
		} else {
			fighter.sex = Fighter.enumSex.female;
		}
		// 名前、名字
		fighter.firstName = getRandomFirstName(fighter.from, fighter.sex);
		// Both name helpers read the country and sex, so those must already be set.
		fighter.familyName = getRandomFamilyName(fighter.from);
		// 年齢(15～39)
		fighter.age = random.Next(15, 40);
		// 身長(女性は最後*0.9)
		float shorter;
		float taller;
		// A coin flip decides whether the height falls below or above 180; the offset is the
		// product of three Util.fRand(3) draws.
		if (random.Next(2) == 0) {
			shorter = Util.fRand(3) * Util.fRand(3) * Util.fRand(3);
			fighter.height = 180.0f - shorter;
		} else {
			taller = Util.fRand(3) * Util.fRand(3) * Util.fRand(3);
			fighter.height = 180.0f + taller;
		}
		if (fighter.sex == Fighter.enumSex.female) {
			// Women are scaled after the offset is applied, e.g. 180 becomes 162 and 190 becomes
			// 171.
			fighter.height *= 0.9f;
		}

		/* 能力の最大値 */
		for (int i = 0; i < (int)Fighter.enumStatus.len; ++i) {
			// Every ceiling here comes from getRandomParameterMax, so each lies in [50, 100).
			fighter.statusMax[i] = getRandomParameterMax();
		}
		fighter.team = -1;
		
		// キャリア(格闘技経験)
		Fighter.enumStyle type = Fighter.enumStyle.none; 
		// The style pool depends on the country: five styles for アメリカ and ロシア, three for ブラジル and
		// オランダ, and seven for any other country. Each switch draws exactly as many values as it
		// has cases.
		if (fighter.from == "アメリカ") {
			switch (random.Next(5)) {
				case 0:
					type = Fighter.enumStyle.karate;
					break;
				case 1:
					type = Fighter.enumStyle.kick;
					break;
				case 2:
					type = Fighter.enumStyle.boxing;
					break;
				case 3:
					type = Fighter.enumStyle.wrestling;
					break;
				case 4:
					type = Fighter.enumStyle.valetudo;
					break;
			}
		} else if (fighter.from == "ブラジル") {
			switch (random.Next(3)) {
				case 0:
					type = Fighter.enumStyle.karate;
					break;
				case 1:
					type = Fighter.enumStyle.valetudo;
					break;
				case 2:
					type = Fighter.enumStyle.jiujitsu;
					break;
			}
		} else if (fighter.from == "ロシア") {
			switch (random.Next(5)) {
				case 0:
					type = Fighter.enumStyle.karate;
					break;
				case 1:
					type = Fighter.enumStyle.kick;
					break;
				case 2:
					type = Fighter.enumStyle.wrestling;
					break;
				case 3:
					type = Fighter.enumStyle.valetudo;
					break;
				case 4:
					type = Fighter.enumStyle.sambo;
					break;
			}
		} else if (fighter.from == "オランダ") {
			switch (random.Next(3)) {
				case 0:
					type = Fighter.enumStyle.kick;
					break;
				case 1:
					type = Fighter.enumStyle.wrestling;
					break;
				case 2:
					type = Fighter.enumStyle.valetudo;
					break;
			}
		} else {
			switch (random.Next(7)) {
				case 0:
					type = Fighter.enumStyle.karate;
					break;
				case 1:
					type = Fighter.enumStyle.kick;
					break;
				case 2:
					type = Fighter.enumStyle.boxing;
					break;
				case 3:
					type = Fighter.enumStyle.sumo;
					break;
				case 4:
					type = Fighter.enumStyle.judo;
					break;
				case 5:
					type = Fighter.enumStyle.jiujitsu;
					break;
				case 6:
					type = Fighter.enumStyle.valetudo;
					break;
				default:
					type = Fighter.enumStyle.none;
					break;
			}
		}

		fighter.style = type;
		// ステータス
		int age = fighter.age;
		// The current stats depend on age and the matching ceiling; the style is already set, but
		// it only takes effect through fixStatus next.
		fighter.status[0] = getRandomParameter(fighter.statusMax[0], age);
		fighter.status[1] = getRandomParameter(fighter.statusMax[1], age);
		fighter.status[2] = getRandomParameter(fighter.statusMax[2], age);
		fighter.status[3] = getRandomParameter(fighter.statusMax[3], age);
		fighter.status[4] = getRandomParameter(fighter.statusMax[4], age);
		fighter.status[5] = getRandomParameter(fighter.statusMax[5], age);
		fighter.status[6] = getRandomParameter(fighter.statusMax[6], age);
		fighter.status[7] = getRandomParameter(fighter.statusMax[7], age);
		// fixStatus must run after the status array is filled, since it multiplies the values
		// stored there.
		fixStatus(fighter);

		// Popularity and salary are computed from the fighter only after the stats have been
		// scaled by style.
		fighter.popularity = fighter.getRank() * 100;
		fighter.salary = fighter.getNewSalary();

		return index;
	}

	/// <summary>
	/// Builds a young fighter: stats are rolled from an age computed below, and about half of
	/// rookies get no style, which leaves them much weaker after fixStatus. Returns the slot index,
	/// or the negative value from getEnpty.
	/// </summary>
	public static int addRookie()
	{
		// 空き番号の取得
		int index = Fighter.data.getEnpty();
		// No free slot: return the negative value and create nothing.
		if (index < 0) {
			return index;
		}
		Fighter fighter = Fighter.data[index] = new Fighter(index);

		fighter.from = getRandomFrom();

		// 性別
		if (0 < random.Next(10)) {
			fighter.sex = Fighter.enumSex.male;
		} else {
			fighter.sex = Fighter.enumSex.female;
		}
		// 名前、名字
		fighter.firstName = getRandomFirstName(fighter.from, fighter.sex);
		fighter.familyName = getRandomFamilyName(fighter.from);
		// 年齢
		fighter.age = random.Next(15, 50);
		// 身長(女性は最後*0.9)
		float heightDiff = Util.fRand() * 5 * Util.fRand() * 5;
		// A coin flip puts the height below or above 175 by the product of two Util.fRand() × 5
		// draws.
		if (random.Next() % 2 == 0) {
			fighter.height = 175.0f - heightDiff;
		} else {
			fighter.height = 175.0f + heightDiff;
		}
		if (fighter.sex == Fighter.enumSex.female) {
			fighter.height *= 0.9f;
		}
		// Team is set to -1 here, as in the other two add methods.
		fighter.team = -1;

		// Ceilings are rolled the same way as for veterans, each in [50, 100).
		fighter.statusMax[0] = getRandomParameterMax();
		fighter.statusMax[1] = getRandomParameterMax();
		fighter.statusMax[2] = getRandomParameterMax();
		fighter.statusMax[3] = getRandomParameterMax();
		fighter.statusMax[4] = getRandomParameterMax();
		fighter.statusMax[5] = getRandomParameterMax();
		fighter.statusMax[6] = getRandomParameterMax();
		fighter.statusMax[7] = getRandomParameterMax();
		float ageRand = Util.fRand();
		// This value replaces the age drawn earlier in this method and is the one stored and used
		// for the stats. The offset is the square of Util.fRand() × 4, truncated; e.g. a draw of
		// 0.5 gives 2 × 2 = 4 and age 19, a draw of 0.9 gives 12.96 and age 27.
		fighter.age = 15 + (int)(ageRand * 4.0f * (ageRand * 4.0f));
		int age = fighter.age;

		// Stats are rolled from the age above; a young age keeps the age fraction in
		// getRandomParameter below 1.
		fighter.status[0] = getRandomParameter(fighter.statusMax[0], age);
		fighter.status[1] = getRandomParameter(fighter.statusMax[1], age);
		fighter.status[2] = getRandomParameter(fighter.statusMax[2], age);
		fighter.status[3] = getRandomParameter(fighter.statusMax[3], age);
		fighter.status[4] = getRandomParameter(fighter.statusMax[4], age);
		fighter.status[5] = getRandomParameter(fighter.statusMax[5], age);
		fighter.status[6] = getRandomParameter(fighter.statusMax[6], age);
		fighter.status[7] = getRandomParameter(fighter.statusMax[7], age);

		fighter.style = Fighter.enumStyle.none;
		// traning(格闘技経験)
		Fighter.enumStyle type = Fighter.enumStyle.none;
		// The pools differ slightly from veterans: アメリカ and ロシア also include judo here, giving six
		// choices each.
		if (fighter.from == "アメリカ") {
			switch (random.Next(6)) {
				case 0:
					type = Fighter.enumStyle.karate;
					break;
				case 1:
					type = Fighter.enumStyle.kick;
					break;
				case 2:
					type = Fighter.enumStyle.boxing;
					break;
				case 3:
					type = Fighter.enumStyle.judo;
					break;
				case 4:
					type = Fighter.enumStyle.wrestling;
					break;
				case 5:
					type = Fighter.enumStyle.valetudo;
					break;
			}
		} else if (fighter.from == "ブラジル") {
			switch (random.Next(3)) {
				case 0:
					type = Fighter.enumStyle.karate;
					break;
				case 1:
					type = Fighter.enumStyle.valetudo;
					break;
				case 2:
					type = Fighter.enumStyle.jiujitsu;
					break;
			}
		} else if (fighter.from == "ロシア") {
			switch (random.Next(6)) {
				case 0:
					type = Fighter.enumStyle.karate;
					break;
				case 1:
					type = Fighter.enumStyle.kick;
					break;
				case 2:
					type = Fighter.enumStyle.judo;
					break;
				case 3:
					type = Fighter.enumStyle.wrestling;
					break;
				case 4:
					type = Fighter.enumStyle.valetudo;
					break;
				case 5:
					type = Fighter.enumStyle.sambo;
					break;
			}
		} else if (fighter.from == "オランダ") {
			switch (random.Next(3)) {
				case 0:
					type = Fighter.enumStyle.kick;
					break;
				case 1:
					type = Fighter.enumStyle.wrestling;
					break;
				case 2:
					type = Fighter.enumStyle.valetudo;
					break;
			}
		} else {
			switch (random.Next(7)) {
				case 0:
					type = Fighter.enumStyle.karate;
					break;
				case 1:
					type = Fighter.enumStyle.kick;
					break;
				case 2:
					type = Fighter.enumStyle.boxing;
					break;
				case 3:
					type = Fighter.enumStyle.sumo;
					break;
				case 4:
					type = Fighter.enumStyle.judo;
					break;
				case 5:
					type = Fighter.enumStyle.jiujitsu;
					break;
				case 6:
					type = Fighter.enumStyle.valetudo;
					break;
			}
		}

		// Half the time (Next(10) of 0 to 4) the chosen style is discarded and the rookie has
		// none.
		if (random.Next(10) < 5) {
			type = Fighter.enumStyle.none;
		}
		fighter.style = type;
		// The style from the coin flip is applied now; with none, stats 0 to 4 fall to 20% and 5
		// to 7 to 10%, so a raw stat of 30 becomes 6 or 3.
		fixStatus(fighter);

		fighter.popularity = fighter.getRank() * 100;
		fighter.salary = fighter.getNewSalary();

		// The debut is written to the log with the fighter's full name, so the names must be set
		// by this point.
		TabPageLog.writeLine("新人の " + fighter.getFullName() + " がデビューしました。");

		return index;
	}
	
	/// <summary>
	/// Builds a rare high-level fighter: ceilings and stats are set directly per style instead of
	/// through fixStatus, and a career title is recorded. Returns the slot index, or the negative
	/// value from getEnpty.
	/// </summary>
	public static int addSpecial()
	{
		// 空き番号の取得
		int index = Fighter.data.getEnpty();
		// No free slot: return the negative value and create nothing.
		if (index < 0) {
			return index;
		}
		Fighter fighter = Fighter.data[index] = new Fighter(index);

		// 国籍
		switch (random.Next(5)) {
			// Unlike getRandomFrom, the five countries are equally likely here, one in five each.
			case 0:
				fighter.from = "日本";
				break;
			case 1:
				fighter.from = "アメリカ";
				break;
			case 2:
				fighter.from = "ブラジル";
				break;
			case 3:
				fighter.from = "ロシア";
				break;
			case 4:
				fighter.from = "オランダ";
				break;
		}
		// 性別
		if (0 < random.Next(10)) {
			fighter.sex = Fighter.enumSex.male;
		} else {
			fighter.sex = Fighter.enumSex.female;
		}
		// 名前、名字
		fighter.firstName = getRandomFirstName(fighter.from, fighter.sex);
		fighter.familyName = getRandomFamilyName(fighter.from);
		// 年齢
		fighter.age = random.Next(20,40);
		// 身長(女性は最後*0.9)
		fighter.height = 175.0f + Util.fRand(-5f, 5f) * Util.fRand(-5f, 5f);
		// The height set above is 175 plus the product of two Util.fRand(-5f, 5f) draws, e.g. 3 ×
		// -4 gives 163; women are then scaled by 0.9, so 163 becomes 146.7.
		if (fighter.sex == Fighter.enumSex.female) {
			fighter.height *= 0.9f;
		}
		fighter.team = -1;
		Fighter.enumStyle type = Fighter.enumStyle.none;

		// The country is always one of the five set above, and each switch here covers every value
		// it draws, so a special fighter never ends with style none.
		if (fighter.from == "アメリカ") {
			switch (random.Next(3)) {
				case 0:
					type = Fighter.enumStyle.boxing;
					break;
				case 1:
					type = Fighter.enumStyle.wrestling;
					break;
				case 2:
					type = Fighter.enumStyle.valetudo;
					break;
			}
		} else if (fighter.from == "ブラジル") {
			switch (random.Next(3)) {
				case 0:
					type = Fighter.enumStyle.karate;
					break;
				case 1:
					type = Fighter.enumStyle.jiujitsu;
					break;
				case 2:
					type = Fighter.enumStyle.valetudo;
					break;
			}
		} else if (fighter.from == "ロシア") {
			switch (random.Next(3)) {
				case 0:
					type = Fighter.enumStyle.wrestling;
					break;
				case 1:
					type = Fighter.enumStyle.sambo;
					break;
				case 2:
					type = Fighter.enumStyle.valetudo;
					break;
			}
		} else if (fighter.from == "オランダ") {
			switch (random.Next(2)) {
				case 0:
					type = Fighter.enumStyle.kick;
					break;
				case 1:
					type = Fighter.enumStyle.valetudo;
					break;
			}
		} else {
			switch (random.Next(3)) {
				case 0:
					type = Fighter.enumStyle.sumo;
					break;
				case 1:
					type = Fighter.enumStyle.karate;
					break;
				case 2:
					type = Fighter.enumStyle.judo;
					break;
			}
		}
		fighter.style = type;

		// ステータス...
		switch (fighter.style) {
			// Stats tied to the style get ceilings from high Util.fRand ranges (mostly 75 or 80
			// and up), while the others use getRandomParameterMax, in [50, 100).
			case Fighter.enumStyle.boxing:
			case Fighter.enumStyle.karate:
			case Fighter.enumStyle.kick:
				fighter.statusMax[0] = getRandomParameterMax();
				fighter.statusMax[1] = Util.fRand(90.0f, 100f);
				fighter.statusMax[2] = Util.fRand(80.0f, 100f);
				fighter.statusMax[3] = Util.fRand(80.0f, 100f);
				fighter.statusMax[4] = Util.fRand(80.0f, 100f);
				fighter.statusMax[5] = Util.fRand(90.0f, 100f);
				fighter.statusMax[6] = getRandomParameterMax();
				fighter.statusMax[7] = getRandomParameterMax();
				break;
			case Fighter.enumStyle.sumo:
				fighter.statusMax[0] = Util.fRand(50f, 100f);
				fighter.statusMax[1] = Util.fRand(50f, 100f);
				fighter.statusMax[2] = getRandomParameterMax();
				fighter.statusMax[3] = Util.fRand(50f, 100f);
				fighter.statusMax[4] = Util.fRand(50f, 100f);
				fighter.statusMax[5] = getRandomParameterMax();
				fighter.statusMax[6] = Util.fRand(80f, 100f);
				fighter.statusMax[7] = getRandomParameterMax();
				break;
			case Fighter.enumStyle.judo:
				fighter.statusMax[0] = getRandomParameterMax();
				fighter.statusMax[1] = Util.fRand(80f, 100f);
				fighter.statusMax[2] = Util.fRand(80f, 100f);
				fighter.statusMax[3] = Util.fRand(80f, 100f);
				fighter.statusMax[4] = Util.fRand(80f, 100f);
				fighter.statusMax[5] = getRandomParameterMax();
				fighter.statusMax[6] = Util.fRand(90f, 100f);
				fighter.statusMax[7] = Util.fRand(90f, 100f);
				break;
			case Fighter.enumStyle.wrestling:
				fighter.statusMax[0] = Util.fRand(90f, 100f);
				fighter.statusMax[1] = Util.fRand(80f, 100f);
				fighter.statusMax[2] = Util.fRand(80f, 100f);
				fighter.statusMax[3] = Util.fRand(80f, 100f);
				fighter.statusMax[4] = Util.fRand(80f, 100f);
				fighter.statusMax[5] = getRandomParameterMax();
				fighter.statusMax[6] = Util.fRand(90f, 100f);
				fighter.statusMax[7] = Util.fRand(75f, 100f);
				break;
			case Fighter.enumStyle.valetudo:
			case Fighter.enumStyle.sambo:
				fighter.statusMax[0] = getRandomParameterMax();
				fighter.statusMax[1] = Util.fRand(80f, 100f);
				fighter.statusMax[2] = Util.fRand(80f, 100f);
				fighter.statusMax[3] = Util.fRand(80f, 100f);
				fighter.statusMax[4] = Util.fRand(80f, 100f);
				fighter.statusMax[5] = Util.fRand(80f, 100f);
				fighter.statusMax[6] = Util.fRand(80f, 100f);
				fighter.statusMax[7] = Util.fRand(80f, 100f);
				break;
			case Fighter.enumStyle.jiujitsu:
				fighter.statusMax[0] = getRandomParameterMax();
				fighter.statusMax[1] = getRandomParameterMax();
				fighter.statusMax[2] = getRandomParameterMax();
				fighter.statusMax[3] = Util.fRand(75f, 100f);
				fighter.statusMax[4] = Util.fRand(75f, 100f);
				fighter.statusMax[5] = getRandomParameterMax();
				fighter.statusMax[6] = Util.fRand(75f, 100f);
				fighter.statusMax[7] = Util.fRand(80f, 100f);
				break;
		}

		int age = fighter.age;
		// Most stats start at 80% to 100% of their ceiling (50% for two jiujitsu stats); a stat
		// outside the style uses getRandomParameter scaled by 0.1, e.g. 30 becomes 3.
		switch (fighter.style) {
			case Fighter.enumStyle.boxing:
			case Fighter.enumStyle.karate:
			case Fighter.enumStyle.kick:
				fighter.status[0] = fighter.statusMax[0] * Util.fRand(0.8f, 1f);
				fighter.status[1] = fighter.statusMax[1] * Util.fRand(0.9f, 1f);
				fighter.status[2] = fighter.statusMax[2] * Util.fRand(0.9f, 1f);
				fighter.status[3] = fighter.statusMax[3] * Util.fRand(0.9f, 1f);
				fighter.status[4] = fighter.statusMax[4] * Util.fRand(0.9f, 1f);
				fighter.status[5] = fighter.statusMax[5] * Util.fRand(0.9f, 1f);
				fighter.status[6] = getRandomParameter(fighter.statusMax[6],age) * 0.1f;
				fighter.status[7] = getRandomParameter(fighter.statusMax[7],age) * 0.1f;
				break;
			case Fighter.enumStyle.sumo:
				fighter.status[0] = fighter.statusMax[0] * Util.fRand(0.9f, 1f);
				fighter.status[1] = fighter.statusMax[1] * Util.fRand(0.8f, 1f);
				fighter.status[2] = fighter.statusMax[2] * Util.fRand(0.8f, 1f);
				fighter.status[3] = fighter.statusMax[3] * Util.fRand(0.9f, 1f);
				fighter.status[4] = fighter.statusMax[4] * Util.fRand(0.9f, 1f);
				fighter.status[5] = fighter.statusMax[5] * Util.fRand(0.9f, 1f);
				fighter.status[6] = fighter.statusMax[6] * Util.fRand(0.9f, 1f);
				fighter.status[7] = getRandomParameter(fighter.statusMax[7],age) * 0.1f;
				break;
			case Fighter.enumStyle.judo:
			case Fighter.enumStyle.wrestling:
				fighter.status[0] = fighter.statusMax[0] * Util.fRand(0.8f, 1f);
				fighter.status[1] = fighter.statusMax[1] * Util.fRand(0.9f, 1f);
				fighter.status[2] = fighter.statusMax[2] * Util.fRand(0.8f, 1f);
				fighter.status[3] = fighter.statusMax[3] * Util.fRand(0.9f, 1f);
				fighter.status[4] = fighter.statusMax[4] * Util.fRand(0.9f, 1f);
				fighter.status[5] = getRandomParameter(fighter.statusMax[5], age) * 0.1f;
				fighter.status[6] = fighter.statusMax[6] * Util.fRand(0.9f, 1f);
				fighter.status[7] = fighter.statusMax[7] * Util.fRand(0.9f, 1f);
				break;
			case Fighter.enumStyle.valetudo:
			case Fighter.enumStyle.sambo:
				fighter.status[0] = fighter.statusMax[0] * Util.fRand(0.8f, 1f);
				fighter.status[1] = fighter.statusMax[1] * Util.fRand(0.8f, 1f);
				fighter.status[2] = fighter.statusMax[2] * Util.fRand(0.8f, 1f);
				fighter.status[3] = fighter.statusMax[3] * Util.fRand(0.8f, 1f);
				fighter.status[4] = fighter.statusMax[4] * Util.fRand(0.8f, 1f);
				fighter.status[5] = fighter.statusMax[5] * Util.fRand(0.8f, 1f);
				fighter.status[6] = fighter.statusMax[6] * Util.fRand(0.8f, 1f);
				fighter.status[7] = fighter.statusMax[7] * Util.fRand(0.8f, 1f);
				break;
			case Fighter.enumStyle.jiujitsu:
				fighter.status[0] = fighter.statusMax[0] * Util.fRand(0.5f, 1f);
				fighter.status[1] = fighter.statusMax[1] * Util.fRand(0.8f, 1f);
				fighter.status[2] = fighter.statusMax[2] * Util.fRand(0.5f, 1f);
				fighter.status[3] = fighter.statusMax[3] * Util.fRand(0.8f, 1f);
				fighter.status[4] = fighter.statusMax[4] * Util.fRand(0.8f, 1f);
				// For jiujitsu this stat comes from getRandomParameter without the 0.1 factor used
				// in the other branches.
				fighter.status[5] = getRandomParameter(fighter.statusMax[5], age);
				fighter.status[6] = fighter.statusMax[6] * Util.fRand(0.8f, 1f);
				fighter.status[7] = fighter.statusMax[7] * Util.fRand(0.9f, 1f);
				break;
		}
		// Popularity and salary are computed after all eight stats are set, since this method
		// never calls fixStatus.
		fighter.popularity = fighter.getRank() * 100;
		fighter.salary = fighter.getNewSalary();
		string career = "";
		// The career title follows the style; a style with no case here leaves the title empty.
		switch (fighter.style) {
			case Fighter.enumStyle.boxing:
				career = "ボクシング世界王者";
				break;
			case Fighter.enumStyle.sumo:
				career = "横綱";
				break;
			case Fighter.enumStyle.karate:
				career = "空手世界王者";
				break;
			case Fighter.enumStyle.kick:
				career = "キックボクシング世界王者";
				break;
			case Fighter.enumStyle.judo:
				career = "柔道金メダリスト";
				break;
			case Fighter.enumStyle.jiujitsu:
				career = "柔術世界王者";
				break;
			case Fighter.enumStyle.wrestling:
				career = "レスリング金メダリスト";
				break;
			case Fighter.enumStyle.valetudo:
				career = "総合格闘技世界王者";
				break;
			case Fighter.enumStyle.sambo:
				career = "サンボ世界王者";
				break;
		}
		fighter.career = career;

		// The log line combines the career title and full name, so both are set before this point.
		TabPageLog.writeLine(fighter.career + " の " + fighter.getFullName() + " がプロ格闘家に転向しました。");

		// The index refers to the slot now holding the finished fighter.
		return index;
	}
}
