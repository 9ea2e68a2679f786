/*
 * Board data linked left and right; the leftmost board of height 1 numbers its chain.
 */
using UnityEngine;

public class JumpBoard : MonoBehaviour {

	public JumpBoard left;
	public JumpBoard right;
	public int Hight;
	public Transform leftPoint;
	public Transform rightPoint;
	public EnemySpringPath springPathLeft;
	public EnemySpringPath springPathRight;
	public int index;
	public bool isTop;
	
	void Awake()
	{
		// Only the leftmost board in row 1 walks the chain rightward, giving indexes 1, 2, 3 and
		// so on; Unity's bool check stops at null.
		if(Hight == 1 && left == null)
		{
			JumpBoard temp = this;
			int i = 1;
			while(temp)
			{
				temp.index = i;
				i++;
				temp = temp.right;
			}
		}
		
	}


}
