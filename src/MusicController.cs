/*
 * Plays music that persists across scene loads. The first instance survives scene changes; a later
 * instance makes it restart the main soundtrack and then removes its own component. The play
 * methods swap the clip at once. Update fades the volume up toward 0.6 while track equals
 * targetTrack; otherwise it fades down, and once the volume reaches zero, track takes the value of
 * targetTrack.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
    #region Public Fields
    public AudioSource sourceMusic;
    public AudioClip[] tracks;
    public AudioClip[] basketball;
    public AudioClip jumper;
    public Track track;
    public Track targetTrack;
    private float fade;
    private float nextSongTimer;
    public static MusicController instance;
    private int currentBasketballSound;
    #endregion
    
    #region Unity Methods
    void Awake()
    {
    }
    
    void Start()
    {
        track = Track.None;
        currentBasketballSound = 0;

        if (instance != null)
        {
            instance.PlayMainSoundtrack();
            
            Destroy(this);
            return;
        }
        
        instance = this;
        DontDestroyOnLoad(gameObject);        

        instance.PlayMainSoundtrack();        
    }
    #endregion 
    
    #region Public Methods
    public void PlayJumperSoundtrack()
    {
        targetTrack = Track.Jumper;
        sourceMusic.clip = jumper;
        sourceMusic.Play();
    }
    
    public void PlayMainSoundtrack()
    {
        // Targeting the current track means there is no fade-out; the volume just keeps rising.
        targetTrack = track;
        sourceMusic.clip = tracks[0];
        sourceMusic.Play();
        nextSongTimer = Random.Range(2f * 60, 3f * 60);
    }

    public void PlayBasketballSoundtrack()
    {
        targetTrack = Track.Basketball;
        sourceMusic.clip = basketball[currentBasketballSound];
        sourceMusic.Play();
        
        // Basketball clips play in turn, wrapping to the first after the last.
        currentBasketballSound++;
        
        if (currentBasketballSound >= basketball.Length)
        {
            currentBasketballSound = 0;
        }
    }
    #endregion

    #region Private Methods

    void Update()
    {
        nextSongTimer -= Time.deltaTime;

        if (nextSongTimer <= 0)
        {
            nextSongTimer = Random.Range(200f, 240f);
        }

        if (track == targetTrack)
        {
            // fade stops rising once it reaches 0.6, so it can end up to one frame's delta above
            // that.
            if (fade < 0.6f)
            {
                fade += Time.deltaTime;
            }
        }
        else
        {
            fade -= Time.deltaTime;
            if (fade <= 0f)
            {
                track = targetTrack;
            }
        }

        sourceMusic.volume = fade;
    }
    #endregion
}
