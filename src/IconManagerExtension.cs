using UnityEngine;


/// <summary>
/// GameObject class extension methods.
/// </summary>
public static class IconManagerExtension
{

	/// <summary>
	/// Add or replace an icon of the gameObject.
	/// </summary>
	/// <param name="gObj">GameObject.</param>
	/// <param name="icon">Icon enum.</param>
	public static void SetIcon(this GameObject gObj, IconManager.LabelIcon icon)
	{
		// Passing None clears any existing icon rather than setting one, so this overload also
		// removes icons.
		if (icon == IconManager.LabelIcon.None) {
			IconManager.RemoveIcon (gObj);
		} else {
			IconManager.SetIcon (gObj, icon);
		}
	}
		
	/// <summary>
	/// Add or replace an icon of the gameObject.
	/// </summary>
	/// <param name="gObj">GameObject.</param>
	/// <param name="icon">Icon enum.</param>
	public static void SetIcon(this GameObject gObj, IconManager.Icon icon)
	{
		// Same None rule as the label overload: None removes the icon.
		if (icon == IconManager.Icon.None) {
			IconManager.RemoveIcon (gObj);
		} else {
			IconManager.SetIcon (gObj, icon);
		}
	}

	/// <summary>
	/// Add or replace an icon of the gameObject.(Custom icon version)
	/// </summary>
	/// <param name="gObj">GameObject.</param>
	/// <param name="texture">Texture2D.</param>
	public static void SetIcon(this GameObject gObj, Texture2D texture)
	{
		// The texture overload has no removal case; the texture is always handed straight to
		// IconManager.
		IconManager.SetIcon (gObj, texture);
	}

	/// <summary>
	/// Remove icon of the gameObject.
	/// </summary>
	/// <param name="gObj">GameObject.</param>
	public static void RemoveIcon(this GameObject gObj)
	{
		IconManager.RemoveIcon (gObj);
	}
}
