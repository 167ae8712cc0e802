/// <summary>
/// Store to target: GooglePlay is 0 and AmazonAppstore is 1.
/// </summary>
public enum UniRateMarketType
{
	GooglePlay = 0,
	AmazonAppstore = 1,
}
