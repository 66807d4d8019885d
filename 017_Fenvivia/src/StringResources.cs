// Resolver of the strings that the code keeps hidden behind numbers. The decoding is not part of
// the project here: every number resolves to no text.
internal static class StringResources
{
	public static string GetString(int id)
	{
		return string.Empty;
	}
}
