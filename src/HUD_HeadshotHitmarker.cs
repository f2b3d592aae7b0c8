/*
 * Singleton hitmarker that, once shown for a world hit point, follows that point on screen every
 * frame until OnTweenEnded hides it.
 */
using UnityEngine;
public class HUD_HeadshotHitmarker : MonoBehaviour
{
    public GameObject hitmarker;
    static HUD_HeadshotHitmarker _instance;
    public static HUD_HeadshotHitmarker Instance { get { return _instance; } }
    Vector3 _worldHitPos;
    Vector3 _halfScreen;

    void Awake()
    {
        _instance= this;
    }
    void Start()
    {
        hitmarker.SetActive(false);
        _halfScreen = new Vector3(Screen.width / 2, Screen.height / 2, 0);
    }
    void Update()
    {
        if (!hitmarker.activeInHierarchy) return;

        // Subtracting half the screen gives an offset from the centre, so on 1920x1080 a point
        // projected to (1000, 600) lands at (40, 60).
        hitmarker.transform.localPosition= Player_Camera.Instance
            .aimCamera.WorldToScreenPoint(_worldHitPos) - _halfScreen;
    }
    public void ShowHitmarker(Vector3 hitPoint)
    {
        hitmarker.SetActive(true);
        _worldHitPos = hitPoint;
    }
    void OnTweenEnded()
    {
        hitmarker.SetActive(false);
    }
}
