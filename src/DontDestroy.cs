/*
 * Keeps this object alive across scene loads. In Awake it hooks SDK interface registration onto
 * LJoymeng.OnInit and installs the payment listener on LPayment.
 */
using System;
using UnityEngine;
using LitJson;
using GameData;

public class DontDestroy : MonoBehaviour {
    static System.Action os;
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        LJoymeng.OnInit += () =>
        {
            //RegisterSDKInf一定要在app的Awake函数中注册，其他地方不要再次调用,否则会出现SDK初始化2次的现象
            LJoymeng.Instance.RegisterSDKInf(new DefaultSDKInfImpl());
        };
        //设置支付监听
        LPayment.Instance.SetPaymentListener(new OnStartPayListener());
    }

}
