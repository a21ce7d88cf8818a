/*
 * Exercises SecurePlayerPrefs on start. It writes one value of each basic type and logs each back,
 * then saves an object through SecureDataManager under the key "name" and reads it back through a
 * second manager.
 */
using UnityEngine;
using SecPlayerPrefs;

public class SecurePlayerPrefsDemo : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		// Basic API.
		SecurePlayerPrefs.SetFloat("float", 0.1f);
		SecurePlayerPrefs.SetBool("bool", true);
		SecurePlayerPrefs.SetInt("int", 100);
		SecurePlayerPrefs.SetString("string", "amazing!");
		
		Debug.Log(SecurePlayerPrefs.GetFloat("float"));
		Debug.Log(SecurePlayerPrefs.GetBool("bool"));
		Debug.Log(SecurePlayerPrefs.GetInt("int"));
		Debug.Log(SecurePlayerPrefs.GetString("string"));
		
		// Or you could use such Class based API 
		var data = new SecureplayerPrefsDemoClass();
		var manager = new SecureDataManager<SecureplayerPrefsDemoClass>("name");
		data.incremental 	= true;
		data.playID		 	= "tester";
		data.type 			= 10;
		
		manager.Save(data);
		
		// A fresh manager loads in its constructor, so the object read here comes back through
		// storage, not from the first manager's memory.
		var manager2 = new SecureDataManager<SecureplayerPrefsDemoClass>("name");
		data = manager2.Get();
		
		Debug.Log(data.incremental);
		Debug.Log(data.type);
		Debug.Log(data.playID);
	}
}

[System.Serializable]
public class SecureplayerPrefsDemoClass
{
	public SecureplayerPrefsDemoClass()
	{
		playID 		= string.Empty;
		type 		= 0;
		incremental = false;
	}
	
	public string playID 	{get; set; }
	public int    type		{get; set; }
	public bool   incremental{get; set; }
}
