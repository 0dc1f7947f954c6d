/*
 * Plays the safety-measures level through both demos, oxygen mask and life jacket, in either
 * order, on a scene that Build assembles. Build fills every scene reference of the SafetyMeasure
 * component. It also hides the masks, the worn jacket and both buttons, so any later check that
 * finds them active shows the level turned them on. The theory enters the level, checks the camera
 * move and that both buttons are shown, then calls Mask and Jacket in the chosen order. Each
 * helper gets a flag saying whether the other demo is already done, which decides if the remaining
 * demo's button must reappear.
 */
using PRIDALIN;
using UnityEngine;
using Xunit;

public class SafetyTests
{
	/// <summary>
	/// Level component under test; Build assigns it and both helpers read its references, so Build
	/// has to run inside World.Start before either helper.
	/// </summary>
	SafetyMeasure safety;

	void Build()
	{
		safety = World.Sounds(World.Add<SafetyMeasure>("Level", Vector3.zero));
		// The camera starts at CamStart and must reach CamEnd, six units forward in z, by the
		// theory's three-second check.
		safety.MainCam = World.Camera("Main Camera", new Vector3(0, 3, -30)).GetComponent<Camera>();
		safety.Initial_CamPos = World.Make("CamStart", new Vector3(0, 3, -30)).transform;
		safety.Final_CamPos = World.Make("CamEnd", new Vector3(0, 3, -24)).transform;
		// The hostess walks from x=-5 and Mask expects her exactly on HostessPlace at x=0 once the
		// mask indicator appears.
		safety.AirhostessNavMeshAgent = World.Walker("AirHostess", new Vector3(-5, 0, -16));
		safety.AirHostessCharacter = safety.AirhostessNavMeshAgent.transform;
		safety.AirhostessAnimator = safety.AirHostessCharacter.GetComponent<Animator>();
		safety.DestinationPositionAirHostess = World.Make("HostessPlace", new Vector3(0, 0, -16)).transform;
		safety.FatherAnimator = World.Add<Animator>("Father", new Vector3(-3, 0, -18));
		safety.FatherCharacterOBJ = safety.FatherAnimator.transform;
		safety.OxygenMaskAnimator = World.Add<Animator>("HostessMask", Vector3.zero);
		safety.maskedTarget = safety.OxygenMaskAnimator.gameObject;
		safety.FatherOxygenMaskAnimator = World.Add<Animator>("FatherMask", new Vector3(-3, 4, -18));
		safety.fathermaskedTarget = safety.FatherOxygenMaskAnimator.gameObject;
		// The strap is a child of the father's mask; after the drag, Mask checks that this mask
		// object has no parent.
		safety.childRotate = World.Make("MaskStrap", new Vector3(-3, 4, -18), safety.fathermaskedTarget.transform).transform;
		safety.Dragging = World.Sounds(World.Add<DragOxygenMask>("MaskHook", new Vector3(-3, 3.5f, -18)));
		safety.DragParentFatherMask = safety.Dragging.gameObject;
		safety.mustache = World.Make("Mustache", new Vector3(-3, 3, -18)).transform;
		safety.LifeJacketAnimator = World.Add<Animator>("HostessJacket", new Vector3(2, 0, -10));
		safety.LifeJacket = safety.LifeJacketAnimator.gameObject;
		safety.CharacterLifeJacket_Unwrap = World.Sounds(World.Add<dragJacket>("FatherJacket", new Vector3(-3, 0.5f, -12))).gameObject;
		safety.WearableJacketAnimator = World.Add<Animator>("FatherWornJacket", Vector3.zero);
		safety.WearableJacketFather = safety.WearableJacketAnimator.gameObject;
		safety.Belt = World.Make("Belt", new Vector3(0.5f, 2.5f, -18.5f)).transform;
		safety.O2_maskIndicator = World.Make("MaskIndicator", Vector3.zero);
		safety.LifeJacket_indicator = World.Make("JacketIndicator", Vector3.zero);
		safety.Transition_Mat = new Material("Transition");
		safety.MaskButton = HomeScenes.Button("DemoOfTheOxygenMask", null, new Vector3(-2, 1.5f, -20), safety.gameObject);
		safety.JacketButton = HomeScenes.Button("DemoOfTheLifeJacket", null, new Vector3(2, 1.5f, -20), safety.gameObject);
		safety.FullScreenParticle = World.Add<ParticleSystem>("FullScreen", Vector3.zero);
		safety.MissionEndParticle = World.Add<ParticleSystem>("MissionEnd", Vector3.zero);
		// These start inactive so that later activeSelf checks prove the level activated them.
		foreach (GameObject g in new[] { safety.maskedTarget, safety.fathermaskedTarget, safety.WearableJacketFather, safety.MaskButton, safety.JacketButton }) g.SetActive(false);
	}

	/// <summary>
	/// Runs the oxygen-mask demo; jacketDone says whether the jacket demo already finished, which
	/// decides whether the jacket button must be active at the end.
	/// </summary>
	void Mask(bool jacketDone)
	{
		World.Tap("DemoOfTheOxygenMask");
		// Tapping one demo must hide both buttons, so the other demo cannot be started mid-way.
		Assert.False(safety.MaskButton.activeSelf || safety.JacketButton.activeSelf);
		// Waits up to 16 s for the mask indicator; by then the hostess must stand on her place,
		// both masks must show and the wear-mask vocal must be loaded.
		Assert.True(World.RunUntil(() => safety.O2_maskIndicator.activeSelf, 16f));
		Assert.Equal(safety.DestinationPositionAirHostess.position, safety.AirHostessCharacter.position);
		Assert.True(safety.maskedTarget.activeSelf && safety.fathermaskedTarget.activeSelf);
		Assert.Equal(safety.vocal_WearTheOxygenMask, SoundManager._Instance.Vocal_AudioSource.clip);
		// Drags the mask hook from x=-3 to x=3 at the same height and depth.
		World.Drag(safety.DragParentFatherMask, Camera.main.WorldToScreenPoint(new Vector3(3, 3.5f, -18)));
		World.Run(1.6f);
		Assert.Null(safety.fathermaskedTarget.transform.parent);
		Assert.Equal(safety.Fx_OxygenMask, SoundManager._Instance.Fx_AudioSource.clip);
		// After the drop, the mission-end particle plays and input is back on about 7.1 s later;
		// the button check comes 4 s after that.
		World.Run(7.1f);
		Assert.True(safety.MissionEndParticle.isPlaying);
		Assert.True(InputX.enabled);
		World.Run(4f);
		// After the first demo (jacketDone false) the jacket button must be active again; after
		// the second it must stay hidden.
		Assert.Equal(!jacketDone, safety.JacketButton.activeSelf);
	}

	/// <summary>
	/// Mirror of Mask for the life jacket, with a longer 18 s wait for its indicator.
	/// </summary>
	void Jacket(bool maskDone)
	{
		World.Tap("DemoOfTheLifeJacket");
		Assert.False(safety.MaskButton.activeSelf || safety.JacketButton.activeSelf);
		Assert.True(World.RunUntil(() => safety.LifeJacket_indicator.activeSelf, 18f));
		Assert.Equal(safety.vocal_WearTheLifeJacket, SoundManager._Instance.Vocal_AudioSource.clip);
		// Dropping the folded jacket on the Belt point must, within 0.6 s, hide it, show the worn
		// jacket, set the father's "Wear jacket" animator bool and play the jacket sound.
		World.Drag(safety.CharacterLifeJacket_Unwrap, Camera.main.WorldToScreenPoint(safety.Belt.position));
		World.Run(0.6f);
		Assert.False(safety.CharacterLifeJacket_Unwrap.activeSelf);
		Assert.True(safety.WearableJacketFather.activeSelf);
		Assert.True(safety.FatherAnimator.GetBool("Wear jacket"));
		Assert.Equal(safety.Fx_LifeJacket, SoundManager._Instance.Fx_AudioSource.clip);
		World.Run(6f);
		Assert.True(safety.MissionEndParticle.isPlaying);
		World.Run(4f);
		Assert.Equal(!maskDone, safety.MaskButton.activeSelf);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void BothSafetyDemosAreLearntInEitherOrder(bool maskFirst)
	{
		World.Start(("SafetyMeasures", Build));
		World.EnterLevel(1);
		World.Run(3f);
		Assert.Equal(safety.Final_CamPos.position, Camera.main.transform.position);
		Assert.True(safety.MaskButton.activeSelf && safety.JacketButton.activeSelf);
		// Entering this level must leave 10 stored as LevelNumber.
		Assert.Equal(10, PlayerPrefs.GetInt("LevelNumber"));
		if (maskFirst) { Mask(false); Jacket(true); }
		else { Jacket(false); Mask(true); }
		// Once both demos are done, the full-screen particle starts within 0.1 s; BackOnScreen is
		// then called with 10, the same number stored above.
		World.Run(0.1f);
		Assert.True(safety.FullScreenParticle.isPlaying);
		World.Run(5.2f);
		World.BackOnScreen(10);
	}
}
