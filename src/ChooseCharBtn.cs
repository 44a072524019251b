/*
 * On a mouse click, passes charNo to Choose.chooseChar and plays the click sound; when b is set,
 * logs the position every frame.
 */
using UnityEngine;

public class ChooseCharBtn : MonoBehaviour
{
    public Choose Choose_S;
    public int charNo;
    public bool b;
	public SpineController SC;

    void Start()
    {
    }

    void Update()
    {
        if (b)
        {
            print(name + ":" + transform.position);
        }
    }

    void OnMouseDown()
    {
        Choose_S.chooseChar(charNo);
		SC.PlayClickSE();
    }
}
