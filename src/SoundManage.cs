/*
 * Plays background loops and one-shot sound effects by cloning the `source` template as child
 * objects, so muting walks the children. Awake registers this component on the UserManage
 * singleton, which is how other code reaches it. Background clones are named after their clip,
 * which lets StopBgSound find and destroy them by name.
 */
using UnityEngine;

public class SoundManage : MonoBehaviour {

    public GameObject source;
	// Use this for initialization
    void Awake()
    {
        // Runs before any Start, so other objects can use UserManage.GetInstance().mSoundManage
        // from their own Start.
        UserManage.GetInstance().mSoundManage = this;
    }
	void Start () 
    {
        // Applies the saved sound-off setting once at startup by muting the template and any
        // children already present.
        if (UserManage.GetInstance().gSoundOff == true)
        {
            SoundOn(false);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Sets the template's mute flag as well as each child's; clones created later are copied from
    /// the template, so they keep its current mute state.
    /// </summary>
    public void SoundOn(bool flag)
    {
        if (flag == true)
        {
            source.audio.mute = false;  
            for (int i = 0; i < transform.childCount; i++ )
	        {
	            transform.GetChild(i).audio.mute = false;
	        }

        }
        else
        {
            source.audio.mute = true;
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).audio.mute = true;
            }
        }
    }

    public void PlayBgSound(string soundname)
    {
        // Loads from a Resources folder path such as "Sounds/click"; a missing clip gives null and
        // nothing plays.
        AudioClip clip = Resources.Load("Sounds/" + soundname) as AudioClip;
        if (clip != null)
        {
            // The clone is named from clip.name, so StopBgSound can find it with this same name
            // later.
            clip.name = soundname;
            PlayBgAudioclip(clip);
        }

    }
    public void StopBgSound(string soundname)
    {  if(UserManage.GetInstance().mSoundManage.transform.FindChild(soundname) != null)
        {
             // FindChild only looks at direct children and returns the first match, so if one name
             // was started twice, one call stops only one copy.
             GameObject clip= UserManage.GetInstance().mSoundManage.transform.FindChild(soundname).gameObject;
		     if (clip != null)
		        {
			    Destroy(clip);
		          }
            }

        
    }
	//播放音效
    public void PlaySound(float time,string soundname)
   {
        AudioClip clip = Resources.Load("Sounds/" + soundname) as AudioClip;
        if (clip != null)
        {
            PlayAudioclip(clip,time);
           
        }
        
    }
	
    void PlayAudioclip(AudioClip clip,float time)
    {
        // Background loops count toward this cap, so with more than ten children of any kind a new
        // effect is silently dropped.
        if (transform.childCount > 10)
        {
            return;
        }
        GameObject soundobj = Instantiate(source) as GameObject;
        soundobj.transform.parent = transform;
        soundobj.transform.localPosition = Vector3.zero;
        AudioSource audiosource = soundobj.GetComponent<AudioSource>();
        if (audiosource != null)
        {
          audiosource.loop = false;
          audiosource.volume = 1;
          audiosource.clip = clip;
          audiosource.Play();
          // The clone destroys itself after `time` seconds, which frees its slot under the
          // ten-child cap.
          soundobj.AddComponent<AutoDestroyByTime>().DelayTime = time;
        }
        
    }
    void PlayBgAudioclip(AudioClip clip)
    {
        // Only this background path checks for a missing template; PlayAudioclip assumes `source`
        // is set.
        if (source == null)
        {
            return;
        }

        GameObject soundobj = Instantiate(source) as GameObject;
        soundobj.name = clip.name;
        soundobj.transform.parent = transform;
        soundobj.transform.localPosition = Vector3.zero;
        AudioSource audiosource = soundobj.GetComponent<AudioSource>();
        if (audiosource != null)
        {
            audiosource.loop = true;
            audiosource.volume = 1;
            audiosource.clip = clip;
            audiosource.Play();
        }
    }
}
