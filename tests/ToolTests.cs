using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using Xunit;

public class ToolTests : GameTest
{
	static MeshRenderer Part(string name, GameObject parent, string material)
	{
		var r = Add<MeshRenderer>(name, parent);
		r.sharedMaterial = new Material { name = material };
		return r;
	}

	[Fact]
	public void MeshCombinerNamesEveryPartAfterItsMaterial()
	{
		var car = Go("car");
		Part("Body", car, "Paint");
		var wheels = Go("Wheels", car);
		Part("Wheel_FL", wheels, "Rubber");
		Part("Glass", Go("Cabin", car), "Glass_Tinted");
		Add<MeshCombiner>("tool").DivideMaterials(car, null);
		Assert.Equal(new[] { "car", "Paint", "Wheels", "Rubber", "Cabin", "Glass_Tinted" }, car.GetComponentsInChildren<Transform>().Select(t => t.name));
	}

	[Fact]
	public void MeshCombinerStepsThroughTheTrianglesAndDeletesTheOneShown()
	{
		var go = Go("road");
		go.transform.position = new Vector3(0, 0, 10);
		var mesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.right, Vector3.up, Vector3.one }, triangles = new[] { 0, 1, 2, 2, 1, 3, 3, 1, 0 } };
		go.AddComponent<MeshFilter>().sharedMesh = mesh;
		go.AddComponent<MeshRenderer>();
		var tool = go.AddComponent<MeshCombiner>();
		List<Vector3> Shown()
		{
			Host.GizmoLines.Clear();
			Host.DrawGizmos();
			Assert.All(Host.GizmoLines, l => Assert.Equal(Color.black, l.color));
			return Host.GizmoLines.Select(l => l.from).ToList();
		}
		var offset = go.transform.position;
		Assert.Equal(new[] { Vector3.zero, Vector3.right, Vector3.up }.Select(v => v + offset), Shown());
		tool.NextTri();
		tool.NextTri();
		Assert.Equal(new[] { Vector3.one, Vector3.right, Vector3.zero }.Select(v => v + offset), Shown());
		tool.NextTri();
		Assert.Equal(offset, Shown()[0]);
		tool.PrevTri();
		Assert.Equal(offset, Shown()[0]);

		tool.NextTri();
		tool.DeleteTri();
		Assert.Equal(new[] { 0, 1, 2, 3, 1, 0 }, mesh.triangles);
		Assert.Equal(new[] { Vector3.one, Vector3.right, Vector3.zero }.Select(v => v + offset), Shown());
		tool.DeleteTri();
		Assert.Equal(new[] { 0, 1, 2 }, mesh.triangles);
		Assert.Equal(2, mesh.normalsRecalculated);
		Assert.Equal(offset, Shown()[0]);
	}

	[Fact]
	public void WaypointsFollowTheActiveChildrenInHierarchyOrder()
	{
		var manager = Add<WaypointsManager>("Waypoints");
		foreach (var n in new[] { "A", "B", "C" }) Go(n, manager.gameObject);
		Go("B1", manager.transform.GetChild(1).gameObject);
		Frames(1);
		Assert.Same(manager, WaypointsManager.instance);
		Assert.Equal(new[] { "A", "B", "B1", "C" }, manager.waypoints.Select(t => t.name));
		for (int i = 0; i < 4; i++) manager.waypoints[i].position = new Vector3(i, 0, 0);
		Host.DrawGizmos();
		Assert.Equal(new[] { (0f, 1f), (1f, 2f), (2f, 3f) }, Host.GizmoLines.Select(l => (l.from.x, l.to.x)));
		Assert.All(Host.GizmoLines, l => Assert.Equal(Color.blue, l.color));

		manager.transform.GetChild(0).gameObject.SetActive(false);
		Go("D", manager.gameObject);
		Frames(1);
		Assert.Equal(new[] { "B", "B1", "C", "D" }, manager.waypoints.Select(t => t.name));
	}

	[Fact]
	public void IconsAreSetReplacedAndNoneRemovesThem()
	{
		var go = Go("spawn");
		go.SetIcon(IconManager.LabelIcon.Red);
		Assert.Equal(IconManager.LabelIcon.Red, IconManager.GetIcon(go));
		go.SetIcon(IconManager.LabelIcon.None);
		Assert.Null(IconManager.GetIcon(go));
		go.SetIcon(IconManager.Icon.DiamondBlue);
		Assert.Equal(IconManager.Icon.DiamondBlue, IconManager.GetIcon(go));
		go.SetIcon(IconManager.Icon.None);
		Assert.Null(IconManager.GetIcon(go));
		var texture = new Texture2D(16, 16);
		go.SetIcon(texture);
		Assert.Same(texture, IconManager.GetIcon(go));
		go.RemoveIcon();
		Assert.Null(IconManager.GetIcon(go));
	}

	[Fact]
	public void ARankingRecordReadsWaypointThenName()
	{
		Assert.Equal("3__Rival_2", new Player { name = "Rival_2", activeWaypointIndex = 3, distanceToWaypoint = 12.5f }.ToString());
	}

	[Fact]
	public void AnalyticsRecordPagesLevelsAndPurchases()
	{
		var analytics = Add<UnityAnalyticsHandler_CaltaVo>();
		Assert.Null(UnityAnalyticsHandler_CaltaVo.Instance);
		Frames(1);
		Assert.Same(analytics, UnityAnalyticsHandler_CaltaVo.Instance);
		analytics.TrackEvent("Menu_Page");
		analytics.TrackEvent("LevelCompleted", 7);
		analytics.TrackPurchase(new Product { definition = new ProductDefinition { id = "cash_pack_1" }, metadata = new ProductMetadata { localizedPrice = 0.99m, isoCurrencyCode = "USD" } });
		Assert.Equal(new[] { "Menu_Page", "LevelCompleted" }, Analytics.Events.Select(e => e.name));
		Assert.Null(Analytics.Events[0].data);
		Assert.Equal(new Dictionary<string, object> { ["LevelCompleted"] = 7 }, Analytics.Events[1].data);
		Assert.Equal(("cash_pack_1", 0.99m, "USD"), Assert.Single(Analytics.Transactions));
	}
}
