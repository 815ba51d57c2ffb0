// Stand-in for the Partytrack install-tracking SDK: no tracking service is reached, and nothing is recorded anywhere.
public static class Partytrack
{
	public static void start(int app_id, string app_key)
	{
	}
}
