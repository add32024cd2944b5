/*
 * Tests the info bar, voice, text editor, info bundle loader and music scripts. Each builds its
 * scene inside Host.Build or registers it with Host.AddScene and loads it by number. Bar and Info
 * assemble what a UiTextBar and its UiTextBarInfo data source are given. Most checks call a public
 * method, run frames or seconds, then read texts, colours, button states, animator bools or
 * AudioSource state. Tests that read or write files run inside InTempDir, so relative paths such
 * as text/infoApr.txt resolve into a fresh temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InfoTests : Scene
{
	const string Long = "aaaa bbbb cccc dddd eeee"; // three pages of at most 10 letters

	// A UiTextBar as an info bar prefab holds it: texts, prev/next buttons, page dots, animator, audio.
	static UiTextBar Bar()
	{
		var bar = Add<UiTextBar>("bar");
		Transform t = bar.transform;
		// Ten letters per page splits Long at its spaces into "aaaa bbbb", "cccc dddd" and "eeee",
		// the pages and dots the first test expects.
		bar.raidziuSkaicius = 10;
		bar.infoText = Add<Text>("text", t);
		bar.pavadinimasText = Add<Text>("title", t);
		bar.prevButon = Add<Button>("prev", t).gameObject;
		bar.nextButon = Add<Button>("next", t).gameObject;
		bar.targetPage = Go("pages", t);
		// Page dots are cloned from this prefab. pageColors[0] marks the current page and
		// pageColors[1] the others, as the dot checks show.
		bar.prefabPage = Host.Prefab(Add<Image>("dot").gameObject);
		bar.pageColors = new[] { Color.red, Color.gray };
		bar.animationOffOn = bar.gameObject.AddComponent<Animator>();
		bar.audioSource = bar.gameObject.AddComponent<AudioSource>();
		return bar;
	}

	static UiTextBarInfo Info(string[] titles, string[] texts)
	{
		var info = Add<UiTextBarInfo>("UiInfoBar");
		info.infoTextPavadinimas = titles;
		info.infoTextAprasymas = texts;
		return info;
	}

	static void InTempDir(Action<string> body)
	{
		string old = Directory.GetCurrentDirectory();
		// Each call gets its own folder with a text/visas subfolder, which the saves below write
		// into.
		string dir = Directory.CreateTempSubdirectory("info").FullName;
		Directory.CreateDirectory(Path.Combine(dir, "text", "visas"));
		// Switching the working directory makes the scripts' relative paths land in the temp
		// folder.
		Directory.SetCurrentDirectory(dir);
		// The old directory is restored before the delete, since Windows refuses to remove the
		// current directory. This also runs when an assert inside body throws.
		try { body(dir); }
		finally { Directory.SetCurrentDirectory(old); Directory.Delete(dir, true); }
	}

	static void Press(KeyCode key)
	{
		// The key is held for exactly one frame, then released for one frame.
		Input.SetKey(key, true); Host.Frame();
		Input.SetKey(key, false); Host.Frame();
	}

	[Fact]
	public void InfoBarShowsPagesDotsAndButtonsAndOpensByTextOn()
	{
		UiTextBar bar = null; UiTextBarInfo info = null; UiLoader loader = null;
		Host.Build(() =>
		{
			bar = Bar();
			info = Info(new[] { "Pirmas", "Antras" }, new[] { "x", Long });
			// Opens the bar on the first frame and shows entry 0.
			info.infoBarOpenOnStart = true;
			loader = Add<UiLoader>("loader");
			loader.controlButton = new[] { Go("home"), Go("back") };
		});
		Host.Frame();
		Assert.Equal("x", bar.infoText.text);
		Assert.True(bar.animationOffOn.GetBool("OffOn"));

		// Entry 1 holds Long, so it opens on page one of three: the first dot is red, the others
		// grey, previous is disabled and next enabled.
		info.UpdateTextOnly(1);
		Host.Frame();
		Assert.Equal("aaaa bbbb", bar.infoText.text);
		Assert.Equal("Antras", bar.pavadinimasText.text);
		Image[] dots = bar.targetPage.GetComponentsInChildren<Image>();
		Assert.Equal(new[] { Color.red, Color.gray, Color.gray }, dots.Select(d => d.color));
		Assert.False(bar.prevButon.GetComponent<Button>().interactable);
		Assert.True(bar.nextButon.GetComponent<Button>().interactable);

		// Next takes effect without a frame and moves to the middle page, where both buttons are
		// enabled.
		bar.Next();
		Assert.Equal("cccc dddd", bar.infoText.text);
		Assert.Equal(Color.red, dots[1].color);
		Assert.True(bar.prevButon.GetComponent<Button>().interactable && bar.nextButon.GetComponent<Button>().interactable);

		// Closes the bar, which clears UiControl.textOn and the animator's OffOn.
		loader.OffOnInfoBar();
		Host.Frame();
		Assert.False(UiControl.textOn);
		Assert.False(bar.animationOffOn.GetBool("OffOn"));

		bar.targetPage = null; // no page dots, and a scroll bar instead
		bar.scroolBar = Go("scroll");
		// The short text "x" hides the scroll bar, while Long shows it and appears as one unpaged
		// text.
		info.UpdateTextOnly(0);
		Host.Frame();
		Assert.False(bar.scroolBar.activeSelf);
		info.UpdateTextOnly(1);
		Host.Frame();
		Assert.True(bar.scroolBar.activeSelf);
		Assert.Equal(Long, bar.infoText.text);
	}

	[Fact]
	public void VoicePlaysWhileOpenMutesResumesAndAPushedVoicePlaysOnce()
	{
		// 44100 samples at 44100 Hz make a one-second clip.
		AudioClip clip = AudioClip.Create("voice", 44100, 1, 44100, false);
		UiTextBar bar = null; UiTextBarInfo info = null; UiVoice voice = null;
		Func<bool, Action> scene = push => () =>
		{
			bar = Bar();
			info = Info(new[] { "a", "b" }, new[] { "x", "y" });
			// Entry 0 has no clip and entry 1 has one. The voice button is expected hidden for
			// entry 0 and shown while entry 1 plays.
			info.infoTextAudio = new[] { null, clip };
			info.infoBarOpenOnStart = !push;
			info.voicePush = push;
			voice = Add<UiVoice>("voice");
			voice.voiceOn = new Sprite(); voice.voiceOff = new Sprite();
			voice.voiceButtons = new[] { Add<Image>("icon", Go("button").transform) };
		};
		// Scene 1 opens the bar at start with voicePush off; scene 2 starts closed with voicePush
		// on.
		Host.AddScene(1, scene(false));
		Host.AddScene(2, scene(true));
		UiControl.loadLevel[1] = 1;
		Host.Load(1);
		Host.Frame();
		GameObject button = voice.voiceButtons[0].transform.parent.gameObject;
		Assert.False(button.activeSelf);

		info.UpdateTextOnly(1);
		Host.Frame();
		AudioSource src = bar.audioSource;
		Assert.Same(clip, src.clip);
		Assert.True(src.isPlaying && button.activeSelf);

		Host.Frames(10);
		// After ten frames of play the voice is toggled off. Playback pauses at time t rather than
		// rewinding and the icon turns to voiceOff; toggling back resumes within 0.03 s of t.
		voice.offOnVoice();
		Host.Frame();
		float t = src.time;
		Host.Frames(5);
		Assert.False(src.isPlaying);
		Assert.Equal(t, src.time);
		Assert.Same(voice.voiceOff, voice.voiceButtons[0].sprite);
		voice.offOnVoice();
		Host.Frame();
		Assert.True(src.isPlaying);
		Assert.InRange(src.time, t, t + 0.03f);
		Assert.Same(voice.voiceOn, voice.voiceButtons[0].sprite);
		// One more second passes the clip's end, and the clip must not start again.
		Host.Seconds(1);
		Assert.False(src.isPlaying); // played to the end, not again

		Host.Load(2);
		Host.Frame();
		info.UpdateTextOnly(1);
		Host.Frame();
		// With voicePush the clip plays although the bar is closed. After it ends, opening the bar
		// with On must not play it a second time.
		Assert.True(bar.audioSource.isPlaying && !UiControl.textOn);
		Host.Seconds(1.1f);
		Assert.False(bar.audioSource.isPlaying);
		bar.On();
		Host.Frames(3);
		Assert.False(bar.audioSource.isPlaying);
	}

	[Fact]
	public void EditorStoresTypedTextsAndSavesThemInBothForms()
	{
		InTempDir(dir =>
		{
			// Two saved entries per list. With edit and editOn set and selected 1, the editor
			// shows entry 1 as soon as the scene is built, before any frame.
			File.WriteAllLines("text/infoPav.txt", new[] { "P0", "P1" });
			File.WriteAllLines("text/infoApr.txt", new[] { "A0", "A1" });
			UiControl.edit = UiControl.editOn = true;
			UiTextBarInfo info = null; InputField pav = null, apr = null;
			Host.Build(() =>
			{
				info = Info(new string[2], new string[2]);
				info.saveName = "info";
				info.selected = 1;
				info.editor = Go("editor", info.transform);
				pav = Add<InputField>("pav", info.editor.transform);
				apr = Add<InputField>("apr", info.editor.transform);
				info.editTextPav = pav.textComponent = Add<Text>("t", pav.transform);
				info.editTextApr = apr.textComponent = Add<Text>("t", apr.transform);
			});
			Assert.True(info.editor.activeSelf);
			Assert.Equal("A1", apr.text);
			Assert.Equal("P1", info.editTextPav.text);

			// The typed texts are stored into entry 1 when UpdateTextOnly switches to entry 0, and
			// the fields are then refilled from entry 0.
			pav.text = "typed P"; apr.text = "typed A";
			info.UpdateTextOnly(0);
			Host.Frame();
			Assert.Equal(new[] { "P0", "typed P" }, info.infoTextPavadinimas);
			Assert.Equal(new[] { "A0", "typed A" }, info.infoTextAprasymas);
			Assert.Equal("A0", apr.text);

			// Both save forms must survive SaveTxt followed by LoadTxt. The lists are blanked in
			// between, so the values can only come from the files.
			foreach (bool load2 in new[] { false, true })
			{
				info.load2 = load2;
				info.SaveTxt();
				info.infoTextPavadinimas = new string[2];
				info.infoTextAprasymas = new string[2];
				info.LoadTxt();
				Assert.Equal(new[] { "P0", "typed P" }, info.infoTextPavadinimas);
				Assert.Equal(new[] { "A0", "typed A" }, info.infoTextAprasymas);
			}
			// After the last pass, with load2 true, infoApr.txt holds both entries joined by '#'.
			Assert.Equal("A0#typed A", File.ReadAllText("text/infoApr.txt"));
		});
	}

	[Fact]
	public void InfoBarAnimatorShowsTextAndPanelAndSavesTexts()
	{
		InTempDir(dir =>
		{
			infoBarAnimator bar = null;
			Host.Build(() =>
			{
				bar = Add<infoBarAnimator>("bar");
				// Entry k of tekstFile, tekstFilePav and tekstFileApr is line k of each asset.
				bar.tekstFile = new TextAsset("first\nsecond");
				bar.tekstFilePav = new TextAsset("P0\nP1");
				bar.tekstFileApr = new TextAsset("A0\nA1");
				bar.tekst = Add<Text>("text", bar.transform).gameObject;
				bar.infoTekst = Go("panel", bar.transform);
				bar.tekstPav = Add<Text>("pav", bar.infoTekst.transform).gameObject;
				bar.tekstApr = Add<Text>("apr", bar.infoTekst.transform).gameObject;
				// Per entry, showInfoTekst decides whether the panel with title and description
				// opens: hidden for entry 0, shown for entry 1, with the animator's OffOn
				// following it.
				bar.showInfoTekst = new[] { false, true };
				bar.offOn = Add<Animator>("anim").gameObject;
				bar.saveName = "bar";
			});
			Host.Frame();
			Animator anim = bar.offOn.GetComponent<Animator>();

			bar.PakeistiTekstaBar(1);
			Assert.Equal("second", bar.tekst.GetComponent<Text>().text);
			Assert.True(bar.infoTekst.activeSelf);
			Assert.Equal("P1", bar.tekstPav.GetComponent<Text>().text);
			Assert.Equal("A1", bar.tekstApr.GetComponent<Text>().text);
			Assert.True(anim.GetBool("OffOn"));

			bar.PakeistiTekstaBar(0);
			Assert.Equal("first", bar.tekst.GetComponent<Text>().text);
			Assert.False(bar.infoTekst.activeSelf);
			Assert.False(anim.GetBool("OffOn"));

			// The three lists are blanked between Save and Load, so the values checked can only
			// come from the saved files.
			bar.Save();
			bar.tekstai = new string[2]; bar.infoTextPavadinimas = new string[2]; bar.infoTextAprasymas = new string[2];
			bar.Load();
			Assert.Equal(new[] { "first", "second" }, bar.tekstai);
			Assert.Equal(new[] { "P0", "P1" }, bar.infoTextPavadinimas);
			Assert.Equal(new[] { "A0", "A1" }, bar.infoTextAprasymas);

			// Saving at start keeps the texts; the editor skips a list too short for the entry.
			infoBarAnimator keep = null;
			Host.Build(() =>
			{
				keep = Add<infoBarAnimator>("keep");
				keep.tekstai = new[] { "k0", "k1" }; keep.infoTextPavadinimas = new[] { "p0" };
				keep.isaugotiDabartini = keep.edit = true; keep.selected = 1; keep.saveName = "keep";
				keep.editTekst = Add<Text>("t", Add<InputField>("f1").transform).gameObject;
				keep.editInfoName = Add<Text>("t", Add<InputField>("f2").transform).gameObject;
			});
			Host.Frame();
			Assert.Equal(new[] { "k0", "k1" }, keep.tekstai);
			Assert.Equal("k1", keep.editTekst.GetComponent<Text>().text);
			keep.editTekst.GetComponent<Text>().text = "typed";
			keep.Save();
			// TxtLoader.LoadList reads the two saved entries back under the name keep, with the
			// typed text in slot 1.
			Assert.Equal(new[] { "k0", "typed" }, TxtLoader.LoadList("keep", 2));
		});
	}

	[Fact]
	public void InfoBundleFetchesItsCopyKeepsTheBundleOnErrorAndInfoCatchSavesIt()
	{
		InTempDir(dir =>
		{
			// Each entry is an id line, then a title line starting with & and a text line starting
			// with $, with @ before the next id. The file and the bundle differ only in wording,
			// so the checks can tell which one was used.
			File.WriteAllText("web.txt", "a\n&Web A\n$web text a\n@b\n&Web B\n$web text b\n");
			var bundle = new TextAsset("a\n&Bundled A\n$bundled a\n@b\n&Bundled B\n$bundled b");
			string url = "file://" + dir + "/";
			Text shown = null;
			Action<string> fetch = name =>
			{
				Host.Build(() =>
				{
					var inf = Add<informacija>("info");
					inf.infoBar = bundle; inf.url = url; inf.name = name;
				});
				// The bundled entries are already loaded at build time, before any download.
				Assert.Equal("Bundled B", informacija.info[1].pavadinimas[0]);
				Host.Frame();
				// Polls up to 500 times, 10 ms apart (about 5 s), while the console still shows
				// the connecting text, then runs one more frame so the result reaches the Text.
				for (int i = 0; i < 500 && console.print == "conecting..."; i++) { System.Threading.Thread.Sleep(10); Host.Frame(); }
				Host.Frame();
				Assert.Equal(console.print, shown.text);
			};
			Host.Build(() => shown = Add<console>("console").tekstas = Add<Text>("text"));

			// A failed fetch reports the error and keeps the bundled entries.
			fetch("missing.txt");
			Assert.Equal("www Error: " + url + "missing.txt", shown.text);
			Assert.Equal(new[] { "a", "b" }, informacija.info.Select(e => e.id));
			Assert.Equal("bundled b", informacija.info[1].tekstas[0]);

			// A successful fetch reports the entry count, 2, and replaces the bundled texts.
			fetch("web.txt");
			Assert.Equal("www OK: 2 / " + url + "web.txt", shown.text);
			Assert.Equal("Web B", informacija.info[1].pavadinimas[0]);

			UiTextBarInfo bar = null;
			Host.Build(() =>
			{
				bar = Info(new[] { "-" }, new[] { "-" });
				bar.saveName = "b";
				// infoCatch is expected to fill the info bar with saveName b from entry b during
				// the build.
				Add<infoCatch>("catch");
			});
			Assert.Equal(new[] { "Web B" }, bar.infoTextPavadinimas);
			Assert.Equal(new[] { "web text b" }, bar.infoTextAprasymas);

			// After F twice and S, text/visas/infobar.txt must hold only entry b, in the format
			// TextLoader reads.
			Press(KeyCode.F); Press(KeyCode.F); Press(KeyCode.S);
			var saved = informacija.TextLoader(File.ReadAllText("text/visas/infobar.txt"));
			Assert.Single(saved);
			Assert.Equal("b", saved[0].id);
			Assert.Equal(new[] { "Web B" }, saved[0].pavadinimas);
			Assert.Equal(new[] { "web text b" }, saved[0].tekstas);
		});
	}

	[Fact]
	public void MusicKeepsVolumeAndTimeAcrossScenesAndUiAudioToggles()
	{
		// 441000 samples at 44100 Hz make a ten-second clip, long enough to keep playing through
		// the scene loads.
		AudioClip clip = AudioClip.Create("music", 441000, 1, 44100, false);
		AudioSource src = null; Animator button = null; musicScript music = null;
		Func<float, Action> scene = volume => () =>
		{
			music = Add<musicScript>("music");
			src = music.gameObject.AddComponent<AudioSource>();
			src.clip = clip; src.volume = volume;
			button = Add<Animator>("button");
			music.knopke = button.gameObject;
		};
		// The scenes set different volumes, so the test can tell that the first scene's 0.8
		// carries into scene 2 rather than scene 2's 0.3.
		Host.AddScene(1, scene(0.8f));
		Host.AddScene(2, scene(0.3f));
		Host.Load(1);
		Host.Frames(50);
		Assert.True(src.isPlaying && button.GetBool("OffOn"));
		Assert.Equal(0.8f, src.volume);

		// OffOnMusic takes effect without a frame: it sets the volume to 0 or back to 0.8 and
		// flips the button's OffOn bool with it.
		music.OffOnMusic();
		Assert.Equal(0f, src.volume);
		Assert.False(button.GetBool("OffOn"));
		music.OffOnMusic();
		Assert.Equal(0.8f, src.volume);
		Assert.True(button.GetBool("OffOn"));

		AudioSource old = src;
		float t = src.time;
		// Loading scene 2 brings a new AudioSource, yet it keeps the volume and continues from
		// about the same time.
		Application.LoadLevel(2);
		Host.Frames(2);
		Assert.NotSame(old, src);
		Assert.True(src.isPlaying);
		Assert.Equal(0.8f, src.volume);
		Assert.InRange(src.time, t, t + 0.1f);

		// The music is muted and then scene 1 is loaded; one more toggle after the load must bring
		// back the 0.8 volume.
		music.OffOnMusic();
		Application.LoadLevel(1);
		Host.Frames(2);
		music.OffOnMusic(); // the source played muted from its wake on
		Assert.True(src.isPlaying && src.volume == 0.8f);

		UiAudio ui = null;
		Host.Build(() =>
		{
			ui = Add<UiAudio>("sound");
			ui.gameObject.AddComponent<AudioSource>().clip = clip;
			ui.On = new Sprite(); ui.Off = new Sprite();
			ui.buttons = new[] { Add<Image>("b") };
		});
		Host.Frame();
		Assert.False(ui.audio.isPlaying);
		// UiAudio starts silent. OffOn starts the clip and shows the On sprite; a second OffOn
		// stops it, resets time to 0 and shows Off.
		ui.OffOn();
		Host.Frames(5);
		Assert.True(ui.audio.isPlaying && ui.audio.time > 0);
		Assert.Same(ui.On, ui.buttons[0].sprite);
		ui.OffOn();
		Assert.False(ui.audio.isPlaying);
		Assert.Equal(0f, ui.audio.time);
		Assert.Same(ui.Off, ui.buttons[0].sprite);
	}
}
