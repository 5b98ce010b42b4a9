/*
 * Selects a level by tap. While enabled it listens to Lean Touch taps, raycasts 100 units from the
 * main camera on the Default layer, and loads the scene named like the object hit. The save point
 * is reset to 0 first so the level starts from its beginning, and the handlers are removed on
 * disable.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Lean.Touch;

public class SceneSelect : MonoBehaviour
{
	void OnEnable()
	{
		LeanTouch.OnFingerTap += OnTap;
        LeanTouch.OnFingerDown += OnDown;
    }
	
	void OnDisable()
	{
		LeanTouch.OnFingerTap -= OnTap;
        LeanTouch.OnFingerDown -= OnDown;
    }

	public void StartGameBySceneName(string name)
	{
		TheGame.Instance.CurrentSavePoint = 0.0f;
		SceneManager.LoadScene(name);
	} 

	public void OnTap(LeanFinger finger)
	{
		Ray ray = finger.GetRay(Camera.main);
		RaycastHit hit;
		
		if (Physics.Raycast(ray,out hit, 100, LayerMask.GetMask("Default"))) 
		{
			if( hit.transform.gameObject.name != null)
			{
				this.StartGameBySceneName(hit.transform.gameObject.name);
			}
		}  
	}

    public void OnDown(LeanFinger finger)
    {
        Debug.Log("down");
    }

}
