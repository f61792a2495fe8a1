/*
 * Caps the frame rate at 60 on wake and switches scenes by name for menu buttons.
 */
using UnityEngine;

public class Menu : MonoBehaviour
{
	void Awake ()
	{
		Application.targetFrameRate = 60;
	}
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void LoadMenu1 ()
	{
		Application.LoadLevel ("drag_test");
	}

	public void LoadMenu2 ()
	{
		Application.LoadLevel ("drag_test2");
	}

	public void GoToMenu ()
	{
		Application.LoadLevel ("Menu");
	}


}
