/*
 * Plays a layered success background with iTween. Awake caches four child layers and their sprites
 * and calls Clear, which stops tweens and returns the layers to a hidden starting pose.
 * BackGroundPlay0 starts the sequence: it widens layer 0, spins and fades in layer 1, and shrinks
 * layer 3 after a delay. Clear must run before a replay, because layer 1's spin loops until it is
 * stopped.
 */
using UnityEngine;

public class SuccessControl : MonoBehaviour 
{
    // GameObject 
    private GameObject m_BackGround0;
    private GameObject m_BackGround1;
    private GameObject m_BackGround2;
    private GameObject m_BackGround3;
    private exSprite m_BackGroundSprite0;
    private exSprite m_BackGroundSprite1;
    private exSprite m_BackGroundSprite2;
    private exSprite m_BackGroundSprite3;

    // 初期化処理
    void Awake()
    {
        // All four children are required: FindChild returns null for a missing name, and reading
        // gameObject then throws.
        m_BackGround0 = transform.FindChild("BackGround0").gameObject;
        m_BackGround1 = transform.FindChild("BackGround1").gameObject;
        m_BackGround2 = transform.FindChild("BackGround2").gameObject;
        m_BackGround3 = transform.FindChild("BackGround3").gameObject;
        m_BackGroundSprite0 = m_BackGround0.GetComponent<exSprite>();
        m_BackGroundSprite1 = m_BackGround1.GetComponent<exSprite>();
        m_BackGroundSprite2 = m_BackGround2.GetComponent<exSprite>();
        m_BackGroundSprite3 = m_BackGround3.GetComponent<exSprite>();

        Clear();
    }

    public void Clear()
    {
        // Re-initialises iTween on each layer, and stops the alpha and looping spin tweens on
        // this object, before the next play.
        iTween.Init(gameObject);
        iTween.Init(m_BackGround0);
        iTween.Init(m_BackGround1);
        iTween.Init(m_BackGround2);
        iTween.Init(m_BackGround3);

        m_BackGround0.gameObject.SetActive(false);
        m_BackGround1.gameObject.SetActive(false);
        m_BackGround2.gameObject.SetActive(false);
        m_BackGround3.gameObject.SetActive(false);

        m_BackGround0.transform.rotation = Quaternion.identity;
        m_BackGround1.transform.rotation = Quaternion.identity;
        m_BackGround2.transform.rotation = Quaternion.identity;
        m_BackGround3.transform.rotation = Quaternion.identity;

        // Layer 0 starts with zero width so BackGroundPlay0 can widen it, and layer 3 starts at
        // full size so BackGroundPlay3 can shrink it.
        m_BackGround0.transform.localScale = new Vector3(0.0f,1.0f,1.0f);
        m_BackGround3.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
    }

    // Update is called once per frame
    void Update () 
    {
        
    }

    public void BackGroundPlay0()
    {
        m_BackGround0.SetActive(true);
        iTween.Init(m_BackGround0);
        // Widens layer 0 to full width over 1 s while layers 1 and 3 start at the same moment.
        iTween.ScaleTo(m_BackGround0, iTween.Hash("x", 1.0f, "time",1.0f));
        BackGroundPlay1();
        BackGroundPlay3();
    }

    public void BackGroundPlay1()
    {
        m_BackGround1.SetActive(true);
        iTween.Init(m_BackGround1);
        iTween.RotateTo(m_BackGround1, iTween.Hash("z", 359, "time", 10.0f));
        // The "onupdate" names are sent as messages to this object, so the handler methods must
        // keep these names. Alpha goes from 0 to 1 over 0.5 s.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f, "to", 1.0f, "time",0.5f, "onupdate","SetBackGroundAlpha1" ));
        // Loops from 0 to 360 every 1.5 s until iTween on this object is stopped, as Clear does.
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.0f,"to", 360.0f,"time", 1.5f,"onupdate", "SetBackGroundAngle1","looptype",iTween.LoopType.loop)); 
    }

    private void SetBackGroundAlpha1 (float alpha)
    {
        m_BackGroundSprite1.color = new Color(1,1,1,alpha);
    }

    private void SetBackGroundAngle1 (float angle)
    {
        // The sprite's transform is layer 1's own transform.
        m_BackGroundSprite1.transform.rotation = Quaternion.Euler(0, 0, angle);
    }

    private void BackGroundPlay3()
    {
        m_BackGround3.SetActive(true);
        iTween.Init(m_BackGround3);
        // Waits 0.5 s, then shrinks layer 3 to a point over 0.5 s.
        iTween.ScaleTo(m_BackGround3, iTween.Hash("x", 0.0f,"y", 0.0f, "time", 0.5f, "delay", 0.5f));
    }
}
