/*
 * Drives a player hand that, while the game runs and the mouse button or Space is held, lunges
 * forward and back in a timed Invoke loop. Each cycle moves the last money object from the
 * GuillotionCtrl's BornedMoney list onto a stack under AllGetedMoney and scores it through
 * Manager. If something enters the hand's trigger while money remains, the game stops, injury
 * effects play and the hand is flung away; Restart reverses that state. Initialization must run
 * before the other methods, because it resolves every child and scene transform from SkinName.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class HandCtrl : MonoBehaviour
{
    [HideInInspector]
    public GuillotionCtrl _GuillotineCtrl;

    bool IsTouch;
    /// <summary>
    /// Reset to 0 on each press; ChackTouch starts the movement loop only while it is still zero.
    /// </summary>
    float TouchTime;

    [HideInInspector]
    public int GetMoneyCountInOneRound;
    [HideInInspector]
    public Vector3 GetMoneyNextPos;

    GameObject GetNewMoney;

    [HideInInspector]
    public List<GameObject> GetedMoney = new List<GameObject>();

    [HideInInspector]
    public string SkinName= "Skin_01";

    [HideInInspector]
    public GameObject MoneyInHand;

    Transform AllGetedMoney, _Canvas, Hand, Clothes, MoneyTable;
    GameObject Blood;
    void Start()
    {
        Initialization();
    }
    public void Initialization()
    {

        // With a saved SkinID, every child is hidden and only the child at that index is shown, so
        // the saved index must be below childCount.
        if (PlayerPrefs.HasKey("SkinID"))
        {
           for(int i=0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
            transform.GetChild(PlayerPrefs.GetInt("SkinID")).gameObject.SetActive(true);
            SkinName = transform.GetChild(PlayerPrefs.GetInt("SkinID")).gameObject.name;
        }
        AllGetedMoney = GameObject.Find("AllGetedMoney").transform;

        Hand = transform.Find(SkinName + "/Hand");

        Clothes = transform.Find(SkinName + "/Clothes");

        Blood = transform.Find(SkinName + "/Blood").gameObject;

        MoneyInHand = transform.Find(SkinName + "/Hand/Money").gameObject;


        _Canvas = GameObject.Find("Canvas").transform;

        MoneyTable = GameObject.Find("MoneyTable").transform;
    }

    void Update()
    {
        // While the game is stopped, this cancels the loop and starts a hide coroutine on every
        // frame.
        if (Manager._Manager.IsStart)
        {            
            ChackTouch();
        }
        else
        {
            CancelInvoke("HandMoveForword");
            CancelInvoke("HandMoveBack");
            StartCoroutine(IsShowMoney(false));
        }
    }
    void ChackTouch()
    {
        if (Input.GetMouseButtonDown(0)|| Input.GetKeyDown(KeyCode.Space))
        {
            IsTouch = true;
            TouchTime = 0;
        }
        else if (Input.GetMouseButtonUp(0) || Input.GetKeyUp(KeyCode.Space))
        {
            IsTouch = false;
        }
        if (IsTouch)
        {
            // TouchTime is zero on the press frame, or again after a single frame longer than 0.12
            // s, so HandMoveForword is started from here about once per press. The Invoke chain
            // with HandMoveBack then keeps the hand moving.
            if (TouchTime == 0)
            {
                TouchTime += Time.deltaTime;
                if (TouchTime > 0.12f)//duration time
                {
                    TouchTime = 0;
                }
                HandMoveForword();
            }
        }
        else
        {
            // On release, the pending invokes are cancelled to break the loop, and the hand
            // returns to its rest position.
            CancelInvoke("HandMoveForword");
            CancelInvoke("HandMoveBack");
            transform.DOMove(new Vector3(-4.32f, 2.67f,-2.98f), 0.05f);
            StartCoroutine(IsShowMoney(false));
        }
    }
    /// <summary>
    /// One cycle: a forward tween of 0.05 s. HandMoveBack is invoked at 0.06 s and schedules
    /// GetMoney at +0.05 s and the next forward at +0.06 s, about 0.12 s per round trip.
    /// </summary>
    void HandMoveForword()
    {
        transform.DOMove(new Vector3(-0.97f, 2.67f,-1.15f), 0.05f).SetEase(Ease.Linear);
        Manager._Manager.PlaySound(2);
        StartCoroutine(IsShowMoney(true));
        Invoke("HandMoveBack", 0.06f);
    }
    void HandMoveBack()
    {
        transform.DOMove(new Vector3(-4.32f, 2.67f,-2.98f), 0.05f).SetEase(Ease.Linear);
        StartCoroutine(IsShowMoney(false));
        Invoke("GetMoney", 0.05f);
        Invoke("HandMoveForword", 0.06f);

    }
    /// <summary>
    /// Hand gets money
    /// </summary>
    void GetMoney()
    {      
        // Taking from the end and removing the last entry of both lists keeps them index-aligned.
        // An empty list makes the grab do nothing.
        if (_GuillotineCtrl.BornedMoney.Count > 0)
        {
            GetMoneyNextPos.y += 0.1f;
            GetNewMoney = _GuillotineCtrl.BornedMoney[_GuillotineCtrl.BornedMoney.Count - 1].gameObject;
            // Physics and collisions are turned off so the stacked note stays where it is placed.
            GetNewMoney.GetComponent<Rigidbody>().isKinematic = true;
            GetNewMoney.GetComponent<BoxCollider>().enabled = false;
            GetNewMoney.transform.SetParent(AllGetedMoney);
            GetNewMoney.transform.position = GetMoneyNextPos;
            // Random.Range(int, int) excludes the maximum, so the yaw is between -75 and -36
            // degrees.
            GetNewMoney.transform.DORotate(new Vector3(0,-55+ Random.Range(-20,20), 0), 0, RotateMode.Fast);
            GetedMoney.Add(GetNewMoney);
            _GuillotineCtrl.BornedMoney.RemoveAt(_GuillotineCtrl.BornedMoney.Count - 1);
            _GuillotineCtrl.BornerMoneyPos.RemoveAt(_GuillotineCtrl.BornerMoneyPos.Count - 1);
            _GuillotineCtrl.RestMoneyCount.text = _GuillotineCtrl.BornedMoney.Count.ToString();
            GetMoneyTip();
            _GuillotineCtrl.ChickMoney();        
        }
    }
    /// <summary>
    /// GetMoney animation
    /// </summary>
    void GetMoneyTip()
    {
        // The sixth grab makes the score exactly 600 and triggers Stun. From the fifth grab (500)
        // onward, the combo text also appears.
        GetMoneyCountInOneRound += 100;
        if (GetMoneyCountInOneRound == 600)
        {
            _GuillotineCtrl.Stun();
        }
        if (GetMoneyCountInOneRound > 450)
        {
            DoubleHitTip();
        }
        Text money = Instantiate(Manager._Manager.GetMoneyTipPrefab);
        money.transform.SetParent(_Canvas);
        money.transform.localScale = new Vector2(0.8f, 0.8f);
        money.transform.localPosition = new Vector2(-356, -100);
        // A yellow note counts double: at a score of 300 it shows "+ $300 X2", adds 600 and one
        // coin.
        if (GetNewMoney.GetComponent<MeshRenderer>().material.color == Color.yellow)
        {
            money.text = "+ $" + GetMoneyCountInOneRound.ToString()+" X2";
            money.color = Color.yellow;
            Manager._Manager.AddBestMoney(GetMoneyCountInOneRound * 2);
            Manager._Manager.CountCoin(1);
        }
        else
        {
            money.text = "+ $" + GetMoneyCountInOneRound.ToString();
            money.color = Color.white;
            Manager._Manager.AddBestMoney(GetMoneyCountInOneRound );
        }
        // Each floating tip removes itself after 3 seconds.
        Destroy(money.gameObject, 3f);
    }
    void DoubleHitTip()
    {
        Text DoubleHitTip = Instantiate(Manager._Manager.DoubleHitTipPrefab);
        DoubleHitTip.transform.SetParent(_Canvas);
        DoubleHitTip.transform.localScale = Vector2.one;
        DoubleHitTip.transform.localPosition = Vector2.zero;
        // 500 to 900 map to named levels. Any other value, such as 1000 or more, falls to the
        // default.
        switch (GetMoneyCountInOneRound)
        {
            case 500:
                DoubleHitTip.text = "Good";
                DoubleHitTip.color = new Color32(0x75, 0xff, 0x79, 0xff);
                break;
            case 600:
                DoubleHitTip.text = "Great";
                DoubleHitTip.color = new Color32(0xcc, 0xff, 0x75, 0xff);
                break;
            case 700:
                DoubleHitTip.text = "Amazing";
                DoubleHitTip.color = new Color32(0xff, 0xfc, 0x75, 0xff);
                break;
            case 800:
                DoubleHitTip.text = "Excellent";
                DoubleHitTip.color = new Color32(0xfb, 0xb7, 0x52, 0xff);
                break;
            case 900:
                DoubleHitTip.text = "Crazy";
                DoubleHitTip.color = new Color32(0xfb, 0x7d, 0x52, 0xff);
                break;
            default:
                DoubleHitTip.text = "Unbelievable";
                DoubleHitTip.color = new Color32(0xfd, 0x3f, 0x2f, 0xff);
                break;
        }
        Destroy(DoubleHitTip.gameObject, 3f);
    }
    IEnumerator IsShowMoney(bool IsShow)
    {
        // The 0.05 s wait matches the move tween length, so the note appears or hides when the
        // motion ends. Overlapping coroutines apply their values in the order they finish.
        yield return new WaitForSeconds(0.05f);
        MoneyInHand.gameObject.SetActive(IsShow);
    }
    public void MoneyTableMove()
    {       
        // Table and stack shift by the same offset so the notes stay on the table. The drop is
        // scheduled just after this 1 s tween ends.
        MoneyTable.DOMove(new Vector3(MoneyTable.position.x - 16.67f, 0, MoneyTable.position.z - 9.47f), 1f);
        AllGetedMoney.DOMove(new Vector3(AllGetedMoney.position.x - 16.67f, 0, AllGetedMoney.position.z - 9.47f), 1f);
        Invoke("MoneyTableDown", 1.1f);
    }

    void MoneyTableDown()
    {
        // Before the last level, the table drops from y 20 at one spot, and on the last level at
        // another. Above the count, nothing moves.
        if(Manager._Manager.LittleLevelID< Manager._Manager.LittleLevelCount)
        {
            MoneyTable.position = new Vector3(-5.24f, 20, 4.39f);
            MoneyTable.DOMoveY(0, 0.6f).SetEase(Ease.OutBack);
            AllGetedMoney.position = new Vector3(0, 20, 0);
            AllGetedMoney.DOMoveY(0, 0.6f).SetEase(Ease.OutBack);
        }
        else if(Manager._Manager.LittleLevelID== Manager._Manager.LittleLevelCount)
        {
            MoneyTable.position = new Vector3(2.15f, 20, -0.85f);
            MoneyTable.DOMoveY(0, 0.6f).SetEase(Ease.OutBack);
            AllGetedMoney.position = new Vector3(7.39f, 20, -5.24f);
            AllGetedMoney.DOMoveY(0, 0.6f).SetEase(Ease.OutBack);
        }
       

    }
    void OnTriggerEnter(Collider other)
    {
        // A hit only ends the game while money remains; with an empty list, the trigger is
        // ignored.
        if (_GuillotineCtrl.BornedMoney.Count > 0)
        {
            if (Manager._Manager.CanShack)
            {
                Handheld.Vibrate();
            }
            Manager._Manager.StopGame();
            // The collider is disabled to stop repeat triggers, and DOKill stops the movement
            // tweens before the shake starts.
            transform.GetComponent<CapsuleCollider>().enabled = false;
            transform.DOKill();
            transform.position = new Vector3(-2.84f, 2.67f, -2.18f);
            // Loops without end until Restart calls DOKill.
            transform.DOShakePosition(1, 0.5f, 10, 90, false).SetLoops(-1, LoopType.Yoyo);
            Clothes.transform.localPosition = new Vector3(0, 0, 1.688f);
            Blood.gameObject.SetActive(true);
            Blood.GetComponent<AudioSource>().Play();
            _GuillotineCtrl.transform.Find("Knife/Blood").gameObject.SetActive(true);
            _GuillotineCtrl.transform.Find("Blood_Ground").transform.DOScale(new Vector3(40, 90, 1), 2f);
            // Remaining notes go back to physics so they fall.
            for (int i = 0; i < _GuillotineCtrl.BornedMoney.Count; i++)
            {
                _GuillotineCtrl.BornedMoney[i].GetComponent<BoxCollider>().enabled = true;
                _GuillotineCtrl.BornedMoney[i].GetComponent<Rigidbody>().isKinematic = false;
            }
            if (other.tag == "Boss")
            {
                _GuillotineCtrl.transform.Find("Knife_01/Blood").gameObject.SetActive(true);
            }
            Invoke("HandFly", 0.1f);
        }
    }
    void HandFly()
    {
        // Unparenting lets the hand's rigidbody move on its own. It is pushed toward HandFlyPos
        // with force 400 and spun, and Manager's WaitRevive runs 2 s later.
        Hand.parent = null;
        Hand.GetComponent<BoxCollider>().enabled = true;
        Hand.GetComponent<Rigidbody>().isKinematic = false;
        Vector3 dir = (GameObject.Find("HandFlyPos").transform.position - Hand.transform.position).normalized;
        Hand.GetComponent<Rigidbody>().AddForce(dir * 400);
        Hand.GetComponent<Rigidbody>().AddTorque(Vector3.back * 200);
        Manager._Manager.Invoke("WaitRevive", 2f);
    }
    public void Restart()
    {
        // Undoes OnTriggerEnter: stops the shake, restores the collider and returns to the rest
        // position.
        transform.DOKill();
        transform.GetComponent<CapsuleCollider>().enabled = true;
        transform.position = new Vector3(-4.32f, 2.67f, -2.98f);
        for (int i = 0; i < _GuillotineCtrl.BornedMoney.Count; i++)
        {
            _GuillotineCtrl.BornedMoney[i].GetComponent<BoxCollider>().enabled = false;
            _GuillotineCtrl.BornedMoney[i].GetComponent<Rigidbody>().isKinematic = true;
            _GuillotineCtrl.BornedMoney[i].transform.DORotate(new Vector3(0, -30 + Random.Range(-20, 20), 0), 0, RotateMode.Fast);
            // Each note goes back to the position saved at the same index in BornerMoneyPos.
            _GuillotineCtrl.BornedMoney[i].transform.localPosition = _GuillotineCtrl.BornerMoneyPos[i];
        }
        AllGetedMoney.position = Vector3.zero;
        Hand.GetComponent<BoxCollider>().enabled = false;
        Hand.GetComponent<Rigidbody>().isKinematic = true;
        // The hand is reparented under the active skin before Initialization runs again, so the
        // Hand/Money path can be found.
        Hand.SetParent(transform.Find(SkinName).transform);
        MoneyInHand.gameObject.SetActive(false);
        Hand.localPosition = new Vector3(0, 0, -0.789f);
        Hand.DOLocalRotate(Vector3.zero, 0, RotateMode.Fast);
        Clothes.transform.localPosition = new Vector3(0, 0, 1.204f);
        Blood.gameObject.SetActive(false);
        // Re-reads SkinID, so a skin chosen since the last run takes effect, and refreshes the
        // cached transforms.
        Initialization();

    }
}
