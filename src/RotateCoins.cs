/*
 * Spins each direct child around its y axis by rotateSpeed degrees per second, scaled by frame
 * time; the default of -180 gives a half turn each second.
 */
using UnityEngine;

public class RotateCoins : MonoBehaviour
{
	[Header("每秒旋转角度")]
	public float rotateSpeed = -180.0f;
	void Update()
	{
		for(int i=0;i< this.transform.childCount;i++)
		{
			this.transform.GetChild(i).Rotate(0,rotateSpeed * Time.deltaTime,0);
		}
	}
}
