/*
 * Tests of the conversation system. Helpers build tappable talk objects whose numbered line fields
 * are filled by reflection and characters that carry an Animator. Each test starts a talk by tap,
 * trigger or level start, advances time with Engine.Run or Scene.Until, and reads GUI.drawn to see
 * which text showed. The checks cover line timing, skipping, the question menu, follow-up actions
 * such as hiding objects or moving the cat, and whether the joysticks and menu button come back
 * when the talk ends.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ConversationTests
{
	static Conversation Talk(string name, Vector3 at, params string[] lines)
	{
		var go = Scene.Tappable(name, at, typeof(Conversation), typeof(af));
		go.tag = "StartConvo";
		var talk = go.GetComponent<Conversation>();
		// lines[i] goes to the field named line(i + 1), so the first string fills line1; each text
		// keeps the prefix before its bar as written.
		for (var i = 0; i < lines.Length; i++) typeof(Conversation).GetField("line" + (i + 1)).SetValue(talk, lines[i]);
		return talk;
	}

	static Animator Character(string name)
	{
		var go = Scene.Make(name, new Vector3(0, 0, 10), typeof(Animator), typeof(Talking));
		return go.GetComponent<Animator>();
	}

	[Fact]
	public void ATapStartsATalkThatShowsEachLineAndGivesTheControlsBack()
	{
		Animator lucy = null;
		Scene.Level("Church", () =>
		{
			lucy = Character("Lucy");
			Talk("ConvoLucy", new Vector3(0, 0, 1.5f), "l|Hello.", "m|This line is long enough to earn a bonus of two seconds.").destroyObj = true;
			Talk("ConvoFar", new Vector3(4, 0, 5), "l|Too far.");
		});
		Engine.Step();
		// The talk at (4, 0, 5) is tapped first and must not start; the one at (0, 0, 1.5) must.
		Scene.Tap("ConvoFar");
		Assert.False(Conversation.theresAConvoOn);
		Scene.Tap("ConvoLucy");
		var start = Time.time;
		Assert.True(Conversation.theresAConvoOn);
		Assert.Contains("Hello.", GUI.drawn);
		Assert.Contains("Lucy", GUI.drawn);
		Assert.True(lucy.GetBool("Talking"));
		Assert.Null(GameObject.Find("Dual Joysticks"));
		Assert.False(GameObject.Find("iMenu").guiTexture.enabled);
		Assert.True(GameObject.Find("iSkipDialog").guiTexture.enabled);

		// The second line must appear 3 to 3.05 seconds after the tap; the first line, "Hello.",
		// is short.
		Assert.InRange(Scene.Until(() => GUI.drawn.Contains("Myles")) - start, 3, 3.05f);
		Assert.False(lucy.GetBool("Talking"));
		var second = Time.time;
		// A skip tap right after the line appears leaves it showing, while one 0.6 seconds later
		// ends the talk well under the 3 seconds a line lasts.
		Scene.TapGui("iSkipDialog");
		Assert.Contains("Myles", GUI.drawn);
		Engine.Run(0.6f);
		Scene.TapGui("iSkipDialog");
		Assert.DoesNotContain("Myles", GUI.drawn);
		Assert.True(Time.time - second < 3);
		Assert.False(Conversation.theresAConvoOn);
		Assert.NotNull(GameObject.Find("Dual Joysticks"));
		Assert.True(GameObject.Find("iMenu").guiTexture.enabled);
		Engine.Run(0.2f);
		// destroyObj was set on this talk, so 0.2 seconds after the end its object must no longer
		// be found.
		Assert.Null(GameObject.Find("ConvoLucy"));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void TheLineTimerAddsTheLengthBonus()
	{
		Scene.Level("Church", () => Talk("ConvoLong", Vector3.zero, "m|" + new string('a', 64), "m|next").startLevelConvo = true);
		var start = Scene.Until(() => Conversation.theresAConvoOn);
		// A 64-character first line lasts 5 to 5.05 seconds, against 3 for the short line in the
		// test above, so the length adds 2 seconds.
		Assert.InRange(Scene.Until(() => GUI.drawn.Contains("next")) - start, 5, 5.05f);
	}

	[Fact]
	public void ThePlayerWalkingInStartsATalk()
	{
		Scene.Level("Church", () => Talk("ConvoDoor", new Vector3(0, 0, 5), "m|A door."));
		Engine.Step();
		// Only the Player's collider entering the trigger starts the talk; the Camera's must not.
		GameObject.Find("ConvoDoor").SendMessage("OnTriggerEnter", GameObject.Find("Camera").collider);
		Engine.Step();
		Assert.False(Conversation.theresAConvoOn);
		GameObject.Find("ConvoDoor").SendMessage("OnTriggerEnter", GameObject.Find("Player").collider);
		Engine.Step();
		Assert.Contains("A door.", GUI.drawn);
	}

	[Fact]
	public void TheCatWalksToItsTargetAfterTheBookTalk()
	{
		GameObject cat = null;
		Scene.Level("Library", () =>
		{
			cat = Scene.Make("Cat", Vector3.zero, typeof(Animator), typeof(CatGuide));
			cat.GetComponent<CatGuide>().catEv = Scene.Make("Evidence", new Vector3(10, 0, 0)).transform;
			var talk = Talk("ConvoLucyBook", Vector3.zero, "m|Follow the cat.", "d|");
			talk.startLevelConvo = true;
			talk.GetComponent<af>().setActiveRecur = cat;
			talk.GetComponent<af>().setActiveRecurToo = Scene.Make("CatEvidence", new Vector3(0, 0, 4));
		});
		// Time.time > 1 keeps this from returning before the start-of-level talk has begun, when
		// no talk is on yet either.
		var ended = Scene.Until(() => !Conversation.theresAConvoOn && Time.time > 1);
		var moving = Scene.Until(() => cat.GetComponent<Animator>().GetBool("Running"));
		Assert.InRange(moving - ended, 3, 3.05f);
		var arrived = Scene.Until(() => !cat.GetComponent<Animator>().GetBool("Running"));
		// The cat must start running 3 seconds after the talk ends, run for about 5 seconds and
		// stop at CatEvidence's position (0, 0, 4).
		Assert.InRange(arrived - moving, 4.9f, 5.1f);
		Assert.True(cat.transform.position == new Vector3(0, 0, 4));
		Engine.Run(5);
		// From (0, 0, 4) the evidence at (10, 0, 0) lies along (10, 0, -4), which the cat must
		// face after 5 more seconds.
		Assert.True(Vector3.Distance(cat.transform.rotation * Vector3.forward, new Vector3(10, 0, -4).normalized) < 0.05f);
	}

	[Fact]
	public void BothHouseTalksHideLucyAndTheOfficerAndStartTheNextTalk()
	{
		Scene.Level("House", () =>
		{
			Scene.Make("Directional light", Vector3.zero, typeof(TwoConvosHouse));
			foreach (var name in new[] { "TalkToOfficerBlocker", "Lucy", "Officer" }) Scene.Make(name, Vector3.zero);
			Talk("ConvoOfficerHouse", new Vector3(-1, 0, 1.5f), "m|Officer.", "d|");
			Talk("ConvoLucyHouse", new Vector3(1, 0, 1.5f), "m|Lucy.", "d|");
			Talk("ConvoAlone", new Vector3(0, 5, 5), "m|Alone at last.");
		});
		Engine.Step();
		Scene.Tap("ConvoOfficerHouse");
		Scene.Until(() => !Conversation.theresAConvoOn);
		// After the first talk Lucy must still be there at 1.7 seconds; the extra 0.2 seconds lets
		// the second talk be tapped.
		Engine.Run(1.7f);
		Assert.NotNull(GameObject.Find("Lucy"));
		Engine.Run(0.2f);
		Scene.Tap("ConvoLucyHouse");
		Scene.Until(() => !Conversation.theresAConvoOn);
		Assert.Null(GameObject.Find("TalkToOfficerBlocker"));
		// Once both talks are done the blocker goes at once, Lucy and the Officer within 1.1
		// seconds, and the untapped ConvoAlone talk must then show its line.
		Engine.Run(1.1f);
		Assert.Null(GameObject.Find("Lucy"));
		Assert.Null(GameObject.Find("Officer"));
		Scene.Until(() => GUI.drawn.Contains("Alone at last."));
	}

	[Fact]
	public void TheQuestionMenuPlaysEachSubTalkAndTheXButtonEndsIt()
	{
		Scene.Level("Church", () =>
		{
			Character("Lucy");
			var talk = Talk("A_Lucy", Vector3.zero, "l|Ask me.", "d|");
			talk.startLevelConvo = true;
			var bridge = talk.gameObject.AddComponent<ConvoBridge>();
			bridge.q1 = "Where were you?";
			bridge.q2 = "Who did it?";
			talk.gameObject.AddComponent<ConvoSub1>().line1 = "l|At home.";
			talk.gameObject.AddComponent<ConvoSub2>().line1 = "l|Not me.";
		});
		Scene.Until(() => GUI.drawn.Contains("Who did it?"));
		Assert.Contains("Where were you?", GUI.drawn);
		Assert.True(Conversation.theresAConvoOn);
		// Each question button plays only its own sub-talk's line and then brings the menu back,
		// shown again by "Who did it?".
		Scene.TapGui("iGUIQuestion1");
		Assert.Contains("At home.", GUI.drawn);
		Assert.DoesNotContain("Not me.", GUI.drawn);
		Scene.Until(() => GUI.drawn.Contains("Who did it?"));
		Scene.TapGui("iGUIQuestion2");
		Assert.Contains("Not me.", GUI.drawn);
		Scene.Until(() => GUI.drawn.Contains("Who did it?"));
		Assert.Null(GameObject.Find("Dual Joysticks"));
		// The X button ends the whole talk; 0.2 seconds later the menu is gone, touches are no
		// longer stopped and the joysticks and menu button are back.
		Scene.TapGui("iGUIXConvo");
		Engine.Run(0.2f);
		Assert.DoesNotContain("Who did it?", GUI.drawn);
		Assert.False(Conversation.theresAConvoOn);
		Assert.False(CameraMatch.miscStopTouches);
		Assert.NotNull(GameObject.Find("Dual Joysticks"));
		Assert.True(GameObject.Find("iMenu").guiTexture.enabled);
	}
}
