/*
 * Each test empties the shared engine world and boots the game through Play, with or without a
 * pad. It then feeds Play.Command one string at a time and checks what the scripts have reached:
 * the scenes present, the panel brought in, sound sources and transforms. Scenes from World names
 * the loaded scenes by the objects that carry AddSceneOnLoad. Frame counts map to time at 0.02 s a
 * frame.
 */
using UnityEngine;
using Xunit;
using static World;

// The menu, credits, levels, End screen and Escape, played through the example's scenes with its
// commands.
public class PlayTests
{
	/// <summary>
	/// Reset also drops the registered scenes, prefabs and input, so Boot has to come after it.
	/// </summary>
	static void Start(bool pad)
	{
		Engine.Reset();
		Play.Boot(pad);
	}

	static void Run(params string[] commands)
	{
		foreach(string command in commands)
		{
			Play.Command(command);
		}
	}

	/// <summary>
	/// Throws when the last BringIn named no child, since the stub panel manager then holds null.
	/// </summary>
	static string Panel()
	{
		return GameManager.Instance.controller.panelManager.CurrentPanel.name;
	}

	[Fact]
	public void StartLoadsTheMenuAndMakesOneGameManager()
	{
		Start(false);
		Run("wait 1");
		Assert.Equal(new[] { "Menu" }, Scenes());
		// The count runs over the whole world, so a second GameManager anywhere fails it.
		Assert.Single(Engine.objects, o => o.GetComponent<GameManager>() != null);
		Assert.NotNull(GameObject.Find("_GameManager").GetComponent<GameManager>());
	}

	[Fact]
	public void MenuPlaysMusicMovesTheHighlightAndPlayLoadsLevel01()
	{
		Start(false);
		Run("wait 1");
		AudioSource music = SoundManager.Instance.GetSource("Oroboros");
		Assert.True(music.isPlaying && music.loop);
		MenuNavigation nav = GameManager.Instance.controller.nav;
		Run("DownArrow", "wait 1");
		Assert.Equal(1, nav.buttonPosition);
		Assert.Equal(nav.buttons[1].position, nav.buttonHighlight.position);
		// The up key and one frame of the stick at -1 leave the highlight on 1 again, and the ten
		// idle frames check that it stays put once the axis is back at 0.
		Run("UpArrow", "LS_Y -1", "wait 1", "LS_Y 0", "wait 10");
		Assert.Equal(1, nav.buttonPosition);
		Run("DPad_Y 1", "wait 1", "DPad_Y 0", "wait 10");
		Assert.Equal(0, nav.buttonPosition);
		Run("Return", "wait 5");
		Assert.Equal("Loading_Panel", Panel());
		Assert.True(GameManager.Instance.canQuit);
		Assert.True(GameManager.Instance.controller.loading.go.transform.localScale.x > 0);
		Run("wait 30");
		// Only Level01 remains, so playing also removed the Menu scene.
		Assert.Equal(new[] { "Level01" }, Scenes());
	}

	[Fact]
	public void CreditsWithAPadRecolourHintsOpenAddressesAndGoBack()
	{
		Start(true);
		Run("wait 1");
		MenuController menu = GameManager.Instance.controller;
		CreditsPanel credits = GameObject.Find("About_Panel").GetComponent<CreditsPanel>();
		Assert.False(credits.backButton.active);
		Assert.True(credits.xButton.active && credits.yButton.active);
		Run("DownArrow", "Joystick1Button0");
		Assert.Equal("About_Panel", Panel());
		Assert.Equal(0.51f, menu.aButton.GetComponent<Sprite>().color.r);
		Assert.Equal(Color.white, menu.bButton.GetComponent<Sprite>().color);
		string opened = Output(() => Run("Joystick1Button2", "Joystick1Button3"));
		Assert.Contains("OpenURL: http://developer-one.example", opened);
		Assert.Contains("OpenURL: http://developer-two.example", opened);
		Run("Joystick1Button1");
		Assert.Equal("Main_Panel", Panel());
		Assert.False(menu.nav.canUse);
		// Fifty frames are one second of Time.time, by which navigation is usable again.
		Run("wait 50");
		Assert.True(menu.nav.canUse);
	}

	[Fact]
	public void CreditsWithoutAPadHideTheXAndYHints()
	{
		Start(false);
		Run("wait 1", "DownArrow", "Return");
		CreditsPanel credits = GameObject.Find("About_Panel").GetComponent<CreditsPanel>();
		Assert.Equal("About_Panel", Panel());
		Assert.True(credits.backButton.active);
		Assert.False(credits.xButton.active || credits.yButton.active);
		Run("Return");
		Assert.Equal("Main_Panel", Panel());
	}

	[Fact]
	public void PlayerMovesResizesIsLiftedAndLevelsLeadToTheEnd()
	{
		Start(false);
		Run("wait 1", "Return", "wait 30");
		Transform player = GameManager.Instance.levelController.player.transform;
		Assert.Same(GameObject.Find("Camera").GetComponent<AudioListener>(), GameManager.Instance.listener);
		Run("Horizontal 0.1", "Vertical 1", "wait 200");
		Assert.Equal(0, player.localPosition.x);
		Assert.Equal(15, player.localScale.x);
		// The player grows to 15 under Vertical 1 and shrinks to 2.5 under -1, while a Horizontal
		// of 0.1 leaves x at 0.
		Run("Vertical -1", "wait 200", "Vertical 0");
		Assert.Equal(2.5f, player.localScale.x);
		float ground = player.localPosition.y;
		Run("Horizontal 1", "wait 50");
		Assert.Equal(19.6f, player.localPosition.x, 3);
		Assert.True(player.localPosition.y > ground);
		Assert.Equal(player.localPosition.x - 0.4f, CameraController.Instance.cam.transform.localPosition.x, 3);
		Run("wait 15", "Horizontal 0", "wait 15");
		Assert.True(player.localPosition.y > ground + 1);
		Run("wait 50");
		Assert.Equal(ground, player.localPosition.y);
		Run("Horizontal 1", "wait 40");
		Assert.True(player.localPosition.y > ground + 0.5f);
		Run("wait 25");
		Assert.InRange(CameraController.Instance.cam.transform.localPosition.x, 49, 50);
		Run("R");
		Assert.Equal(Vector3.zero, player.localPosition);
		// Each further 170 frames, 3.4 s of Time.time, moves the game one scene on, ending at End.
		Run("wait 170");
		Assert.Equal(new[] { "Level02" }, Scenes());
		Run("wait 170");
		Assert.Equal(new[] { "Level03" }, Scenes());
		Run("wait 170");
		Assert.Equal(new[] { "End" }, Scenes());
	}

	[Fact]
	public void EndScreenRevealsItsPartsThenReturnsToTheMenu()
	{
		Start(false);
		Run("wait 1");
		GameManager.Instance.LoadAndDelete(GameManager.END, GameManager.MENU);
		EndScreen end = GameObject.Find("End").GetComponent<EndScreen>();
		// 27, 52 and 77 frames after loading are 0.54, 1.04 and 1.54 s; by each check one part is
		// expected and the next is not yet.
		Run("wait 27");
		Assert.True(end.leftHead.active && end.leftText.active);
		Assert.False(end.rightHead.active);
		Run("wait 25");
		Assert.True(end.rightHead.active && end.rightText.active);
		Assert.False(end.button.gameObject.active);
		Run("wait 25");
		Assert.True(end.button.gameObject.active);
		Assert.False(end.aButton.active);
		Run("Return");
		Assert.Equal(new[] { "Menu" }, Scenes());
	}

	[Fact]
	public void EscapeAfterPlayDeletesTheLevelReloadsTheMenuAndClearsSound()
	{
		Start(false);
		Run("wait 1");
		GameObject menu = GameObject.Find("Menu");
		Run("Escape");
		Assert.Same(menu, GameObject.Find("Menu"));
		Run("Return", "wait 30", "Escape");
		Assert.Equal(new[] { "Menu" }, Scenes());
		Assert.Null(SoundManager.Instance.GetSource("Oroboros"));
		Run("wait 1");
		Assert.True(SoundManager.Instance.GetSource("Oroboros").isPlaying);
	}
}
