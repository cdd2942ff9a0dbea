/*
 * Extends the guillotine controller with a second knife, rope and wood set. Each frame it redraws
 * the second rope between its anchors and pins the crown to a marker. Each knife burst also drops
 * the second knife once and plays its sound when that drop starts. Stun swaps its wood to the
 * broken version. When the coin pile is empty, it also flings these pieces away.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GuillotineBoss : GuillotionCtrl {
    [HideInInspector]
    public Transform Knife_01;
    Transform Rope_Start_01;
    Transform Rope_end_01;
    
    GameObject GoodWood_01;
    GameObject BadWood_01;

    LineRenderer _LineRender_01;

    GameObject Crown;
    Transform CrownPos;

    AudioSource _AudioSource_01;

    void Start () {
        // Base setup runs first; it finds the shared objects and schedules the first knife drop.
        base.Start();
        Rope_Start_01 = transform.Find("Rope_Start_01");
        Rope_end_01 = transform.Find("Knife_01/Rope_End");
        _LineRender_01 = Rope_Start_01.GetComponent<LineRenderer>();

        GoodWood_01 = transform.Find("GoodWood_01").gameObject;
        BadWood_01 = transform.Find("BadWood_01").gameObject;

        Knife_01 = transform.Find("Knife_01");

        Crown = GameObject.Find("Crown");
        CrownPos = transform.Find("CrownPos");

        _AudioSource_01 = Knife_01.GetComponent<AudioSource>();
    }

    void Update()
    {
        base.Update();
        _LineRender_01.SetPosition(0, Rope_Start_01.position);
        _LineRender_01.SetPosition(1, Rope_end_01.position);

        Crown.transform.position = CrownPos.transform.position;
    }

    public override void KnifeMove()
    {
        base.KnifeMove();
        // The second knife drops to local Y 1.64 in 0.1 s and returns, starting 0.2 s in, which
        // matches the sound's Invoke delay.
        Knife_01.DOLocalMoveY(1.64f, 0.1f).SetLoops(2, LoopType.Yoyo).SetDelay(0.2f);
        Invoke("KnifeDownedSound", 0.2f);
    }

    void KnifeDownedSound()
    {
        _AudioSource_01.Play();
    }

    public override void Stun()
    {
        GoodWood_01.gameObject.SetActive(false);
        BadWood_01.gameObject.SetActive(true);
        base.Stun();
    }

    public override void ChickMoney()
    {
        base.ChickMoney();
        // The base call has already ended the round for an empty pile; this only breaks up the
        // second set.
        if(BornedMoney.Count <= 0)        
        {
            List<Transform> Pieces = new List<Transform>();

            GoodWood_01.gameObject.SetActive(false);
            BadWood_01.gameObject.SetActive(true);

            Pieces.Add(Knife_01);
            Pieces.Add(BadWood_01.transform);
            // childCount - 1 leaves the last child of the broken wood in place.
            for (int i = 0; i < BadWood_01.transform.childCount - 1; i++)
                Pieces.Add(BadWood_01.transform.GetChild(i));
            for (int i = 0; i < Pieces.Count; i++)
            {
                Pieces[i].SetParent(null);
                Pieces[i].transform.DOMove(new Vector3(14.75f, 10f, 8.62f), 3f);
                Pieces[i].DORotate(new Vector3(Random.Range(-360, 360), Random.Range(-360, 360), Random.Range(-360, 360)), 2f);
                Destroy(Pieces[i].gameObject, 3f);
            }
            _LineRender_01.enabled = false;  
        }
    }
}
