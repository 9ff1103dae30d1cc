/*
 * Plays a two-stage failure effect. Play shows a background and a smoke sprite, then Update runs a
 * state machine that first fades in and grows the smoke. It then fades the smoke out while two
 * bomb sprites fade in and stretch open horizontally. Awake caches the child objects and sprites
 * by fixed names and hides them, and Clear resets everything so Play can start over. Both stages
 * share one timer that is clamped to the stage length and reset between stages.
 */
using UnityEngine;

public class FailedControl : MonoBehaviour
{
    // 状態
    public enum STATE
    {
        READY = 0,
        SMOKE_PLAY,                    // 煙再生
        SMOKE_HIDE,                    // 煙隠し
        NUM,
    }

    /// <summary>
    /// Stage lengths in seconds; at 60 frames per second each stage takes about 12 frames.
    /// </summary>
    public const float SmokePlayTime = 0.2f;
    public const float SmokeHideTime = 0.2f;
    /// <summary>
    /// Final smoke scale, reached at the end of the first stage.
    /// </summary>
    public const float SmokePlayScale = 1.5f;

    private STATE m_State;

    // GameObject 
    private GameObject m_BombRoot;
    private GameObject m_Bomb1;
    private GameObject m_Bomb2;
    private GameObject m_Smoke;
    private GameObject m_Background;
    private exSprite m_SmokeSprite;
    private exSprite m_Bomb1Sprite;
    private exSprite m_Bomb2Sprite;

    private float m_Time ;
    private float m_ScaleTime;
    private bool m_PlayFlag;

    public void Clear()
    {
        m_Background.SetActive(false);
        m_BombRoot.SetActive(false);
        m_Bomb1.SetActive(false);
        m_Bomb2.SetActive(false);
        m_Smoke.SetActive(false);
        m_State = STATE.READY;
        m_ScaleTime = 0.0f;
        m_PlayFlag = false;
    }

    // 初期化処理
    void Awake()
    {
        Transform targetTrans = null;
        targetTrans = transform.FindChild("Bomb");
        if (targetTrans != null)
        {
            m_BombRoot = targetTrans.gameObject;
        }
        // Bomb1 and Bomb2 are looked up under the Bomb child, not under this object.
        targetTrans = m_BombRoot.transform.FindChild("Bomb1");
        if (targetTrans != null)
        {
            m_Bomb1 = targetTrans.gameObject;
        }
        targetTrans = m_BombRoot.transform.FindChild("Bomb2");
        if (targetTrans != null)
        {
            m_Bomb2 = targetTrans.gameObject;
        }
        targetTrans = transform.FindChild("Smoke");
        if (targetTrans != null)
        {
            m_Smoke = targetTrans.gameObject;
        }
        targetTrans = transform.FindChild("Background");
        if (targetTrans != null)
        {
            m_Background = targetTrans.gameObject;
        }
        if (m_Smoke != null)
        {
            m_SmokeSprite = m_Smoke.GetComponent<exSprite>();
        }
        if (m_Bomb1 != null)
        {
            m_Bomb1Sprite = m_Bomb1.GetComponent<exSprite>();
        }
        if (m_Bomb2 != null)
        {
            m_Bomb2Sprite = m_Bomb2.GetComponent<exSprite>();
        }
        // BombRoot is left active here; Clear and Play hide it until the first stage ends.
        m_Bomb1.SetActive(false);
        m_Bomb2.SetActive(false);
        m_Smoke.SetActive(false);
        m_Background.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // READY updates nothing, so the effect stays idle until Play.
        switch (m_State)
        {
            case STATE.SMOKE_PLAY:
                ExecSmokePlay();
                break;
            case STATE.SMOKE_HIDE:
                ExecSmokeHide();
                break;
        }
    }

    // 再生
    public void Play()
    {
        // Clear runs first, so a replay starts with the timer at 0 and the bombs hidden.
        Clear();
        m_Smoke.SetActive(true);
        m_Background.SetActive(true);
        m_State = STATE.SMOKE_PLAY;
    }

    // 煙再生
    private void ExecSmokePlay()
    {
        float rate = 0.0f;
        m_ScaleTime += Time.deltaTime;
        if (m_ScaleTime >= SmokePlayTime)
        {
            m_ScaleTime = SmokePlayTime;
        }
        // rate runs from 0 to 1. For example, with 0.05 s frames the timer is 0.1 after two
        // frames, giving rate 0.5, smoke alpha 0.5 and scale 0.75.
        rate = m_ScaleTime / SmokePlayTime;
        m_SmokeSprite.color = new Color(1.0f, 1.0f, 1.0f, rate);
        m_Smoke.transform.localScale = new Vector3(rate * SmokePlayScale, rate * SmokePlayScale, 1.0f);
        m_SmokeSprite.Commit();
        if (m_ScaleTime >= SmokePlayTime)
        {
            // The timer is reset so the hide stage starts from rate 0.
            m_ScaleTime = 0.0f;
            // The bomb group starts with zero width so the next stage can stretch it open.
            m_BombRoot.transform.localScale = new Vector3(0.0f, 1.0f, 1.0f);
            m_Bomb1.SetActive(true);
            m_Bomb2.SetActive(true);
            m_BombRoot.SetActive(true);
            m_State = STATE.SMOKE_HIDE;
        }
    }

    // 煙消し
    private void ExecSmokeHide()
    {
        float rate = 0.0f;
        m_ScaleTime += Time.deltaTime;
        if (m_ScaleTime >= SmokeHideTime)
        {
            m_ScaleTime = SmokeHideTime;
        }
        rate = m_ScaleTime / SmokeHideTime;
        m_SmokeSprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f - rate);
        m_SmokeSprite.Commit();
        // The bomb group's width follows rate and reaches full size at the end of the stage.
        m_BombRoot.transform.localScale = new Vector3(rate, 1.0f, 1.0f);
        m_Bomb1Sprite.color = new Color(1.0f, 1.0f, 1.0f, rate);
        m_Bomb2Sprite.color = new Color(1.0f, 1.0f, 1.0f, rate);
        m_Bomb1Sprite.Commit();
        m_Bomb2Sprite.Commit();
        // Once the timer is clamped, every later frame computes rate 1 and redraws the same final
        // look until Clear or Play.
        if (m_ScaleTime >= SmokeHideTime)
        {
            m_State = STATE.SMOKE_HIDE;
        }
    }
}
