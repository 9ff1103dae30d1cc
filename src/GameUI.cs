/*
 * In-game HUD built on EX2D_GUIController. It routes the pause button and Back key into
 * GameController's pause, animates the score counter, and plays a reward popup sequence. ShowGrade
 * shows a caption for a result and then hands off to ShowGradeScore, which flies a "+score" label
 * toward the score display and calls the caller's action on arrival. The tutorial coroutine waits
 * frame by frame on a step counter that iTween callbacks bump, and it freezes time scale while the
 * tutorial card is shown.
 */
using UnityEngine;
using System;
using System.Collections;

public class GameUI : EX2D_GUIController
{
    [Serializable]
    public class ColorSet
    {
        /// <summary>
        /// Colors for the caption's top and bottom gradient.
        /// </summary>
        public Color TopColor;
        public Color BotColor;
    }

    // Transform
    private Transform m_CacheTrans;
    private exSpriteFont m_ScoreSpriteFont;

    public exSpriteFont RewardCaption;
    public exSpriteFont RewardScore;
    public Transform ScoreText;

    /// <summary>
    /// Indexed by the integer value of GameController.RESULT, so it needs an entry for every value
    /// ShowGrade may receive.
    /// </summary>
    public ColorSet[] RewardColors;

    // Use this for initialization
    public override void Initialize()
    {
        // Called from the base Awake, so the reward labels start hidden before first use.
        RewardScore.gameObject.SetActive(false);
        RewardCaption.gameObject.SetActive(false);
    }

    public override void Open(string animationName)
    {
        base.Open(animationName);

    }

    public override void Close(string animationName)
    {
        base.Close(animationName);

    }

    // アニメーション再生
    protected override void PlayOpenAnimation(string animationName)
    {
        base.PlayOpenAnimation(animationName);

    }

    // 終了アニメーション
    protected override void PlayCloseAnimation(string animationName)
    {
        base.PlayCloseAnimation(animationName);

    }

    // Openした時の通知
    public override void OnOpened()
    {
        base.OnOpened();
    }

    // Closeした時の通知
    public override void OnClosed()
    {
        base.OnClosed();
    }


    //ボタンを押した時のメッセージ
    public void PressPause()
    {
        // Acts only while the pause menu is hidden and the game is in the GAME state, so repeated
        // presses do not pause twice.
        if( !App.UI.PauseMenu.gameObject.activeSelf && GameController.instance.GetCurrentStateNo() == GameController.STATE.GAME ) {
            // 非アクティブにする
            this.enabled = false;

            // 各オブジェクトにコントロールの有無を通知
            GameController.instance.ApplyPause();
        }
    }

    public void PressResult()
    {
        GameController.instance.ChangeState(GameController.STATE.RESULT);
    }

    public override void OnEscape()
    {
        // This replaces the base Back-key checks. The base class polls Escape only while the
        // controller is enabled and this component is active, and PressPause disables the
        // component, which stops further Escape handling.
        PressPause();
    }


    public void SetGameUIScore(int score, float duration = 0.3f)
    {
        if (m_CacheTrans == null)
        {
            // The transform and label are cached on first use, because this may run before
            // anything else has set them.
            m_CacheTrans = transform;
        }

        if (m_ScoreSpriteFont == null)
        {
            // Expects a child at Score/Frame/Count with an exSpriteFont.
            m_ScoreSpriteFont = m_CacheTrans.FindChild("Score/Frame/Count").GetComponent<exSpriteFont>();
        }

        // Zero is treated as a reset: the label jumps to "0" without tweening.
        if (score == 0)
        {
            m_ScoreSpriteFont.text = "0";
            m_ScoreSpriteFont.Commit();
            return;
        }

        // The tween starts from whatever the label shows, so the label text must parse as an
        // integer.
        int before = int.Parse(m_ScoreSpriteFont.text);

        // iTweenを使用して滑らかに状態を変更
        iTween.ValueTo(m_ScoreSpriteFont.gameObject, iTween.Hash(
            "from", (float)before,
            "to", (float)score,
            "time", duration,
            "onupdate", (Action<float>)(v =>
            {
                // Each update truncates the tweened value, so going from 500 to 1500 shows whole
                // numbers in between, such as 833.
                m_ScoreSpriteFont.text = ((int)v).ToString();
                m_ScoreSpriteFont.Commit();
            }),
            "oncomplete", (Action<float>)(v =>
            {
                // A short punch to 1.1 scale marks the moment the count settles.
                iTween.PunchScale(m_ScoreSpriteFont.gameObject, Vector3.one * 1.1f, 0.2f);
            })
            ));
    }

    public void ShowGrade(GameController.RESULT result, Vector3 position, int score, Action action)
    {
        // NONE shows nothing and never reaches ShowGradeScore, so the action is not invoked.
        if (result == GameController.RESULT.NONE) return;

        // Moves the caption 200 units along z from the given position.
        RewardCaption.transform.position = position + Vector3.forward * 200;
        RewardCaption.gameObject.SetActive(true);
        // Starts at zero scale so the tween below pops it in.
        RewardCaption.transform.localScale = Vector3.zero;

        RewardCaption.text = result.ToString() + "!";
        RewardCaption.botColor = RewardColors[(int)result].BotColor;
        RewardCaption.topColor = RewardColors[(int)result].TopColor;
        RewardCaption.Commit();

        // Sequence: grow to full size over 0.4 s with overshoot, hold 0.3 s, shrink to zero over
        // 0.2 s, then start the score label and hide the caption.
        iTween.ScaleTo(RewardCaption.gameObject,
            iTween.Hash("scale", Vector3.one,
            "easetype", iTween.EaseType.easeOutBack,
            "time", 0.4f,
            "oncomplete", (Action)(() =>
            {
                iTween.ScaleTo(RewardCaption.gameObject, iTween.Hash(
                    "delay", 0.3f,
                    "time", 0.2f,
                    "scale", Vector3.zero,
                    "oncomplete", (Action)(() =>
                    {
                        ShowGradeScore(position, score, action);
                        RewardCaption.gameObject.SetActive(false);
                    })));
            }
            )));

    }

    public void ShowGradeScore(Vector3 position, int score, Action action)
    {
        // A zero score ends the chain here, and the action is not called.
        if (score == 0) return;

        RewardScore.transform.position = position;
        RewardScore.transform.localScale = Vector3.zero;
        RewardScore.gameObject.SetActive(true);

        RewardScore.text = "+" + score.ToString();
        RewardScore.botColor = Color.yellow;
        RewardScore.topColor = Color.yellow;
        RewardScore.outlineColor = Color.black;

        RewardScore.useOutline = true;

        RewardScore.Commit();

        // The 80-unit rise and the scale-in run at the same time, each taking 0.3 s.
        iTween.MoveBy(RewardScore.gameObject,
            iTween.Hash("amount", (Vector3.up * 80),
            "time", 0.3f,
            "easetype", iTween.EaseType.easeOutBack));

        iTween.ScaleTo(RewardScore.gameObject,
            iTween.Hash(
            "scale", Vector3.one,
            "easetype", iTween.EaseType.easeOutBack,
            "time", 0.3f,
            "oncomplete", (Action)(() =>
            {


                // After a 0.3 s hold, the three fades and the move all start together and last 0.3
                // s, so the label is clear by the time it reaches the score display.
                iTween.ValueTo(RewardScore.gameObject, iTween.Hash(
                   "from", RewardScore.botColor,
                   "to", Color.clear,
                   "delay", 0.3f,
                   "time", 0.3f,
                   "onupdate", (Action<Color>)((c) =>
                   {
                       RewardScore.botColor = c;
                       RewardScore.Commit();
                   })));

                iTween.ValueTo(RewardScore.gameObject, iTween.Hash(
                    "from", RewardScore.topColor,
                    "to", Color.clear,
                    "delay", 0.3f,
                    "time", 0.3f,
                    "onupdate", (Action<Color>)((c) =>
                    {
                        RewardScore.topColor = c;
                        RewardScore.Commit();
                    })));

                iTween.ValueTo(RewardScore.gameObject, iTween.Hash(
                    "from", RewardScore.outlineColor,
                    "to", Color.clear,
                    "delay", 0.3f,
                    "time", 0.3f,
                    "onupdate", (Action<Color>)((c) =>
                    {
                        RewardScore.outlineColor = c;
                        RewardScore.Commit();
                    })));



                // The target is the score text position shifted 50 units left and 1 unit forward.
                iTween.MoveTo(RewardScore.gameObject,
                    iTween.Hash(

                    "position", ScoreText.transform.position + Vector3.forward + Vector3.left * 50,
                    "delay", 0.3f,
                    "time", 0.3f,
                    "oncomplete", (Action)(() =>
                    {
                        // The caller's action runs only after the label arrives, and then the
                        // label is hidden for reuse.
                        action.Invoke();
                        RewardScore.gameObject.SetActive(false);
                    })));


            })

            ));

    }


    public void ShowTutorial()
    {
        StartCoroutine(IE_ShowTutorial());
    }


    /// <summary>
    /// seqMax counts steps started and seqNo counts steps finished; each wait loop blocks until the
    /// step's last iTween callback increments seqNo.
    /// </summary>
    IEnumerator IE_ShowTutorial()
    {
        int seqNo = 0;
        int seqMax = 0;

        if (m_CacheTrans == null)
        {
            m_CacheTrans = transform;
        }

        // Expects a child named Tutorial.
        var tutorial = m_CacheTrans.FindChild("Tutorial").gameObject;


        //ポーズしているようにみせかける
        seqMax++;
        // A 0.5 s tween with an empty update acts as a delay. ignoretimescale keeps every tutorial
        // tween running after time scale is set to 0.
        iTween.ValueTo(tutorial, iTween.Hash(
            "from", 0.0f,
            "to", 1.0f,
            "ignoretimescale",true,
            "time", 0.5f,
            "onupdate", (Action)(() =>
            {

            }), "oncomplete", (Action)(() =>
            {
                  // Freezing time stops scaled gameplay while the card is shown.
                  Time.timeScale=0.0f;

                iTween.ScaleTo(tutorial, iTween.Hash(
                    "scale",Vector3.one,
                    "easetype", iTween.EaseType.easeOutBack,
                    "time", 0.4f,
                    "ignoretimescale", true,
                    "oncomplete", (Action)(() =>
                                           {
                                                  seqNo++;
                    })));
                
            })));


        //while文を抜ける為の判断　0->1
        while (seqNo < seqMax)
        {
            // Frame waits keep coming while time scale is 0, so the loop still polls.
            yield return new WaitForEndOfFrame();
        }


        seqMax++;
        // Another empty tween holds the card for 3 s of real time before it collapses to zero
        // width over 0.25 s.
        iTween.ValueTo(tutorial, iTween.Hash(
            "from", 0.0f,
            "to", 1.0f,
            "ignoretimescale", true,
            "time", 3.0f,
            "onupdate", (Action)(() =>
            {

            }), "oncomplete", (Action)(() =>
            {
                iTween.ScaleTo(tutorial, iTween.Hash(
                    "scale",new Vector3(0,1,1),
                    "easetype", iTween.EaseType.linear,
                    "time", 0.25f,
                    "ignoretimescale", true,
                    "oncomplete", (Action)(() =>
                    {
                          seqNo++;
                    })));
                
            })));


        //while文を抜ける為の判断　1->2
        while (seqNo < seqMax)
        {
            yield return new WaitForEndOfFrame();
        }


        // The tutorial is recorded as seen only after the card has closed, and time scale is
        // restored last.
        CustomSaveData.save_field.tutorialFlag = true;
        Time.timeScale=1.0f;
        
    }
}
