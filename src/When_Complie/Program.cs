/// <summary>
/// The entry point.
/// </summary>
internal static class Program
{
	/// <summary>
	/// Runs the Small Basic program.
	/// </summary>
	private static void Main()
	{
		// This call blocks for the whole run, because the animation loop never exits.
		_SmallBasicProgram._Main();
	}
}
