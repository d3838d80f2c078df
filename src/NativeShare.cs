/// <summary>
/// An enum with one value, COMMON.
/// </summary>
public enum NativeShare
{
	COMMON
}
