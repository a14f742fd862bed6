namespace NordaRia.PlottingServices
{
	/// <summary>
	/// Matching policies numbered from 1 (MatchDisabled) to 4.
	/// </summary>
	public enum MatchingPolicy
	{
		MatchEnabledTemporaryCustom = 4,
		MatchEnabledCustom = 3,
		MatchEnabled = 2,
		MatchDisabled = 1
	}
}
