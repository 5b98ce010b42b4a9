/*
 * Loads and unloads this object's children by their horizontal distance to the object tagged
 * Player. Awake deactivates children outside the window, by default 30 units ahead and 15 behind.
 * Update activates children that come inside it and destroys children that fall more than the back
 * distance behind. A Player-tagged object must exist when Awake runs.
 */
using UnityEngine;

public class ObjectsManager : MonoBehaviour
{
	[Header("当玩家前方的物体距离玩家多远时开始激活")]
	public float frontDistanceToPlayer = 30.0f;

	[Header("当玩家后方的物体距离玩家多远时开始销毁")]
	public float backDistanceToPlayer  = -15.0f;

	private Transform playerTransform;
    // Use this for initialization
    
    void Awake()
    {
	    playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		int childCount = this.transform.childCount;
		GameObject gb = null;
	    for (int i = childCount-1; i > -1; i--)
	    {	
 			gb = this.transform.GetChild(i).gameObject;

			if ((gb.transform.position.x - playerTransform.position.x) >= frontDistanceToPlayer 
		    || (gb.transform.position.x - playerTransform.position.x) <= backDistanceToPlayer) 
		    {
		    	gb.SetActive(false);
		    }   	
	    }
    }

    void Update()
    {
		GameObject gb = null;

		for (int i = this.transform.childCount-1; i > -1; i--)
		{	
 			gb = this.transform.GetChild(i).gameObject;
			// With the player at x = 100, a child at 125 is activated, one at 130 stays as it is,
			// and one at 84 is destroyed. A child exactly 15 behind matches neither branch and is
			// left alone.
			if ((gb.transform.position.x - playerTransform.position.x) < frontDistanceToPlayer 
		    && (gb.transform.position.x - playerTransform.position.x) > backDistanceToPlayer) 
		    {
				if (gb.activeSelf == false)
				{
					gb.SetActive(true);
				}
			}
			else if ((gb.transform.position.x - playerTransform.position.x) < backDistanceToPlayer) 
		    {
		    	Destroy(gb);
		    }   	
		}
    }
}
