/*
 * Entrance animation for UI elements. Start records the resting scale and local position. A
 * coroutine then moves the element off by _offset toward its anchor, or shrinks it to zero, waits
 * _delay, and tweens it back over _duration.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class C_UIButton : MonoBehaviour
{
    [SerializeField]
    private Appearance app;

    [SerializeField]
    private Anchor move;

    [SerializeField]
    private float _offset;
    [SerializeField]
    private float _delay;
    [SerializeField]
    private float _duration;

    public AudioClip _sound;

    private Vector3 _startScale;
    private Vector3 _startPos;

    void Start ()
    {
        // Recorded before the coroutine changes them, because the tweens return to these values.
        _startScale = transform.localScale;
        _startPos = transform.localPosition;
        StartCoroutine("f_Appearance");
    }

    private IEnumerator f_Appearance()
    {
        // Appearance.None, or Move with Anchor.None, matches no case, so the element stays where
        // it rests.
        switch(app)
        {
            case Appearance.Move:
                switch(move)
                {
                    case Anchor.Bottom:
                        // Bottom and Left shift by minus _offset, Top and Right by plus. Example:
                        // Bottom with _offset 100 and resting y 0 starts at -100 and tweens to 0.
                        transform.localPosition -= new Vector3(0, _offset, 0);
                        yield return new WaitForSeconds(_delay);
                        transform.DOLocalMoveY(_startPos.y, _duration);
                        break;
                    case Anchor.Top:
                        transform.localPosition += new Vector3(0, _offset, 0);
                        yield return new WaitForSeconds(_delay);
                        transform.DOLocalMoveY(_startPos.y, _duration);
                        break;
                    case Anchor.Right:
                        transform.localPosition += new Vector3(_offset, 0, 0);
                            yield return new WaitForSeconds(_delay);
                            transform.DOLocalMoveX(_startPos.x, _duration);
                        break;
                    case Anchor.Left:
                        transform.localPosition -= new Vector3(_offset, 0, 0);
                        yield return new WaitForSeconds(_delay);
                        transform.DOLocalMoveX(_startPos.x, _duration);
                        break;
                }
                break;
            case Appearance.Scale:
                transform.localScale = Vector3.zero;
                yield return new WaitForSeconds(_delay);
                transform.DOScale(_startScale, _duration);
                break;
        }
    }
}

public enum Appearance
{
    Scale,
    Move,
    None
}

public enum Anchor
{
    Right,
    Left,
    Top,
    Bottom,
    None
}
