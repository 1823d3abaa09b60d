using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The first start runs through the tutorial, played by touch, to the first-login screen, where the
/// nickname is given.</summary>
public class TutorialTests : IClassFixture<GameServerFixture>
{
	public TutorialTests(GameServerFixture server) { }

	[Fact]
	public void TheTutorialPlayedByTouchEndsOnTheFirstLoginScreen()
	{
		using var game = new GameDriver();
		game.WaitFor(STSceneNameConstants.STSTART_SCENE);
		game.Tap("Title/TapToStartButton/Button");
		game.WaitFor(STSceneNameConstants.TUTORIAL_SCENE, 60);

		int failures = EngineHost.Exceptions.Count;
		var player = new NotePlayer();
		var judged = new HashSet<string>();
		var judgeText = EngineHost.FindActive("m_judgeTextSpriteRenderer").GetComponent<SpriteRenderer>();
		Assert.True(player.Play(200, () =>
		{
			if (judgeText.sprite != null) judged.Add(judgeText.sprite.name);
			return GameDriver.IsLoaded(STSceneNameConstants.STFIRST_LOGIN_SCENE);
		}), "the tutorial did not end");
		Assert.Equal(5, player.PartsSeen);
		Assert.Empty(EngineHost.Exceptions.Skip(failures).Select(e => e.ToString()));
		Assert.False(GameDriver.IsLoaded(STSceneNameConstants.TUTORIAL_SCENE));
		Assert.Contains("m_judgeTextSprites0", judged);   // PERFECT shown
	}

	[Fact]
	public void AnEmptyNicknameIsRefusedAndAGivenOneIsSavedAfterTheSkippedTutorial()
	{
		using var game = new GameDriver();
		game.WaitFor(STSceneNameConstants.STSTART_SCENE);
		game.Tap("Title/TapToStartButton/Button");
		game.WaitFor(STSceneNameConstants.TUTORIAL_SCENE, 60);
		game.Tap("UI Root/Skip");
		game.WaitFor(STSceneNameConstants.STFIRST_LOGIN_SCENE);
		game.Pump(1);

		game.Type("FirstLogin/NicknameInput/InputField", "");
		game.Tap("FirstLogin/DecisionButton/Button");
		game.Pump(2);
		Assert.Empty(GameDriver.Texts("FirstLogin/MessageText02"));

		game.Type("FirstLogin/NicknameInput/InputField", "Alice");
		game.Tap("FirstLogin/DecisionButton/Button");
		Assert.True(game.Pump(10, () => STPlayer.instance.playerData.nickname == "Alice"), "the nickname was not accepted");
		Assert.Equal(new[] { "Welcome, Alice!" }, GameDriver.Texts("FirstLogin/MessageText02"));
		// the header (hidden on this screen) carries the name
		Assert.Equal("Alice", UnityEngine.Object.FindObjectsOfType<STUserInformationView>(true).Single().nicknameLabel.GetText());

		// the next start logs in with the name the server kept
		game.Restart();
		game.WaitFor(STSceneNameConstants.STSTART_SCENE);
		game.Tap("Title/TapToStartButton/Button");
		game.WaitFor(STSceneNameConstants.STHOME_SCENE, 60);
		Assert.Equal("Alice", STPlayer.instance.playerData.nickname);
	}
}

/// <summary>A player's one finger on the play screen: taps each note as it reaches its lane (flicks the flick notes the
/// way they point, follows a hold to its end); frames run without waiting on the clock, as nothing goes to the server
/// meanwhile.</summary>
public sealed class NotePlayer
{
	readonly HashSet<(BaseNoteController, int)> seen = new HashSet<(BaseNoteController, int)>();   // a pooled note comes again with another id
	readonly Queue<BaseNoteController> arrived = new Queue<BaseNoteController>();
	readonly Func<BaseNoteController, bool> wanted;
	IEnumerator<bool> gesture;
	string lastDescription;

	/// <summary>The tutorial parts whose description was shown.</summary>
	public int PartsSeen { get; private set; }
	/// <summary>Notes touched.</summary>
	public int Touched { get; private set; }

	/// <summary>wanted: which arrived notes to touch (all if null; the others are left to pass).</summary>
	public NotePlayer(Func<BaseNoteController, bool> wanted = null) { this.wanted = wanted ?? (n => true); }

	/// <summary>Plays for up to the game seconds, or until the condition holds; returns whether it held.</summary>
	public bool Play(double seconds, Func<bool> until)
	{
		for (int frame = 0; frame < seconds * 60; frame++)
		{
			if (until()) return true;
			Watch();
			if (gesture == null && arrived.Count > 0) { gesture = Gesture(arrived.Dequeue()); Touched++; }
			if (gesture != null && !gesture.MoveNext()) gesture = null;
			EngineHost.Step(1f / 60f);
			if (frame % 30 == 0) System.Threading.Thread.Sleep(1);
		}
		return until();
	}

	void Watch()
	{
		var description = UnityEngine.Object.FindObjectsOfType<NoteTutorialAnimation>().FirstOrDefault();
		var label = description == null ? null : description.GetComponentsInChildren<UILabel>().Select(l => l.text).FirstOrDefault(t => !string.IsNullOrEmpty(t));
		if (label != null && label != lastDescription) PartsSeen++;
		lastDescription = label ?? lastDescription;
		foreach (var note in UnityEngine.Object.FindObjectsOfType<BaseNoteController>())
		{
			var mover = note.GetComponent<NoteMoveController>();
			if (!mover.enabled || note.transform.localScale.x < 1f || note.m_noteVariables.IsHoldEnd() || !seen.Add((note, note.m_noteVariables.noteID))) continue;
			if (wanted(note)) arrived.Enqueue(note);
		}
	}

	static Vector2 OnScreen(Transform t) { var p = Camera.main.WorldToScreenPoint(t.position); return new Vector2(p.x, p.y); }

	// one step per frame: false ends the gesture
	IEnumerator<bool> Gesture(BaseNoteController note)
	{
		var at = OnScreen(note.transform);
		EngineHost.SetTouch(at.x, at.y);
		yield return true;
		if (note is FlickNoteController flick)
			EngineHost.SetTouch(at.x + (flick.noteDirection == 1 ? -40f : 40f), at.y);
		else if (note is HoldNoteController)
		{
			// the finger follows the hold's light to the end of the hold
			yield return true;
			HoldEffectNoteController light;
			while ((light = UnityEngine.Object.FindObjectsOfType<HoldEffectNoteController>().FirstOrDefault(h => h.GetComponent<BoxCollider>().enabled)) != null)
			{
				var p = OnScreen(light.transform);
				EngineHost.SetTouch(p.x, p.y);
				yield return true;
			}
		}
		yield return true;
		EngineHost.ReleaseTouch();
		yield return true;
	}
}
