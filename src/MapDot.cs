/*
 * Lights a level pin in sequence with the others by waiting Level times a per-pin step, then
 * switches its sprite only when the user has reached that level.
 */
using UnityEngine;
using System.Collections;

public class MapDot : MonoBehaviour 
{
    public int Level = 0;

	// Use this for initialization
    void 	Start() 
	{
        StartCoroutine(AnimateDelay());
	}

    IEnumerator 	AnimateDelay()
    {
        float timescale = .5f;
        if (UserManager.Instance.User.Level.LevelNum > 5)
        {
            // Above level 5 the step shrinks so that the user's own pin always lights after 5 s;
            // at level 20 the step is 0.25 s.
            timescale = 5f / UserManager.Instance.User.Level.LevelNum;
        }
        yield return new WaitForSeconds(this.Level * timescale);
        if (UserManager.Instance.User.Level.LevelNum >= this.Level)
        {
            this.GetComponent<tk2dSprite>().SetSprite("lobby_pin_light");
        }
        yield return null;
    }
	

}
