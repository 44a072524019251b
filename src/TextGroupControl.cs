/*
 * Holds two inspector-assigned Text arrays and has no behaviour of its own.
 */
using UnityEngine;
using LitJson;
using UnityEngine.UI;

public class TextGroupControl : MonoBehaviour {

    public Text[] TextGroup;
    public Text[] Placeholder;

    void Start () {
    }

    void Update () {
    
    }
}
