/*
 * Every three seconds, logs the current I2 language and switches it.
 */
using I2.Loc;
using UnityEngine;

public class TestLocalization : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		Invoke("test", 3f);
	}

	void test()
	{
		Debug.Log("Language: " + LocalizationManager.CurrentLanguage);

		// English becomes Romanian; any other language becomes English.
		switch (LocalizationManager.CurrentLanguage)
		{
			case "English":
				LocalizationManager.CurrentLanguage = "Romanian";
				break;
			default:
				LocalizationManager.CurrentLanguage = "English";
				break;
		}

		// Scheduling itself again keeps the cycle running.
		Invoke("test", 3f);
	}
}
