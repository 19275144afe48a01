/*
 * Sets up the driver and co-driver intro panel. Start colours the label under "TapToGo" red, sets
 * the x targets of this object's and "ContenitoreInfo"'s position tweens to -320 and 320, and
 * fills flags and names from PlayerPrefs.
 */
using UnityEngine;

public class PilotiSovraImpr : MonoBehaviour
{

	public UISprite DriverFlag;
	public UISprite CoDriverFlag;
	public UILabel Driver;
	public UILabel CoDriver;


	TweenPosition ThisWind;
	TweenPosition ThatWind;
	GameObject ThatWindOb;
	UILabel TapStart;
	GameObject TapStartOb;
	Transform labelOb;
	
	// Use this for initialization
	void Start ()
	{
		TapStartOb = GameObject.Find ("TapToGo");
		labelOb = TapStartOb.transform.GetChild (0);
		TapStart = labelOb.gameObject.GetComponent<UILabel> ();
		TapStart.color = Color.red;
		
		ThatWindOb = GameObject.Find ("ContenitoreInfo");
		ThatWind = ThatWindOb.GetComponent<TweenPosition> ();
		
		ThisWind = this.gameObject.GetComponent<TweenPosition> ();
		
		ThatWind.to.x = 320;
		ThisWind.to.x = -320;

		// Flags keep their inspector sprites unless a saved flag id exists; the id is used
		// directly as the sprite name.
		if (PlayerPrefs.HasKey ("DriverFlag")) {
			DriverFlag.spriteName = PlayerPrefs.GetInt ("DriverFlag").ToString ();
		}
		if (PlayerPrefs.HasKey ("CoDriverFlag")) {
			CoDriverFlag.spriteName = PlayerPrefs.GetInt ("CoDriverFlag").ToString ();
		}
		
		
		
		// Names are read without a HasKey check, so a missing key yields GetString's default.
		Driver.text = PlayerPrefs.GetString ("nome");
		CoDriver.text = PlayerPrefs.GetString ("nomeCo");
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
