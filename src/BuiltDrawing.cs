/*
 * Fills and animates the status panel for the next robot. Awake caches the robot sprite and two
 * text labels from fixed child paths. Apply swaps in the sprite, message and score for a stage,
 * and Open or Close plays one of two panel animations. A shared flag records which animation was
 * started last, so IsComplete can poll the matching one each frame.
 */
using UnityEngine;

public class BuiltDrawing : MonoBehaviour
{
    // UI
    private exSprite m_Robot;
    private exSpriteFont m_InfoName;
    private exSpriteFont m_InfoScore;
    /// <summary>
    /// False after Apply or Open and true after Close; it chooses which animation IsComplete
    /// checks.
    /// </summary>
    private bool m_Flag;

    // 初期化処理
    private void Awake()
    {
        Transform targetTrans = null;
        // Each path is relative to this object, so the panel's child hierarchy must keep these
        // names.
        targetTrans = transform.FindChild("BackGround/Net/Robot");
        if (targetTrans != null)
        {
            m_Robot = targetTrans.GetComponent<exSprite>();
        }
        targetTrans = transform.FindChild("Info/Name");
        if (targetTrans != null)
        {
            m_InfoName = targetTrans.GetComponent<exSpriteFont>();
        }
        targetTrans = transform.FindChild("Info/Score");
        if (targetTrans != null)
        {
            m_InfoScore = targetTrans.GetComponent<exSpriteFont>();
        }
    }

    /**
     *  これから作るロボットのステータスパネルに表示するデータを、
     *  次出現させるロボットのステージによって変化させます
     */
    public void Apply(int stage)
    {
        string robotName = string.Empty;
        string unlockMessage = string.Empty;
        string score = string.Empty;
        // Stages 0 to 4 each pick their own entry, and any other value, negative or above 4, falls
        // through to the last one. For example, stage 2 shows sprite "g_g", the ROBOT_03 message
        // and the text "3000".
        if (stage == 0)
        {
            robotName = "g_a";
            unlockMessage = App.UI.GetGameMessage(Message.Game_msg.ROBOT_01);
            score = "500";
        }
        else if (stage == 1)
        {
            robotName = "g_k";
            unlockMessage = App.UI.GetGameMessage(Message.Game_msg.ROBOT_02);
            score = "1500";
        }
        else if (stage == 2)
        {
            robotName = "g_g";
            unlockMessage = App.UI.GetGameMessage(Message.Game_msg.ROBOT_03);
            score = "3000";
        }
        else if (stage == 3)
        {
            robotName = "g_s";
            unlockMessage = App.UI.GetGameMessage(Message.Game_msg.ROBOT_04);
            score = "4000";
        }
        else if (stage == 4)
        {
            robotName = "g_m";
            unlockMessage = App.UI.GetGameMessage(Message.Game_msg.ROBOT_05);
            score = "5000";
        }
        else
        {
            robotName = "g_t";
            unlockMessage = App.UI.GetGameMessage(Message.Game_msg.ROBOT_06);
            score = "6000";
        }
        // The name is looked up in the atlas the robot sprite already uses, so that atlas must
        // hold every name chosen above.
        int atlasIndex = m_Robot.atlas.GetIndexByName(robotName);
        m_Robot.SetSprite(m_Robot.atlas, atlasIndex, false);
        m_InfoName.text = unlockMessage;
        m_InfoScore.text = score;
        // Resetting the flag makes IsComplete follow the open animation after new data is applied.
        m_Flag = false;
    }

    // ステータスパネルを開く
    public void Open()
    {
        // Stopping the other animation and rewinding this one to 0 lets Open restart cleanly, even
        // when it interrupts a close or an earlier open.
        animation.Stop("BuiltDrawingCloseAnim");
        animation["BuiltDrawingOpenAnim"].normalizedTime = 0.0f;
        animation.Play("BuiltDrawingOpenAnim");
        m_Flag = false;
    }

    // ステータスパネルを閉じる
    public void Close()
    {
        animation.Stop("BuiltDrawingOpenAnim");
        animation["BuiltDrawingCloseAnim"].normalizedTime = 0.0f;
        animation.Play("BuiltDrawingCloseAnim");
        m_Flag = true;
    }

    // モーションが再生終了したか調査
    public bool IsComplete()
    {
        // Returns true once the animation chosen by the last call has reached or passed normalized
        // time 1; it never stops or rewinds anything itself.
        if (!m_Flag)
        {
            if (animation["BuiltDrawingOpenAnim"].normalizedTime >= 1.0f)
            {
                return true;
            }
        }
        else
        {
            if (animation["BuiltDrawingCloseAnim"].normalizedTime >= 1.0f)
            {
                return true;
            }
        }
        return false;
    }
}
