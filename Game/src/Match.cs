/*
 * Simulates one bout between the two fighters of an event card as a series of exchanges, and
 * writes Japanese commentary and the card's result. reset loads the card, copies each fighter's
 * attributes into per-corner working arrays (index 0 and 1) and writes the intro text. update is
 * then called repeatedly: each call replaces log with one exchange, advances turn and the clock,
 * and drains stamina, power and patience. When both result slots are set, getEnd returns true, and
 * that same update call has already applied popularity, record, fatigue and injury changes.
 */
using System;

/// <summary>
/// Every member is static, so only one bout can be simulated at a time, and reset must run before
/// the first update because it fills fighter and the working arrays.
/// </summary>
class Match
{
    /// <summary>
    /// One generator serves every roll; Next(k) returns 0 to k-1, so each switch over
    /// random.Next(k) picks one of its cases 0 to k-1 with equal chance.
    /// </summary>
    private static Random random = new Random();

    /// <summary>
    /// Stays 0 through the opening gong and becomes 1 on the first real exchange; getWinString
    /// reads 1 as a finish on the very first exchange.
    /// </summary>
    public static int turn = 0;             // 経過ターン数。
    /// <summary>
    /// Also serves as a phase flag: update treats 0 as "gong not yet rung", and the first call
    /// moves it past 0 for good.
    /// </summary>
    public static int second = 0;           // 経過時間。
    /// <summary>
    /// 1800 seconds is 30 minutes, so a time-out reads as 30分0秒 in getTimeString.
    /// </summary>
    public static int maxSecond = 1800;   // 試合終了までの時間(秒)

    /// <summary>
    /// Holds only the most recent step's text, because reset and update each start from an empty
    /// string; the caller must read it after every call.
    /// </summary>
    public static String log = "";          // テキストログ。

    /// <summary>
    /// The five working attributes start from the fighter's getters at reset and are drained during
    /// the bout. power and patience can fall below zero, which is how a finish is detected.
    /// </summary>
    private static float[] power = new float[2];        // fightパワー
    private static float[] speed = new float[2];        // 瞬発力
    private static float[] stamina = new float[2];      // スタミナ。
    private static float[] fight = new float[2];        // 闘争心
    private static float[] patience = new float[2];     // 忍耐力

    /// <summary>
    /// Copied from the fighter's status array at reset and only read during the bout, so they stay
    /// fixed for the whole match.
    /// </summary>
    private static float[] strike = new float[2];       // 打撃技術
    private static float[] tackle = new float[2];       // 組技技術
    private static float[] grapple = new float[2];      // 寝技技術

    private enum enumPosition
    {
        none,
        stand,
        ground,

        len,
    }
    /// <summary>
    /// The shown code always sets both entries together (reset, a takedown, an escape), so update
    /// only meets the both-stand and both-ground cases.
    /// </summary>
    private static enumPosition[] position = new enumPosition[2];

    private enum enumAttackType
    {
        none,
        punch,
        strike,
        tackle,
        grapple,

        len,
    }
    /// <summary>
    /// offense and defense are corner indices (0 or 1) that keep their values between update calls.
    /// The ground branch starts from the roles left by the takedown or by the last exchange, and
    /// reset does not change them.
    /// </summary>
    private static int offense = 0;
    private static int defense = 1;

    /// <summary>
    /// Common scale for every damage formula; the per-corner products are divided by 100 per
    /// attribute, so damage stays at or below this value times a random factor.
    /// </summary>
    private static float damageMax = 1000.0f;  // ダメージMAX。

    /// <summary>
    /// Row of Event.data[team].card, result and detail for the bout in progress.
    /// </summary>
    private static int card;
    private static Fighter[] fighter;
    /// <summary>
    /// Index into Event.data and Team.data for the event being fought.
    /// </summary>
    private static int team;


    /// <summary>
    /// Must be called before update for each bout; it picks the card, clears its detail text,
    /// resets the clock and log, and rebuilds the working arrays.
    /// </summary>
    public static void reset(int _teamId)
    {
        team = _teamId;
        // The detail text for this card is emptied here and filled again only when update records
        // a draw or a KO.
        card = Event.getNextCard(team);
        Event.data[team].detail[card] = "";

        fighter = new Fighter[2];
        // Corner 0 is card column 0 and corner 1 is column 1, and the result and record updates in
        // update use the same column order.
        fighter[0] = Fighter.data[Event.data[team].card[card, 0]];
        fighter[1] = Fighter.data[Event.data[team].card[card, 1]];

        turn = 0;           // 経過ターン数。
        second = 0;         // 経過時間。
        log = "";

        // はじめの掛け合い。

        switch (Event.data[team].type)
        {
            case Event.enumType.normal:
            case Event.enumType.team:
                // Normal and team events share six random opening lines; any other event type adds
                // no opening line before the matchup.
                switch (random.Next(6))
                {
                    case 0: log += "一体どちらが強いのか？"; break;
                    case 1: log += "待ってましたこのカード、"; break;
                    case 2: log += "勝利の女神はどちらに味方するのか？"; break;
                    case 3: log += "両者入場してまいりました。"; break;
                    case 4: log += "両者睨み合っています。"; break;
                    case 5: log += "この、会場の緊迫した空気・・・"; break;
                }
                break;

            case Event.enumType.tournament:
                // Calls Event.getNextCard again instead of reading card. Values 0 to 3 are
                // first-round bouts, 4 and 5 are semifinals, 6 is the third-place bout and 7 is
                // the final; any other value adds no line.
                switch (Event.getNextCard(team))
                {
                    case 0: log += "まずは 1回戦 第1試合、"; break;
                    case 1: log += "続いて 1回戦 第2試合、"; break;
                    case 2: log += "続いて 1回戦 第3試合、"; break;
                    case 3: log += "続いて 1回戦 第4試合、"; break;
                    case 4: log += "続いて 準決勝 第1試合、"; break;
                    case 5: log += "続いて 準決勝 第2試合、"; break;
                    case 6: log += "決勝の前に、準決勝の敗者同士による 3位決定戦、"; break;
                    case 7: log += "ついに決勝戦、"; break;
                }
                break;
        }

        // Names are separated by 対 and wrapped in CRLF, so the matchup always sits on its own line
        // between the opening and closing lines.
        log += "\r\n" + fighter[0].getFullName() + " 対 " + fighter[1].getFullName() + "\r\n";

        switch (random.Next(4))
        {
            case 0: log += "間もなく試合開始です。"; break;
            case 1: log += "間もなくゴングです。"; break;
            case 2: log += "試合開始のゴングを待ちます。"; break;
            case 3: log += "運命の瞬間が近づいてまいります。"; break;
        }

        // Scales power by the remaining health share after the copy, for example wound 25 gives 75
        // percent of base power, so wounded fighters start the bout weaker.
        for (int corner = 0; corner < 2; corner++)
        {
            power[corner] = fighter[corner].getPower();
            speed[corner] = fighter[corner].getSpeed();
            stamina[corner] = fighter[corner].getStamina();
            fight[corner] = fighter[corner].getFight();
            patience[corner] = fighter[corner].getPatience();

            strike[corner] = fighter[corner].status[(int)Fighter.enumStatus.strike];
            tackle[corner] = fighter[corner].status[(int)Fighter.enumStatus.tackle];
            grapple[corner] = fighter[corner].status[(int)Fighter.enumStatus.grapple];

            position[corner] = enumPosition.stand;

            // fightパワーを怪我で減算。
            power[corner] *= ((100.0f - fighter[corner].wound) / 100.0f);

        }
    }

    /// <summary>
    /// Whole minutes and remaining seconds without padding, for example second 125 gives 2分5秒.
    /// </summary>
    public static string getTimeString()
    {
        return (second / 60) + "分" + (second % 60) + "秒";
    }


    private static float getPowerRate(int _corner)
    {
        // Divides by the unwounded base, so a fighter with wound 20 starts near 0.8 rather than 1;
        // negative power is clamped to 0 but no upper limit is applied.
        float rate = power[_corner] / fighter[_corner].getPower();
        if (rate < 0.0f) rate = 0.0f;
        return rate;
    }

    private static float getStaminaRate(int _corner)
    {
        // Ratio of current to base stamina, clamped at 0 like getPowerRate.
        float rate = stamina[_corner] / fighter[_corner].getStamina();
        if (rate < 0.0f) rate = 0.0f;
        return rate;
    }


    /// <summary>
    /// The choice depends on position and style; mixed styles flip a coin on Util.fRand() against
    /// 0.5. Standing never yields grapple and the ground never yields tackle. Styles not listed, or
    /// a position of none, keep the punch default.
    /// </summary>
    private static enumAttackType getAttackType(int _corner)
    {
        enumAttackType type = enumAttackType.punch;
        switch (position[_corner])
        {
            case enumPosition.stand:
                switch (fighter[_corner].style)
                {
                    case Fighter.enumStyle.karate: type = enumAttackType.strike; break; // 打撃
                    case Fighter.enumStyle.boxing: type = enumAttackType.punch; break; // 打撃
                    case Fighter.enumStyle.kick: type = enumAttackType.strike; break; // 打撃
                    case Fighter.enumStyle.sumo:
                        if (Util.fRand() < 0.5f) type = enumAttackType.punch;
                        else type = enumAttackType.tackle; // 相撲

                        break;
                    case Fighter.enumStyle.judo: type = enumAttackType.tackle; break; // 柔道
                    case Fighter.enumStyle.wrestling: type = enumAttackType.tackle; break; // レスリング
                    case Fighter.enumStyle.valetudo:
                        if (Util.fRand() < 0.5f) type = enumAttackType.strike;
                        else type = enumAttackType.tackle; // バーリトゥードの場合、
                        break;
                    case Fighter.enumStyle.jiujitsu:
                        if (Util.fRand() < 0.5f) type = enumAttackType.strike;
                        else type = enumAttackType.tackle; // バーリトゥードの場合、
                        break;
                    case Fighter.enumStyle.sambo:
                        if (Util.fRand() < 0.5f) type = enumAttackType.strike;
                        else type = enumAttackType.tackle;// バーリトゥードの場合、
                        break;
                }
                break;

            case enumPosition.ground:
                switch (fighter[_corner].style)
                {
                    case Fighter.enumStyle.karate: type = enumAttackType.strike; break; // 打撃
                    case Fighter.enumStyle.boxing: type = enumAttackType.punch; break; // 打撃
                    case Fighter.enumStyle.kick: type = enumAttackType.strike; break; // 打撃
                    case Fighter.enumStyle.sumo: type = enumAttackType.punch; break; // 相撲
                    case Fighter.enumStyle.judo: type = enumAttackType.grapple; break; // 柔道
                    case Fighter.enumStyle.wrestling: type = enumAttackType.grapple; break; // レスリング
                    case Fighter.enumStyle.valetudo:
                        if (Util.fRand() < 0.5f) type = enumAttackType.strike;
                        else type = enumAttackType.grapple; // バーリトゥードの場合、
                        break;
                    case Fighter.enumStyle.jiujitsu:
                        if (Util.fRand() < 0.5f) type = enumAttackType.strike;
                        else type = enumAttackType.grapple; // バーリトゥードの場合、
                        break;
                    case Fighter.enumStyle.sambo:
                        if (Util.fRand() < 0.5f) type = enumAttackType.strike;
                        else type = enumAttackType.grapple;// バーリトゥードの場合、
                        break;
                }
                break;
        }

        return type;
    }



    /// <summary>
    /// Builds the winner's line from fighter[offense]; every caller runs it only after the defender
    /// was finished, so offense is then the winning corner.
    /// </summary>
    private static string getWinString()
    {
        string s = "";

        switch (Event.data[team].type)
        {
            case Event.enumType.normal:
                s = "\r\n" + fighter[offense].getFullName();
                // Turn 1 is the first exchange after the gong, so these lines mark a finish on the
                // opening exchange.
                if (turn == 1) // 初撃で勝った場合。
                {
                    switch (random.Next(3))
                    {
                        case 0: s += " が一撃で仕留めてしまいました！"; break;
                        case 1: s += " のKO勝ちです!\r\n瞬殺でした！"; break;
                        case 2: s += " の圧勝でした！"; break;
                    }
                }
                else
                {
                    switch (random.Next(4))
                    {
                        case 0: s += " のKO勝ちです！"; break;
                        case 1: s += " がKOで試合を決めました！"; break;
                        case 2: s += " の勝利です！"; break;
                        case 3: s += " に軍配が上がりました！"; break;
                    }
                }
                break;

            case Event.enumType.team:
                // Team events put the fighter's team name before the fighter's name.
                s = "\r\n" + Team.data[fighter[offense].team].name + " の " + fighter[offense].getFullName();
                if (turn == 1) // 初撃で勝った場合。
                {
                    switch (random.Next(3))
                    {
                        case 0: s += " が一撃で仕留めてしまいました！"; break;
                        case 1: s += " のKO勝ちです!瞬殺でした！"; break;
                        case 2: s += " の圧勝でした！"; break;
                    }
                }
                else
                {
                    switch (random.Next(4))
                    {
                        case 0: s += " のKO勝ちです！"; break;
                        case 1: s += " がKOで試合を決めました！"; break;
                        case 2: s += " の勝利です！"; break;
                        case 3: s += " に軍配が上がりました！"; break;
                    }
                }
                break;

            case Event.enumType.tournament:
                s = "\r\n" + fighter[offense].getFullName();
                // update calls this before it writes the result into Event.data, so
                // Event.getNextCard is queried with this card's result still unset.
                switch (Event.getNextCard(team))
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3: 
                        s += " が準決勝に駒を進めました！"; break;
                    case 4:
                    case 5: 
                        s += " が決勝進出となります！"; break;
                    case 6: 
                        s += " が３位を勝ち取りました！"; break;
                    case 7:
                        s += " が優勝を収めました！"; break;
                }

                break;

        }
        return s;
    }









    // -----------------------------------------------------------------------
    // 更新
    // -----------------------------------------------------------------------
    public static void update()
    {
        // Clearing here means log never carries the intro or earlier exchanges into this step.
        log = "";

        // はじめの一撃。
        if (second == 0)
        {
            // Next(3, 6) adds 3 to 5 seconds. The call returns before turn is increased, so this
            // first call stages no exchange and no growth or end check.
            second += random.Next(3, 6);

            switch (random.Next(4))
            {
                case 0: log += "試合開始のゴングが鳴りました！"; break;
                case 1: log += "試合開始のゴングが打ち鳴らされました！"; break;
                case 2: log += "試合開始のゴングです！"; break;
                case 3: log += "運命のゴングが鳴ってしまった！"; break;
            }
            return;
        }


        turn++;
        // The time step grows with the turn: turn 1 adds 5 to 9 seconds and turn 10 adds 50 to 99.
        // Summed over the turns, a bout with no finish reaches 1800 seconds no earlier than turn
        // 19 and no later than turn 27.
        second += random.Next(5 * turn, 10 * turn);

        // Tournament bouts skip this check and can only end by a finish. Marking both corners as a
        // draw makes getEnd true at the end of this same call.
        if (Event.data[team].type != Event.enumType.tournament && maxSecond <= second) // 30分引き分け。
        {
            second = maxSecond;
            log = "ここで終了のゴング、時間切れ引き分けです！";
            Event.data[team].result[card, 0] = Event.enumResult.draw;
            Event.data[team].result[card, 1] = Event.enumResult.draw;
            Event.data[team].detail[card] = getTimeString() + " 時間切れ引き分け";
        }
        else if (position[0] == enumPosition.stand && position[1] == enumPosition.stand) // 共に立っている状態。
        {
            // Each corner rolls Util.fRand() times speed, fight, its mean strike and tackle skill,
            // and stamina; dividing by a million only rescales the result. The higher roll takes
            // offense.
            float[] attackRate = new float[2]; // 攻撃権の取りやすさ。

            for (int corner = 0; corner < 2; corner++)
            {
                // 取りやすさを計算。
                attackRate[corner] = Util.fRand() * speed[corner] * fight[corner] * ((strike[corner] + tackle[corner]) * 0.5f) * stamina[corner] / 1000000.0f;
            }
            // An exact tie, for example when both products are zero, returns at once. Time and
            // turn have already advanced, but stamina recovery, growth and the end check are
            // skipped for this call.
            if (attackRate[0] < attackRate[1]) { offense = 1; defense = 0; }
            else if (attackRate[1] < attackRate[0]) { offense = 0; defense = 1; }
            else if (attackRate[0] == attackRate[1])
            {
                log += "両者相手の様子を伺っています・・・";
                return;
            }

            // Standing, this can only be punch, strike or tackle, and each is handled by one of
            // the two blocks below.
            enumAttackType type = getAttackType(offense);

            // The move name is chosen from three moves for punch, and from six (adding low, middle
            // and high kicks) for strike.
            if (type == enumAttackType.punch || type == enumAttackType.strike)
            {
                log += fighter[offense].familyName;
                if (type == enumAttackType.punch)
                {
                    switch (random.Next(3))
                    {
                        case 0: log += " のフック！"; break;
                        case 1: log += " のストレート！"; break;
                        case 2: log += " のアッパー！"; break;
                    }
                }
                if (type == enumAttackType.strike)
                {
                    switch (random.Next(6))
                    {
                        case 0: log += " のフック！"; break;
                        case 1: log += " のストレート！"; break;
                        case 2: log += " のアッパー！"; break;
                        case 3: log += " のローキック！"; break;
                        case 4: log += " のミドルキック！"; break;
                        case 5: log += " のハイキック！"; break;
                    }
                }

                // 攻撃避け判定  破壊力だと非常に長くなるので速さにした。
                if (random.NextDouble() * speed[offense] * strike[offense] * stamina[offense] <
                    random.NextDouble() * speed[defense] * strike[defense] * stamina[defense])
                {
                    // Reached when the defender's roll, NextDouble times speed, strike and
                    // stamina, beats the attacker's; a dodge costs stamina on both sides but does
                    // no damage.
                    log += "\r\n" + fighter[defense].familyName;
                    switch (random.Next(4))
                    {
                        case 0: log += " うまくかわした！"; break;
                        case 1: log += " 素早くよけた！"; break;
                        case 2: log += " これを避けた！"; break;
                        case 3: log += " これを見切った！"; break;
                    }
                    stamina[offense] -= Util.fRand(10);
                    stamina[defense] -= Util.fRand(5);
                }
                else // 攻撃成功。
                {
                    // For example, a factor of 0.8 with power 80, strike 60 and stamina 100 gives
                    // 1000 x 0.8 x 0.8 x 0.6 x 1.0 = 384. The last term runs from 0.5 at zero
                    // stamina to 1.0 at 100.
                    float damageOffense = damageMax * Util.fRand(0.5f, 1.0f) * power[offense] / 100.0f * strike[offense] / 100.0f * (0.5f + stamina[offense] * 0.005f);
                    float damageDeffense = damageMax * Util.fRand(0.5f, 1.0f) * power[defense] / 100.0f * strike[defense] / 100.0f * (0.5f + stamina[defense] * 0.005f);

                    // The defender's own roll is subtracted, so a strong defender can cancel a hit
                    // completely. With the 384 above against 112.5, 271.5 gets through.
                    float damage = damageOffense - damageDeffense; // ダメージ計算。

                    // A block still costs the defender power equal to a tenth of the attacker's
                    // roll, so repeated guarding wears a fighter down.
                    if (damage <= 0) // 防がれた場合。
                    {
                        log += "\r\n" + fighter[defense].familyName;
                        switch (random.Next(3))
                        {
                            case 0: log += " ガードした！"; break;
                            case 1: log += " 防いだ！"; break;
                            case 2: log += " うまくディフェンス！"; break;
                        }

                        stamina[offense] -= (float)random.NextDouble() * 10.0f;
                        stamina[defense] -= damageDeffense / 10.0f;

                        power[defense] -= damageOffense / 10.0f;

                    }
                    else // 攻撃命中。
                    {
                        log += "\r\n" + fighter[defense].familyName;
                        switch (random.Next(4))
                        {
                            case 0: log += " に当たった！"; break;
                            case 1: log += " にヒット！"; break;
                            case 2: log += " に入った！"; break;
                            case 3: log += " これを食らった！"; break;
                        }
                        stamina[offense] -= Util.fRand(10);
                        // A clean hit removes the full difference from power and patience and half
                        // of it from stamina.
                        stamina[defense] -= damage / 2;

                        power[defense] -= damage;
                        patience[defense] -= damage;

                        // The bout ends when power or patience drops below zero; the message below
                        // is a knockdown if power or stamina is negative, and otherwise a referee
                        // stop.
                        if (power[defense] < 0 || patience[defense] < 0)   // KO勝ち
                        {
                            log += "\r\n";
                            if (power[defense] < 0 || stamina[defense] < 0)
                            {
                                switch (random.Next(4))
                                {
                                    case 0: log += "ダウン！"; break;
                                    case 1: log += "ダウン、ダウンです！"; break;
                                    case 2: log += "ダウン！これは立てない！"; break;
                                    case 3: log += "マットに崩れ落ちた！"; break;
                                }
                            }
                            else if (patience[defense] < 0)
                            {
                                switch (random.Next(2))
                                {
                                    case 0: log += "おっとレフェリーストップだ！"; break;
                                    case 1: log += "ここでレフェリーが止めに入る！"; break;
                                }
                            }
                            log += getWinString();

                            // Setting both slots is what makes getEnd return true at the end of
                            // this call.
                            Event.data[team].result[card, offense] = Event.enumResult.win;
                            Event.data[team].result[card, defense] = Event.enumResult.loss;
                            Event.data[team].detail[card] = getTimeString() + " KO";
                        }
                        else // KO負けではない
                        {
                            // Danger is the mean of getPowerRate and stamina over 100. For
                            // example, rate 0.3 and stamina 20 give 0.25, which lands in the
                            // under-0.5 band; a value of 0.75 or more adds only the line break.
                            log += "\r\n";
                            // 危険度。
                            float dangerousness = ((getPowerRate(defense)) + (stamina[defense] / 100.0f)) / 2.0f;
                            // 文言。
                            if (dangerousness < 0.1) { switch (random.Next(2)) { case 0: log += "立っているのがやっとか？！"; break; case 1: log += "かなり危険な状態です！"; break; } }
                            else if (dangerousness < 0.25f) { switch (random.Next(2)) { case 0: log += "こらえられるか？！"; break; case 1: log += "これは苦しそうだ!"; break; } }
                            else if (dangerousness < 0.5f) { switch (random.Next(2)) { case 0: log += "少し足にきてます！"; break; case 1: log += "かなり効いてきたか？"; break; } }
                            else if (dangerousness < 0.75f) { switch (random.Next(2)) { case 0: log += "まだ耐えられそうです。"; break; case 1: log += "あまり効いていないか？"; break; } }
                        }
                    }
                }
            }

            if (type == enumAttackType.tackle) // タックル。
            {
                // The takedown roll below compares Util.fRand() times power, speed, tackle and
                // stamina for each side; the defender stuffs it only with the strictly higher
                // roll.
                log += fighter[offense].familyName + " のタックル！";

                if (Util.fRand() * power[offense] * speed[offense] * tackle[offense] * stamina[offense] <
                    Util.fRand() * power[defense] * speed[defense] * tackle[defense] * stamina[defense])
                {
                    // A stuffed tackle keeps both fighters standing and costs stamina only.
                    log += "\r\n" + fighter[defense].familyName; // 切られた側。
                    switch (random.Next(3))
                    {
                        case 0: log += " うまく切った！"; break;
                        case 1: log += " 素早くかわした！"; break;
                        case 2: log += " これを防いだ！"; break;
                    }

                    stamina[offense] -= Util.fRand(10);
                    stamina[defense] -= Util.fRand(5);
                }
                else
                {
                    log += "\r\n" + fighter[defense].familyName;
                    switch (random.Next(3))
                    {
                        case 0: log += " テイクダウンを取られる！"; break;
                        case 1: log += " きれいに倒された！"; break;
                        case 2: log += " 倒される！！"; break;
                    }

                    // Both fighters go to the ground together, and offense still points at the
                    // fighter who took the other down, which the ground branch reads next
                    // exchange.
                    position[offense] = enumPosition.ground;
                    position[defense] = enumPosition.ground;

                    stamina[offense] -= Util.fRand(10);
                    stamina[defense] -= Util.fRand(5);
                }
            }



























        }
        else if (position[0] == enumPosition.ground && position[1] == enumPosition.ground) // 共にグランドの場合。
        {
            // Ground initiative rolls Util.fRand() times fight, grapple and stamina. The
            // comparison uses the roles carried over from earlier exchanges, so the fighter
            // underneath must win it to act.
            float[] attackRate = new float[2]; // 攻撃権の取りやすさ。

            for (int corner = 0; corner < 2; corner++)
            {
                attackRate[corner] = Util.fRand() * fight[corner] * grapple[corner] * stamina[corner] / 100.0f;
            }

            if (attackRate[offense] < attackRate[defense])
            {
                // The bottom fighter earned a second roll of NextDouble times power, grapple and
                // stamina against the top fighter, and must win that too to change position.
                for (int corner = 0; corner < 2; corner++)
                    attackRate[corner] = (float)random.NextDouble() * power[corner] * grapple[corner] * stamina[corner];// ここはグラウンド攻撃力。
                if (attackRate[offense] < attackRate[defense])
                {
                    // The defender's own style decides the escape: punch or strike puts both back
                    // on their feet, and grapple swaps the roles so the defender ends on top. No
                    // case handles tackle or none, because getAttackType never returns them on the
                    // ground.
                    switch (getAttackType(defense))
                    {

                        case enumAttackType.punch: // 打撃。グラウンド状態から脱出しました
                        case enumAttackType.strike:
                            log += fighter[defense].familyName;
                            // Next(1) always returns 0, so this message is always added.
                            if (random.Next(1) == 0) { log += " グラウンド状態から逃れた！"; }
                            position[offense] = position[defense] = enumPosition.stand;
                            stamina[offense] -= Util.fRand(10);
                            stamina[defense] -= Util.fRand(10);
                            break;
                        case enumAttackType.grapple: // 関節技。 グラウンド状態から上にあがった。
                            log += fighter[defense].familyName;
                            if (random.Next(1) == 0) { log += " 逆に上をとった！"; }
                            {
                                // Swapping the corners makes the former defender the ground
                                // attacker for the following exchanges; the stamina costs below
                                // are charged under the new roles.
                                int tempOffense = offense;
                                offense = defense;
                                defense = tempOffense;
                            }
                            stamina[offense] -= Util.fRand(10);
                            stamina[defense] -= Util.fRand(10);
                            break;
                    }
                }
                else // ~抜けられない！
                {
                    // The bottom fighter failed the second roll; both still lose stamina, and the
                    // roles stay as they were.
                    log += fighter[defense].familyName;
                    switch (getAttackType(defense))
                    {
                        case enumAttackType.punch: // 打撃。グラウンド状態から脱出しました
                        case enumAttackType.strike:
                            if (random.Next(1) == 0) { log += " グラウンド状態から逃れようとするが抜けられない！"; }
                            break;
                        case enumAttackType.grapple:
                            if (random.Next(1) == 0) { log += " 体勢を返そうとするが返せない！"; }
                            break;
                    }
                    stamina[offense] -= Util.fRand(10);
                    stamina[defense] -= Util.fRand(10);
                }

            }
            else
            {
                enumAttackType type;

                
                // The top fighter attacks with punch, strike or grapple according to style; tackle
                // is never returned on the ground.
                type = getAttackType(offense);
                if (type == enumAttackType.strike || type == enumAttackType.punch)
                {
                    log += fighter[offense].familyName;

                    if (type == enumAttackType.strike)
                    {
                        switch (random.Next(4))
                        {
                            case 0: log += " のマウントパンチ！"; break;
                            case 1: log += " グラウンド状態からのパンチを繰り出す！"; break;
                            case 2: log += " マウント状態からパンチを振り下ろす！"; break;
                            case 3: log += " グラウンド状態での膝蹴り！"; break;
                        }
                    }
                    if (type == enumAttackType.punch)
                    {
                        switch (random.Next(3))
                        {
                            case 0: log += " のマウントパンチ！"; break;
                            case 1: log += " グラウンド状態からのパンチを繰り出す！"; break;
                            case 2: log += " マウント状態からパンチを振り下ろす！"; break;
                        }
                    }


                    // Ground strikes also multiply in grapple over 100, so a striker with weak
                    // grappling hits far less hard on the ground than standing.
                    float[] damage = new float[2];
                    for (int corner = 0; corner < 2; corner++)
                        damage[corner] = damageMax * Util.fRand(0.5f, 1.0f) * power[corner] / 100.0f * strike[corner] / 100.0f * grapple[corner] / 100.0f * (0.5f + stamina[corner] * 0.005f);

                    float result = damage[offense] - damage[defense];

                    if (result <= 0) // 防がれた！
                    {
                        log += "\r\n" + fighter[defense].familyName;
                        switch (random.Next(2))
                        {
                            case 0: log += " なんとかガード！"; break;
                            case 1: log += " なんとか防いでいる！"; break;

                        }
                        stamina[offense] -= Util.fRand(10);
                        // A blocked ground strike drains both stamina and power of the defender by
                        // a tenth of the attacker's roll.
                        stamina[defense] -= damage[offense] * 0.1f;
                        power[defense] -= damage[offense] * 0.1f;

                    }
                    else // 有効撃。グラウンド打撃有効。
                    {
                        log += "\r\n" + fighter[defense].familyName;

                        switch (random.Next(4))
                        {
                            case 0: log += " に当たった！"; break;
                            case 1: log += " に入った！"; break;
                            case 2: log += " これを食らった！"; break;
                            case 3: log += " これをもらった！"; break;
                        }
                        stamina[offense] -= Util.fRand(10);
                        stamina[defense] -= result / 2.0f;
                        // As with standing hits, the full difference comes off power and patience,
                        // and half comes off stamina.
                        power[defense] -= result;
                        patience[defense] -= result;

                        // Power or stamina below zero gives a referee-stop line; otherwise the
                        // bout ended on patience and the line is a tap-out.
                        if (power[defense] < 0 || patience[defense] < 0) // KO勝ち
                        {
                            log += "\r\n";
                            if (power[defense] < 0 || stamina[defense] < 0)
                            {
                                switch (random.Next(3))
                                {
                                    case 0: log += "おっとレフェリーストップだ！"; break;
                                    case 1: log += "ここでレフェリーが止めに入る！"; break;
                                    case 2: log += "ここで試合が止められます！"; break;
                                }
                            }
                            else if (patience[defense] < 0)
                            {
                                switch (random.Next(2))
                                {
                                    case 0: log += "ここでタップ！"; break;
                                    case 1: log += "おっとギブアップだ！"; break;
                                }
                            }

                            log += getWinString();

                            Event.data[team].result[card, offense] = Event.enumResult.win;
                            Event.data[team].result[card, defense] = Event.enumResult.loss;
                            Event.data[team].detail[card] = getTimeString() + " KO";

                        }
                        else // KO負けではない
                        {
                            // Uses the same danger measure as standing, but here the last band
                            // also gets a line, so every hit that does not finish prints a status
                            // line.
                            log += "\r\n";
                            // 危険度。
                            float dangerousness = ((getPowerRate(defense)) + (stamina[defense] / 100.0f)) / 2.0f;
                            // 文言。
                            if (dangerousness < 0.1) { switch (random.Next(1)) { case 0: log += "この体勢はかなり危険だ！"; break; } }
                            else if (dangerousness < 0.25) { switch (random.Next(1)) { case 0: log += "なんとかこの体勢から逃れたい！"; break; } }
                            else if (dangerousness < 0.5) { switch (random.Next(1)) { case 0: log += "この体勢から逃れられるか？！"; break; } }
                            else if (dangerousness < 0.75) { switch (random.Next(1)) { case 0: log += "手に汗握るグラウンドの攻防です！"; break; } }
                            else { switch (random.Next(1)) { case 0: log += "ここからどう出るか？！"; break; } }
                        }
                    }
                }
                else if (type == enumAttackType.grapple)   // 関節技。
                {
                    // The submission roll below uses grapple and power, not strike, for both
                    // corners.
                    log += fighter[offense].familyName;

                    switch (random.Next(6))
                    {
                        case 0: log += " 首を絞める！"; break;
                        case 1: log += " 首を固める！"; break;
                        case 2: log += " 首を捕らえる！"; break;
                        case 3: log += " 腕を固めた！"; break;
                        case 4: log += " 足を固めた！"; break;
                        case 5: log += " アキレス腱を捕らえた！"; break;
                    }

                    float[] damage = new float[2];
                    for (int corner = 0; corner < 2; corner++)
                        damage[corner] = damageMax * Util.fRand(0.5f, 1.0f) * grapple[corner] / 100.0f * power[corner] / 100.0f * (0.5f + stamina[corner] * 0.005f);


                    float result = damage[offense] - damage[defense];

                    // A defended submission costs both sides random stamina and does no power
                    // damage.
                    if (result <= 0) // 防がれた！
                    {
                        log += "\r\n" + fighter[defense].familyName;
                        switch (random.Next(2))
                        {
                            case 0: log += " ここは極めさせない！"; break;
                            case 1: log += " なんとか防いでいる！"; break;
                        }
                        stamina[offense] -= Util.fRand(10);
                        stamina[defense] -= Util.fRand(10);
                    }
                    else // 関節技！
                    {
                        log += "\r\n";
                        // Always true, because Next(1) can only return 0.
                        if (random.Next(1) == 0)
                        {
                            log += "これは入っている！耐えられるか？！";
                        }

                        stamina[offense] -= Util.fRand(10);
                        stamina[defense] -= result / 2.0f;
                        power[defense] -= result;
                        patience[defense] -= result;

                        if (power[defense] < 0 || patience[defense] < 0) // KO勝ち
                        {
                            log += "\r\n";
                            // Negative power ends the bout by referee stop; otherwise patience ran
                            // out and the defender taps, named on the line.
                            if (power[defense] < 0)
                            {
                                switch (random.Next(2))
                                {
                                    case 0: log += "おっとレフェリーストップだ！"; break;
                                    case 1: log += "ここでレフェリーが止めに入る！"; break;
                                }
                            }
                            else if (patience[defense] < 0)
                            {
                                log += fighter[defense].familyName;
                                switch (random.Next(2))
                                {
                                    case 0: log += " ここでタップだ！"; break;
                                    case 1: log += " ギブアップだ！"; break;
                                }
                            }

                            log += getWinString();

                            Event.data[team].result[card, offense] = Event.enumResult.win;
                            Event.data[team].result[card, defense] = Event.enumResult.loss;
                            Event.data[team].detail[card] = getTimeString() + " KO";

                        }
                        else // KO負けではない
                        {
                            // Here the status lines report the hold being escaped, graded by the
                            // same danger measure.
                            log += "\r\n";
                            // 危険度。
                            float dangerousness = ((getPowerRate(defense)) + (stamina[defense] / 100.0f)) / 2.0f;
                            // 文言。
                            if (dangerousness < 0.1) { switch (random.Next(1)) { case 0: log += "なんとか抜けた！しかしかなり危険な状態だ！"; break; } }
                            else if (dangerousness < 0.25f) { switch (random.Next(1)) { case 0: log += "なんとか抜けた！しかしこのままでは危険だ！"; break; } }
                            else if (dangerousness < 0.5f) { switch (random.Next(1)) { case 0: log += "抜けました！しかしこれは効いています！"; break; } }
                            else if (dangerousness < 0.75f) { switch (random.Next(1)) { case 0: log += "ここは抜けた！あまり効いていないか。"; break; } }
                            else { switch (random.Next(1)) { case 0: log += "ここは抜けた！あまり効かなかったようです。"; break; } }
                        }
                    }
                }
            }



        } // グランド判定終わり。


        // スタミナが負けていたらすぐスタミナをフィジカルに戻してしまう。

        for (int corner = 0; corner < 2; corner++)
        {
            // Any corner whose stamina fell below zero is reset to a random share up to a tenth of
            // base stamina. For example, base 80 gives 0 to 8, which keeps the multiplicative
            // rolls from turning negative.
            if (stamina[corner] < 0) { stamina[corner] = (Util.fRand() * fighter[corner].getStamina()) * 0.1f; }
        }


        // 経験成長作業。
        for (int corner = 0; corner < 2; corner++)
        {
            // Every exchange, including one that ends the bout, grows each fighter's attributes.
            // corner ^ 1 picks the opposite corner (0 becomes 1, 1 becomes 0), so the gain scales
            // with the opponent's level.
            if (position[corner] == enumPosition.stand)  // 立ち状態の場合。
            {
                fighter[corner].grow(Fighter.enumStatus.strike, (fighter[corner ^ 1].status[(int)Fighter.enumStatus.strike] / 100.0f));
                fighter[corner].grow(Fighter.enumStatus.tackle, (fighter[corner ^ 1].status[(int)Fighter.enumStatus.tackle] / 100.0f));
            }
            else if (position[corner] == enumPosition.ground) // グランド状態の場合。
            {
                // Skill growth follows the current position: strike and tackle while standing,
                // grapple on the ground.
                fighter[corner].grow(Fighter.enumStatus.grapple, (fighter[corner ^ 1].status[(int)Fighter.enumStatus.grapple] / 100.0f));
            }

            // Power grows by the opponent's base power over 100, and stamina, fight and patience
            // grow by the opponent's getRank value.
            fighter[corner].grow(Fighter.enumStatus.power, fighter[corner ^ 1].getPower() / 100.0f);
            fighter[corner].grow(Fighter.enumStatus.stamina, fighter[corner ^ 1].getRank());
            fighter[corner].grow(Fighter.enumStatus.fight, fighter[corner ^ 1].getRank());
            fighter[corner].grow(Fighter.enumStatus.patience, fighter[corner ^ 1].getRank());
        }

        // 終了時の後始末。
        if (getEnd() == true)
        {
            // The snapshot keeps corner 1's calculation on corner 0's popularity from before the
            // bout, not the value already changed in this loop.
            float[] popularity = new float[2];

            for (int corner = 0; corner < 2; corner++)
            {
                popularity[corner] = fighter[corner].popularity;
            }

            for (int corner = 0; corner < 2; corner++)
            {
                if (Event.data[team].result[card, corner] == Event.enumResult.win) // 勝利者の人気上昇値。
                {
                    // The winner gains a tenth of the distance to 100. An underdog also gets the
                    // gap scaled by its own remaining room: a winner at 20 beating a loser at 60
                    // gets 8 plus 40 x 0.8 = 32, ending at 60.
                    float gain = (100.0f - popularity[corner]) * 0.1f;

                    if (popularity[corner] < popularity[corner ^ 1]) // 人気の無い奴が格上に勝ったら。超ラッキー。
                    {
                        gain += (popularity[corner ^ 1] - popularity[corner]) * (1.0f - popularity[corner] / 100.0f);
                    }

                    fighter[corner].popularity += gain;
                }
                else if (Event.data[team].result[card, corner] == Event.enumResult.loss)
                {
                    // A loss keeps 90 percent of popularity, for example 60 drops to 54.
                    fighter[corner].popularity *= 0.9f;
                }
                else if (Event.data[team].result[card, corner] == Event.enumResult.draw)
                {
                    // A draw moves each fighter halfway toward the other, for example 20 and 60
                    // become 40 and 40, because both use the snapshot.
                    float gain = (popularity[corner ^ 1] - popularity[corner]) * 0.5f;

                    fighter[corner].popularity += gain;
                }

                // 人気度が規定を越えていたら抑える。
                if (fighter[corner].popularity < 0) fighter[corner].popularity = 0.0f;
                // The clamp keeps popularity within 0 to 100 after any of the three changes.
                if (100.0f < fighter[corner].popularity) fighter[corner].popularity = 100.0f;
            }

            // 戦績入力。
            for (int corner = 0; corner < 2; corner++)
            {
                // Records are written to Fighter.data through the card's fighter IDs. A loss
                // resets successiveWin, while a draw leaves the streak unchanged.
                switch (Event.data[team].result[card, corner])
                {
                    case Event.enumResult.loss:
                        Fighter.data[Event.data[team].card[card, corner]].loss++;
                        Fighter.data[Event.data[team].card[card, corner]].successiveWin = 0;
                        break;
                    case Event.enumResult.draw:
                        Fighter.data[Event.data[team].card[card, corner]].draw++;
                        break;
                    case Event.enumResult.win:
                        Fighter.data[Event.data[team].card[card, corner]].win++;
                        Fighter.data[Event.data[team].card[card, corner]].successiveWin++;
                        break;
                }

                // Fatigue is 100 minus the remaining stamina, for example stamina 30 leaves tired
                // at 70.
                Fighter.data[Event.data[team].card[card, corner]].tired = (1.0f - stamina[corner] / 100.0f) * 100.0f;
                // Only power pushed past -100 adds to wound, by the overshoot: power -130 adds 30.
                // reset turns this into a lower power share in later bouts.
                if (power[corner] < -100)
                {
                    Fighter.data[Event.data[team].card[card, corner]].wound += -(power[corner] + 100.0f);
                }
                // Once wound reaches 100, the event is also reported through TabPageLog.
                if (100.0f <= Fighter.data[Event.data[team].card[card, corner]].wound)
                {
                    TabPageLog.writeLine(Team.data[Fighter.data[Event.data[team].card[card, corner]].team].name + " の " + Fighter.data[Event.data[team].card[card, corner]].getFullName() + " が意識不明の重体で病院に運ばれました。");
                }
            }
        }
    }

    /// <summary>
    /// True only after update has set both result slots for the current card, whether as a draw or
    /// as a win and a loss.
    /// </summary>
    public static bool getEnd()
    {
        if (Event.data[team].result[card, 0] != Event.enumResult.none && Event.data[team].result[card, 1] != Event.enumResult.none)
        {
            return true;
        }
        return false;
    }
}
