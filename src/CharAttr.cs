/*
 * Serializable record of one character: number, name, four attribute values with matching levels,
 * height and a 2D reflect force. The constructor leaves everything zeroed with four-slot arrays,
 * and the init overloads fill it from separate values or from another instance.
 */
using UnityEngine;

[System.Serializable]
public class CharAttr
{
    public int charNo;
    public string charName;
    public float[] attr;
    public int[] attrLevel;
    public float height;
    public Vector2 reflectForce;

    public CharAttr()
    {
        attr = new float[4];
        attrLevel = new int[4];
        charNo = 0;
        height = 0;
        reflectForce = Vector2.zero;
        for (int i = 0; i < 4; i++)
        {
            attr[i] = attrLevel[i] = 0;
        }
    }

    /// <summary>
    /// Copies element by element, so both arrays passed in need at least four entries.
    /// </summary>
    public void init(int _charNo, string _charName, float[] _attr, int[] _level, float _height,Vector2 _reflectForce)
    {
        charNo = _charNo;
        charName = _charName;
        for (int i = 0; i < 4; i++)
        {
            attr[i] = _attr[i];
            attrLevel[i] = _level[i];
        }
        this.height = _height;
        reflectForce = _reflectForce;
    }

    /// <summary>
    /// Shares the source's attr and attrLevel arrays instead of copying them, so later value or
    /// level changes show through both objects.
    /// </summary>
    public void init(CharAttr input)
    {
        this.charNo = input.charNo;
        this.charName = input.charName;
        this.attr = input.attr;
        this.attrLevel = input.attrLevel;
        this.height = input.height;
        this.reflectForce = input.reflectForce;
    }

    public void display()
    {
        print("charNo:"+charNo+", charName:"+charName);
        for (int i = 0; i < 4; i++ )
            print("attr["+i+"]:"+attr[i]+" attrlevel["+i+"]:"+attrLevel[i]);
        print("height:" + height+", reflectForce:"+reflectForce);
    }
	// Use this for initialization
	void Start () {
	
    }

	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Logging helper, since this class has no MonoBehaviour print to inherit.
    /// </summary>
    void print(object msg)
    {
        Debug.Log(msg);
    }
}
