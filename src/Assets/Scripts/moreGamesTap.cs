/*
 * Each frame checks touches that just ended, raycasts from the main camera through each one, and
 * opens the page matching a hit object named game_1 to game_4. A shared flag blocks new openings
 * until a second after the last one.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class moreGamesTap : MonoBehaviour {

	bool tmpDisableMultiTap;
	public virtual void Update()
	{
		tapManager();
	}

	public virtual void tapManager()
	{
		var _screen = Input.touches;
		for (var i = 0; i < _screen.Length; i++) {
			// Only lifted fingers count, so a held touch opens nothing until released.
			if (_screen[i].phase == TouchPhase.Ended) {
				var hit = new RaycastHit();
				var ray = Camera.main.ScreenPointToRay(_screen[i].position);
				if (Physics.Raycast(ray, out hit)) {
					var _objectName = hit.transform.gameObject.name;
					if (_objectName == "game_1") {
					
						if (!tmpDisableMultiTap)
						{
							// Set before the coroutine starts, so a second finger ending in the
							// same frame is ignored.
							tmpDisableMultiTap = true;
							StartCoroutine(openWebpage(1));
						}
					} else if (_objectName == "game_2") {
						if (!tmpDisableMultiTap)
						{
							tmpDisableMultiTap = true;
							StartCoroutine(openWebpage(2));
						}
				
					} else if (_objectName == "game_3") {
						if (!tmpDisableMultiTap)
						{
							tmpDisableMultiTap = true;
							StartCoroutine(openWebpage(3));
						}
				
					} else if (_objectName == "game_4") {
						if (!tmpDisableMultiTap)
						{
							tmpDisableMultiTap = true;
							StartCoroutine(openWebpage(4));
						}
				
					}
				}
			}
		}
	}

	public virtual IEnumerator openWebpage(int _ID)
	{
		if (_ID == 1){
			Application.OpenURL("http://www.games-studio.example/index.php?pid=15");
		}	
		if (_ID == 2){
			Application.OpenURL("http://www.games-studio.example/index.php?pid=18");
		}	
		if (_ID == 3){
			Application.OpenURL("http://www.games-studio.example/index.php?pid=13");
		}	
		if (_ID == 4){
			Application.OpenURL("http://www.games-studio.example/index.php?pid=12");
		}
		// The page opens at once; the flag stays set through this wait.
		yield return new WaitForSeconds(1);
	
		tmpDisableMultiTap = false;
	}

	public virtual void Main()
	{
	}
}
