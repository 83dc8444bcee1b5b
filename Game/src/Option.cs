/*
 * Holds one static watch mode; constructing an Option overwrites that shared value.
 */
using System.Windows.Forms;

public class Option
{
    public enum enumWatch { none, playerOnly, all, len };
    public Option(enumWatch _watch)
    {
        watch = _watch;
    }

    public static enumWatch watch = enumWatch.playerOnly;
}
