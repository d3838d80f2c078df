using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
#if MODULE_EXIST
using Stores;
#endif

[Serializable]
public class CommonData
{
	public MenuAd MenuAd;
	public Discount Discount;
	public ExitPage ExitPage;
	public string MoreGames;
	public MiniMoreGames MiniMoreGames;

}

[Serializable]
public class TelmeVexCoupon
{
	public string coupon_code;
	public int discount;
	public string expiry_date;
	public DateTime unity_expiry_date;
}
