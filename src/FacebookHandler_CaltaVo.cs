/// <summary>
/// Holds only a nested SignIn enum with two sharing values.
/// </summary>
public class FacebookHandler_CaltaVo
{
	public enum SignIn
	{
		SHARE,
		SHAREPOPUP
	}
}
