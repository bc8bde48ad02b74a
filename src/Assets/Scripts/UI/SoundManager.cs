/*
 * Plays every game sound through two AudioSources: one for music and one shared by all effects.
 * The first instance to wake survives scene loads and is exposed through Instance, while later
 * copies destroy their own object. At Start the volumes are set from DataManager's on/off flags
 * and the main track begins after a one-second delay. Effect methods fire clips with PlayOneShot,
 * so overlapping effects mix rather than cut each other off. Music changes go through a coroutine
 * that fades the current track out, restores the volume, then starts the chosen track.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    //사운드 매니저 인스턴스
    private static SoundManager instance = null;

    //스테이지 BGM 재생 소스
    [SerializeField] public AudioSource BGMSource;
    [SerializeField] public AudioClip mainBGM;
    [SerializeField] public AudioClip ingameBGM;

    //UI, 더파이터 관련 음원 소스
    [SerializeField] public AudioSource SFXSource;
    [SerializeField] public AudioClip clickClip, errorClip, buyClip, successClip;

    //플레이어 사운드 
    [SerializeField] public AudioClip playerDeathClip;

    //아이템 관련 사운드
    [SerializeField] public AudioClip[] boosterClip;
    [SerializeField] public AudioClip boxOpenClip;
    [SerializeField] public AudioClip menuChangeClip;

    //무기 관련 사운드
    [SerializeField] public AudioClip[] startClip;
    [SerializeField] public AudioClip[] pistolClip;
    [SerializeField] public AudioClip launcherClip;
    [SerializeField] public AudioClip[] rocketStartClip;


    //장애물 관련 사운드
    [SerializeField] public AudioClip barricadePassClip;

    //적 관련 사운드
    [SerializeField] public AudioClip[] enemyAttackedClip;
    [SerializeField] public AudioClip rebornClip;

    //보스 관련 사운드
    [SerializeField] public AudioClip tongueClip, flipCardClip, itemUseClip;
    [SerializeField] public AudioClip motherMaggotClip, playerShootClip;
    [SerializeField] public AudioClip explosionClip, eatMeatClip;
    [SerializeField] public AudioClip[] resultClip;
    [SerializeField] public AudioClip rottenMaggotClip, syringeClip, laserClip, chargeClip;

    //기타 사운드
    [SerializeField] public AudioClip pickGoldClip, airSupportClip;

    //Default BGM, SFX Volume Scale
    public static float bgmVolumeScale = 0.65f;
    /// <summary>
    /// Shared by all instances; a changed value reaches the sources only on the next SetSoundONOFF
    /// call or at the end of a fade.
    /// </summary>
    public static float sfxVolumeScale = 1.0f;

    /// <summary>
    /// Null until the first SoundManager's Awake has run.
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
            return instance;
        }
    }

    //Awake 함수는 게임 오브젝트가 생성될 때 한번만 호출된다.
    //Start 함수보다 먼저 호출된다.
    private void Awake()
    {
        //인스턴스가 존재하는 경우 새로생기는 인스턴스를 삭제한다.
        if (instance == null)
        {
            //씬 전환이 되더라도 파괴되지 않고 유지된다.
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else
        {
            // A copy arriving with a later scene is removed, so the surviving instance keeps the
            // clips and sources it was set up with.
            DestroyObject(gameObject);
        }
    }
    private void Start()
    {
        // Volume is set first so the delayed main track starts at the saved level.
        SetSoundONOFF();
        PlayMainBGM();

    }
    private void SetSoundONOFF()
    {
        // Needs DataManager.Instance to exist by this Start. An off flag sets the volume to 0
        // rather than stopping the source, so playback continues silently.
        if (!DataManager.Instance.bgmOff)
            BGMSource.volume = bgmVolumeScale;
        else
            BGMSource.volume = 0;

        if (!DataManager.Instance.sfxOff)
            SFXSource.volume = sfxVolumeScale;
        else
            SFXSource.volume = 0;
    }

    public void ClickSound()
    {
        SFXSource.PlayOneShot(clickClip);
    }
    public void ErrorSound()
    {
        SFXSource.PlayOneShot(errorClip);
    }
    public void BuySound()
    {
        SFXSource.PlayOneShot(buyClip);
    }
    public void SuccessSound()
    {
        SFXSource.PlayOneShot(successClip);
    }
    public void PlayerDeathSound()
    {
        SFXSource.PlayOneShot(playerDeathClip);
    }
    public void BoosterSound(int boostNum)
    {
        // boostNum is used directly as the index, so a value outside 0 to Length-1 throws
        // IndexOutOfRangeException.
        SFXSource.PlayOneShot(boosterClip[boostNum]);
    }
    public void BoxOpenSound()
    {
        SFXSource.PlayOneShot(boxOpenClip);
    }
    public void MenuChangeSound()
    {
        SFXSource.PlayOneShot(menuChangeClip);
    }
    public void StartSound()
    {
        // The int overload of Random.Range excludes its upper bound, so with 3 clips the index is
        // 0, 1 or 2. An empty array gives index 0 and throws.
        SFXSource.PlayOneShot(startClip[Random.Range(0, startClip.Length)]);
    }
    public void PistolSound()
    {
        SFXSource.PlayOneShot(pistolClip[Random.Range(0, pistolClip.Length)]);
    }
    public void LauncherSound()
    {
        SFXSource.PlayOneShot(launcherClip);
    }
    public void RocketStartSound()
    {
        SFXSource.PlayOneShot(rocketStartClip[Random.Range(0, rocketStartClip.Length)]);
    }
    public void BarricadePassSound()
    {
        SFXSource.PlayOneShot(barricadePassClip);
    }
    public void EnemyAttackedSound()
    {
        SFXSource.PlayOneShot(enemyAttackedClip[Random.Range(0, enemyAttackedClip.Length)]);
    }
    public void RebornClipSound()
    {
        SFXSource.PlayOneShot(rebornClip);
    }
    public void TongueSound()
    {
        SFXSource.PlayOneShot(tongueClip);
    }
    public void FlipCardSound()
    {
        SFXSource.PlayOneShot(flipCardClip);
    }
    public void ItemUseSound()
    {
        SFXSource.PlayOneShot(itemUseClip);
    }
    public void MotherMaggotSound()
    {
        SFXSource.PlayOneShot(motherMaggotClip);
    }
    public void PlayerShootSound()
    {
        SFXSource.PlayOneShot(playerShootClip);
    }
    public void ExplosionSound()
    {
        SFXSource.PlayOneShot(explosionClip);
    }
    public void EatMeatSound()
    {
        SFXSource.PlayOneShot(eatMeatClip);
    }
    public void ResultSound(int number)
    {
        SFXSource.PlayOneShot(resultClip[number]);
    }
    public void RottenMaggotSound()
    {
        SFXSource.PlayOneShot(rottenMaggotClip);
    }
    public void SyringeSound()
    {
        SFXSource.PlayOneShot(syringeClip);
    }
    public void LaserSound()
    {
        SFXSource.PlayOneShot(laserClip);
    }
    public void ChargeSound()
    {
        SFXSource.PlayOneShot(chargeClip);
    }
    public void PickGoldSound()
    {
        // 0.4 multiplies the source volume, so with sfxVolumeScale 1.0 this clip plays at 0.4.
        SFXSource.PlayOneShot(pickGoldClip, 0.4f);
    }
    public void AirSupportSound()
    {
        SFXSource.PlayOneShot(airSupportClip);
    }
    //메인 BGM AudioSource에 BGM Clip을 넣고 플레이
    public void PlayMainBGM()
    {
        BGMSource.clip = mainBGM;
        // Stop halts whatever was playing, so after the one-second PlayDelayed the new clip starts
        // from its beginning.
        BGMSource.Stop();
        BGMSource.PlayDelayed(1.0f);
    }
    public void PlayIngameBGM()
    {
        BGMSource.clip = ingameBGM;
        BGMSource.Stop();
        BGMSource.PlayDelayed(1.0f);
    }
    //Bool Main 입력에 맞는 BGM으로 전환
    public void FadeOutAndPlayMusic(bool main)
    {
        // The coroutine runs on this object; calling again before a fade ends runs two fades that
        // lower the volume together.
        StartCoroutine(FadeoutAndPlay(main));
    }
    public IEnumerator FadeoutAndPlay(bool main)
    {
        // The volume drops by 0.5 per second, so from the default 0.65 the fade takes about 1.3
        // seconds. If music is off the volume is already 0 and the loop is skipped.
        while (BGMSource.volume > 0.01f)
        {
            // Unscaled time keeps the fade running while Time.timeScale is 0.
            BGMSource.volume -= Time.unscaledDeltaTime * 0.5f;
            yield return null;
        }
        BGMSource.Stop();

        // The volume is restored before switching tracks, or the new music would start near
        // silent.
        if (!DataManager.Instance.bgmOff)
            BGMSource.volume = bgmVolumeScale;
        else
            BGMSource.volume = 0;

        // True selects the main track and false the in-game one; either plays after a further
        // one-second delay.
        if (main)
        {
            PlayMainBGM();
        }
        else
        {
            PlayIngameBGM();
        }
    }
}
