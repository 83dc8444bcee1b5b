/// <summary>
/// Holds the global watch setting; constructing one just overwrites it.
/// </summary>
public class Option {
	public enum enumWatch {
		none,
		playerOnly,
		all,
		len
	}
	public static enumWatch watch = enumWatch.playerOnly;

	public Option(enumWatch _watch) {
		watch = _watch;
	}
}
