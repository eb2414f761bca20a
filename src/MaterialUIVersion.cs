/// <summary>
/// Exposes the version number as a compile-time string constant for other code to read.
/// </summary>
public static class MaterialUIVersion 
{
	public const string currentVersion = "0.2.61";
}
