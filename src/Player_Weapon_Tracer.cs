/*
 * Draws a two-point line from a muzzle position to a target and fades it out. StartDrawTracer
 * resets the colour and starts drawing, and SetTarget moves the end point. StartFade lets
 * LateUpdate blend the colour toward fadedColor until its alpha reaches zero, at which point
 * drawing stops.
 */
using UnityEngine;

public class Player_Weapon_Tracer : MonoBehaviour
{
    public Vector3 muzzlePos;

    public Color startColor;
    public Color fadedColor;
	public float fadeTime=2.0f;

    LineRenderer _lr;

    bool _enabled;
    bool _fading;

    Color _actualColor;
    Vector3 _target;

    void Awake()
    {
        if (!_lr)
        {
            _lr = GetComponent<LineRenderer>();
        }
    }

    void Start()
    {
        _actualColor = startColor;
    }

    void LateUpdate()
    {
        if (_enabled)
        {
            DrawLine(muzzlePos, _target);
        }

        if (_fading)
        {
            if (_actualColor.a > 0)
            {
                // Each frame closes fadeTime × deltaTime of the remaining colour gap; with
                // fadeTime 2 at 60 fps that is about 3.3% per frame.
                _actualColor = Color.Lerp(_actualColor, fadedColor, fadeTime * Time.deltaTime);
                _lr.SetColors(_actualColor, _actualColor);
            }
            else
            {
                _fading = false;
                _enabled = false;
            }
        }
    }

    void DrawLine(Vector3 p1, Vector3 p2)
    {
        _lr.SetPosition(0, p1);
        _lr.SetPosition(1, p2);
    }

    public void StartDrawTracer(Vector3 pos)
    {
        muzzlePos = pos;
        _actualColor = startColor;
        _lr.SetColors(_actualColor, _actualColor);

        _enabled = true;
        _fading = false;
    }

    public void SetTarget(Vector3 targetPos)
    {
        _target = targetPos;
    }

    public void StartFade()
    {
        _fading = true;
    }
}
