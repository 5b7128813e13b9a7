/// <summary>
/// The great-score share offer's state: while its popup is pending, AdExpert goes straight home.
/// </summary>
public class GreatScoreShare
{
	public static bool isGreatScorePopUpPending;
}
