/*
 * Starts a game session when the button is clicked, then logs a level-start event with the current
 * level through the Facebook plugin.
 */
using UnityEngine;
using UnityEngine.UI;
using Yurowm.GameCore;
using System.Collections.Generic;

[RequireComponent(typeof(Button))]
public class StartLevelButton : MonoBehaviour
{

	/// <summary>
	/// Holds the last instance whose Awake ran.
	/// </summary>
	public static StartLevelButton ins;

	private void Awake()
	{
		ins = this;
	}

	public void OnClick()
	{
		MonoBehaviourAssistant<SessionAssistant>.main.StartSession(null);

		print("sending facebook start event");


		Dictionary<string, object> parameters = new Dictionary<string, object>();
		// The level is sent as a string.
		parameters.Add("level", GameConstants.Level.ToString());
		Prime31.FacebookCombo.logEvent("level_obj_start_Dictionary", parameters);

	}
}
