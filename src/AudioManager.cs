/*
 * Plays sounds by spawning pooled objects that carry an AudioSource, starting them, and handing
 * them to DelKeepClip so they are despawned after a delay. Background music is switched through
 * the Music component on the same object. Sound effects depend on PlayDatas.B_ISAudio, while
 * InitAll reads the saved audio flag from DataManager directly.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour 
{        
    public static AudioManager _instance;

	void Awake ()
    {
        _instance = this;
	}
    public void InitAll()
    {
        if (DataManager._instance.userDatas.bIsAudio)
        {
            PlayBGM();
        }
    }
	public void Spawn2DAudio(string strPoolname) 
	{	
		if(PlayDatas.B_ISAudio)
		{
			// The pooled object must have an AudioSource and a DelKeepClip, and the despawn delay
			// equals the clip length, so a 1.5 second clip returns to the pool 1.5 seconds after
			// spawning.
			Transform t = PoolsManager.POOL_OBJS.Spawn(strPoolname, new Vector3(0, 0, 0), Quaternion.identity);            
			AudioSource audio = t.GetComponent<AudioSource>();
			audio.Play();		
            t.gameObject.GetComponent<DelKeepClip>().SetDelTime(audio.clip.length);
		}
	}
    public void Spawn2DAudioSetDelTime(string strPoolname,float fDelTime)
    {
        if (PlayDatas.B_ISAudio)
        {
            Transform t = PoolsManager.POOL_OBJS.Spawn(strPoolname, new Vector3(0, 0, 0), Quaternion.identity);
            AudioSource audio = t.GetComponent<AudioSource>();
            audio.Play();
            t.gameObject.GetComponent<DelKeepClip>().SetDelTime(fDelTime);
        }
    }
	public void Spawn3DAudio(string strPoolname,Vector3 vecPostion)
	{
        if (PlayDatas.B_ISAudio)
		{
			Transform t=PoolsManager.POOL_OBJS.Spawn(strPoolname,vecPostion,Quaternion.identity); 
			AudioSource audio=t.GetComponent<AudioSource>();
			audio.Play();
            t.gameObject.GetComponent<DelKeepClip>().SetDelTime(audio.clip.length);
		}
	}
	public void StopBGM()
	{
		GetComponent<Music>().MainUISoundOff();
	}	
    public void PlayBGM()
    {
        GetComponent<Music>().MainUISoundOn();
    }
}
