using System;

[Serializable]
public class BaseData
{
	/// <summary>
	/// Hours from the first garage visit until the timed cars unlock by themselves.
	/// </summary>
	public int Vehicle2UnlockTime = 24;
	public int Vehicle3UnlockTime = 48;
}
