/// <summary>
/// Process-wide sign-in flag and failure count, kept across level loads.
/// </summary>
public static class GameVars
{
	public static bool isLoggedIn;
	public static int timesFailed;
}
