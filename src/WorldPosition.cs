/*
 * On enable, places this object at an offset from the player, with the offset's z scaled by the
 * player's forward z; ground-mode objects keep that x/z and follow the board height each frame.
 */
using UnityEngine;

public class WorldPosition : MonoBehaviour {
		public bool bePlayer;
		public bool beGround;
		public Vector3 disPosition;

		public bool BeMirror;

		private Vector3 pos;
		private Vector3 postion;

		void OnEnable()
		{
			pos = new Vector3 (disPosition.x, disPosition.y, disPosition.z*Player.Instance.transform.forward.z);
			// Ground mode only stores the target here; its y is the raw offset, added to the hit
			// height in Update.
			if (beGround) {
				postion = new Vector3 (Player.Instance.transform.position.x + pos.x, pos.y,
					Player.Instance.transform.position.z + pos.z);
			} else {
				transform.position = Player.Instance.transform.position + pos;
			}
		}

		void Update()
		{
			if (beGround) {
				// Casts 10 units down from the player, not from this object.
				RaycastHit[] hits = Physics.RaycastAll (Player.Instance.transform.position, -Player.Instance.transform.up, 10f, (int)ConstData.BoardLayerMask);

				if (hits.Length > 0) {
					transform.position = new Vector3 (postion.x, hits [0].transform.position.y + pos.y, postion.z);
				} else {
					transform.position = postion;
				}
			}
		}
}
