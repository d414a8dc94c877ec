/*
 * Runs one bus stop. It announces itself as a good, and when parking is reported it opens the
 * door, removes the first passenger and hides the stop. Update then waits until every passenger
 * object is inactive before destroying the stop and posting BusPeopleGoInOver.
 */
using UnityEngine;

public class BusParkMission : MonoBehaviour {
    public System.Collections.Generic.List<DancePeople> list;
    public BusRoadInfo info;
    int nowindex;
    bool detect;
    void Start () {
        Invoke("Init",0.1f);
	}
	/// <summary>
	/// Delayed by 0.1 s so that observers added in other Start methods are registered before the
	/// post.
	/// </summary>
	void Init () {
        NotificationCenter.DefaultCenter.PostNotification(this, "GoodAdd");
    }
    void ParkOK(GameObject obj)
    {
        detect = true;
        UITween.ShowTween("Door");
        MasterAudio.PlaySound("Door");
        Destroy(list[0].gameObject);
        // The stop is hidden at once; Update destroys it once every passenger has gone.
        transform.localScale = Vector3.zero;
    }
    void Over()
    {
        list[0].WalkToTarget(info.list);
    }
    void NextPeople()
    {
        // The first call starts at index 1, and each later passenger walks 2 s after the previous
        // one.
        nowindex++;
        if (nowindex < list.Count)
        {
            list[nowindex].WalkToTarget(info.list);
            Invoke("NextPeople", 2f);
        }
    }
    void Update()
    {
        if(!detect)
        {
            return;
        }
        for(int i=0;i<list.Count;i++)
        {
            if(list[i].gameObject.activeSelf ==true)
            {
                return;
            }
        }
        Destroy(gameObject);
        UITween.HideTween("OpenBusDoor");
        NotificationCenter.DefaultCenter.PostNotification(this, "BusPeopleGoInOver");
        
    }
}
