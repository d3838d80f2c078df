using UnityEngine;

/// <summary>
/// Stage pager: slides content, whose children are the pages, until page currentValue is in view.
/// A swipe across a tenth of the screen turns one page.
/// </summary>
public class SwipeControl : MonoBehaviour
{
	public static SwipeControl mee;

	public Transform content;
	public float pageWidth = 800f;

	public int currentValue;

	/// <summary>
	/// The page position shown now; it eases towards currentValue.
	/// </summary>
	public float startValue;

	float swipeStartX;

	void Awake()
	{
		mee = this;
	}

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			swipeStartX = Input.mousePosition.x;
		}
		if (Input.GetMouseButtonUp(0))
		{
			float swipe = Input.mousePosition.x - swipeStartX;
			if (swipe < -Screen.width / 10f && currentValue < content.childCount - 1)
			{
				currentValue++;
			}
			else if (swipe > Screen.width / 10f && currentValue > 0)
			{
				currentValue--;
			}
		}
		startValue = Mathf.Lerp(startValue, currentValue, 10f * Time.deltaTime);
		content.localPosition = new Vector3(-startValue * pageWidth, content.localPosition.y, content.localPosition.z);
	}
}
