/*
 * Drives the game through the Run harness: each test boots it, feeds simulated taps, touches and
 * waits, then asserts on component state, saved preferences or captured output. Cases cover a HUD
 * button dragged off before release, a button without callback, a tinting button, a slider, sound
 * fades and delays, music and a billboard following the camera.
 */
using UnityEngine;
using Xunit;

public class ControlsTests
{
	[Fact]
	public void HudButtonRunsHandlerOnReleaseButNotWhenDraggedOff()
	{
		// Discarded first so a recording left from an earlier test cannot skew the IsRecording
		// checks.
		MGReplaySystem.DiscardRecording();
		Run.Boot();
		Run.Tap("COAST 0m");
		Transform btn = Run.obj("gIconReplaykit");
		Vector3 p = Run.at(btn);
		// The press at the button's point must mark it Pressed; the next two calls move 400 units
		// above it and lift there, which must clear Pressed and start no recording.
		Run.Touch(p, true, true, false);
		Assert.True(btn.GetComponent<MGButton>().Pressed);
		Run.Touch(p + new Vector3(0, 400), false, true, false);
		Run.Touch(p + new Vector3(0, 400), false, false, true);
		Assert.False(btn.GetComponent<MGButton>().Pressed);
		Run.Wait(1);
		Assert.False(MGReplaySystem.IsRecording());

		Run.Tap(p);
		Assert.Equal("gIconReplaykitOn", btn.GetComponent<MGButton>().spriteData.spriteName);
		Run.Wait(1);
		Assert.True(MGReplaySystem.IsRecording());
		Assert.Equal(GE_GameEngine.eEngineMode.intro, GE_GameEngine.instance.engineMode);
		Run.Tap(p);
		Run.Wait(1);
		Assert.False(MGReplaySystem.IsRecording());
	}

	[Fact]
	public void NullCallbackDisablesButtonAndMissingShaderAddsNoGlow()
	{
		Run.Boot();
		MGButton btn = Run.screen.createSprite<MGButton>("gBtn");
		btn.InitButton((System.Action<MGUIInteraction>)null, "", 0);
		Assert.False(btn.enabled);
		btn.addPulseGlowEffect(0.1f, 0.8f);
		Assert.Equal(0, btn.transform.childCount);
		Assert.Contains("couldn't find the MG basic tex add shader", Run.output.ToString());
	}

	[Fact]
	public void ColorButtonTintsWhilePressed()
	{
		Run.Boot();
		MGButtonColor btn = Run.screen.createSprite<MGButtonColor>("gBtn");
		btn.InitButton(u => { }, Color.white, Color.blue, "", 0);
		btn.y = -500;
		// Read once, so the later checks only see tints the button writes into this same array
		// object.
		Color[] colors = btn.GetComponent<MeshFilter>().mesh.colors;
		Assert.Equal(Color.white, colors[0]);
		Run.Touch(Run.at(btn), true, true, false);
		Assert.Equal(Color.blue, colors[0]);
		Run.Touch(Run.at(btn), false, false, true);
		Assert.Equal(Color.white, colors[0]);
	}

	static MGSliderBar Slider()
	{
		Run.Boot();
		MGSliderBar slider = Run.screen.createSprite<MGSliderBar>("gSlider");
		slider.sliderBase = slider.createSprite("gSliderBase");
		slider.sliderHandle = slider.createSprite("gSliderHandle");
		slider.sliderHandle.s = 0.2f;
		slider.min = 0;
		slider.max = 10;
		slider.saveKey = "volume";
		return slider;
	}

	[Fact]
	public void SliderDraggedToMiddleSavesHalf()
	{
		MGSliderBar slider = Slider();
		float saved = -1;
		slider.saveCallback = (s, v) => saved = v;
		// The bar's centre is the midpoint of 0 to 10, so the stored and the reported values are
		// both expected to be 5.
		slider.change(slider.sliderBase.transform.position);
		slider.save();
		Assert.Equal(5f, MGLocalStorage.getFloat("volume", 0), 3);
		Assert.Equal(5f, saved, 3);
	}

	[Fact]
	public void SliderClampsAndShowsLabelOverrides()
	{
		MGSliderBar slider = Slider();
		slider.sliderLabel = Run.screen.createText("");
		slider.labelString = "Side";
		slider.addLabelOverride(0, 5, "west");
		slider.addLabelOverride(5, 10, "east");
		// 500 units either way runs past the bar, clamping to 10 and 0; 0 falls in the 0 to 5
		// override and shows west, but 10 shows its number, so the test expects an override's
		// upper end to be excluded.
		Assert.Equal(10f, slider.change(slider.sliderBase.transform.position + new Vector3(500, 0)), 3);
		Assert.Equal("Side: 10.00", slider.sliderLabel.currentString);
		Assert.Equal(0f, slider.change(slider.sliderBase.transform.position - new Vector3(500, 0)), 3);
		Assert.Equal("Side: west", slider.sliderLabel.currentString);
		slider.sliderLabel.x = slider.sliderBase.x - slider.sliderBase.w2 + slider.sliderLabel.w2;
		Assert.True(slider.sliderLabel.w > slider.sliderBase.w);
		Assert.Equal(slider.sliderLabel.w, slider.w, 3);
	}

	[Fact]
	public void SoundManagerRunsDelaysAndFades()
	{
		Run.Boot();
		MGSoundObj snd = MGSoundManager.instance.playSoundByName("engine", 1f);
		snd.fromVolume = 1;
		snd.targetVolume = 0;
		snd.fadeLength = 2;
		snd.currentRoutine = SND_ROUTINE.fade;
		Run.Wait(1f);
		// Fading 1 to 0 over 2 seconds gives 0.5 after 1 second; the ChangeVolume(0.5) that
		// follows cannot alter the final 0.
		Assert.Equal(0.5f, snd.aSource.volume, 3);
		MGSoundManager.instance.ChangeVolume(0.5f);
		Run.Wait(1.1f);
		Assert.Equal(SND_ROUTINE.none, snd.currentRoutine);
		Assert.Equal(0f, snd.aSource.volume, 3);

		snd.aSource.Stop();
		snd.volume = 1;
		snd.currentDelay = 0.5f;
		snd.currentRoutine = SND_ROUTINE.delay;
		// A 0.5 second delay must keep it silent at 0.4 seconds and playing by 0.6, at its volume
		// of 1 scaled by the 0.5 given to ChangeVolume.
		Run.Wait(0.4f);
		Assert.False(snd.aSource.isPlaying);
		Run.Wait(0.2f);
		Assert.True(snd.aSource.isPlaying);
		Assert.Equal(0.5f, snd.aSource.volume, 3);
	}

	[Fact]
	public void MusicKeepsPlayingAndFollowsMusicVolume()
	{
		Run.Boot();
		MGSoundManager.instance.setMusic("td_menuloop", true);
		MGSoundObj music = MGSoundManager.instance.music;
		MGSoundManager.instance.setMusic("td_menuloop", true);
		Assert.Same(music, MGSoundManager.instance.music);
		MGSoundManager.instance.ChangeMusicVolume(0.6f);
		Assert.Equal(0.6f, music.aSource.volume, 3);
	}

	[Fact]
	public void BillboardTurnsToCameraYaw()
	{
		Run.Boot();
		Run.Tap("COAST 0m");
		Run.Tap(new Vector3(360, 300));
		Run.Touch(new Vector3(360, 300), true, true, false);
		Run.Touch(new Vector3(460, 300), false, true, false);
		Transform sign = GE_GameEngine.instance.currentLevel._piecePool[0];
		// Precision 1 compares to one decimal place; the next check stops an unturned yaw of zero
		// from passing.
		Assert.Equal(GE_GameEngine.instance.gameCamera.transform.localEulerAngles.y, sign.localEulerAngles.y, 1);
		Assert.True(sign.localEulerAngles.y > 1);
	}
}
