/*
 * One row of the weapon XML table, stored in BlacksmithSys at its row index; wepName also serves
 * as a translation key.
 */
using UnityEngine;

using System;

[System.Serializable]
public class wepClass
{
    public int wepNo;      //武器編號
    public string wepName;      //武器名稱
    public string wepDes;       //武器敘述
    public int wepType;    //武器類型
}
