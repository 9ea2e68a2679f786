using UnityEngine;

public class SingleMono<T> : MonoBehaviour where T : MonoBehaviour {

	private static T _instance;

	public static T Instance(){

		// Unity's null check also catches a destroyed instance, which is then looked up or
		// recreated.
		if (_instance == null) {

			// It does not exist yet, find it
			_instance = (T)FindObjectOfType (typeof(T));

			if (_instance == null) {

				// Instantiate it if it does not exist
				GameObject gb = new GameObject ();
				_instance = gb.AddComponent<T> ();
				gb.name = "(singleton) " + typeof(T).ToString ();

				// A created instance survives scene loads.
				DontDestroyOnLoad (gb);
			}
		}

		return _instance;

	}

}
