/// <summary>
/// Ad network ids and the store package name; replace the placeholders with the publisher's own.
/// </summary>
public static class Adpack
{
	public const string InterstitialAd_Id = "YOUR_UNITY_ADS_GAME_ID";
	public const string AD_MOB_ID = "YOUR_ADMOB_BANNER_ID";
	public const string AD_MOB_INTERSTITIAL_ID = "YOUR_ADMOB_INTERSTITIAL_ID";
	public const string PACKAGE_NAME = "YOUR_PACKAGE_NAME";
}
