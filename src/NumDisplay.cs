/*
 * Pops up floating damage and heal numbers from pooled sprites. Init makes 30 digit sprites and 6
 * group objects, all inactive under this object, then moves this object under View. setNum takes
 * inactive digits and picks a sprite for each decimal digit. It lines them up at this position and
 * parents them to a free group, whose FadeOut and Rigidbody2D show them, push them up and, after
 * the fade, return them here.
 */
using UnityEngine;

public class NumDisplay : MonoBehaviour {

	public Sprite[] NumImage_White;
	public Sprite[] NumImage_Green;
	public Sprite[] NumImage_Red;
	public Sprite[] NumImage_Orange;
    public GameObject Num;
    public GameObject NumGroup;
    SpriteRenderer[] NumPool;
	public GameObject[] NumGroupPool;
    GameObject Idle_NumGroup;
    int MaxNum;
	int MaxNumGroup;
	Vector2 ForceValue;
    float space = 0.4f;
	// Use this for initialization
	void Awake () {
		// Pool sizes: no more than 30 digits and 6 groups can be active at the same time.
		MaxNum = 30;
		MaxNumGroup = 6;
        // Force applied to each shown group: a slight push right and a strong push up.
        ForceValue = new Vector2(10,200);
        NumImage_White = Resources.LoadAll<Sprite>("Num_White");
		NumImage_Green = Resources.LoadAll<Sprite>("Num_Green");
        NumImage_Red = Resources.LoadAll<Sprite>("Num_Red");
		NumImage_Orange = Resources.LoadAll<Sprite>("Num_Orange");
    }
	
	void Start () {
        Init();
    }
	void Update () {
	}
    /// <summary>
    /// Runs from Start; setNum needs these pools, so it must not be called before Start.
    /// </summary>
    public void Init()
    {
        NumPool = new SpriteRenderer[MaxNum];
        for (int i = 0; i< MaxNum; i++)
        {
            GameObject temp = Instantiate(Num, transform.position, Quaternion.identity) as GameObject;
            NumPool[i] = temp.GetComponent<SpriteRenderer>();
            temp.transform.SetParent(transform);
            temp.SetActive(false);
        }
		NumGroupPool = new GameObject[MaxNumGroup];
		for (int i = 0; i< MaxNumGroup; i++)
		{
			GameObject temp = Instantiate(NumGroup, transform.position, Quaternion.identity) as GameObject;
			NumGroupPool[i] = temp;
			temp.transform.SetParent(transform);
			temp.SetActive(false);
		}
        transform.SetParent(GameObject.Find("View").transform);
    }
    public void setNum(int Value,bool IsCRITC,bool IsEnemy)
    {
        // Each character of the decimal text is one digit; subtracting 48, the code of '0', turns
        // it into a sprite index, so 257 uses sprites 2, 5 and 7.
        string temp = Value.ToString();
        SpriteRenderer[] SpriteGroup;
        int SGroupcount = 0;
        SpriteGroup = new SpriteRenderer[temp.Length];

        // Takes the first inactive pooled digits; if fewer are free than the digits needed, the
        // rest of SpriteGroup stays null and those places are skipped below.
        for (int i = 0; i < NumPool.Length; i++)
        {
            if (!NumPool[i].gameObject.activeSelf)
            {
                SpriteGroup[SGroupcount] = NumPool[i];
                SGroupcount += 1;
                if (SGroupcount >= temp.Length)
                {
                    break;
                }
            }
        }
        // Takes the first inactive group; if none is free, Idle_NumGroup is still the group used
        // last time.
        for (int j = 0; j < NumGroupPool.Length; j++)
        {
            if (!NumGroupPool[j].activeSelf)
            {
                Idle_NumGroup = NumGroupPool[j];
                break;
            }
        }
        Idle_NumGroup.transform.position = transform.position;
        Idle_NumGroup.GetComponent<FadeOut>().SpriteGroup = new SpriteRenderer[temp.Length];
        for (int i = 0; i < temp.Length; i++)
        {
            if (SpriteGroup[i])
            {
                // A critical hit wins over IsEnemy: orange digits at double size and double
                // spacing, so 257 sits at offsets 0, 0.8 and 1.6. Otherwise digits are white when
                // IsEnemy is set and red when it is not, 0.4 apart.
                if (IsCRITC)
                {
                    SpriteGroup[i].sprite = NumImage_Orange[temp[i] - 48];
					SpriteGroup[i].transform.localScale = new Vector3(2, 2 , 2);
					SpriteGroup[i].transform.position = new Vector3(transform.position.x + (i * (space * 2)), transform.position.y, transform.position.z);
                }
				else if(IsEnemy){
					SpriteGroup[i].sprite = NumImage_White[temp[i] - 48];
					SpriteGroup[i].transform.localScale = new Vector3(1, 1 , 1);
					SpriteGroup[i].transform.position = new Vector3(transform.position.x+(i*space), transform.position.y, transform.position.z);
				}
                else
				{
					SpriteGroup[i].sprite = NumImage_Red[temp[i] - 48];
					SpriteGroup[i].transform.localScale = new Vector3(1, 1 , 1);
					SpriteGroup[i].transform.position = new Vector3(transform.position.x+(i*space), transform.position.y, transform.position.z);
				}
                // Parenting to the group makes the digits move with its Rigidbody2D.
                SpriteGroup[i].transform.SetParent(Idle_NumGroup.transform);
                SpriteGroup[i].gameObject.SetActive(true);
                Idle_NumGroup.GetComponent<FadeOut>().SpriteGroup[i] = SpriteGroup[i];
            }
        }
        // Replaces the array filled above with SpriteGroup itself, which holds the same digits.
        Idle_NumGroup.GetComponent<FadeOut>().SpriteGroup = SpriteGroup;
        Rigidbody2D NumGroup_RB = Idle_NumGroup.GetComponent<Rigidbody2D>();
        Idle_NumGroup.GetComponent<FadeOut>().getChild();
        NumGroup_RB.Sleep();
        // The push comes after getChild has made the group active and reset its fade.
        NumGroup_RB.AddForce(ForceValue);
    }
    /// <summary>
    /// Overload with no flags: the same steps, with green digits at normal size and 0.4 spacing.
    /// </summary>
    public void setNum(int Value)
    {
        string temp = Value.ToString();
        SpriteRenderer[] SpriteGroup;
        int SGroupcount = 0;
        SpriteGroup = new SpriteRenderer[temp.Length];

        for (int i = 0; i < NumPool.Length; i++)
        {
            if (!NumPool[i].gameObject.activeSelf)
            {
                SpriteGroup[SGroupcount] = NumPool[i];
                SGroupcount += 1;
                if (SGroupcount >= temp.Length)
                {
                    break;
                }
            }
        }
        for (int j = 0; j < NumGroupPool.Length; j++)
        {
            if (!NumGroupPool[j].activeSelf)
            {
                Idle_NumGroup = NumGroupPool[j];
                break;
            }
        }
        Idle_NumGroup.transform.position = transform.position;
        Idle_NumGroup.GetComponent<FadeOut>().SpriteGroup = new SpriteRenderer[temp.Length];
        for (int i = 0; i < temp.Length; i++)
        {
            if (SpriteGroup[i])
			{
                    SpriteGroup[i].sprite = NumImage_Green[temp[i] - 48];
                    SpriteGroup[i].transform.localScale = new Vector3(1, 1 , 1);
                    SpriteGroup[i].transform.position = new Vector3(transform.position.x+(i*space), transform.position.y, transform.position.z);
                SpriteGroup[i].transform.SetParent(Idle_NumGroup.transform);
                SpriteGroup[i].gameObject.SetActive(true);
                Idle_NumGroup.GetComponent<FadeOut>().SpriteGroup[i] = SpriteGroup[i];
            }
        }
        Idle_NumGroup.GetComponent<FadeOut>().SpriteGroup = SpriteGroup;
        Rigidbody2D NumGroup_RB = Idle_NumGroup.GetComponent<Rigidbody2D>();
        Idle_NumGroup.GetComponent<FadeOut>().getChild();
        NumGroup_RB.Sleep();
        NumGroup_RB.AddForce(ForceValue);
        print("補血");
    }
}
