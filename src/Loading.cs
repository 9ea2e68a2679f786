/*
 * Four scaled-time seconds after each enable, sets the game state to Pause and deactivates this
 * object.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
    private void OnEnable()
    {
		Debug.Log("loading 3s ");
        Invoke("loadEnd",4);
    }
    void loadEnd()
    {
		GameManager.Instance.gamestate = GameState.Pause;
		this.gameObject.SetActive(false);
    }
}
