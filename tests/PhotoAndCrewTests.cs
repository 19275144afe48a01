/*
 * Checks the screenshot share and the crew panel after the stage's first frame.
 */
using UnityEngine;
using Xunit;

public class PhotoAndCrewTests : StageTest
{
	[Fact]
	public void TakeScreenSharesAScreenSizedPicture ()
	{
		Stage.Open (1);
		Stage.Run (1);
		// The share stub's fields are static and outlive earlier tests, so the image is cleared to
		// show that no share has happened yet.
		AndroidSocialGate.image = null;
		Stage.photo.TakeScreen ();
		Assert.True (Stage.photo.picRoot.activeInHierarchy);
		Assert.False (Stage.photo.mainRoot.activeInHierarchy);
		Assert.Null (AndroidSocialGate.image);
		// The share waits for the end of this frame; the stub screen is 1280 by 720.
		Engine.Step ();
		Assert.False (Stage.photo.picRoot.activeInHierarchy);
		Assert.True (Stage.photo.mainRoot.activeInHierarchy);
		Assert.Equal ("Share this screen!", AndroidSocialGate.caption);
		Assert.StartsWith ("Download", AndroidSocialGate.message);
		Assert.Equal ((Screen.width, Screen.height), (AndroidSocialGate.image.width, AndroidSocialGate.image.height));
	}

	[Fact]
	public void CrewPanelShowsTheSavedCrew ()
	{
		PlayerPrefs.SetString ("nome", "Anna");
		PlayerPrefs.SetString ("nomeCo", "Luca");
		PlayerPrefs.SetInt ("DriverFlag", 12);
		PlayerPrefs.SetInt ("CoDriverFlag", 7);
		Stage.Open (1);
		Stage.Run (1);
		PilotiSovraImpr crew = Stage.crew;
		Assert.Equal (("Anna", "Luca", "12", "7"), (crew.Driver.text, crew.CoDriver.text, crew.DriverFlag.spriteName, crew.CoDriverFlag.spriteName));
		Assert.Equal (-320f, crew.GetComponent<TweenPosition> ().to.x);
		Assert.Equal (320f, GameObject.Find ("ContenitoreInfo").GetComponent<TweenPosition> ().to.x);
		Assert.Equal (Color.red, GameObject.Find ("TapToGo").transform.GetChild (0).GetComponent<UILabel> ().color);
	}

	[Fact]
	public void CrewPanelWithNothingSaved ()
	{
		Stage.Open (1);
		Stage.Run (1);
		// With no prefs saved, GetString gives "" and GetInt gives 0, shown as "0".
		Assert.Equal (("", "0"), (Stage.crew.Driver.text, Stage.crew.DriverFlag.spriteName));
	}
}
