/*
 * Runs one computer-controlled team's turn: roster changes, training, and possibly a new event. It
 * sums the team's salaries to set a roster target one above or below the current count, never
 * under 10. It then either signs one unaffiliated fighter or, when over the target, releases one
 * low-ranked fighter. Next it sets each member's training from fatigue and injury, clears the
 * team's slot in Event.data and, given at least 10 fresh unentered fighters, builds an Event as a
 * team challenge or a normal card before choosing fee and venue. All state lives in the static
 * Fighter.data, Team.data and Event.data, indexed by id.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// コンピュータが行う動作を定義するクラス
/// </summary>
class AI
{
    /// <summary>
    /// Shared generator used only to draw the opponent team; whether to challenge at all is decided
    /// with App.rand instead.
    /// </summary>
    static private Random random = new Random();

    /// <summary>
    /// 各団体のコンピューターが行う動作
    /// </summary>
    /// <param name="_team">団体</param>
    public static void manage(Team _team)
    {
        /*
            @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@      スカウトと解雇      @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@
        */

        // 保持していい選手の数を求める
        int fighterLimit;
        // Salaries are summed as a long and compared with current money to decide growth or
        // shrinkage. Example: salaries total 3,000,000 against money 5,000,000 gives a target of
        // count + 1; salaries at or above money give count - 1.
        long salarySum = 0;
        for (int i = 0; i < Fighter.data.len; i++)
        {
            Fighter f = Fighter.data[i];
            if (f != null && f.team == _team.id)
            {
                salarySum += f.salary;
            }
        }
        if (salarySum < _team.money)
        {
            fighterLimit = _team.getFighterCount() + 1;
        }
        else
        {
            fighterLimit = _team.getFighterCount() - 1;
        }
        // The floor of 10 means a team with 10 or fewer fighters is never released from. It also
        // keeps scouting open below 10 even when salaries exceed money, because 8 fighters gives a
        // target of 7, which is raised to 10.
        if (fighterLimit < 10)
        {
            fighterLimit = 10;
        }

        // スカウト
        if (_team.scout == false && _team.getFighterCount() < fighterLimit)
        {
            // リストを作る
            int[] list = new int[Fighter.data.len]; 
            // Candidates are fighters with no team (team < 0) whose salary is strictly below
            // current money, so the payment below leaves money above zero.
            int listLength = 0;
            for (int i = 0; i < Fighter.data.len; i++)
            {
                Fighter f = Fighter.data[i];
                if (f != null && f.team < 0 && f.salary < _team.money)
                {
                    list[listLength++] = i;
                }
            }

            // リストに登録されている選手がいたら
            if (0 < listLength)
            {
                // Sorting only matters with two or more candidates; with one, list[0] is already
                // the pick.
                if (1 < listLength)
                {
                    // リスト内の選手を人気順に並び替える
                    bool swapFlag;
                    do
                    {
                        swapFlag = false;
                        // Bubble pass ordering candidates by popularity, highest first; the
                        // do-while repeats until a pass makes no swap.
                        for (int i = 0; i < listLength - 1; i++)
                        {
                            if (Fighter.data[list[i]].popularity < Fighter.data[list[i + 1]].popularity)
                            {
                                int temp = list[i];
                                list[i] = list[i + 1];
                                list[i + 1] = temp;

                                swapFlag = true;
                            }
                        }
                    } while (swapFlag);

                    // リスト内の選手をマスターのスタイルを考慮して並び替える
                    Fighter.enumStyle masterStyle = Fighter.data[_team.master].style;
                    // Second bubble sort moves fighters sharing the master's style ahead of the
                    // others. Bubble sort only swaps strictly out-of-order neighbours, so
                    // popularity order survives within each group. list[0] ends up as the most
                    // popular fighter with the master's style, or the most popular overall if none
                    // share it.
                    do
                    {
                        swapFlag = false;
                        for (int i = 0; i < listLength - 1; i++)
                        {
                            if (Fighter.data[list[i]].style != masterStyle && Fighter.data[list[i + 1]].style == masterStyle)
                            {
                                int temp = list[i];
                                list[i] = list[i + 1];
                                list[i + 1] = temp;

                                swapFlag = true;
                            }
                        }
                    } while (swapFlag);
                }

                // スカウト
                {
                    //manage Log
                    string s = _team.name + " が ";
                    // The log line is built before the fighter's team is changed below, so it can
                    // still read the fighter's previous affiliation.
                    if (0 <= Fighter.data[list[0]].team)
                    {
                        s += Team.data[Fighter.data[list[0]].team].name;
                    }
                    else
                    {
                        s += "無所属";
                    }
                    s += " の " + Fighter.data[list[0]].getFullName() + " を獲得しました。";
                    TabPageLog.writeLine(s);
                }
                // Setting team to this id is what makes the fighter a member; salary is then
                // deducted once as the signing payment.
                Fighter.data[list[0]].team = _team.id; // 登録

                _team.money -= Fighter.data[list[0]].salary;  // 契約金支払い

                //スタイルの手直し
                if (Fighter.data[list[0]].style == Fighter.enumStyle.none)
                {
                    // A signed fighter with no style takes the style of the team's master.
                    Fighter.data[list[0]].style = Fighter.data[_team.master].style;
                }
            }
        }
        // 解雇
        else if (fighterLimit < _team.getFighterCount())
        {
            // リストを作る
            int[] list = new int[Fighter.data.len];
            int listLength = 0;
            for (int i = 0; i < Fighter.data.len; i++)
            {
                // Release candidates are members who are neither entered in any event nor the
                // team's master, so the master is never released.
                if (Fighter.data[i].team == _team.id && (Event.checkFighterEntry(i) == false) && (i != _team.master))
                {
                    list[listLength++] = i;
                }
            }

            if (0 < listLength)
            {   // ランクの低い順番にソート
                // Bubble sort by getRank ascending, so list[0] is the lowest-ranked candidate;
                // equal ranks keep index order.
                bool swapFlag;
                do
                {
                    swapFlag = false;
                    for (int i = 0; i < listLength - 1; i++)
                    {
                        if (Fighter.data[list[i]].getRank() > Fighter.data[list[i + 1]].getRank())
                        {
                            int temp = list[i];
                            list[i] = list[i + 1];
                            list[i + 1] = temp;

                            swapFlag = true;
                        }
                    }
                } while (swapFlag);

                //manage Log
                TabPageLog.writeLine(_team.name + " の " + Fighter.data[list[0]].getFullName() + " が解雇されました。");
                // A team of -1 puts the fighter back in the unaffiliated pool, where any team's
                // scouting step may sign them.
                Fighter.data[list[0]].team = -1; // 登録解除
            }
        }

        /*
                @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@        トレーニング      @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@
        */
        for (int i = 0; i < Fighter.data.len; i++)
        {
            if (Fighter.data[i] != null && Fighter.data[i].team == _team.id)
            {
                // Only exactly zero fatigue and zero injury give normal training; any nonzero
                // value gives rest.
                if (Fighter.data[i].tired == 0f && Fighter.data[i].wound == 0f)
                {
                    Fighter.data[i].traning = Traning.enumType.normal;
                }
                else
                {
                    Fighter.data[i].traning = Traning.enumType.rest;
                }
            }
        }

        /*
                @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@   大会がないかを探してみる   @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@
        */
        // その団体がイベントを開いてみる
        Event.data[_team.id] = null;

        // カードを組める選手のリストを作る
        int[] entrants = new int[Fighter.data.len];
        // Entrants must be members, not entered in any event, and have fatigue and injury at or
        // below zero.
        int fighterCount = 0;
        for (int i = 0; i < Fighter.data.len; i++)
        {
            if (Fighter.data[i] != null && Fighter.data[i].team == _team.id && Event.checkFighterEntry(i) == false
                && Fighter.data[i].tired <= 0f && Fighter.data[i].wound <= 0f)
            {   // 参加していなくて>>疲労と怪我の状態がよくて
                entrants[fighterCount++] = i;
            }
        }

        // 開催出来る最低限の人数があれば大会をやってみる
        if (10 <= fighterCount)
        {
            // 人気順にソートする
            Event.data[_team.id] = new Event(_team.id);

            // Entrants are ordered by popularity, highest first, with the same bubble sort as
            // above.
            bool swapFlag;
            do
            {
                swapFlag = false;
                for (int i = 0; i < fighterCount - 1; i++)
                {
                    if (Fighter.data[entrants[i]].popularity < Fighter.data[entrants[i + 1]].popularity)
                    {
                        int temp = entrants[i];
                        entrants[i] = entrants[i + 1];
                        entrants[i + 1] = temp;
                        swapFlag = true;
                    }
                }
            } while (swapFlag);

            // 挑戦出来る他団体をリストアップ
            int[] canChallenge = new int[Team.data.len];
            // Another team can be challenged only if none of its fighters is entered in any event
            // and at least 10 of them are fit. The inner loop stops at the first entered fighter,
            // since that alone disqualifies the team.
            int canChallengeLen = 0;
            for (int i = 0; i < Team.data.len; i++)
            {
                if (Team.data[i] != null && i != _team.id)
                {
                    int num = 0;
                    bool isEntry = false;
                    for (int j = 0; j < Fighter.data.len; j++)
                    {
                        if (Fighter.data[j].team == i)
                        {   // 選手一人一人をチェック
                            if (Event.checkFighterEntry(j))
                            {
                                isEntry = true;
                                break;
                            }
                            else if (Fighter.data[j].wound <= 0f && Fighter.data[j].tired <= 0f)
                            {
                                num++;
                            }
                        }
                    }
                    if (isEntry == false && 10 <= num)
                    {
                        canChallenge[canChallengeLen++] = i;
                    }
                }
            }

            // 団体対抗戦を挑んでみるかどうか
            if (10 <= fighterCount && 2 <= canChallengeLen
                && 1e8 <= _team.money && App.rand.Next(2) < 1)
            {  // 挑戦出来る選手の数と、挑戦出来る団体の数
                // 団体対抗戦を開催
                Event.data[_team.id].type = Event.enumType.team;
                //相手選択。ただしプレイヤーが有効でかつ他の団体が無い場合は条件を満たさないとする。
                int challengeID =  canChallenge[random.Next(canChallengeLen)];
                bool flg = false;
                // When the drawn opponent is the player's team, the player must answer Yes and
                // then confirm the card in FormSetEventCard. The form only opens after Yes because
                // && short-circuits, and flg = true means no automatic card is set below.
                if(challengeID == App.playerTeam){
                    //プレイヤー
                    if(MessageBox.Show( _team.name + " から団体対抗戦の挑戦状が届きました。挑戦を受けますか？", _team.name + " - 挑戦状",MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes
                        && new FormSetEventCard(Event.enumType.team,_team.id,challengeID,_team.id).ShowDialog() == DialogResult.OK){
                        //受けた
                        MessageBox.Show(_team.name +" の団体対抗戦の挑戦を受けました。","団体対抗戦",MessageBoxButtons.OK,MessageBoxIcon.Information);
                        flg = true;
                    }else if(2 <= canChallengeLen){
                        //ソートしてプレイヤー団体を末尾へ
                        bool bswapFlag;
                        // On refusal, each pass moves the player's id one step further toward the
                        // end until it is last; shrinking the length then drops it and the
                        // opponent is redrawn from the rest. Example: [3, P, 5] becomes [3, 5, P],
                        // length 2, draw from {3, 5}.
                        do{
                            bswapFlag = false;
                            for(int i = 0; i < canChallengeLen - 1; ++i){
                                if(canChallenge[i] == App.playerTeam){
                                    canChallenge[i] = canChallenge[i + 1];
                                    canChallenge[i + 1] = App.playerTeam;
                                    bswapFlag = true;
                                }
                            }
                        }while(bswapFlag);
                        //リストからプレイヤー団体を外す
                        --canChallengeLen;
                        challengeID =  canChallenge[random.Next(canChallengeLen)];
                        flg = false;
                    }else
                    {
                        //プレイヤー退場
                        flg = true;
                    }
                }
                // When flg is false, the team event is recorded with the opponent first and this
                // team second, and the card is filled automatically.
                if(flg == false)
                {
                    Event.data[_team.id].team = new int[] { challengeID, _team.id };

                    // カード組む
                    Event.setCardAuto(Event.enumType.team, _team.id, challengeID, _team.id);
                }
            }
            else
            {   // 団体戦を組まない
                // Without a challenge, the event gets a normal automatic card from this team's own
                // fighters.
                Event.setCardAuto(Event.enumType.normal, _team.id);
            }

            //////会場と入場料は自由自在
            Event.data[_team.id].fee = Fee.enumType.normal;
            // The fee is set before the venue loop, and the place is assigned before getAudienec
            // is called, so the audience estimate is read for each candidate venue. The first
            // venue whose seat count exceeds that estimate is kept; if none does, the loop leaves
            // the last venue index.
            for (int i = 0; i < (int)Place.enumType.len; i++)
            {
                Event.data[_team.id].place = (Place.enumType)i;
                if (Event.getAudienec(_team.id) < Place.data[i].seat)
                {
                    break;
                }
            }
        }
    }
}
