// Stand-in for IconManager, the editor utility that gives a GameObject its scene-view icon: icons are kept per object and can be read back.
using System.Runtime.CompilerServices;
using UnityEngine;

public static class IconManager
{
	public enum LabelIcon { None, Gray, Blue, Teal, Green, Yellow, Orange, Red, Purple }
	public enum Icon { None, CircleGray, CircleBlue, CircleTeal, CircleGreen, CircleYellow, CircleOrange, CircleRed, CirclePurple, DiamondGray, DiamondBlue, DiamondTeal, DiamondGreen, DiamondYellow, DiamondOrange, DiamondRed, DiamondPurple }

	static readonly ConditionalWeakTable<GameObject, object> icons = new ConditionalWeakTable<GameObject, object>();

	public static void SetIcon(GameObject gObj, LabelIcon icon) => icons.AddOrUpdate(gObj, icon);
	public static void SetIcon(GameObject gObj, Icon icon) => icons.AddOrUpdate(gObj, icon);
	public static void SetIcon(GameObject gObj, Texture2D texture) => icons.AddOrUpdate(gObj, texture);
	public static void RemoveIcon(GameObject gObj) => icons.Remove(gObj);
	/// <summary>The icon set on the object (a LabelIcon, an Icon or a Texture2D), or null.</summary>
	public static object GetIcon(GameObject gObj) => icons.TryGetValue(gObj, out var icon) ? icon : null;
}
