using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchievementTests : GameTest
{
	[Fact]
	public void CardScreenOpensWithTheIconAnimatesItsObjectsInTurnAndClosesOnClaim()
	{
		// Checks the achievement screens: the card unlock screen shows the given sprite, grows its
		// parts one after another and hides after a claim; an achievement's target follows its
		// tier Id; and a row goes back to locked on every activation.
		var screen = Add<AchivementCardUnlockScreen>("CardUnlockScreen", active: false);
		screen.CardIcon = Add<Image>("icon", screen.gameObject);
		var parts = Enumerable.Range(0, 3).Select(i => Go("part" + i, screen.gameObject).transform).ToArray();
		Set(screen, "Objects", parts.Select(t => t.gameObject).ToArray());
		var icon = new Sprite { name = "GetCars" };

		screen.OpenPage(icon);
		Assert.True(screen.gameObject.activeSelf);
		Assert.Same(icon, screen.CardIcon.sprite);

		// Starting the coroutine runs its first step at once, so the first part has scale (0, 1,
		// 1) before any frame while the later parts are still at zero.
		screen.StartCoroutine(screen.Animate());
		Assert.Equal(new Vector3(0, 1, 1), parts[0].localScale);
		Assert.Equal(Vector3.zero, parts[1].localScale);
		// After 0.2 s the second part is partly grown and the third has not begun, so the parts
		// grow in turn.
		Seconds(0.2f);
		Assert.InRange(parts[1].localScale.x, 0.01f, 0.5f);
		Assert.Equal(Vector3.zero, parts[2].localScale);
		Seconds(1f);
		Assert.All(parts, p => Assert.Equal(Vector3.one, p.localScale));

		screen.Claim();
		Frames(1);
		Assert.False(screen.gameObject.activeSelf);
	}

	[Fact]
	public void CurrentTargetIsTheTargetOfTierId()
	{
		var data = new AchivementData(AchivementData.AchivementType.GetCars, new[] { 5, 10, 20 });
		Assert.Equal(5, data.currentTarget);
		// Id picks the entry of the target array: Id 2 gives the third target, 20.
		data.Id = 2;
		Assert.Equal(20, data.currentTarget);
		Assert.Equal(new bool[3], data.IsAlreadyClaimedArray);
		Assert.Equal(new bool[3], data.ReadyToClaimArray);
	}

	[Fact]
	public void AnAchievementRowIsLockedEachTimeItIsShown()
	{
		var row = Add<AchivementUnlock>("achievement", active: false);
		row.AchivementNum = 3;
		row.Icon = Add<Button>("icon", row.gameObject);
		row.Completed = Label(row.gameObject, "completed");
		// Two passes, so the reset must happen on every activation and not only the first.
		for (int shown = 0; shown < 2; shown++)
		{
			row.gameObject.SetActive(true);
			Assert.False(row.Icon.interactable);
			Assert.False(row.Completed.gameObject.activeSelf);
			row.Icon.interactable = true;
			row.Completed.gameObject.SetActive(true);
			row.gameObject.SetActive(false);
		}
	}
}
