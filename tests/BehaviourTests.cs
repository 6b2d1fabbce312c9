/*
 * Tests that build a small level with Scene.Level, advance the Engine by single frames or by
 * seconds, and then check what the game's behaviour scripts did through the stubbed object model.
 * Covered are flag-driven rotation, timed cloth pushes, particle warm-up, joystick resizing,
 * animation-event sounds, a door that closes once, objects hidden by saved state and a screenshot
 * file. Objects are looked up again with GameObject.Find, which only returns active objects, so
 * Assert.Null means the object was deactivated or destroyed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BehaviourTests
{
	[Fact]
	public void RotateTurnsAboutTheAxisOfItsFlag()
	{
		// Every object gets rotateSpeed 30, so the half-second step below expects a 15-degree
		// turn: 30 × 0.5 = 15.
		Scene.Level("Church", () =>
		{
			foreach (var flag in new[] { "rotateX", "rotateFan", "rotateCrystal", "none" })
			{
				var r = Scene.Make(flag, Vector3.zero, typeof(Rotate)).GetComponent<Rotate>();
				r.rotateSpeed = 30;
				// The "none" object sets no flag field, so it keeps whatever flag values the
				// script starts with.
				if (flag != "none") typeof(Rotate).GetField(flag).SetValue(r, true);
			}
		});
		Engine.Step(0.5f);
		// Vector3's == holds only when the squared distance is under about 1e-10, so these angles
		// must match almost exactly; the last check allows 0.01 instead.
		Assert.True(GameObject.Find("rotateX").transform.eulerAngles == new Vector3(0, 15, 0));
		Assert.True(GameObject.Find("rotateFan").transform.eulerAngles == new Vector3(15, 0, 0));
		Assert.True(GameObject.Find("rotateCrystal").transform.eulerAngles == new Vector3(0, 0, 15));
		Assert.True(Vector3.Distance(GameObject.Find("none").transform.eulerAngles, new Vector3(10, 10, 10)) < 0.01f);
	}

	[Fact]
	public void WarmUpsAndTimedPushes()
	{
		InteractiveCloth cloth = null;
		ParticleEmitter[] emitters = null;
		GUITexture stick = null;
		Scene.Level("Forest", () =>
		{
			cloth = Scene.Make("Flag", Vector3.zero, typeof(InteractiveCloth)).GetComponent<InteractiveCloth>();
			Scene.Make("Wind", Vector3.zero, typeof(AddForceToCloth)).GetComponent<AddForceToCloth>().cloth = cloth;
			emitters = new[] { "Fog", "Smoke" }.Select(n => Scene.Make(n, Vector3.zero, typeof(ParticleEmitter)).GetComponent<ParticleEmitter>()).ToArray();
			var warm = Scene.Make("Warmup", Vector3.zero, typeof(SimulateParticles)).GetComponent<SimulateParticles>();
			warm.emitters = emitters;
			warm.warmupTime = 2.5f;
			stick = Scene.Gui("Stick", 0.1f, 0.1f).guiTexture;
			var go = Scene.Make("Resizer", Vector3.zero);
			// The resizer is added while its object is inactive and the object is then
			// reactivated; the width check right after the level is built expects the resize to be
			// done by then.
			go.SetActive(false);
			go.AddComponent<JoystickResizer>().t = stick;
			go.SetActive(true);
		});
		// With the stub screen 1280 wide the expected width is 0.0785 × 1280 = 100.48, and the
		// height must equal it.
		Assert.Equal(0.0785f * 1280, stick.pixelInset.width);
		Assert.Equal(stick.pixelInset.width, stick.pixelInset.height);
		Engine.Step();
		Assert.All(emitters, e => Assert.Equal(3, e.simulated));
		// The runs bracket the first push between 0.95 and 1.05 seconds and expect two more by
		// 3.05 seconds, the third equal to (1, 1, 1).
		Engine.Run(0.95f);
		Assert.Empty(cloth.forces);
		Engine.Run(0.1f);
		Assert.Single(cloth.forces);
		Engine.Run(2);
		Assert.Equal(3, cloth.forces.Count);
		Assert.True(cloth.forces[2] == Vector3.one);
	}

	[Fact]
	public void AnimationEventsPlayTheirSoundsAndAnimationsAndTheDoorClosesOnce()
	{
		Scene.Level("Mausoleum", () =>
		{
			Scene.Make("Angel", Vector3.zero, typeof(AudioSource), typeof(AnimationPlaySound), typeof(SecondaryAnimation))
				.GetComponent<SecondaryAnimation>().secondaryAni = Scene.Make("Wings", Vector3.zero, typeof(Animation));
			Scene.Make("DoorTrigger", Vector3.zero, typeof(CloseDoor)).GetComponent<CloseDoor>().door = Scene.Make("Door", Vector3.zero, typeof(Animation));
		});
		Engine.Step();
		GameObject.Find("Angel").SendMessage("PlayAudio");
		GameObject.Find("Angel").SendMessage("SecondaryAnimationStart");
		Assert.True(GameObject.Find("Angel").audio.isPlaying);
		Assert.True(GameObject.Find("Wings").animation.isPlaying);
		// doorOpen is static, so it is set directly; the two trigger entries must log the door's
		// close animation only once and leave doorOpen false.
		CloseDoor.doorOpen = true;
		GameObject.Find("DoorTrigger").SendMessage("OnTriggerEnter");
		GameObject.Find("DoorTrigger").SendMessage("OnTriggerEnter");
		Assert.Equal(1, Engine.log.Count(l => l == "Animation Door plays MausoleumDoorClose"));
		Assert.False(CloseDoor.doorOpen);
	}

	[Fact]
	public void TheCoinAndTheOfficerAreHiddenWhenTheirStateSaysSo()
	{
		Action build = () =>
		{
			Scene.Make("CollectableCoin", Vector3.zero);
			Scene.Make("CoinFixer", Vector3.zero, typeof(CoinFixerGraveyard));
			Scene.Make("Officer", Vector3.zero);
			Scene.Make("OfficerControl", Vector3.zero, typeof(OfficerLibrary));
		};
		Scene.Level("Library", build);
		Engine.Step();
		Assert.NotNull(GameObject.Find("CollectableCoin"));
		Assert.Null(GameObject.Find("Officer"));

		Scene.Level("Library", build);
		// coinTotal is set after Scene.Level has built the objects and before the first step, so
		// the swap checked below is expected in that step.
		CollectableCoins.coinTotal = 1;
		GameObject.Find("OfficerControl").SendMessage("OfficerShouldBeActive");
		Engine.Step();
		Assert.Null(GameObject.Find("CollectableCoin"));
		Assert.NotNull(GameObject.Find("Officer"));
	}

	[Fact]
	public void AScreenshotIsOnePngAtFourTimesTheScreenSize()
	{
		Scene.Level("Church", () => Scene.Make("Shots", Vector3.zero, typeof(Screenshots)).GetComponent<Screenshots>().takeThatShot = true);
		Engine.Step();
		Engine.Step();
		var file = Path.Combine(Application.persistentDataPath, "Screenshot.png");
		Assert.Single(Directory.GetFiles(Application.persistentDataPath));
		var png = File.ReadAllBytes(file);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
		// Bytes 16 to 19 are the IHDR width, after the 8-byte signature, 4-byte length and 4-byte
		// type; 5120 = 1280 × 4 and 2880 = 720 × 4.
		Assert.Equal(5120, png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19]);
		Assert.Equal(2880, png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23]);
		// Some script is expected to log the data folder path as a whole log entry.
		Assert.Contains(Application.persistentDataPath, Engine.log);
	}
}
