/*
 * Runs one guillotine round. On start it reads the knife interval and coin count from the Manager,
 * stacks the coins, tints the material and registers itself with the Manager and the player's
 * HandCtrl. KnifeMove reschedules itself through Invoke, and each chop calls KnifeDowned for
 * sound, shake and sparks. Between bursts, KnifeDownTimeCount drains a countdown bar. Stun pauses
 * the cycle for one interval and NoStun resumes it. Once the coin list is empty, ChickMoney stops
 * the game, breaks the guillotine apart and destroys it after 3 s.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GuillotionCtrl : MonoBehaviour {
    public Color[] GuillotineColors;
    public Material GuillotineMat;
    Color _Green = new Color32(81, 212, 81, 128);
    Color _Yellow = new Color32(212, 208, 81, 128);
    Color _Red = new Color32(207, 78, 50, 128);
    
    [HideInInspector]
    public Text RestMoneyCount;
    int MoneyCount;
    float KnifeDownTime;
    float KnifeDownTipTime;
    Image KnifeDownTipImage;

    HandCtrl _HandCtrl;
    Transform Rope_Start;
    Transform Rope_end;
    LineRenderer _LineRender;
    Transform Knife;
    Transform CameraTransform;

    ParticleSystem FireStar;
    [HideInInspector]
    public List<GameObject> BornedMoney = new List<GameObject>();
    [HideInInspector]
    public List<Vector3> BornerMoneyPos = new List<Vector3>();

    GameObject GoodWood;
    GameObject BadWood;
    GameObject StunEffect;
    Image StunTimeTip;
    ParticleSystem DoubleHitEffect;

    AudioSource _AudioSource;

    protected void Start()
    {
        KnifeDownTime = Manager._Manager.KnifeDownTime;
        // The interval between bursts also sets the full length of the countdown bar.
        KnifeDownTipTime = KnifeDownTime;
        MoneyCount = Manager._Manager.MoneyCount;
        RestMoneyCount = transform.Find("Tip/RestMoneyCountText").GetComponent<Text>();
        KnifeDownTipImage = transform.Find("Tip/KnifeDownTip/KnifeDownTipImage").GetComponent<Image>();
        BornMoney();
        StartChangeColor();
        Manager._Manager._GuillotineCtrl = this;

        _HandCtrl = GameObject.FindWithTag("Player").GetComponent<HandCtrl>();
        _HandCtrl._GuillotineCtrl = this;
        Rope_Start = transform.Find("Rope_Start");
        Rope_end = transform.Find("Knife/Rope_End");
        _LineRender = Rope_Start.GetComponent<LineRenderer>();
        Knife = transform.Find("Knife");
        CameraTransform = Camera.main.transform;
        FireStar = transform.Find("FireStar").GetComponent<ParticleSystem>();
        GoodWood = transform.Find("GoodWood").gameObject;
        BadWood = transform.Find("BadWood").gameObject;
        StunEffect = BadWood.transform.Find("StunEffect").gameObject;
        StunTimeTip = StunEffect.transform.Find("StunTip/StunTimeTip").GetComponent<Image>();
        DoubleHitEffect = GameObject.Find("DoubleHitEffect").GetComponent<ParticleSystem>();
        _AudioSource = Knife.GetComponent<AudioSource>();
        Invoke("KnifeMove", KnifeDownTime);
        KnifeDownTimeCount();
    }

    protected void Update()
    {
        _LineRender.SetPosition(0, Rope_Start.position);
        _LineRender.SetPosition(1, Rope_end.position);
    }

    public void KnifeStopMove()
    {
        CancelInvoke("KnifeMove");
    }

    /// <summary>
    /// Random.Range(0, 3) yields 0, 1 or 2, choosing one, two or three chops 0.4 s apart. Each chop
    /// reaches local Y 2.1 in 0.1 s and returns, and KnifeDowned fires at that turn. The countdown
    /// restarts 0.1 s after the last chop ends. The next burst comes KnifeDownTime after that end.
    /// With KnifeDownTime 3 in case 2, hits land at 0.1, 0.5 and 0.9 s, the countdown starts at 1.1
    /// s and the next KnifeMove runs at 4 s.
    /// </summary>
    public virtual void KnifeMove()
    {
        switch (Random.Range(0, 3))
        {
            case (0):
                Knife.DOLocalMoveY(2.1f, 0.1f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear);
                Invoke("KnifeDowned", 0.1f);
                Invoke("KnifeDownTimeCount", 0.3f);
                Invoke("KnifeMove", KnifeDownTime + 0.2f);
                break;
            case (1):
                Knife.DOLocalMoveY(2.1f, 0.1f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear);
                Knife.DOLocalMoveY(2.1f, 0.1f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear).SetDelay(0.4f);
                Invoke("KnifeDowned", 0.1f);
                Invoke("KnifeDowned", 0.5f);
                Invoke("KnifeDownTimeCount", 0.7f);
                Invoke("KnifeMove", KnifeDownTime + 0.6f);
                break;
            case (2):
                Knife.DOLocalMoveY(2.1f, 0.1f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear);
                Knife.DOLocalMoveY(2.1f, 0.1f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear).SetDelay(0.4f);
                Knife.DOLocalMoveY(2.1f, 0.1f).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear).SetDelay(0.8f);
                Invoke("KnifeDowned", 0.1f);
                Invoke("KnifeDowned", 0.5f);
                Invoke("KnifeDowned", 0.9f);
                Invoke("KnifeDownTimeCount", 1.1f);
                Invoke("KnifeMove", KnifeDownTime + 1f);
                break;
        }
    }

    void KnifeDowned()
    {
        _AudioSource.Play();
        // Four yoyo loops of 0.05 s shake the camera to Y 12.5 and back over 0.2 s, ending where
        // it began.
        CameraTransform.DOMoveY(12.5f, 0.05f).SetLoops(4, LoopType.Yoyo);
        if (!FireStar.gameObject.activeSelf)
        {
            FireStar.gameObject.SetActive(true);
        }
        FireStar.Play();
        // Every hit resets the hand's count of coins grabbed this round.
        _HandCtrl.GetMoneyCountInOneRound = 0;
    }

    /// <summary>
    /// Re-invokes itself after each deltaTime and subtracts that deltaTime, so a full bar empties
    /// in about KnifeDownTime seconds. Image clamps fillAmount to 0..1, so once the timer passes
    /// zero the check ends the loop and refills the timer.
    /// </summary>
    void KnifeDownTimeCount()
    {
        KnifeDownTipTime -= Time.deltaTime;
        KnifeDownTipImage.fillAmount = KnifeDownTipTime / KnifeDownTime;
        if (StunEffect.activeSelf)
        {
            StunTimeTip.fillAmount = KnifeDownTipImage.fillAmount;
        }
        if (KnifeDownTipImage.fillAmount <= 0)
        {
            KnifeDownTipTime = KnifeDownTime;
        }
        else
        {
            Invoke("KnifeDownTimeCount", Time.deltaTime);
        }
    }
    void StartChangeColor()
    {
        // An empty color array leaves the material unchanged; the index ranges over 0..Length-1.
        if (GuillotineColors.Length > 0)
        {
            int Number = Random.Range(0, GuillotineColors.Length);
            GuillotineMat.color = GuillotineColors[Number];
        }
    }

    void BornMoney()
    {

        for (int i = 0; i < MoneyCount; i++)
        {
            GameObject _Money = Instantiate(Manager._Manager.MoneyPrefab);
            _Money.transform.SetParent(transform);
            // Coins stack upward 0.1 apart from Y 0.22, so coin i = 3 sits at 0.52.
            _Money.transform.localPosition = new Vector3(2.42f, 0.22f + ( 0.1f * i), -0.31f);
            // A zero-length tween giving each coin a yaw between -50 and -11 degrees.
            _Money.transform.DORotate(new Vector3(0, -30 + Random.Range(-20,20), 0), 0);
            // Coins 0, 4, 8 and so on turn yellow; .material gives each its own material copy.
            if (i % 4 == 0)
            {
                _Money.GetComponent<MeshRenderer>().material.color = Color.yellow;
            }
            BornedMoney.Add(_Money);
            BornerMoneyPos.Add(_Money.transform.localPosition);
        }
        RestMoneyCount.text = BornedMoney.Count.ToString();
    }
    /// <summary>
    /// Cancels the pending burst and countdown, then refills and restarts the bar so the stun tip
    /// drains over one interval. The camera shake loops forever until NoStun, due KnifeDownTime
    /// later, kills it.
    /// </summary>
    public virtual void Stun()
    {
        CancelInvoke("KnifeMove");
        CancelInvoke("KnifeDownTimeCount");
        KnifeDownTipTime = KnifeDownTime;
        KnifeDownTipImage.fillAmount = 1f;
        KnifeDownTimeCount();
        CameraTransform.DOMoveX(2.5f, 0.1f).SetLoops(-1, LoopType.Yoyo);
        DoubleHitEffect.Play();
        GoodWood.gameObject.SetActive(false);
        BadWood.gameObject.SetActive(true);
        StunEffect.SetActive(true);
        Invoke("NoStun", KnifeDownTime);
    }

    void NoStun()
    {
        DoubleHitEffect.Stop();
        CameraTransform.DOKill();
        // DOKill leaves the camera wherever the shake stopped, so the rest position is set
        // directly.
        CameraTransform.position = new Vector3(2.07f, 11.97f, -16.91f);
        _HandCtrl.GetMoneyCountInOneRound = 0;
        StunEffect.SetActive(false);
        if (Manager._Manager.IsStart)
        {
            KnifeMove();
        }
    }

    /// <summary>
    /// Acts only on an empty coin list. It parks the hand, stops effects, mutes the knife and
    /// cancels drops. It then stops the game and has the Manager run LittleLevelDone after 0.85 s.
    /// </summary>
    public virtual void ChickMoney()
    {
        if (BornedMoney.Count <= 0)
        {
            if(_HandCtrl.transform.position != new Vector3(-5.63f, 2.98f, -3.69f))
            {
                _HandCtrl.transform.DOMove(new Vector3(-5.63f, 2.98f, -3.69f), 0.05f);
            }
            _HandCtrl.MoneyInHand.SetActive(false);
            if (Manager._Manager.IsStart)
            {
                Manager._Manager.PlaySound(5);
            }
            DoubleHitEffect.Stop();
            _AudioSource.mute = true;
            CancelInvoke("KnifeMove");
            CameraTransform.DOKill();
            CameraTransform.position = new Vector3(2.07f, 11.97f, -16.91f);
            _HandCtrl.transform.DOMove(new Vector3(-4.32f, 2.67f, -2.98f), 0.1f);
            _HandCtrl.MoneyInHand.gameObject.SetActive(false);
            _HandCtrl.GetMoneyCountInOneRound = 0;
            Manager._Manager.StopGame();
            Manager._Manager.Invoke("LittleLevelDone", 0.85f);

            GoodWood.gameObject.SetActive(false);
            BadWood.gameObject.SetActive(true);
            BadWood.transform.Find("StunEffect").gameObject.SetActive(false);

            List<Transform> Pieces = new List<Transform>();

            Pieces.Add(Knife);
            Pieces.Add(BadWood.transform);
            for (int i = 0; i < BadWood.transform.childCount - 1;i++)
                Pieces.Add(BadWood.transform.GetChild(i));
            for (int i = 0; i < Pieces.Count; i++)
            {
                Pieces[i].SetParent(null);
                Pieces[i].transform.DOMove(new Vector3(14.75f, 10f, 8.62f), 3f);
                Pieces[i].DORotate(new Vector3(Random.Range(-360,360),Random.Range(-360,360),Random.Range(-360,360)), 2f);
                Destroy(Pieces[i].gameObject, 3f);
            }
            _LineRender.enabled = false;

            // The guillotine slides away with the hand's MoneyTableMove at 0.8 s, and is destroyed
            // at 3 s along with the flung pieces.
            transform.DOMove(new Vector3(-16.67f, 0, -9.74f), 1f).SetDelay(0.8f);
            _HandCtrl.Invoke("MoneyTableMove", 0.8f);
            Destroy(gameObject, 3f);
        }
    }

}
