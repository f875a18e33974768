using UnityEngine;

public class Translate : MonoBehaviour 
{

    public int TranslateIndex;
    UILabel label;
	// Use this for initialization
    
	void Awake () 
    {
        label = gameObject.GetComponent<UILabel>();
        // Text is set in Awake, so gStringList must be filled before this object exists; an index
        // out of range throws.
        label.text = UserManage.GetInstance().gStringList[TranslateIndex];

	}
    void Start ()
    {

    }
	public void SetIndex(int index)
	{
		TranslateIndex = index;
		label.text = UserManage.GetInstance().gStringList[TranslateIndex];
	}
	// Update is called once per frame
	void Update () 
    {
	
	}
}
