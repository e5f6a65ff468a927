/*
 * Holds the player's time, strength, mood and subject scores and mirrors every change into a UI
 * Text. Start fills strength and mood to their maxima and sets time to 40, then subscribes to four
 * operate events. The ScriptableObject-sender OnEvent applies each event's delta through the
 * property setters, so the labels refresh.
 */
using UnityEngine;
using UnityEngine.UI;

namespace STUDY
{
public class PlayerDataController : MonoBehaviour, IListener
{
	public Text timeText;
	public Text strengthText;
	public Text moodText;

	[Header ("study")]
	public Text chineseText;
	public int chineseValue;
	public Text mathText;
	public int mathValue;

	/// <summary>
	/// The setters store the value and refresh the matching Text, with no clamping.
	/// </summary>
	public int Chinese { get => chineseValue; set { chineseValue = value; chineseText.text = chineseValue.ToString (); } }
	public int Math { get => mathValue; set { mathValue = value; mathText.text = mathValue.ToString (); } }

	public int time;
	public int Time { get { return time; } set { time = value; timeText.text = time.ToString (); } }
	public int strength;
	public int maxStrength;
	/// <summary>
	/// Clamps only at the top. With maxStrength 10, strength 8 and a delta of +5, the result 13 is
	/// stored as 10 and shown as "10/10". A result below zero is stored as is.
	/// </summary>
	public int Strength { get { return strength; } set { strength = value > maxStrength ? maxStrength : value; strengthText.text = strength.ToString () + "/" + maxStrength.ToString (); } }
	public int mood;
	public int maxMood;
	public int Mood { get { return mood; } set { mood = value > maxMood ? maxMood : value; moodText.text = mood.ToString () + "/" + maxMood.ToString (); } }

	/// <summary>
	/// Start is called on the frame when a script is enabled just before
	/// any of the Update methods is called the first time.
	/// </summary>
	private void Start ()
	{
		// Assigning through the properties rather than the fields makes the labels show the
		// starting values.
		this.Strength = maxStrength;
		this.Mood = maxMood;
		this.Time = 40;

		EventManager.Instance.AddListener (EVENT_TYPE.OPERATE_TIME, this);
		EventManager.Instance.AddListener (EVENT_TYPE.OPERATE_LESSION, this);

		EventManager.Instance.AddListener (EVENT_TYPE.OPERATE_STRENGTH, this);
		EventManager.Instance.AddListener (EVENT_TYPE.OPERATE_MOOD, this);
	}

	public void OnEvent (EVENT_TYPE eventType, Component sender, Object param = null)
	{
	}
	public void OnEvent (EVENT_TYPE eventType, ScriptableObject sender, Object param = null)
	{
		switch (eventType)
		{
			case EVENT_TYPE.OPERATE_TIME:
				// The param must be the type that matches the event. Any other type throws on the
				// cast, and a null param throws on the field access.
				this.Time += ((PassInt) param).passValue;
				break;
			case EVENT_TYPE.OPERATE_STRENGTH:
				this.Strength += ((PassInt) param).passValue;
				break;
			case EVENT_TYPE.OPERATE_MOOD:
				this.Mood += ((PassInt) param).passValue;
				break;
			case EVENT_TYPE.OPERATE_LESSION:
				AddLessionValue ((PassLessionValue) param);
				break;
		}
	}

	private void AddLessionValue (PassLessionValue passObj)
	{
		// Categories other than CHINESE and MATH are ignored.
		switch (passObj.category)
		{
			case LESSION_CATEGORY.CHINESE:
				this.Chinese += passObj.passValue;
				break;
			case LESSION_CATEGORY.MATH:
				this.Math += passObj.passValue;
				break;
		}
	}
}
}
