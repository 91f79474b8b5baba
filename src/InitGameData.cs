/*
 * Initializes GameManager's global data when this object wakes, before Start runs anywhere.
 */
using System.Xml.Serialization;
using UnityEngine;
using System;

/// <summary>
/// 初始化游戏数据，供全局使用.
/// </summary>
public class InitGameData : MonoBehaviour
{

    void Awake()
    {
        GameManager.Single.InitData();
    }

    void Start()
    {


    }

    void Update()
    {

    }




}
