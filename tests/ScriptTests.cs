/*
 * xUnit builds a new ScriptTests for each test, so the constructor gives every test a reset world
 * with the game's scenes and prefabs registered but nothing loaded. Make builds components inside
 * Engine.Build, so fields set by its lambda are in place before Awake and OnEnable. Start and the
 * updates then run only under Frames or Press from World. Assertions read the scripts' fields and
 * the stub components they drive.
 */
using System;
using UnityEngine;
using Xunit;
using static World;

// The sound, scene list, atlas and smaller scripts, and the rules the game rests on, through the
// scripts with frames run by the stand-in.
public class ScriptTests
{
	public ScriptTests()
	{
		Engine.Reset();
		Play.Register();
	}

	// Builds a component as a scene would: its fields are set before it wakes.
	static T Make<T>(Action<T> set) where T : Component, new()
	{
		T made = null;
		Engine.Build(() =>
		{
			made = new GameObject(typeof(T).Name).AddComponent<T>();
			set(made);
			return made.gameObject;
		});
		// By the time Build returns, Awake and OnEnable have run on an active object; Start waits
		// for the next Frame.
		return made;
	}

	static GameObject Drawn(string name, bool shown)
	{
		GameObject drawn = new GameObject(name);
		drawn.AddComponent<Renderer>().enabled = shown;
		return drawn;
	}

	[Fact]
	public void SoundManagerPlaysPausesMutesCreatesAndClears()
	{
		SoundManager sound = SoundManager.Instance;
		Assert.Contains("Error: Unable to find clip by the name Missing", Output(() => sound.Play("Missing")));
		sound.Play("Oroboros", true);
		AudioSource source = sound.GetSource("Oroboros");
		Assert.True(source.isPlaying && source.loop);
		sound.PlayWithVolume("Oroboros", 0.5f);
		Assert.Equal(0.5f, source.volume);
		// Playing with a volume and no loop flag turns looping off again.
		Assert.False(source.loop);
		sound.Pause("Oroboros");
		Assert.False(source.isPlaying);
		sound.muteAll = true;
		sound.Play("Oroboros");
		Assert.True(source.isPlaying);
		// While muted the source still plays, at volume 0; after unmuting, the next Play restores
		// 1.
		Assert.Equal(0, source.volume);
		sound.muteAll = false;
		sound.Play("Oroboros");
		Assert.Equal(1, source.volume);
		sound.Stop("Oroboros");
		Assert.False(source.isPlaying);
		sound.Create("Blip", true);
		Assert.NotSame(source, sound.GetSource("Blip"));
		Assert.False(sound.GetSource("Blip").isPlaying);
		sound.ClearAllSources();
		Assert.Null(sound.GetSource("Oroboros"));
		Assert.Null(sound.GetSource("Blip"));
	}

	[Fact]
	public void SoundManagerReusesAnIdleSourceElseAddsOne()
	{
		SoundManager sound = SoundManager.Instance;
		sound.Play("Oroboros");
		AudioSource first = sound.GetSource("Oroboros");
		sound.Stop("Oroboros");
		sound.Play("Blip");
		// The stopped Oroboros source is reused for Blip, and Oroboros then gets a new one because
		// the first is busy.
		Assert.Same(first, sound.GetSource("Blip"));
		sound.Play("Oroboros");
		Assert.NotSame(first, sound.GetSource("Oroboros"));
		Assert.True(first.isPlaying && sound.GetSource("Oroboros").isPlaying);
	}

	[Fact]
	public void FadesStepEachFrameToSilenceAndFullVolume()
	{
		SoundManager sound = SoundManager.Instance;
		sound.Play("Oroboros");
		AudioSource source = sound.GetSource("Oroboros");
		sound.FadeOut("Oroboros", 0.3f);
		// At 0.3 a step the fade gives 0.7 at once, then 0.4, 0.1 and -0.2, which the volume
		// setter clamps to 0, so five frames are enough; the fade in climbs 0.3, 0.6, 0.9 and 1.2,
		// clamped to 1.
		Assert.Equal(0.7f, source.volume, 3);
		Frames(5);
		Assert.Equal(0, source.volume);
		sound.FadeIn("Oroboros", 0.3f);
		Assert.Equal(0.3f, source.volume, 3);
		Frames(5);
		Assert.Equal(1, source.volume);
	}

	[Fact]
	public void GameManagerDeletesEveryRootOfAScene()
	{
		Engine.scenes["Test"] = () => new GameObject("Test").AddComponent<AddSceneOnLoad>().gameObject;
		Engine.scenes["Other"] = () => new GameObject("Other").AddComponent<AddSceneOnLoad>().gameObject;
		GameManager manager = GameManager.Instance;
		manager.LoadScene("Test");
		// Test is loaded twice, so two roots are named Test, and DeleteScene has to remove both
		// for only Other to remain.
		manager.LoadScene("Test");
		manager.LoadScene("Other");
		Frames(1);
		manager.DeleteScene("Test");
		Assert.Equal(new[] { "Other" }, Scenes());
		GameObject other = GameObject.Find("Other");
		manager.ReloadScene("Other");
		Assert.NotSame(other, GameObject.Find("Other"));
		Assert.Equal(new[] { "Other" }, Scenes());
		Frames(1);
		manager.LoadAndDelete("Test", "Other");
		Assert.Equal(new[] { "Test" }, Scenes());
	}

	[Fact]
	public void AtlasFrameSetsTheSpritesUVsCornerAndSize()
	{
		TexturePackerToSprite packer = Make<TexturePackerToSprite>(p =>
		{
			p.fileName = "atlas";
			p.spriteName = "arrow";
			p.gameObject.AddComponent<Sprite>();
		});
		packer.SetSprite();
		Sprite sprite = packer.gameObject.GetComponent<Sprite>();
		// One rectangle feeds all three: x and y as the lower-left corner, width and height as the
		// size.
		Assert.Equal(new Rect(70, 42, 64, 32), sprite.uvRect);
		Assert.Equal(new Vector2(70, 42), sprite.lowerLeftPixel);
		Assert.Equal(new Vector2(64, 32), sprite.pixelDimensions);
	}

	[Fact]
	public void AutoScrollAdvancesWrapsAndResets()
	{
		AutoScroll scroll = Make<AutoScroll>(s => s.list = s.gameObject.AddComponent<UIScrollList>());
		Frames(10);
		Assert.Equal(0, scroll.position);
		scroll.canScroll = true;
		Frames(10);
		// Ten frames give 0.01, a step of 0.001 a frame, while the list holds 0.009, one step
		// behind; after 995 more, the total of 1.005 has wrapped back below 0.01.
		Assert.Equal(0.01f, scroll.position, 4);
		Assert.Equal(0.009f, scroll.list.ScrollPosition, 4);
		Frames(995);
		Assert.InRange(scroll.position, 0, 0.01f);
		scroll.Reset();
		Assert.Equal(0, scroll.list.ScrollPosition);
		Assert.False(scroll.canScroll);
	}

	[Fact]
	public void BarStepsTowardTheAmountInItsDirection()
	{
		BarValueInterpolator bar = Make<BarValueInterpolator>(b =>
		{
			b.bar = b.gameObject.AddComponent<UIProgressBar>();
			b.amount = 0.5f;
		});
		Assert.Equal(0.5f, bar.bar.Value);
		bar.amount = 0.4f;
		Frames(1);
		// At 0.005 a frame, the bar needs 20 frames to go from 0.5 to 0.4, well within the 31 run.
		Assert.Equal(0.495f, bar.bar.Value, 4);
		Assert.True(bar.BarAnimating());
		Frames(30);
		Assert.InRange(bar.bar.Value, 0.395f, 0.4f);
		Assert.False(bar.BarAnimating());
		bar.amount = 0.6f;
		Frames(1);
		// With increase false the bar only moves down, so a higher amount leaves it in place until
		// increase is set.
		Assert.InRange(bar.bar.Value, 0.395f, 0.4f);
		bar.increase = true;
		Frames(1);
		Assert.InRange(bar.bar.Value, 0.4f, 0.405f);
		Assert.False(bar.BarAnimating());
	}

	[Fact]
	public void MenuSpinTurnsBySpinTimesSpeedPerSecond()
	{
		MenuSpin spin = Make<MenuSpin>(s => s.spin = Vector3.up);
		Frames(50);
		// Fifty frames of 0.02 s make one second, so 10 degrees about y is one second at the speed
		// the component starts with along spin.
		Assert.Equal(10, spin.transform.localEulerAngles.y, 3);
	}

	[Fact]
	public void MeGustaSwapsThePicturesPastMinus35()
	{
		MeGusta hint = Make<MeGusta>(m =>
		{
			m.go = new GameObject("Watched");
			m.arrows = Drawn("Arrows", true);
			m.gusta = Drawn("Gusta", false);
		});
		hint.go.transform.localPosition = new Vector3(-40, 0, 0);
		// -40 lies below -35, so the arrows stay shown; -30 lies above it and swaps the two.
		Frames(1);
		Assert.True(hint.arrows.renderer.enabled);
		Assert.False(hint.gusta.renderer.enabled);
		hint.go.transform.localPosition = new Vector3(-30, 0, 0);
		Frames(1);
		Assert.False(hint.arrows.renderer.enabled);
		Assert.True(hint.gusta.renderer.enabled);
	}

	[Fact]
	public void MakePersistentMarksItsObject()
	{
		GameObject kept = new GameObject("Kept");
		Make<MakePersistent>(p => p.go = kept);
		Assert.False(kept.persistent);
		// The flag is set only once a frame has run, not while the component wakes.
		Frames(1);
		Assert.True(kept.persistent);
	}

	[Fact]
	public void MenuNavigationClampsOrWrapsAtBothEndsAndMovesOnceAPush()
	{
		MenuNavigation nav = Make<MenuNavigation>(n =>
		{
			n.buttons = new[] { new GameObject("A").transform, new GameObject("B").transform, new GameObject("C").transform };
			n.leftStickAxis = "LS_Y";
			n.dpadAxis = "DPad_Y";
		});
		Press(KeyCode.UpArrow);
		Assert.Equal(0, nav.buttonPosition);
		Press(KeyCode.DownArrow);
		Press(KeyCode.DownArrow);
		Press(KeyCode.DownArrow);
		Assert.Equal(2, nav.buttonPosition);
		nav.wrap = MenuNavigation.NavWrap.Wrap;
		Press(KeyCode.DownArrow);
		Assert.Equal(0, nav.buttonPosition);
		Press(KeyCode.UpArrow);
		Assert.Equal(2, nav.buttonPosition);
		Input.axes["DPad_Y"] = 1;
		// Held at 1 for 30 frames, the pad moves the highlight just one step, from 2 to 1.
		Frames(30);
		Input.axes["DPad_Y"] = 0;
		Frames(10);
		Assert.Equal(1, nav.buttonPosition);
	}

	[Fact]
	public void CameraFollowsOnlyBetweenItsBounds()
	{
		CameraController follow = CameraController.Instance;
		follow.cam = new GameObject("Camera").AddComponent<Camera>();
		follow.SetBounds(-10, 50);
		Transform target = new GameObject("Target").transform;
		foreach(float x in new[] { 30f, 60f, -20f })
		{
			target.localPosition = new Vector3(x, 0, 0);
			follow.Follow(target);
			Frames(1);
			// Only an x inside -10 to 50 moves the camera: 30 takes it there, and 60 and -20 leave
			// it at 30 rather than at a bound.
			Assert.Equal(30, follow.cam.transform.localPosition.x);
		}
	}
}
