/// <summary>
/// A fixed table of admission-fee levels. The static constructor builds one Fee per enumType value,
/// from free at 0 up to highest at 10000, and wraps the array in Collection so callers can index it
/// by int or by enumType.
/// </summary>
public class Fee
{
    public string name;     // 名前
    public int fee;         // 入場料

    /// <summary>
    /// Filled once by the static constructor, before any use of Fee.
    /// </summary>
    public static Collection data;

    public Fee(string _name, int _fee)
    {
        name = _name;
        fee = _fee;
    }

    static Fee()
    {
        // The array is sized by enumType.len, so adding a level needs both a new enum member
        // before len and an entry here; otherwise that slot stays null.
        Fee[] feeData = new Fee[(int)enumType.len];

        feeData[(int)enumType.free] = new Fee("無料", 0);
        feeData[(int)enumType.lowest] = new Fee("安い", 1000);
        feeData[(int)enumType.lower] = new Fee("安め", 2500);
        feeData[(int)enumType.normal] = new Fee("普通", 5000);
        feeData[(int)enumType.higher] = new Fee("高め", 7500);
        feeData[(int)enumType.highest] = new Fee("高い", 10000);

        data = new Collection(feeData);
    }

    // 入場料の集合（コレクション）
    public class Collection
    {
        private Fee[] data;
        /// <summary>
        /// Keeps the array reference it is given; it does not copy it.
        /// </summary>
        public Collection(Fee[] _fee)
        {
            data = _fee;
        }

        // タイプで検索
        public Fee this[int _type]
        {
            get { return data[_type]; }
        }

        // タイプ（列挙型）で検索
        public Fee this[enumType _type]
        {
            // Casts the enum to its position; passing len or any value outside the table throws
            // IndexOutOfRangeException.
            get { return data[(int)_type]; }
        }
    }

    public enum enumType 
    {
        free,       // 無料

        lowest,     // 安い (\1,000)
        lower,      // 安め (\2,500)
        normal,     // 普通 (\5,000)
        higher,     // 高め (\7,500)
        highest,    // 高い (\10,000)

        /// <summary>
        /// Count sentinel; it must stay the last member so its value equals the number of levels.
        /// </summary>
        len,    // 配列の長さ
    }
}
