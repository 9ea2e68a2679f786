/*
 * Keeps sprite arrays across scene loads and exposes them through a static Instance set in Awake.
 */
using UnityEngine;

public class ImageManager : MonoBehaviour {
	public static ImageManager Instance;
	public Sprite[] spItem;
	public Sprite[] spPetRect;
	void Awake(){

		DontDestroyOnLoad(gameObject);
		Instance = this;

	}
}
