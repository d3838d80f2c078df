/// <summary>
/// Holds only a nested Page enum with two values.
/// </summary>
public class AnalyticsHandler_CaltaVo
{
	public enum Page
	{
		Menu_Page,
		Level_Completed
	}
}
