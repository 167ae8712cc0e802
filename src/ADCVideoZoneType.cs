/// <summary>
/// Zone kinds for video ads: None 0, Interstitial 1, V4VC 2.
/// </summary>
public enum ADCVideoZoneType
{
	None = 0,
	Interstitial = 1,
	V4VC = 2,
}
