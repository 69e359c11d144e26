using UnityEngine;
using Xunit;

/// <summary>
/// The first commit's engine-side components, each on an object of its own, run by the frame loop.
/// </summary>
public class EngineTests {
	[Fact]
	public void AutoRotateGameObjectTurnsThreeDegreesAFrameAboutZ() {
		Engine.Reset();
		GameObject spinner = new GameObject("spinner");
		spinner.AddComponent<AutoRotateGameObject>();

		Engine.Frame();
		// Each frame turns −3° about z, so one frame wraps to 357° and three reach 351°.
		Assert.Equal(357f, spinner.transform.localEulerAngles.z, 3);
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(351f, spinner.transform.localEulerAngles.z, 3);
		Assert.Equal(0f, spinner.transform.localEulerAngles.x, 3);
	}

	[Fact]
	public void RescaleWithResolutionScalesFromTheScreensShape() {
		Engine.Reset();
		Screen.width = 720;
		Screen.height = 1280;
		Engine.BeginLoad();
		RescaleWithResolution r = new GameObject("root").AddComponent<RescaleWithResolution>();
		r.rescaledWidth = 640;
		r.rescaledHeight = 1200;
		// The target size is set inside the load bracket, so it is in place when EndLoad finishes
		// loading.
		Engine.EndLoad();

		Assert.Equal(1.19f, r.transform.localScale.x, 2);
		// The scale is uniform: y equals x.
		Assert.Equal(r.transform.localScale.x, r.transform.localScale.y);
	}

	[Fact]
	public void SetRenderQueueSetsTheMaterialQueueAndTheSharedOneOutsidePlay() {
		Engine.Reset();
		Material shared = new Material(Shader.Find("Particles/Additive"));
		GameObject fx = new GameObject("fx");
		fx.AddComponent<MeshRenderer>().sharedMaterial = shared;
		fx.AddComponent<SetRenderQueue>().renderQueue = 3100;

		Engine.Frame();
		Assert.Equal(3100, fx.GetComponent<Renderer>().material.renderQueue);
		// During play, renderer.material is a per-renderer instance, so the shared material keeps
		// its default 2000.
		Assert.Equal(2000, shared.renderQueue);

		Application.isPlaying = false;
		fx.GetComponent<Renderer>().sharedMaterial = shared;
		Engine.Frame();
		// Outside play the component writes to the shared material itself.
		Assert.Equal(3100, shared.renderQueue);
	}

	[Fact]
	public void UIViewportFitsItsCameraBetweenTheCornersAndTurnsItOffWhenTopLeftIsHidden() {
		Engine.Reset();
		Camera main = new GameObject("main").AddComponent<Camera>();
		main.tag = "MainCamera";
		main.orthographicSize = 1f;
		// At orthographic size 1 the view is 2 × aspect wide, so aspect is half its width.
		float halfWidth = main.aspect;
		Transform topLeft = new GameObject("topLeft").transform;
		topLeft.position = new Vector3(-halfWidth / 2f, 0.5f, 0);
		Transform bottomRight = new GameObject("bottomRight").transform;
		// The corners sit halfway to the view's edges on each axis.
		bottomRight.position = new Vector3(halfWidth / 2f, -0.5f, 0);
		UIViewport viewport = new GameObject("viewport").AddComponent<UIViewport>();
		viewport.topLeft = topLeft;
		viewport.bottomRight = bottomRight;

		Engine.Frame();
		Camera cam = viewport.GetComponent<Camera>();
		Assert.Equal(0.25f, cam.rect.x, 3);
		Assert.Equal(0.25f, cam.rect.y, 3);
		Assert.Equal(0.5f, cam.rect.width, 3);
		// The corners span the middle half of the view, so the rect is 0.25 to 0.75 on each axis.
		Assert.Equal(0.5f, cam.rect.height, 3);
		// The size is half the corners' height of 1.
		Assert.Equal(0.5f, cam.orthographicSize, 3);
		Assert.True(cam.enabled);

		topLeft.gameObject.SetActive(false);
		Engine.Frame();
		// Hiding the top-left corner turns the camera off.
		Assert.False(cam.enabled);
	}

	[Fact]
	public void MatchWidgetDepthFollowsItsTargetFrameAfterFrame() {
		Engine.Reset();
		UIWidget target = new GameObject("target").AddComponent<UIWidget>();
		UIWidget self = new GameObject("self").AddComponent<UIWidget>();
		target.depth = 5;
		MatchWIdgetDepth match = self.gameObject.AddComponent<MatchWIdgetDepth>();
		match.targetWidget = target;
		match.selfWidget = self;
		match.offset = 2;

		Engine.Frame();
		Assert.Equal(7, self.depth);
		target.depth = 10;
		Engine.Frame();
		// Depth is the target's plus the offset, each frame: 5 + 2 = 7, then 10 + 2 = 12.
		Assert.Equal(12, self.depth);
	}

	[Fact]
	public void DontDestroyObjectsSurviveASceneLoadAndTheRestIsDestroyed() {
		Engine.Reset();
		GameObject kept = new GameObject("kept");
		kept.AddComponent<DontDestroy>();
		GameObject keptToo = new GameObject("keptToo");
		GameObject keptChild = new GameObject("child");
		keptChild.transform.parent = keptToo.transform;
		keptToo.AddComponent<DontDestroyOnLoad>();
		GameObject scene = new GameObject("scene");

		Application.LoadLevel("next");
		// The frame after LoadLevel carries out the load.
		Engine.Frame();

		Assert.True(kept != null);
		Assert.True(keptToo != null);
		Assert.True(keptChild != null);
		// Unity's overloaded == reports a destroyed object as null, so only the plain object is
		// gone; the child survives with its kept parent.
		Assert.True(scene == null);
	}
}
