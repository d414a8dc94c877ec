/*
 * Animates a passenger. It dances until WalkToTarget moves it, together with a police figure, from
 * the first waypoint to the second over 2 s. On arrival the person sinks 1 unit, and after 0.5 s
 * it is hidden, its sibling ParkArea is disabled and BusPeopleGoInOver is posted.
 */
using UnityEngine;
using DG.Tweening;

public class DancePeople : MonoBehaviour {
    public string[] danceArray;
    public Transform[] walkPoints;
    public int nowPoint;
    public bool walkToTarget;
    public Animator police;
    public Animator people;
	// Use this for initialization
	void Start () {
        PlayDance();
	}
    void PlayDance()
    {
        people.Play(danceArray[Random.Range(0, danceArray.Length)]);
    }
    /// <summary>
    /// points needs at least two entries; only the first two are used.
    /// </summary>
    public void WalkToTarget(Transform[] points)
    {
        walkPoints = points;
        walkToTarget = true;
        transform.position = walkPoints[0].position;
        people.transform.localEulerAngles = Vector3.zero;
        police.transform.localEulerAngles = Vector3.zero;
        police.Play("IdleWalk");
        people.Play("WalkSad");
        // Faces the walk direction before the move tween starts, so the figure walks forward.
        transform.forward = (points[1].position - points[0].position).normalized;
        transform.DOMove(points[1].position, 2f).SetEase(Ease.Linear).OnComplete(OnWalkOver);

    }
    void OnWalkOver()
    {
        MasterAudio.PlaySound("Door");
        police.CrossFade("IdleStand", 0.5f);
        people.transform.DOMoveY(-1, 2f).SetEase(Ease.Linear).SetRelative();
        Invoke ("OnWalkOver2",0.5f);
    }
    void OnWalkOver2()
    {
        people.gameObject.SetActive(false);
        transform.parent.FindChild("ParkArea").gameObject.SetActive(false);
        NotificationCenter.DefaultCenter.PostNotification(this, "BusPeopleGoInOver");
    }
    void SetSpeed()
    {
        GetComponent<Animator>().speed = 1 ;
    }
	// Update is called once per frame
	void Update () {
	}
}
