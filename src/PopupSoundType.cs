/// <summary>
/// Three popup sound kinds, numbered 0 to 2 in the order they are declared.
/// </summary>
public enum PopupSoundType
{
	PopupOpen,
	PopupProfile,
	PopupNo
}
