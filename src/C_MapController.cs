/*
 * Builds the level map. Awake reads completion flags from PlayerPrefs to count the finished
 * points, marks them, and reveals the paths between them, animating the newest one when PathBuild
 * is 1. It also picks the point to enter automatically when the period controller ends. Clicking a
 * point fades to its level. Every frame Update clamps this controller's position to the
 * MapSettings bounds, and OnMouseDrag moves the object under the cursor only while that check
 * reports the position inside.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// Rectangle, in world coordinates, that the controller's position is held within by
/// f_ControllBounds.
/// </summary>
[System.Serializable]
class MapSettings
{
    public float _minX;
    public float _maxX;

    public float _minY;
    public float _maxY;
}

public class C_MapController : MonoBehaviour
{
    [SerializeField]
    private MapSettings _settings;

    [SerializeField]
    private List <C_MapPoint> _points = new List<C_MapPoint>();
    [SerializeField]
    private List <C_MapPath> _paths = new List<C_MapPath>();

    [SerializeField]
    private C_Fade _fade;
    public C_PeriodController _period;

    private bool isMove;


    void Awake()
    {
        // Stays on the first point when no other point qualifies.
        C_MapPoint _nextLevel = _points[0];
        
        GoogleAnalytics.Instance.LogScreen("Map");

        int path = 0;

        // The first point is always stored as complete, so path below is at least 1 and
        // _points[path - 1] is in range.
        PlayerPrefs.SetInt(_points[0].levelName, 1);

        for (int i = 0; i < _points.Count; i++)
        {
            C_MapPoint _cr = _points[i];
            // _cr is a fresh local on each iteration, so each click handler fades to its own
            // point's level.
            _cr.OnMouseButtonDown += () =>
            {
                _fade.f_Start(_cr.levelName, false);
            };

            // path counts the completed points. Each one gets a transparent child sprite and a
            // cyan sprite and is made clickable, and the last one found becomes _nextLevel.
            if (C_SaveController.f_CheckComplete(_cr.levelName))
            {
                path++;
                if (i < _points.Count)
                {
                    C_MapPoint _nx = _points[i];
                    if (C_SaveController.f_CheckComplete(_nx.levelName))
                    {
                        
                        _cr.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                        _cr.transform.GetComponent<SpriteRenderer>().color = Color.cyan;
                        _cr.isActive = true;

                        _nextLevel = _cr;
                    }
                }
            }            
        }

        // With PathBuild set to 1, earlier paths appear at once and path index path - 1 is built
        // with an animation, after which the next point opens. Example: points 0 and 1 complete
        // gives path 2, so path 0 is shown fast and path 1 is built.
        if (PlayerPrefs.GetInt("PathBuild") == 1 && path < _paths.Count + 1)
        {
            for (int i = 0; i < path; i++)
            {
                if (i == (path - 1))
                {
                    print(i);
                    // The callbacks capture the loop variable i itself. Once the loop has ended it
                    // equals path, so callbacks running after that act on _points[path], the point
                    // after the last completed one, which is saved as open with Path 1, activated
                    // and made the next level.
                    StartCoroutine(_paths[i].f_Build(() =>
                    {
                        _points[i].transform.GetChild(0).GetComponent<SpriteRenderer>().DOFade(0, 0.3f).OnComplete(() =>
                        {

                            C_SaveController.f_LevelOpen(_points[i].levelName, 1);
                            _points[i].isActive = true;
                            _points[i].f_ActiveEffect();

                            _nextLevel = _points[i];

                        });
                    }));
                }
                else
                {
                    _points[1].DOKill();
                    _paths[i].f_ActiveFast();
                }
            }

            // Cleared so the build animation plays only on the first map visit after it was
            // requested.
            PlayerPrefs.SetInt("PathBuild", 0);
        }
        else
        {
            // Otherwise every path before the last completed point is shown at once and that point
            // pulses.
            for (int i = 0; i < path - 1; i++)
            {
                _paths[i].f_ActiveFast();
            }
            _points[path - 1].f_ActiveEffect();
        }
        
        // Reads _nextLevel when the period ends, so a point opened by the build callback is the
        // one entered.
        _period.onPeriodEnd += () =>
        {
            _fade.f_Start(_nextLevel.levelName, true);
        };

        _period.f_On(5);
    }



    void Update()
    {
        if(Input.GetKey(KeyCode.Escape))
        {
            _fade.f_Start("MainMenu", true);
        }

        isMove = f_ControllBounds();
    }

    void OnMouseDrag()
    {
        // Moves whatever collider the mouse ray hits by the mouse axis delta times 5, eased with
        // Lerp.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        float _speed = 5;
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit))
        {
            float _valX = hit.transform.position.x + Input.GetAxis("Mouse X") * _speed;
            float _valY = hit.transform.position.y + Input.GetAxis("Mouse Y") * _speed;

            if (isMove)
            {
                hit.transform.position = Vector3.Lerp(hit.transform.position, new Vector3(_valX, _valY, hit.transform.position.z), _speed * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Returns true when the position is strictly inside the bounds or exactly on an edge.
    /// Otherwise it pulls the first out-of-range axis back inside by 0.000001 and returns false.
    /// Example: with _maxX 10 and x 12, x becomes 9.999999 and the next frame returns true.
    /// Assigning a Vector2 sets z to 0.
    /// </summary>
    private bool f_ControllBounds()
    {
        if(transform.position.x < _settings._maxX)
        {
            if (transform.position.y < _settings._maxY)
            {
                if (transform.position.x > _settings._minX)
                {
                    if (transform.position.y > _settings._minY)
                    {
                        return true;
                    }

                }

            }
        }

        if(transform.position.x > _settings._maxX)
        {
            transform.position = new Vector2(_settings._maxX - 0.000001f , transform.position.y);
            return false;
            
        }


        if (transform.position.y > _settings._maxY)
        {
            transform.position = new Vector2(transform.position.x, _settings._maxY - 0.000001f);
            return false;
        }


        if (transform.position.x < _settings._minX)
        {
            transform.position = new Vector2(_settings._minX + 0.000001f, transform.position.y);
            return false;
        }


        if (transform.position.y < _settings._minY)
        {
            transform.position = new Vector2(transform.position.x, _settings._minY + 0.000001f);
            return false;
        }

        return true;
    }
}
