/*
 * Plays sound effects for game events through one shared AudioSource. It uses PlayOneShot, so
 * overlapping effects do not cut each other off. PlaySFX maps each SFX value to its clip, choosing
 * at random between two clips for enemy hits.
 */
using UnityEngine;

public enum SFX
{
    PLAYER_HIT,
    ENEMY_HIT,
    TRAP_HIT,
    BEBEK,
    FINISH
}

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioSource audioSourceMusic;
    public AudioSource audioSourceSFX;

    public AudioClip sfxPlayerHit;
    public AudioClip sfxEnemyHit1;
    public AudioClip sfxEnemyHit2;
    public AudioClip sfxTrapHit;
    public AudioClip sfxBebek;
    public AudioClip sfxFinish;

    void Awake()
    {
        Instance = this;
    }
    
    void Start()
    {
        
    }

    public void PlaySFX(SFX sfx)
    {
        if (sfx == SFX.PLAYER_HIT)
        {
            PlaySound(sfxPlayerHit);
        }
        else if (sfx == SFX.ENEMY_HIT)
        {
            // The int overload excludes 2, so each clip has an even chance.
            int randomIndex = Random.Range(0, 2);
            if (randomIndex == 0)
            {
                PlaySound(sfxEnemyHit1);
            }
            else
            {
                PlaySound(sfxEnemyHit2);
            }
        }
        else if (sfx == SFX.TRAP_HIT)
        {
            PlaySound(sfxTrapHit);
        }
        else if (sfx == SFX.BEBEK)
        {
            PlaySound(sfxBebek);
        }
        else if (sfx == SFX.FINISH)
        {
            PlaySound(sfxFinish);
        }
    }

    /// <summary>
    /// Every effect goes through this single SFX source. The music source is left alone here.
    /// </summary>
    public void PlaySound(AudioClip clip)
    {
        audioSourceSFX.PlayOneShot(clip);
    }
}
