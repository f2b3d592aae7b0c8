/*
 * Drives the pause menu's sensitivity buttons and the zoomed bullet-time meter through clicks and
 * frame steps on the host, checking the UI and PlayerPrefs after each.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
	[Fact]
	public void SensitivityButtonsStayWithinOneToTenAndSave()
	{
		Host host = Play.Wave(0);
		host.Click("Pause");
		Text label = GameObject.Find("SensitivityLabel").GetComponent<Text>();
		// Sensitivity opens at 5 and moves one per click. Seven plus clicks stop at 10, twelve
		// minus clicks stop at 1, and each change is saved.
		Assert.Equal("5", label.text);
		host.Click("SensitivityPlus");
		Assert.Equal("6", label.text);
		Assert.Equal(6, PlayerPrefs.GetInt("settings_sensitivity"));
		for (int i = 0; i < 6; i++) host.Click("SensitivityPlus");
		Assert.Equal("10", label.text);
		Assert.Equal(10, PlayerPrefs.GetInt("settings_sensitivity"));
		for (int i = 0; i < 12; i++) host.Click("SensitivityMinus");
		Assert.Equal("1", label.text);
		Assert.Equal(1, PlayerPrefs.GetInt("settings_sensitivity"));
	}

	[Fact]
	public void BulletTimeDrainsTheMeterAndAnEmptyMeterZoomsOut()
	{
		Host host = Play.Wave(0);
		Player_BulletTime bulletTime = Player_BulletTime.Instance;
		Slider meter = bulletTime.hudIcon.progress;
		float start = meter.value;
		host.Wait(1);
		// Unzoomed, the meter fills over time. Once it is topped up, zooming in slows time and
		// drains it.
		Assert.True(meter.value > start);
		bulletTime.AddBulletTime(2 * bulletTime.maxTime);

		host.Click("Zoom");
		Assert.True(Player_Camera.Instance.Zoomed);
		host.Wait(1);
		Assert.True(Time.timeScale < 1);
		float full = meter.value;
		host.Wait(1);
		Assert.True(meter.value < full);

		// However much was added, the meter holds at most maxTime, so slowed time empties it within this.
		float limit = bulletTime.maxTime / bulletTime.timeScaleAmount;
		// Steps one frame at a time and stops as soon as the camera zooms out; the limit only
		// bounds the wait.
		for (float t = 0; t < limit && Player_Camera.Instance.Zoomed; t += Host.FrameTime) host.Frames(1);
		Assert.False(Player_Camera.Instance.Zoomed);
		Assert.True(meter.value < 0.01f);
		// Once zoomed out, the very next frame already refills the meter, and time soon runs at
		// full speed again.
		host.Frames(1);
		float refilled = meter.value;
		Assert.True(refilled > 0f);
		host.Wait(1);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(meter.value > refilled);
	}
}
