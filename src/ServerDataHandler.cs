using UnityEngine;

/// <summary>
/// The settings the game's server sends; here the defaults of BaseData.
/// </summary>
public class ServerDataHandler : MonoBehaviour
{
	public static ServerDataHandler Instance;

	public BaseData BaseData = new BaseData();

	private void Awake()
	{
		Instance = this;
	}
}
