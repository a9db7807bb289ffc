/*
 * Menu button handlers: start loads scene index 1, exit quits the application.
 */
using UnityEngine;

public class Game : MonoBehaviour {
	void Start () {
	
	}

	void Update () {
	}

	public void ClickStart()
	{
		Application.LoadLevel(1);
	}

	public void ClickExit()
	{
		Application.Quit();
	}
}
